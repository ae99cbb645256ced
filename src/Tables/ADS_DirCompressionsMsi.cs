using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
	/// <summary>
	/// Entity whose key is made of DirProperty and Path together.
	/// </summary>
	[DebuggerDisplay("Msi ADS_DirCompressions Table Class")]
    public class ADS_DirCompressionsMsi
    {
		[MaxLength(72)]
		[Required]
		[DataKey]
		[Key]
	    public virtual string DirProperty { get; set; }
    
		/// <summary>
		///     Path with file name and extension is unique for every defined file
		/// </summary>
		[Required]
		[DataKey]
		[Key]
		public virtual string Path { get; set; }
    
		[MaxLength(16)]
		[DataKey]
		public virtual string Compress { get; set; }
    
		/// <summary>
		/// Composite key used for this row, for example DirProperty "A" and Path "b" join as A, the
		/// delimiter, then b.
		/// </summary>
		[KeyCreation]
		public string GetKey()
		{
			// The delimiter keeps ("AB","C") and ("A","BC") apart only if neither part contains
			// it.
			return DirProperty + COREDEFINES.KEY_ATT_DELIMITER + Path;
		}
    }
}
