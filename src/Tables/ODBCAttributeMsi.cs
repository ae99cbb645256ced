using System;

using Siemens.Automation.Setup.Core.Data;

namespace Siemens.Automation.Setup.Core.Tables
{
    /// <summary>
    /// Msi ODBCAttribute Table Class
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Msi ODBCAttribute Table Class")]
    public class ODBCAttributeMsi
    {
        /// <summary>
        // Gets or sets the Driver_ Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(72)]
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual string Driver_ { get; set; }

        /// <summary>
        // Gets or sets the Attribute Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(40)]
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
