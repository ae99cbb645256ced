using Siemens.Automation.Setup.Core.Data;

namespace Siemens.Automation.Setup.Core.Tables
{
    /// <summary>
    /// Msi ODBCDataSource Table Class
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Msi ODBCDataSource Table Class")]
    public class ODBCDataSourceMsi
    {
        /// <summary>
        // Gets or sets the DataSource Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.Key]
        [Data.Annotations.MaxLength(255)]
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual string DataSource { get; set; }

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
        // Gets or sets the DriverDescription Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(255)]
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual string DriverDescription { get; set; }

        /// <summary>
        // Gets or sets the Registration Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual int Registration { get; set; }
    }
}
