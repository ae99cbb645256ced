/*
 * Models one row of the Windows Installer UIText table, pairing a required key of up to 72
 * characters with up to 255 characters of text.
 */
using Siemens.Automation.Setup.Core.Data.Annotations;
using System.Diagnostics;

namespace Siemens.Automation.Setup.Core.Tables
{
    [DebuggerDisplay("Msi UIText Table Class")]
    public class UITextMsi
    {
        [Key]
        [Required]
        [DataKey]
        [MaxLength(72)]
        public virtual string Key { get; set; }

        [DataKey]
        [MaxLength(255)]
        public virtual string Text { get; set; }
    }
}
