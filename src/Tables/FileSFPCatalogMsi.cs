/*
 * Holds one FileSFPCatalog row pairing a file reference with an SFPCatalog reference, both
 * required strings of up to 255 characters and neither marked [Key].
 */
using System;
using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
    [DebuggerDisplay ("Msi FileSFPCatalog Table Class")]
    public class FileSFPCatalogMsi
    {
        [MaxLength (255)]
        [Required]
        [DataKey]
        public virtual String File_ { get; set; }
        
        [MaxLength (255)]
        [Required]
        [DataKey]
        public virtual String SFPCatalog_ { get; set; }

    }
}
