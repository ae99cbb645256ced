/*
 * Describes one signature row keyed by Signature: a required file name plus optional bounds on
 * version, size and date, and an optional language list.
 */
using Siemens.Automation.Setup.Core.Data.Annotations;
using System.Diagnostics;

namespace Siemens.Automation.Setup.Core.Tables
{
    [DebuggerDisplay("Msi Signature Table Class")]
    public class SignatureMsi
    {
        [Key]
        [MaxLength(72)]
        [Required]
        [DataKey]
        public virtual string Signature { get; set; }

        [MaxLength(255)]
        [Required]
        [DataKey]
        public virtual string FileName { get; set; }

        /// <summary>
        /// Versions are stored as text of at most 20 characters, not as parsed numbers.
        /// </summary>
        [MaxLength(20)]
        [DataKey]
        public virtual string MinVersion { get; set; }

        [MaxLength(20)]
        [DataKey]
        public virtual string MaxVersion { get; set; }

        /// <summary>
        /// The size and date bounds are plain ints, so each one reads 0 when unset.
        /// </summary>
        [DataKey]
        public virtual int MinSize { get; set; }

        [DataKey]
        public virtual int MaxSize { get; set; }

        [DataKey]
        public virtual int MinDate { get; set; }

        [DataKey]
        public virtual int MaxDate { get; set; }

        [MaxLength(255)]
        [DataKey]
        public virtual string Languages { get; set; }
    }
}
