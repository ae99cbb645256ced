/*
 * Describes one ADS_SIA_Language row, keyed by the integer LanguageCode, with a display name and
 * three required integer columns.
 */
using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
	[DebuggerDisplay("Msi ADS_SIA_Language Table Class")]
    public class ADS_SIA_LanguageMsi
    {
		[Required]
		[DataKey]
		[Key]
		public virtual int LanguageCode { get; set; }
    
		[MaxLength(72)]
		[Required]
		[DataKey]
		public virtual string Name { get; set; }
    
		/// <summary>
		/// These three are plain ints rather than bools, so unset values read as 0.
		/// </summary>
		[Required]
		[DataKey]
		public virtual int SetupLanguage { get; set; }
    
		[Required]
		[DataKey]
		public virtual int PackageLanguage { get; set; }
    
		[Required]
		[DataKey]
		public virtual int DefaultLanguage { get; set; }
    
	}
}
