/*
 * Describes one patch-table row as annotated properties and builds one composite key string from
 * its two key columns.
 */
using Siemens.Automation.Setup.Core.Data;
using Siemens.Automation.Setup.Core.Data.Annotations;
using System.Diagnostics;

namespace Siemens.Automation.Setup.Core.Tables
{
    [DebuggerDisplay("Msi Patch Table Class")]
    public class PatchMsi
    {
        /// <summary>
        /// File_ and Sequence both carry Key, so a row is identified by the pair, and GetKey joins
        /// that same pair.
        /// </summary>
        [Key]
        [MaxLength(255)]
        [Required]
        [DataKey]
        public virtual string File_ { get; set; }

        [Key]
        [Required]
        [DataKey]
        public virtual int Sequence { get; set; }

        [Required]
        [DataKey]
        public virtual int PatchSize { get; set; }

        [Required]
        [DataKey]
        public virtual int Attributes { get; set; }

        [DataKey]
        public virtual string Header { get; set; }

        [MaxLength(38)]
        [DataKey]
        public virtual string StreamRef_ { get; set; }

        /// <summary>
        /// Example: File_ "a.dll" and Sequence 2 give "a.dll", then the delimiter, then "2"; a null
        /// File_ concatenates as an empty string.
        /// </summary>
        [KeyCreation]
        public string GetKey()
        {
            return File_ + COREDEFINES.KEY_ATT_DELIMITER + Sequence;
        }
    }
}
