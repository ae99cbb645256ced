using Siemens.Automation.Setup.Core.Data;

namespace Siemens.Automation.Setup.Core.Tables
{
    /// <summary>
    /// Msi MsiAssemblyName Table Class
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Msi MsiAssemblyName Table Class")]
    public class MsiAssemblyNameMsi
    {
        /// <summary>
        // Gets or sets the Component_ Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(255)]
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        [Data.Annotations.Key]
        public virtual string Component_ { get; set; }

        /// <summary>
        // Gets or sets the Name Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(255)]
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        [Data.Annotations.Key]
        public virtual string Name { get; set; }

        /// <summary>
        // Gets or sets the Value Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(255)]
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual string Value { get; set; }

        /// <summary>
        /// Marks this method as the key builder for the row, so rows are keyed by Component_ and
        /// Name together rather than by either column alone. This matches the two properties that
        /// carry Key here.
        /// </summary>
        [Data.Annotations.KeyCreation]
        public string GetKey()
        {
            // Two rows with the same Component_ and Name yield the same key. A null part adds no
            // text, so a null Component_ gives a key that starts with the delimiter.
            return Component_ + COREDEFINES.KEY_ATT_DELIMITER + Name;
        }
    }
}
