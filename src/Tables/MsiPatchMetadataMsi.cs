using Siemens.Automation.Setup.Core.Data;

namespace Siemens.Automation.Setup.Core.Tables
{
    /// <summary>
    /// Msi MsiPatchMetadata Table Class
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Msi MsiPatchMetadata Table Class")]
    public class MsiPatchMetadataMsi
    {
        /// <summary>
        // Gets or sets the PatchConfiguration_ Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(72)]
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual string PatchConfiguration_ { get; set; }

        /// <summary>
        // Gets or sets the Company Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(72)]
        [Data.Annotations.DataKey]
        public virtual string Company { get; set; }

        /// <summary>
        // Gets or sets the Property Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(72)]
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual string Property { get; set; }

        /// <summary>
        // Gets or sets the Value Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.DataKey]
        public virtual string Value { get; set; }
    }
}
