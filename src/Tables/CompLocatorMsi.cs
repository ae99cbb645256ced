/*
 * Row type keyed by Signature_ and ComponentId, with GetKey folding both into one string.
 */
using System;
using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
  /// <summary>
  /// Msi CompLocator Table Class
  /// </summary>
  [DebuggerDisplay("Msi CompLocator Table Class")]
  public class CompLocatorMsi
  {
		[Key]
		[MaxLength(72)]
    [Required]
	  [DataKey]
    public virtual string Signature_ { get; set; }

		[Key]
    [MaxLength(38)]
    [Required]
	  [DataKey]
    public virtual Guid ComponentId { get; set; }

	  [DataKey]
    public virtual int Type { get; set; }

    #region Additional implementations
    /// <summary>
    /// ComponentId is a Guid, so it is joined in Guid.ToString() form, 32 lowercase hex digits with
    /// hyphens and no braces, after Signature_ and the delimiter.
    /// </summary>
    [KeyCreation]
    public string GetKey()
    {
        return Signature_ + COREDEFINES.KEY_ATT_DELIMITER + ComponentId;
    }
    #endregion
	}
}
