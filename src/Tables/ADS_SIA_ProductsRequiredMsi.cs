using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
	/// <summary>
	/// Entity for ADS_SIA_ProductsRequired, keyed by Index.
	/// </summary>
	[DebuggerDisplay("Msi ADS_SIA_ProductsRequired Table Class")]
    public class ADS_SIA_ProductsRequiredMsi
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
		/// Both version bounds are Required, up to 255 characters each.
		/// </summary>
		[Required]
		[MaxLength(255)]
		[DataKey]
		public virtual string VersionMin { get; set; }
    
		[Required]
		[MaxLength(255)]
		[DataKey]
		public virtual string VersionMax { get; set; }
    
		/// <summary>
		/// The only property that passes its column name explicitly to DataKey; it is stored as
		/// text of up to 16 characters, not as a bool.
		/// </summary>
		[Required]
		[MaxLength(16)]
		[DataKey("Required")]
		public virtual string Required { get; set; }
    
	}
}
