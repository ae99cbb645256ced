/*
 * Describes one ADS_AppendRegistry row: an integer root, a key path, an optional value name, the
 * text to append and the owning component. No column carries Key.
 */
using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
	[DebuggerDisplay("Msi ADS_AppendRegistry Table Class")]
    public class ADS_AppendRegistryMsi
    {
		[Required]
		[DataKey]
		public virtual int Root { get; set; }
    
		/// <summary>
		/// This is required but, unlike the other strings here, has no declared maximum length.
		/// </summary>
		[Required]
		[DataKey]
		public virtual string Key { get; set; }
    
		[MaxLength(255)]
		[DataKey]
		public virtual string Name { get; set; }
    
		[MaxLength(255)]
		[DataKey]
		public virtual string AppendValue { get; set; }
    
		[MaxLength(72)]
		[Required]
		[DataKey]
		public virtual string _Component { get; set; }
    
	}
}
