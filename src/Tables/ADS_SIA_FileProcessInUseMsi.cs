/*
 * Describes one ADS_SIA_FileProcessInUse row, keyed by Index, giving a type, a name and a path,
 * plus an optional application name.
 */
using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
	[DebuggerDisplay("Msi ADS_SIA_FileProcessInUse Table Class")]
    public class ADS_SIA_FileProcessInUseMsi
    {
		[Required]
		[DataKey]
		[Key]
		public virtual int Index { get; set; }
    
		[Required]
		[DataKey]
		public virtual int Type { get; set; }
    
		[MaxLength(72)]
		[Required]
		[DataKey]
		public virtual string Name { get; set; }
    
		[MaxLength(255)]
		[Required]
		[DataKey]
		public virtual string Path { get; set; }
    
		/// <summary>
		/// AppName is the only column here that is neither required nor length-limited.
		/// </summary>
		[DataKey]
		public virtual string AppName { get; set; }
    
	}
}
