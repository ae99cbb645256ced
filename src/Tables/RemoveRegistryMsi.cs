/*
 * Describes one remove-registry row keyed by RemoveRegistry: a root number, a key path, an
 * optional value name and the required owning component.
 */
using Siemens.Automation.Setup.Core.Data.Annotations;
using System.Diagnostics;

namespace Siemens.Automation.Setup.Core.Tables
{
    [DebuggerDisplay("Msi RemoveRegistry Table Class")]
    public class RemoveRegistryMsi
    {
        [Key]
        [MaxLength(72)]
        [Required]
        [DataKey]
        public virtual string RemoveRegistry { get; set; }

        [Required]
        [DataKey]
        public virtual int Root { get; set; }

        [MaxLength(255)]
        [Required]
        [DataKey]
        public virtual string Key { get; set; }

        /// <summary>
        /// Name is the only optional column, so a row may point at a key without naming a value
        /// under it.
        /// </summary>
        [MaxLength(255)]
        [DataKey]
        public virtual string Name { get; set; }

        [MaxLength(255)]
        [Required]
        [DataKey]
        public virtual string Component_ { get; set; }
    }
}
