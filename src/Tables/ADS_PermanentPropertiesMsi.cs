/*
 * Maps the one-column ADS_PermanentProperties table, where each row is a required property name
 * that also serves as its key.
 */
using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
    [DebuggerDisplay("Msi ADS_PermanentProperties Table Class")]
    public class ADS_PermanentPropertiesMsi
    {
        [Required]
        [DataKey]
        [Key]
        public virtual string Property { get; set; }
    }
}
