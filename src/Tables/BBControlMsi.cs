/*
 * Row type for a control placed on a billboard: its owning Billboard_, a Type, position, size,
 * Attributes and optional Text.
 */
using System;
using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
  /// <summary>
  /// Msi BBControl Table Class
  /// </summary>
  [DebuggerDisplay("Msi BBControl Table Class")]
  public class BBControlMsi
  {
    [MaxLength(50)]
    [Required]
	  [DataKey]
    public virtual string Billboard_ { get; set; }

    /// <summary>
    /// Only BBControl is marked Key, so the control name alone identifies a row even though
    /// Billboard_ is also required.
    /// </summary>
    [MaxLength(50)]
    [Required]
	  [DataKey]
		[Key]
    public virtual string BBControl { get; set; }

    [MaxLength(50)]
    [Required]
	  [DataKey]
    public virtual string Type { get; set; }

    /// <summary>
    /// X, Y, Width and Height are required ints, while Attributes is optional and reads 0 when
    /// unset.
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

    [MaxLength(50)]
	  [DataKey]
    public virtual string Text { get; set; }

  }
}
