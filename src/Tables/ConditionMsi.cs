/*
 * Row type keyed by Feature_ and Level, with GetKey building one string from both.
 */
using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
  /// <summary>
  /// Msi Condition Table Class
  /// </summary>
  [DebuggerDisplay("Msi Condition Table Class")]
  public class ConditionMsi
	{
    [MaxLength(38)]
    [Required]
	  [DataKey]
		[Key]
		public virtual string Feature_ { get; set; }

    [Required]
	  [DataKey]
		[Key]
		public virtual int Level { get; set; }

    [MaxLength(255)]
	  [DataKey]
    public virtual string Condition { get; set; }
		
    #region Additional implementations
    /// <summary>
    /// Level is an int, so Feature_ "F" with Level 3 yields "F", the delimiter, then "3"; a null
    /// Feature_ leaves the key starting with the delimiter.
    /// </summary>
    [KeyCreation]
    public string GetKey()
    {
      return Feature_ + COREDEFINES.KEY_ATT_DELIMITER + Level;
    }
    #endregion
  }
}
