/*
 * Row type for a condition attached to a dialog control: Dialog_, Control_, Action and Condition
 * are all required, and none is marked Key.
 */
using System;
using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
  /// <summary>
  /// Msi ControlCondition Table Class
  /// </summary>
  [DebuggerDisplay("Msi ControlCondition Table Class")]
  public class ControlConditionMsi
  {
    [MaxLength(72)]
    [Required]
	  [DataKey]
    public virtual string Dialog_ { get; set; }

    [MaxLength(50)]
    [Required]
	  [DataKey]
    public virtual string Control_ { get; set; }

    [MaxLength(50)]
    [Required]
	  [DataKey]
    public virtual string Action { get; set; }

    /// <summary>
    /// Condition is capped at 255 characters, the name columns at 72 or 50.
    /// </summary>
    [MaxLength(255)]
    [Required]
	  [DataKey]
    public virtual string Condition { get; set; }

  }
}
