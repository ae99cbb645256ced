/*
 * Row type keyed by the pair Property and Signature_, with GetKey building one string key from
 * both.
 */
using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
  /// <summary>
  /// Msi AppSearch Table Class
  /// </summary>
  [DebuggerDisplay("Msi AppSearch Table Class")]
  public class AppSearchMsi
  {
		[Key]
		[MaxLength(72)]
    [Required]
	  [DataKey]
    public virtual string Property { get; set; }

		[Key]
		[MaxLength(72)]
    [Required]
	  [DataKey]
    public virtual string Signature_ { get; set; }

    #region Additional implementations
    /// <summary>
    /// Joins the two Key columns with COREDEFINES.KEY_ATT_DELIMITER, so Property "P" and Signature_
    /// "S" give "P", the delimiter, then "S"; a null part becomes empty text.
    /// </summary>
    [KeyCreation]
    public string GetKey()
    {
        return Property + COREDEFINES.KEY_ATT_DELIMITER + Signature_;
    }
    #endregion
	}
}
