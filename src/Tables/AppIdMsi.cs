/*
 * Row type with AppId as a Guid column, four string columns capped at 255 characters and two int
 * flags.
 */
using System;
using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
  /// <summary>
  /// Msi AppId Table Class
  /// </summary>
  [DebuggerDisplay("Msi AppId Table Class")]
  public class AppIdMsi
  {
    /// <summary>
    /// MaxLength(38) fits a GUID in braced text form: 32 hex digits, 4 hyphens and 2 braces.
    /// </summary>
    [MaxLength(38)]
    [Required]
	  [DataKey]
    public virtual Guid AppId { get; set; }

    [MaxLength(255)]
	  [DataKey]
    public virtual string RemoteServerName { get; set; }

    [MaxLength(255)]
	  [DataKey]
    public virtual string LocalService { get; set; }

    [MaxLength(255)]
	  [DataKey]
    public virtual string ServiceParameters { get; set; }

    [MaxLength(255)]
	  [DataKey]
    public virtual string DllSurrogate { get; set; }

	  /// <summary>
	  /// As non-nullable ints, ActivateAtStorage and RunAsInteractiveUser read 0 when unset.
	  /// </summary>
	  [DataKey]
    public virtual int ActivateAtStorage { get; set; }

	  [DataKey]
    public virtual int RunAsInteractiveUser { get; set; }

  }
}
