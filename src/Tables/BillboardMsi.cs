/*
 * Row type linking a Billboard to a required Feature_ of up to 38 characters, with an optional
 * Action and an int Ordering.
 */
using System;
using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
  /// <summary>
  /// Msi Billboard Table Class
  /// </summary>
  [DebuggerDisplay("Msi Billboard Table Class")]
  public class BillboardMsi
  {
    [MaxLength(50)]
    [Required]
	  [DataKey]
    public virtual string Billboard { get; set; }

    [MaxLength(38)]
    [Required]
	  [DataKey]
    public virtual string Feature_ { get; set; }

    [MaxLength(50)]
	  [DataKey]
    public virtual string Action { get; set; }

	  /// <summary>
	  /// Ordering is a non-nullable int, so an unset value reads 0.
	  /// </summary>
	  [DataKey]
    public virtual int Ordering { get; set; }

  }
}
