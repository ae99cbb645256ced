/*
 * Describes one ADS_SIA_Conditions row, keyed by Index, pairing a named condition string with a
 * type, a criticality value and a message. Only Result and the version bounds may be left out.
 */
using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
	[DebuggerDisplay("Msi ADS_SIA_Conditions Table Class")]
    public class ADS_SIA_ConditionsMsi
    {
		[Required]
		[DataKey]
		[Key]
		public virtual int Index { get; set; }
    
		[MaxLength(72)]
		[Required]
		[DataKey]
		public virtual string Name { get; set; }
    
		[Required]
		[DataKey]
		public virtual int Type { get; set; }
    
		/// <summary>
		/// Condition and Message are required but have no declared maximum length, unlike Name and
		/// Result.
		/// </summary>
		[Required]
		[DataKey]
		public virtual string Condition { get; set; }
    
		[Required]
		[DataKey]
		public virtual int Critical { get; set; }
    
		[MaxLength(72)]
		[DataKey]
		public virtual string Result { get; set; }
    
		/// <summary>
		/// VersionMin and VersionMax are optional strings of up to 255 characters, so either bound
		/// may be absent.
		/// </summary>
		[MaxLength(255)]
		[DataKey]
		public virtual string VersionMin { get; set; }
    
		[MaxLength(255)]
		[DataKey]
		public virtual string VersionMax { get; set; }
    
		[Required]
		[DataKey]
		public virtual string Message { get; set; }
    
	}
}
