using Siemens.Automation.Setup.Core.Data;

namespace Siemens.Automation.Setup.Core.Tables
{
    /// <summary>
    /// Msi MsiPatchCertificate Table Class
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Msi MsiPatchCertificate Table Class")]
    public class MsiPatchCertificateMsi
    {
        /// <summary>
        // Gets or sets the PatchCertificate Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.Key]
        [Data.Annotations.MaxLength(72)]
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual string PatchCertificate { get; set; }

        /// <summary>
        // Gets or sets the DigitalCertificate_ Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(72)]
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual string DigitalCertificate_ { get; set; }
    }
}
