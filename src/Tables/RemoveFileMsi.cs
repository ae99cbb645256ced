/*
 * Describes one remove-file row keyed by FileKey, tying a required component and directory
 * property to an optional file name and a required install-mode number.
 */
using Siemens.Automation.Setup.Core.Data.Annotations;
using System.Diagnostics;

namespace Siemens.Automation.Setup.Core.Tables
{
    [DebuggerDisplay("Msi RemoveFile Table Class")]
    public class RemoveFileMsi
    {
        [Key]
        [MaxLength(72)]
        [Required]
        [DataKey]
        public virtual string FileKey { get; set; }

        [MaxLength(255)]
        [Required]
        [DataKey]
        public virtual string Component_ { get; set; }

        /// <summary>
        /// FileName is the only non-key column without Required, so it may be null.
        /// </summary>
        [MaxLength(255)]
        [DataKey]
        public virtual string FileName { get; set; }

        [MaxLength(72)]
        [Required]
        [DataKey]
        public virtual string DirProperty { get; set; }

        [Required]
        [DataKey]
        public virtual int InstallMode { get; set; }
    }
}
