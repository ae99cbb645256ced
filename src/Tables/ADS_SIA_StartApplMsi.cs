/*
 * Row type for application-start entries keyed by the integer Index; the other columns are
 * optional strings, several capped by MaxLength, plus a nullable Timeout.
 */
using System;
using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
  /// <summary>
  /// Msi ADS_SIA_StartAppl Table Class
  /// </summary>
  [DebuggerDisplay("Msi ADS_SIA_StartAppl Table Class")]
  public class ADS_SIA_StartApplMsi
	{ 
    /// <summary>
    /// Index is the only Key, so it alone identifies a row; as an int it reads 0 when not set.
    /// </summary>
    [Key]
    [Required]
    [DataKey]
    public virtual int Index { get; set; }
		
    [MaxLength(16)]
    [DataKey]
    public virtual string StartAt { get; set; }

    [MaxLength(255)]
    [Required]
    [DataKey]
    public virtual string Path { get; set; }

    [MaxLength(255)]
    [DataKey]
    public virtual string Parameter { get; set; }

    /// <summary>
    /// NoWait, Silent, Critical and SkipPathAnchor are held as strings of at most 10 characters,
    /// not as bools.
    /// </summary>
    [MaxLength(10)]
    [DataKey]
    public virtual string NoWait { get; set; }

    [DataKey]
    public virtual string WorkDir { get; set; }

    [DataKey]
    public virtual string IfDll { get; set; }

    [DataKey]
    public virtual string IfFileLocked { get; set; }

    [DataKey]
    public virtual string IfVersion { get; set; }

    [MaxLength(10)]
    [DataKey]
    public virtual string Silent { get; set; }

    [MaxLength(255)]
    [DataKey]
    public virtual string Condition { get; set; }

    [DataKey]
    public virtual string ReturnError { get; set; }

    [DataKey]
    public virtual string ReturnOk { get; set; }

    [DataKey]
    public virtual string ReturnReboot { get; set; }

    [MaxLength(10)]
    [DataKey]
    public virtual string Critical { get; set; }

    [MaxLength(10)]
    [DataKey]
    public virtual string SkipPathAnchor { get; set; }

    /// <summary>
    /// Timeout is the one nullable column, so a missing value stays null instead of becoming 0 as a
    /// plain int would.
    /// </summary>
    private Nullable<int> timeOut;
    [DataKey]
    public virtual Nullable<int> Timeout { 
      get 
      {
        return timeOut;
      } 
      
      set 
      {
        timeOut = value;
      } 
    }

	}
}
