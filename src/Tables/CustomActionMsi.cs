/*
 * Holds one CustomAction row: a key name of up to 255 characters, a required integer type and
 * optional source and target strings.
 */
using System;
using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
    [DebuggerDisplay ("Msi CustomAction Table Class")]
    public class CustomActionMsi
    {
        [Key]
        [MaxLength (255)]
        [Required]
        [DataKey]
        public virtual String Action { get; set; }
        
        /// <summary>
        /// Being an int, Type can never be null and reads 0 until set.
        /// </summary>
        [Required]
        [DataKey]
        public virtual int Type { get; set; }
        
        [MaxLength (255)]
        [DataKey]
        public virtual String Source { get; set; }
        
        [DataKey]
        public virtual String Target { get; set; }
        
    }
}
