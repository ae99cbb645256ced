/*
 * Row type keyed by the pair LCID_ and Property, both required, with Value as data; its fixed
 * DebuggerDisplay text shows the same label for every row in the debugger.
 */
using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
  /// <summary>
  /// Msi ADS_SIA_Resources Table Class
  /// </summary>
  [DebuggerDisplay("Msi ADS_SIA_Resources Table Class")]
  public class ADS_SIA_ResourceMsi
  {
    [Required]
		[DataKey]
		[Key]
    public virtual string LCID_ { get; set; }

    [Required]
		[DataKey]
		[Key]
    public virtual string Property { get; set; }

		[DataKey]
    public virtual string Value { get; set; }

  }
}
