/*
 * Holds one Environment row: a key up to 72 characters, a required variable name, an optional
 * value and the component it belongs to.
 */
using System;
using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
    [DebuggerDisplay ("Msi Environment Table Class")]
    public class EnvironmentMsi
    {
        [Key]
        [MaxLength (72)]
        [Required]
        [DataKey]
        public virtual String Environment { get; set; }
        
        [MaxLength (255)]
        [Required]
        [DataKey]
        public virtual String Name { get; set; }
        
        /// <summary>
        /// Value is the only column here that is neither key nor required, so it may stay null.
        /// </summary>
        [MaxLength (255)]
        [DataKey]
        public virtual String Value { get; set; }
        
        [MaxLength (255)]
        [Required]
        [DataKey]
        public virtual String Component_ { get; set; }
        
    }
}
