using System;

using Siemens.Automation.Setup.Core.Data;

namespace Siemens.Automation.Setup.Core.Tables
{
    /// <summary>
    /// Msi MIME Table Class
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Msi MIME Table Class")]
    public class MIMEMsi
    {
        /// <summary>
        // Gets or sets the ContentType Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.Key]
        [Data.Annotations.MaxLength(64)]
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual string ContentType { get; set; }

        /// <summary>
        // Gets or sets the Extension_ Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(255)]
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual string Extension_ { get; set; }

        /// <summary>
        // Gets or sets the CLSID Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(38)]
        [Data.Annotations.DataKey]
        public virtual System.Guid CLSID { get; set; }
    }
}
