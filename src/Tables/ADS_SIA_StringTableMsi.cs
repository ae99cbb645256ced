/*
 * Row type holding a localized string: Message and LangID are required and Value holds the text;
 * no column is marked Key.
 */
using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
  /// <summary>
  /// Msi ADS_SIA_StringTable Table Class
  /// </summary>
  [DebuggerDisplay("Msi ADS_SIA_StringTable Table Class")]
  public class ADS_SIA_StringTableMsi
  {
    [MaxLength(72)]
    [Required]
	  [DataKey]
    public virtual string Message { get; set; }

    [Required]
	  [DataKey]
	  public virtual int LangID { get; set; }

	  [DataKey]
    public virtual string Value { get; set; }

  }
}
