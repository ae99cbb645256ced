using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
	/// <summary>
	/// Entity for ADS_SIA_ProductsForbidden; the same columns as ProductsRequired without the
	/// Required column.
	/// </summary>
	[DebuggerDisplay("Msi ADS_SIA_ProductsForbidden Table Class")]
    public class ADS_SIA_ProductsForbiddenMsi
    {
		[Required]
		[DataKey]
		[Key]
		public virtual int Index { get; set; }
    
		/// <summary>
		/// Limited to 50 characters.
		/// </summary>
		[MaxLength(50)]
		[Required]
		[DataKey]
		public virtual string ShortName { get; set; }
    
		/// <summary>
		///     In fact this information could be retrieved using ShortName above but good for output/ / collecting data .... ;-)
		/// </summary>
		[Required]
		[DataKey]
		public virtual string NameDispl { get; set; }
    
		/// <summary>
		/// Unlike in the Conditions table, both version bounds are Required here.
		/// </summary>
		[Required]
		[MaxLength(255)]
		[DataKey]
		public virtual string VersionMin { get; set; }
    
		[Required]
		[MaxLength(255)]
		[DataKey]
		public virtual string VersionMax { get; set; }
    
	}
}
