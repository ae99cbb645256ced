using Siemens.Automation.Setup.Core.Data;

namespace Siemens.Automation.Setup.Core.Tables
{
    /// <summary>
    /// Msi MsiDigitalSignature Table Class
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Msi MsiDigitalSignature Table Class")]
    public class MsiDigitalSignatureMsi
    {
        /// <summary>
        // Gets or sets the Table Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(32)]
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual string Table { get; set; }

        /// <summary>
        // Gets or sets the SignObject Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(72)]
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual string SignObject { get; set; }

        /// <summary>
        // Gets or sets the DigitalCertificate_ Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(72)]
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual string DigitalCertificate_ { get; set; }

        /// <summary>
        // Gets or sets the Hash Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.DataKey]
        public virtual string Hash { get; set; }
    }
}
