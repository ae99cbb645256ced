using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
	/// <summary>
	/// Entity for the ADS_EraseDirs table, keyed by DirProperty only.
	/// </summary>
	[DebuggerDisplay("Msi ADS_EraseDirs Table Class")]
    public class ADS_EraseDirsMsi
    {
		/// <summary>
		/// Sole Key, so each DirProperty can carry only one Path row here.
		/// </summary>
		[MaxLength(72)]
		[Required]
		[DataKey]
		[Key]
	    public virtual string DirProperty { get; set; }
    
		/// <summary>
		///     Path using variables including file name with extension and optional destination file name
		/// </summary>
		[Required]
		[DataKey]
		public virtual string Path { get; set; }
    
		/// <summary>
		/// Text, limited to 16 characters.
		/// </summary>
		[MaxLength(16)]
		[DataKey]
		public virtual string OnlyEmpty { get; set; }
    
	}
}
