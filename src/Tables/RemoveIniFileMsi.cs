/*
 * Describes one row, keyed by RemoveIniFile, that removes an INI-file entry: it locates a section
 * and key in a named file and records an action number and the owning component.
 */
using Siemens.Automation.Setup.Core.Data.Annotations;
using System.Diagnostics;

namespace Siemens.Automation.Setup.Core.Tables
{
    [DebuggerDisplay("Msi RemoveIniFile Table Class")]
    public class RemoveIniFileMsi
    {
        [Key]
        [MaxLength(72)]
        [Required]
        [DataKey]
        public virtual string RemoveIniFile { get; set; }

        [MaxLength(255)]
        [Required]
        [DataKey]
        public virtual string FileName { get; set; }

        /// <summary>
        /// DirProperty, unlike FileName, is optional, so a row may give a file name with no
        /// directory property.
        /// </summary>
        [MaxLength(72)]
        [DataKey]
        public virtual string DirProperty { get; set; }

        [MaxLength(96)]
        [Required]
        [DataKey]
        public virtual string Section { get; set; }

        [MaxLength(128)]
        [Required]
        [DataKey]
        public virtual string Key { get; set; }

        /// <summary>
        /// Value is optional and limited to 255 characters.
        /// </summary>
        [MaxLength(255)]
        [DataKey]
        public virtual string Value { get; set; }

        [Required]
        [DataKey]
        public virtual int Action { get; set; }

        [MaxLength(255)]
        [Required]
        [DataKey]
        public virtual string Component_ { get; set; }
    }
}
