/*
 * Row type pairing a required File_ reference with an optional Path of up to 255 characters; no
 * column is marked Key.
 */
using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
  /// <summary>
  /// Msi BindImage Table Class
  /// </summary>
  [DebuggerDisplay("Msi BindImage Table Class")]
  public class BindImageMsi
  {
    [MaxLength(72)]
    [Required]
	  [DataKey]
    public virtual string File_ { get; set; }

    [MaxLength(255)]
	  [DataKey]
    public virtual string Path { get; set; }

  }
}
