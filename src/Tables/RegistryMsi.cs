/*
 * Describes one registry row keyed by its Registry identifier: a root number, a key path, an
 * optional name and value, and the required owning component.
 */
using Siemens.Automation.Setup.Core.Data.Annotations;
using System.Diagnostics;

namespace Siemens.Automation.Setup.Core.Tables
{
    [DebuggerDisplay("Msi Registry Table Class")]
    public class RegistryMsi
    {
        [Key]
        [MaxLength(255)]
        [Required]
        [DataKey]
        public virtual string Registry { get; set; }

        [Required]
        [DataKey]
        public virtual int Root { get; set; }

        [MaxLength(255)]
        [Required]
        [DataKey]
        public virtual string Key { get; set; }

        [MaxLength(255)]
        [DataKey]
        public virtual string Name { get; set; }

        /// <summary>
        /// Value has no MaxLength, unlike the other text columns here, so no length limit is
        /// declared for it.
        /// </summary>
        [DataKey]
        public virtual string Value { get; set; }

        [MaxLength(255)]
        [Required]
        [DataKey]
        public virtual string Component_ { get; set; }
    }
}
