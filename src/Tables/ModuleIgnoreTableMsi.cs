/*
 * Holds one ModuleIgnoreTable row whose single column, a table name of up to 72 characters, is its
 * required key.
 */
using System;
using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
    [DebuggerDisplay ("Msi ModuleIgnoreTable Table Class")]
    public class ModuleIgnoreTableMsi
    {
        [Key]
        [MaxLength (72)]
        [Required]
        [DataKey]
        public virtual String Table { get; set; }
        
    }
}
