/*
 * Describes one radio-button row: the owning property and an order number form the key, followed
 * by value, position, size, text and help, and GetKey joins the key pair into one string.
 */
using Siemens.Automation.Setup.Core.Data;
using Siemens.Automation.Setup.Core.Data.Annotations;
using System.Diagnostics;

namespace Siemens.Automation.Setup.Core.Tables
{
    [DebuggerDisplay("Msi RadioButton Table Class")]
    public class RadioButtonMsi
    {
        [Key]
        [MaxLength(72)]
        [Required]
        [DataKey]
        public virtual string Property { get; set; }

        /// <summary>
        /// Order is the second Key column; two buttons with the same Property get different GetKey
        /// results only if their Order values differ.
        /// </summary>
        [Key]
        [Required]
        [DataKey]
        public virtual int Order { get; set; }

        [MaxLength(64)]
        [Required]
        [DataKey]
        public virtual string Value { get; set; }

        [Required]
        [DataKey]
        public virtual int X { get; set; }

        [Required]
        [DataKey]
        public virtual int Y { get; set; }

        [Required]
        [DataKey]
        public virtual int Width { get; set; }

        [Required]
        [DataKey]
        public virtual int Height { get; set; }

        [MaxLength(255)]
        [DataKey]
        public virtual string Text { get; set; }

        [MaxLength(50)]
        [DataKey]
        public virtual string Help { get; set; }

        /// <summary>
        /// Example: Property "MODE" and Order 1 give "MODE", then the delimiter, then "1".
        /// </summary>
        [KeyCreation]
        public string GetKey()
        {
            return Property + COREDEFINES.KEY_ATT_DELIMITER + Order;
        }
    }
}
