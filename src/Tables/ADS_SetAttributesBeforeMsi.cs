using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
	/// <summary>
	/// Entity for ADS_SetAttributesBefore, the same columns as ADS_SetAttributesAfter; neither
	/// declares a Key.
	/// </summary>
	[DebuggerDisplay("Msi ADS_SetAttributesBefore Table Class")]
    public class ADS_SetAttributesBeforeMsi
    {
		/// <summary>
		///     Full path is required as ADS provides variables for all used directories
		/// </summary>
		[Required]
		[DataKey]
		public virtual string Path { get; set; }
    
		/// <summary>
		/// Limited to 10 characters; Path and Function are Required.
		/// </summary>
		[MaxLength(10)]
		[DataKey]
		public virtual string Attributes { get; set; }
    
		[MaxLength(20)]
		[Required]
		[DataKey]
		public virtual string Function { get; set; }
    
		/// <summary>
		/// Optional and without a length limit.
		/// </summary>
		[DataKey]
		public virtual string Condition { get; set; }
    
	}
}
