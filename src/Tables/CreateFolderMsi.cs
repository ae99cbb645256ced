/*
 * Holds one CreateFolder row whose two key columns GetKey joins into one composite key string.
 */
using System;
using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
    [DebuggerDisplay ("Msi CreateFolder Table Class")]
    public class CreateFolderMsi
    {
        [Key]
        [MaxLength (255)]
        [Required]
        [DataKey]
        public virtual String Directory_ { get; set; }
        
        [Key]
        [MaxLength (255)]
        [Required]
        [DataKey]
        public virtual String Component_ { get; set; }
        
        /// <summary>
        /// A null column adds nothing, since C# concatenation treats null as empty, so the key then
        /// starts or ends with the delimiter.
        /// </summary>
        [KeyCreation]
		public String GetKey() { return this.Directory_ + COREDEFINES.KEY_ATT_DELIMITER + this.Component_; }
        
    }
}
