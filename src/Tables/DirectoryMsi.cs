/*
 * Holds one Directory row: the directory key, an optional parent directory key and a required
 * default directory name, each declared up to 255 characters.
 */
using System;
using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
    [DebuggerDisplay ("Msi Directory Table Class")]
    public class DirectoryMsi
    {
        [Key]
        [MaxLength (255)]
        [Required]
        [DataKey]
        public virtual String Directory { get; set; }
        
        /// <summary>
        /// Left null, no parent directory is named.
        /// </summary>
        [MaxLength (255)]
        [DataKey]
        public virtual String Directory_Parent { get; set; }
        
        [MaxLength (255)]
        [Required]
        [DataKey]
        public virtual String DefaultDir { get; set; }
        
    }
}
