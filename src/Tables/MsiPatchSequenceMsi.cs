using Siemens.Automation.Setup.Core.Data;

namespace Siemens.Automation.Setup.Core.Tables
{
    /// <summary>
    /// Msi MsiPatchSequence Table Class
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Msi MsiPatchSequence Table Class")]
    public class MsiPatchSequenceMsi
    {
        /// <summary>
        // Gets or sets the PatchConfiguration_ Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(72)]
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual string PatchConfiguration_ { get; set; }

        /// <summary>
        // Gets or sets the PatchFamily Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual string PatchFamily { get; set; }

        /// <summary>
        // Gets or sets the Target Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.DataKey]
        public virtual string Target { get; set; }

        /// <summary>
        // Gets or sets the Sequence Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual string Sequence { get; set; }

        /// <summary>
        // Gets or sets the Supersede Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual int Supersede { get; set; }
    }
}
