using Siemens.Automation.Setup.Core.Data;

namespace Siemens.Automation.Setup.Core.Tables
{
    /// <summary>
    /// Msi Media Table Class
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Msi Media Table Class")]
    public class MediaMsi
    {
        /// <summary>
        // Gets or sets the DiskId Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.Key]
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual int DiskId { get; set; }

        /// <summary>
        // Gets or sets the LastSequence Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual int LastSequence { get; set; }

        /// <summary>
        // Gets or sets the DiskPrompt Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(64)]
        [Data.Annotations.DataKey]
        public virtual string DiskPrompt { get; set; }

        /// <summary>
        // Gets or sets the Cabinet Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(255)]
        [Data.Annotations.DataKey]
        public virtual string Cabinet { get; set; }

        /// <summary>
        // Gets or sets the VolumeLabel Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(32)]
        [Data.Annotations.DataKey]
        public virtual string VolumeLabel { get; set; }

        /// <summary>
        // Gets or sets the Source Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(32)]
        [Data.Annotations.DataKey]
        public virtual string Source { get; set; }
    }
}
