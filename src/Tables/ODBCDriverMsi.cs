using Siemens.Automation.Setup.Core.Data;

namespace Siemens.Automation.Setup.Core.Tables
{
    /// <summary>
    /// Msi ODBCDriver Table Class
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Msi ODBCDriver Table Class")]
    public class ODBCDriverMsi
    {
        /// <summary>
        // Gets or sets the Driver Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.Key]
        [Data.Annotations.MaxLength(72)]
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual string Driver { get; set; }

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
        [Data.Annotations.MaxLength(72)]
        [Data.Annotations.DataKey]
        public virtual string File_Setup { get; set; }
    }
}
