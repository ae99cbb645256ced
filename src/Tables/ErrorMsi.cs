/*
 * Holds one Error row pairing an integer error number, used as the key, with an optional message
 * string that has no declared maximum length.
 */
using System;
using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
    [DebuggerDisplay ("Msi Error Table Class")]
    public class ErrorMsi
    {
        [Key]
        [Required]
        [DataKey]
        public virtual int Error { get; set; }
        
        [DataKey]
        public virtual String Message { get; set; }
        
    }
}
