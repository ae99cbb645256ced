/*
 * Holds one DuplicateFile row: its own key, the component and file it refers to, and an optional
 * destination name and folder.
 */
using System;
using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
    [DebuggerDisplay ("Msi DuplicateFile Table Class")]
    public class DuplicateFileMsi
    {
        /// <summary>
        /// The key and DestFolder are limited to 72 characters, while the component, file and
        /// destination name columns allow 255.
        /// </summary>
        [Key]
        [MaxLength (72)]
        [Required]
        [DataKey]
        public virtual String FileKey { get; set; }
        
        [MaxLength (255)]
        [Required]
        [DataKey]
        public virtual String Component_ { get; set; }
        
        [MaxLength (255)]
        [Required]
        [DataKey]
        public virtual String File_ { get; set; }
        
        [MaxLength (255)]
        [DataKey]
        public virtual String DestName { get; set; }
        
        [MaxLength (72)]
        [DataKey]
        public virtual String DestFolder { get; set; }
        
    }
}
