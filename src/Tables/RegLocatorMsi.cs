/*
 * Describes one registry-locator row keyed by Signature_, giving a root number, a key path, an
 * optional value name and a type number.
 */
using Siemens.Automation.Setup.Core.Data.Annotations;
using System.Diagnostics;

namespace Siemens.Automation.Setup.Core.Tables
{
    [DebuggerDisplay("Msi RegLocator Table Class")]
    public class RegLocatorMsi
    {
        [Key]
        [MaxLength(72)]
        [Required]
        [DataKey]
        public virtual string Signature_ { get; set; }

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
        /// Type is not marked Required, but as an int it reads 0 when unset.
        /// </summary>
        [DataKey]
        public virtual int Type { get; set; }
    }
}
