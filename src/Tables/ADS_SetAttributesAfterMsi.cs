using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
	/// <summary>
	/// Entity for ADS_SetAttributesAfter; its properties are not virtual, unlike the matching
	/// Before table.
	/// </summary>
	[DebuggerDisplay("Msi ADS_SetAttributesAfter Table Class")]
    public class ADS_SetAttributesAfterMsi
    {
		/// <summary>
		///     Full path is required as ADS provides variables for all used directories
		/// </summary>
		[Required]
		[DataKey]
		public string Path { get; set; }
    
		/// <summary>
		/// Limited to 10 characters; Path and Function are Required.
		/// </summary>
		[MaxLength(10)]
		[DataKey]
		public string Attributes { get; set; }
    
		[MaxLength(20)]
		[Required]
		[DataKey]
		public string Function { get; set; }
    
		/// <summary>
		/// Optional and without a length limit.
		/// </summary>
		[DataKey]
		public string Condition { get; set; }
    
	}
}
