/*
 * Describes one patch-package row: a patch identifier held as a Guid and marked Key, plus a
 * required media number.
 */
using Siemens.Automation.Setup.Core.Data.Annotations;
using System;
using System.Diagnostics;

namespace Siemens.Automation.Setup.Core.Tables
{
    [DebuggerDisplay("Msi PatchPackage Table Class")]
    public class PatchPackageMsi
    {
        /// <summary>
        /// MaxLength 38 matches the length of a Guid's braced text form.
        /// </summary>
        [Key]
        [MaxLength(38)]
        [Required]
        [DataKey]
        public virtual Guid PatchId { get; set; }

        [Required]
        [DataKey]
        public virtual int Media_ { get; set; }
    }
}
