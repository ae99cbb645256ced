/*
 * Row type pairing a required Component_ name of up to 255 characters with an int ExpType that
 * reads 0 when unset.
 */
using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
  /// <summary>
  /// Msi Complus Table Class
  /// </summary>
  [DebuggerDisplay("Msi Complus Table Class")]
  public class ComplusMsi
  {
    [MaxLength(255)]
    [Required]
	  [DataKey]
    public virtual string Component_ { get; set; }

	  [DataKey]
    public virtual int ExpType { get; set; }

  }
}
