/*
 * Holds one Font row keyed by the File_ reference, with an optional FontTitle of up to 128
 * characters.
 */
using System;
using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
    [DebuggerDisplay ("Msi Font Table Class")]
    public class FontMsi
    {
        [Key]
        [MaxLength (255)]
        [Required]
        [DataKey]
        public virtual String File_ { get; set; }
        
        /// <summary>
        /// May stay null when no title is set.
        /// </summary>
        [MaxLength (128)]
        [DataKey]
        public virtual String FontTitle { get; set; }
    }
}
