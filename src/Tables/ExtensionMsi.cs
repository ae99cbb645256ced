/*
 * Holds one Extension row: a required extension and component, optional ProgId_ and MIME_
 * references, and a required Feature_ of at most 38 characters.
 */
using System;
using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
    [DebuggerDisplay ("Msi Extension Table Class")]
    public class ExtensionMsi
    {
        /// <summary>
        /// No property carries [Key] here, so the extension alone is not declared as the row's key.
        /// </summary>
        [MaxLength (255)]
        [Required]
        [DataKey]
        public virtual String Extension { get; set; }
        
        [MaxLength (255)]
        [Required]
        [DataKey]
        public virtual String Component_ { get; set; }
        
        [MaxLength (255)]
        [DataKey]
        public virtual String ProgId_ { get; set; }
        
        [MaxLength (64)]
        [DataKey]
        public virtual String MIME_ { get; set; }
        
        [MaxLength (38)]
        [Required]
        [DataKey]
        public virtual String Feature_ { get; set; }
    }
}
