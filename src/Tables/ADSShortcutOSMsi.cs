/*
 * Holds one ADSShortcutOS table row as a plain property bag, with one settable property per
 * column. The annotations mark Shortcut as the key, flag the required columns and record each
 * string's maximum length. The columns match ADS_ShortcutMsi except the last one, which is
 * ISComments here instead of Condition.
 */
using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
	[DebuggerDisplay("Msi ADSShortcutOS Table Class")]
    public class ADSShortcutOSMsi
    {
        /// <summary>
        /// This has no annotations and is not virtual, unlike every column property, so it stays
        /// outside the DataKey-marked column set.
        /// </summary>
        public bool IsDesktop { get; set; }
        
        [Key]
		[Required]
		[MaxLength(72)]
		[DataKey]
		public virtual string Shortcut { get; set; }
    
		[Required]
		[MaxLength(72)]
		[DataKey]
		public virtual string Directory_ { get; set; }
    
		[Required]
		[MaxLength(128)]
		[DataKey]
		public virtual string Name { get; set; }
    
		[Required]
		[MaxLength(255)]
		[DataKey]
		public virtual string Component_ { get; set; }
    
		[Required]
		[MaxLength(255)]
		[DataKey]
		public virtual string Target { get; set; }
    
		[MaxLength(255)]
		[DataKey]
		public virtual string Arguments { get; set; }
    
		[MaxLength(255)]
		[DataKey]
		public virtual string Description { get; set; }
    
		/// <summary>
		/// Hotkey is nullable, so a missing hotkey stays distinct from zero, while the unset
		/// IconIndex and ShowCmd read as 0.
		/// </summary>
		[DataKey]
		public virtual int? Hotkey { get; set; }
    
		[MaxLength(144)]
		[DataKey]
		public virtual string Icon_ { get; set; }
    
		[DataKey]
		public virtual int IconIndex { get; set; }
    
		[DataKey]
		public virtual int ShowCmd { get; set; }
    
		[MaxLength(72)]
		[DataKey]
		public virtual string WkDir { get; set; }
    
		[MaxLength(255)]
		[DataKey]
		public virtual string ISComments { get; set; }
    
	}
}
