/*
 * Row type mapping a required Property name of up to 72 characters to an optional Value of up to
 * 64 characters.
 */
using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
  /// <summary>
  /// Msi CheckBox Table Class
  /// </summary>
  [DebuggerDisplay("Msi CheckBox Table Class")]
  public class CheckBoxMsi
  {
    [MaxLength(72)]
    [Required]
	  [DataKey]
    public virtual string Property { get; set; }

    [MaxLength(64)]
	  [DataKey]
    public virtual string Value { get; set; }

  }
}
