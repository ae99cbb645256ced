/*
 * Models one row of the Windows Installer Verb table, tying a verb, its sequence, and its command
 * and argument text to an extension.
 */
using Siemens.Automation.Setup.Core.Data.Annotations;
using System.Diagnostics;

namespace Siemens.Automation.Setup.Core.Tables
{
    [DebuggerDisplay("Msi Verb Table Class")]
    public class VerbMsi
    {
        /// <summary>
        /// Extension_ and Verb are required, but neither carries a Key attribute.
        /// </summary>
        [Required]
        [DataKey]
        [MaxLength(255)]
        public virtual string Extension_ { get; set; }

        [Required]
        [DataKey]
        [MaxLength(32)]
        public virtual string Verb { get; set; }

        [DataKey]
        public virtual int Sequence { get; set; }

        [DataKey]
        [MaxLength(255)]
        public virtual string Command { get; set; }

        [DataKey]
        [MaxLength(255)]
        public virtual string Argument { get; set; }
    }
}
