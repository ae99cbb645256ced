using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
	/// <summary>
	/// Entity for the ADS_SIA_Result table; Index is not marked Key.
	/// </summary>
	[DebuggerDisplay("Msi ADS_SIA_Result Table Class")]
    public class ADS_SIA_ResultMsi
    {
		[Required]
		[DataKey]
		public virtual int Index { get; set; }
    
		/// <summary>
		/// Limited to 48 characters, shorter than the usual 72.
		/// </summary>
		[MaxLength(48)]
		[Required]
		[DataKey]
		public virtual string Name { get; set; }
    
		/// <summary>
		///     Can be any value or zero ("0"), integer form is just a recommendation
		/// </summary>
		[Required]
		[DataKey]
		public virtual string Value { get; set; }
    
	}
}
