/*
 * Row type for one list entry: Property (up to 72 characters), an int Order and Value (up to 64)
 * are required, while Text is optional.
 */
using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
  /// <summary>
  /// Msi ComboBox Table Class
  /// </summary>
  [DebuggerDisplay("Msi ComboBox Table Class")]
  public class ComboBoxMsi
  {
    [MaxLength(72)]
    [Required]
	  [DataKey]
    public virtual string Property { get; set; }

    [Required]
	  [DataKey]
    public virtual int Order { get; set; }

    [MaxLength(64)]
    [Required]
	  [DataKey]
    public virtual string Value { get; set; }

    [MaxLength(64)]
	  [DataKey]
    public virtual string Text { get; set; }

  }
}
