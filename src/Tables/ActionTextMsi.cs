/*
 * Describes one ActionText row, keyed by Action, with an optional description and template.
 */
using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
	[DebuggerDisplay("Msi ActionText Table Class")]
    public class ActionTextMsi
    {
		[Key]
		[Required]
		[MaxLength(72)]
		[DataKey]
		public virtual string Action { get; set; }
    
		/// <summary>
		/// Neither of these has a declared maximum length.
		/// </summary>
		[DataKey]
		public virtual string Description { get; set; }
    
		[DataKey]
		public virtual string Template { get; set; }
    
	}
}
