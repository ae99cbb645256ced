/*
 * Describes one SFP catalog row: a required name and two optional text columns with no declared
 * length limit.
 */
using Siemens.Automation.Setup.Core.Data.Annotations;
using System.Diagnostics;

namespace Siemens.Automation.Setup.Core.Tables
{
    [DebuggerDisplay("Msi SFPCatalog Table Class")]
    public class SFPCatalogMsi
    {
        /// <summary>
        /// No column carries Key, so no identity column is marked.
        /// </summary>
        [MaxLength(255)]
        [Required]
        [DataKey]
        public virtual string SFPCatalog { get; set; }

        [DataKey]
        public virtual string Catalog { get; set; }

        [DataKey]
        public virtual string Dependency { get; set; }
    }
}
