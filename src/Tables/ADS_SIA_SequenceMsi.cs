/*
 * Describes one ADS_SIA_Sequence row: a required action name with an optional condition, ordered
 * by the required integer Sequence.
 */
using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
	[DebuggerDisplay("Msi ADS_SIA_Sequence Table Class")]
    public class ADS_SIA_SequenceMsi
    {
		[MaxLength(255)]
		[Required]
		[DataKey]
		public virtual string Action { get; set; }
    
		[MaxLength(255)]
		[DataKey]
		public virtual string Condition { get; set; }
    
		[Required]
		[DataKey]
		public virtual int Sequence { get; set; }
    
	}
}
