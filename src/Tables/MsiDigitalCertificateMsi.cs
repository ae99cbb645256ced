using Siemens.Automation.Setup.Core.Data;

namespace Siemens.Automation.Setup.Core.Tables
{
    /// <summary>
    /// Msi MsiDigitalCertificate Table Class
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Msi MsiDigitalCertificate Table Class")]
    public class MsiDigitalCertificateMsi
    {
        /// <summary>
        // Gets or sets the DigitalCertificate Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.Key]
        [Data.Annotations.MaxLength(72)]
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual string DigitalCertificate { get; set; }

        /// <summary>
        // Gets or sets the CertData Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual byte[] CertData { get; set; }
    }
}
