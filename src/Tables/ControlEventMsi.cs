/*
 * Row type for an event on a dialog control: Dialog_, Control_, Event and Argument are required,
 * Condition is optional and Ordering is an int.
 */
using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
  /// <summary>
  /// Msi ControlEvent Table Class
  /// </summary>
  [DebuggerDisplay("Msi ControlEvent Table Class")]
  public class ControlEventMsi
	{
    [MaxLength(72)]
    [Required]
	  [DataKey]
    public virtual string Dialog_ { get; set; }

    [MaxLength(50)]
    [Required]
	  [DataKey]
    public virtual string Control_ { get; set; }

    [MaxLength(50)]
    [Required]
	  [DataKey]
    public virtual string Event { get; set; }

    [MaxLength(255)]
    [Required]
	  [DataKey]
    public virtual string Argument { get; set; }

    [MaxLength(255)]
	  [DataKey]
    public virtual string Condition { get; set; }

	  /// <summary>
	  /// Ordering is non-nullable, so rows without an explicit value read 0; no column is marked
	  /// Key.
	  /// </summary>
	  [DataKey]
    public virtual int Ordering { get; set; }

  }
}
