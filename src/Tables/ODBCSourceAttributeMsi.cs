using System;

using Siemens.Automation.Setup.Core.Data;

namespace Siemens.Automation.Setup.Core.Tables
{
    /// <summary>
    /// Msi ODBCSourceAttribute Table Class
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Msi ODBCSourceAttribute Table Class")]
    public class ODBCSourceAttributeMsi
    {
        /// <summary>
        // Gets or sets the DataSource_ Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(72)]
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual string DataSource_ { get; set; }

        /// <summary>
        // Gets or sets the Attribute Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(32)]
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual string Attribute { get; set; }

        /// <summary>
        // Gets or sets the Value Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(255)]
        [Data.Annotations.DataKey]
        public virtual string Value { get; set; }
    }
}
