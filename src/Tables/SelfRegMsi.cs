/*
 * Describes one self-registration row: a required file reference and an integer cost, with no
 * column marked Key.
 */
using Siemens.Automation.Setup.Core.Data.Annotations;
using System.Diagnostics;

namespace Siemens.Automation.Setup.Core.Tables
{
    [DebuggerDisplay("Msi SelfReg Table Class")]
    public class SelfRegMsi
    {
        [MaxLength(255)]
        [Required]
        [DataKey]
        public virtual string File_ { get; set; }

        [DataKey]
        public virtual int Cost { get; set; }
    }
}
