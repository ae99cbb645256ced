using Siemens.Automation.Setup.Core.Data;

namespace Siemens.Automation.Setup.Core.Tables
{
    /// <summary>
    /// Msi ODBCTranslator Table Class
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Msi ODBCTranslator Table Class")]
    public class ODBCTranslatorMsi
    {
        /// <summary>
        // Gets or sets the Translator Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.Key]
        [Data.Annotations.MaxLength(72)]
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual string Translator { get; set; }

        /// <summary>
        // Gets or sets the Component_ Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(255)]
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual string Component_ { get; set; }

        /// <summary>
        // Gets or sets the Description Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(255)]
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual string Description { get; set; }

        /// <summary>
        // Gets or sets the File_ Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(255)]
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual string File_ { get; set; }

        /// <summary>
        // Gets or sets the File_Setup Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(255)]
        [Data.Annotations.DataKey]
        public virtual string File_Setup { get; set; }
    }
}
