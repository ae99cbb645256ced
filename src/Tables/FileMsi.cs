/*
 * Holds one File row: the file key, its component, name, size, optional version and language, an
 * attributes integer and a sequence number.
 */
using System;
using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
    [DebuggerDisplay ("Msi File Table Class")]
    public class FileMsi
    {
        [Key]
        [MaxLength (255)]
        [Required]
        [DataKey]
        public virtual String File { get; set; }
        
        [MaxLength (255)]
        [Required]
        [DataKey]
        public virtual String Component_ { get; set; }
        
        [MaxLength (255)]
        [Required]
        [DataKey]
        public virtual String FileName { get; set; }
        
        /// <summary>
        /// FileSize is a long, so sizes beyond the int range fit; it reads 0 when unset.
        /// </summary>
        [Required]
        [DataKey]
        public virtual long FileSize { get; set; }
        
        [MaxLength (72)]
        [DataKey]
        public virtual String Version { get; set; }
        
        [MaxLength (72)]
        [DataKey]
        public virtual String Language { get; set; }
        
        [DataKey]
        public virtual int Attributes { get; set; }
        
        /// <summary>
        /// Sequence and Attributes are ints and default to 0; only Sequence is marked required.
        /// </summary>
        [Required]
        [DataKey]
        public virtual int Sequence { get; set; }
    }
}
