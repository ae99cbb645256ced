/*
 * Row type for a dialog control keyed by the pair Dialog_ and Control, with GetKey joining them
 * into one string; the other columns hold its Type, position, size, Attributes and names.
 */
using System;
using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
  /// <summary>
  /// Msi Control Table Class
  /// </summary>
  [DebuggerDisplay("Msi Control Table Class")]
  public class ControlMsi
  {
    [MaxLength(72)]
    [Required]
		[Key]
	  [DataKey]
    public virtual string Dialog_ { get; set; }

    [MaxLength(50)]
    [Required]
  	[Key]
	  [DataKey]
    public virtual string Control { get; set; }

    [MaxLength(20)]
    [Required]
	  [DataKey]
    public virtual string Type { get; set; }

    /// <summary>
    /// X, Y, Width and Height are required ints; Attributes is optional but reads 0 when unset.
    /// </summary>
    [Required]
	  [DataKey]
    public virtual int X { get; set; }

    [Required]
	  [DataKey]
    public virtual int Y { get; set; }

    [Required]
	  [DataKey]
    public virtual int Width { get; set; }

    [Required]
	  [DataKey]
    public virtual int Height { get; set; }

	  [DataKey]
    public virtual int Attributes { get; set; }

    [MaxLength(72)]
	  [DataKey]
    public virtual string Property { get; set; }

	  /// <summary>
	  /// Text has no MaxLength, unlike the other string columns.
	  /// </summary>
	  [DataKey]
    public virtual string Text { get; set; }

    [MaxLength(50)]
	  [DataKey]
    public virtual string Control_Next { get; set; }

    [MaxLength(50)]
	  [DataKey]
    public virtual string Help { get; set; }

    #region Additional implementations
    /// <summary>
    /// Joins Dialog_ and Control with COREDEFINES.KEY_ATT_DELIMITER, so one Control name on two
    /// different dialogs still gives two distinct keys.
    /// </summary>
    [KeyCreation]
    public string GetKey()
    {
        return Dialog_ + COREDEFINES.KEY_ATT_DELIMITER + Control;
    }
    #endregion
  }
}
