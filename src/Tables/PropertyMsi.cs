/*
 * Describes one property row: a required name of at most 72 characters, marked Key, and an
 * optional Value with no declared length limit.
 */
using Siemens.Automation.Setup.Core.Data.Annotations;
using System.Diagnostics;

namespace Siemens.Automation.Setup.Core.Tables
{
    [DebuggerDisplay("Msi Property Table Class")]
    public class PropertyMsi
    {
        [MaxLength(72)]
        [Required]
        [DataKey]
        [Key]
        public virtual string Property { get; set; }

        [DataKey]
        public virtual string Value { get; set; }
    }
}
