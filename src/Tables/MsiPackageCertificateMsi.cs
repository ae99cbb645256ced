using Siemens.Automation.Setup.Core.Data;

namespace Siemens.Automation.Setup.Core.Tables
{
    /// <summary>
    /// Msi MsiPackageCertificate Table Class
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Msi MsiPackageCertificate Table Class")]
    public class MsiPackageCertificateMsi
    {
        /// <summary>
        // Gets or sets the PackageCertificate Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.Key]
        [Data.Annotations.MaxLength(72)]
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual string PackageCertificate { get; set; }

        /// <summary>
        // Gets or sets the DigitalCertificate_ Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(72)]
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual string DigitalCertificate_ { get; set; }
    }
}
