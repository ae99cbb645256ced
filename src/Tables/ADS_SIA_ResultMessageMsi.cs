/*
 * Describes one ADS_SIA_ResultMessage row: a required index, type, message text and message type.
 * No column carries Key.
 */
using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
	[DebuggerDisplay("Msi ADS_SIA_ResultMessage Table Class")]
    public class ADS_SIA_ResultMessageMsi
    {
		[Required]
		[DataKey]
		public virtual int Index { get; set; }
    
		[Required]
		[DataKey]
		public virtual int Type { get; set; }
    
		/// <summary>
		/// Message has no declared maximum length.
		/// </summary>
		[Required]
		[DataKey]
		public virtual string Message { get; set; }
    
		[Required]
		[DataKey]
		public virtual int MessageType { get; set; }
    
	}
}
