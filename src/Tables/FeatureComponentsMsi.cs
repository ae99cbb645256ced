/*
 * Holds one FeatureComponents row linking a component to a feature; both columns are keys and
 * GetKey joins them into one composite key string.
 */
using System;
using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
    [DebuggerDisplay ("Msi FeatureComponents Table Class")]
    public class FeatureComponentsMsi
    {
        [MaxLength (255)]
        [Required]
        [DataKey]
        [Key]
        public virtual String Component_ { get; set; }
        
        [MaxLength (72)]
        [Required]
        [DataKey]
        [Key]
        public virtual String Feature_ { get; set; }
        
        /// <summary>
        /// Component comes first, then the delimiter, then feature; swapping them would change
        /// every key.
        /// </summary>
        [KeyCreation]
		public String GetKey() { return this.Component_ + COREDEFINES.KEY_ATT_DELIMITER + this.Feature_; }
        
    }
}
