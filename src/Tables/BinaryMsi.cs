/*
 * Row type keyed by Name that carries raw bytes in Data alongside an ISBuildSourcePath string.
 */
using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
  /// <summary>
  /// Msi Binary Table Class
  /// </summary>
  [DebuggerDisplay("Msi Binary Table Class")]
  public class BinaryMsi
  {
		[Key]
		[MaxLength(72)]
    [Required]
	  [DataKey]
    public virtual string Name { get; set; }

	  /// <summary>
	  /// Data has no MaxLength and is not required, so it may be null.
	  /// </summary>
	  [DataKey]
    public virtual byte[] Data { get; set; }

	  [DataKey]
		public virtual string ISBuildSourcePath { get; set; }
  }
}
