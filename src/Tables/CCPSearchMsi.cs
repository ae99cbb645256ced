/*
 * Row type with a single column, Signature_, which is both the required Key and the whole row.
 */
using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
  /// <summary>
  /// Msi CCPSearch Table Class
  /// </summary>
  [DebuggerDisplay("Msi CCPSearch Table Class")]
  public class CCPSearchMsi
  {
		[Key]
		[MaxLength(72)]
    [Required]
	  [DataKey]
    public virtual string Signature_ { get; set; }

  }
}
