/*
 * Describes one ADS_SelfRegister row, keyed by Index, naming a file to register together with
 * optional search and work directories and an unregister setting.
 */
using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
	[DebuggerDisplay("Msi ADS_SelfRegister Table Class")]
    public class ADS_SelfRegisterMsi
    {
		[Required]
		[DataKey]
		[Key]
		public virtual int Index { get; set; }
    
		[MaxLength(255)]
		[Required]
		[DataKey]
		public virtual string FileName { get; set; }
    
		/// <summary>
		/// SearchDir has no declared maximum length, while WorkDir is capped at 255.
		/// </summary>
		[DataKey]
		public virtual string SearchDir { get; set; }
    
		[MaxLength(255)]
		[DataKey]
		public virtual string WorkDir { get; set; }
    
		[MaxLength(10)]
		[DataKey]
		public virtual string Unregister { get; set; }
    
	}
}
