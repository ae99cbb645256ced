using Siemens.Automation.Setup.Core.Data;

namespace Siemens.Automation.Setup.Core.Tables
{
    /// <summary>
    /// Msi ListBox Table Class
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Msi ListBox Table Class")]
    public class ListBoxMsi
    {
        /// <summary>
        // Gets or sets the Property Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(72)]
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual string Property { get; set; }

        /// <summary>
        // Gets or sets the Order Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual int Order { get; set; }

        /// <summary>
        // Gets or sets the Value Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(64)]
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual string Value { get; set; }

        /// <summary>
        // Gets or sets the Text Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(64)]
        [Data.Annotations.DataKey]
        public virtual string Text { get; set; }
    }
}
