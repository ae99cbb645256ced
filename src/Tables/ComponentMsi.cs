/*
 * Row type keyed by the Component name, pointing to a required Directory_ and carrying an optional
 * ComponentId, Condition and KeyPath.
 */
using System.ComponentModel;
using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
  /// <summary>
  /// Msi Component Table Class
  /// </summary>
  [DebuggerDisplay("Msi Component Table Class")]
  public class ComponentMsi
  {
		[Key]
    [MaxLength(255)]
    [Required]
	  [DataKey]
    public virtual string Component { get; set; }

    /// <summary>
    /// ComponentId here is a string of up to 38 characters, not a Guid, so it may be null.
    /// </summary>
    [MaxLength(38)]
	  [DataKey]
    public virtual string ComponentId { get; set; }

    [MaxLength(255)]
    [Required]
	  [DataKey]
    public virtual string Directory_ { get; set; }

    [Required]
	  [DataKey]
    public virtual int Attributes { get; set; }

    [MaxLength(255)]
	  [DataKey]
    public virtual string Condition { get; set; }

    [MaxLength(255)]
	  [DataKey]
    public virtual string KeyPath { get; set; }

  }
}
