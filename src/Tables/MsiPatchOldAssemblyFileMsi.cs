using Siemens.Automation.Setup.Core.Data;

namespace Siemens.Automation.Setup.Core.Tables
{
    /// <summary>
    /// Msi MsiPatchOldAssemblyFile Table Class
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Msi MsiPatchOldAssemblyFile Table Class")]
    public class MsiPatchOldAssemblyFileMsi
    {
        /// <summary>
        // Gets or sets the File_ Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(255)]
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual string File_ { get; set; }

        /// <summary>
        // Gets or sets the Assembly_ Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(72)]
        [Data.Annotations.DataKey]
        public virtual string Assembly_ { get; set; }
    }
}
