/*
 * Row type for a class registration with no column marked Key; CLSID, Context, Component_ and
 * Feature_ are required and the rest optional.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
  /// <summary>
  /// Msi Class Table Class
  /// </summary>
  [DebuggerDisplay("Msi Class Table Class")]
  public class ClassMsi
  {
    /// <summary>
    /// CLSID and AppId_ are Guid values, so neither can be null; MaxLength(38) matches the braced
    /// text form of a GUID.
    /// </summary>
    [MaxLength(38)]
    [Required]
	  [DataKey]
    public virtual Guid CLSID { get; set; }

    [MaxLength(32)]
    [Required]
	  [DataKey]
    public virtual string Context { get; set; }

    [MaxLength(255)]
    [Required]
	  [DataKey]
    public virtual string Component_ { get; set; }

    [MaxLength(255)]
	  [DataKey]
    public virtual string ProgId_Default { get; set; }

    [MaxLength(255)]
	  [DataKey]
    public virtual string Description { get; set; }

    [MaxLength(38)]
	  [DataKey]
    public virtual Guid AppId_ { get; set; }

    [MaxLength(255)]
	  [DataKey]
    public virtual string FileTypeMask { get; set; }

    [MaxLength(72)]
	  [DataKey]
    public virtual string Icon_ { get; set; }

	  /// <summary>
	  /// IconIndex, like Attributes, is a non-nullable int and reads 0 when unset.
	  /// </summary>
	  [DataKey]
    public virtual int IconIndex { get; set; }

    [MaxLength(32)]
	  [DataKey]
    public virtual string DefInprocHandler { get; set; }

    [MaxLength(255)]
	  [DataKey]
    public virtual string Argument { get; set; }

    /// <summary>
    /// Feature_ shares the 38-character limit of the Guid columns but is stored as a string.
    /// </summary>
    [MaxLength(38)]
    [Required]
	  [DataKey]
    public virtual string Feature_ { get; set; }

	  [DataKey]
    public virtual int Attributes { get; set; }

  }
}
