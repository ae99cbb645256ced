/*
 * Models one row of the Windows Installer TextStyle table, with each column as a virtual property
 * tagged with annotation attributes.
 */
using Siemens.Automation.Setup.Core.Data.Annotations;
using System.Diagnostics;

namespace Siemens.Automation.Setup.Core.Tables
{
    [DebuggerDisplay("Msi TextStyle Table Class")]
    public class TextStyleMsi
    {
        /// <summary>
        /// TextStyle is the only column here marked as the key, and it is capped at 72 characters.
        /// </summary>
        [Key]
        [Required]
        [DataKey]
        [MaxLength(72)]
        public virtual string TextStyle { get; set; }

        [Required]
        [DataKey]
        [MaxLength(32)]
        public virtual string FaceName { get; set; }

        [Required]
        [DataKey]
        public virtual int Size { get; set; }

        [DataKey]
        public virtual int Color { get; set; }

        [DataKey]
        public virtual int StyleBits { get; set; }
    }
}
