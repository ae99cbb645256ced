/*
 * Describes one ADS_SIA_Billboard row: a required index, path and feature, an optional language,
 * and three integer timing columns.
 */
using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
	[DebuggerDisplay("Msi ADS_SIA_Billboard Table Class")]
    public class ADS_SIA_BillboardMsi
    {
		/// <summary>
		/// Index is required, but no column in this class carries Key.
		/// </summary>
		[Required]
		[DataKey]
		public virtual int Index { get; set; }
    
		[MaxLength(72)]
		[DataKey]
		public virtual string Language { get; set; }
    
		[Required]
		[DataKey]
		public virtual string Path { get; set; }
    
		[Required]
		[DataKey]
		public virtual string Feature { get; set; }
    
		/// <summary>
		/// Time, Progress and Repeat are non-nullable ints, so unset values read as 0 rather than
		/// as missing.
		/// </summary>
		[DataKey]
		public virtual int Time { get; set; }
    
		[DataKey]
		public virtual int Progress { get; set; }
    
		[DataKey]
		public virtual int Repeat { get; set; }
    
	}
}
