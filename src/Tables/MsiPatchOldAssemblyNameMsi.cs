using Siemens.Automation.Setup.Core.Data;

namespace Siemens.Automation.Setup.Core.Tables
{
    /// <summary>
    /// Msi MsiPatchOldAssemblyName Table Class
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Msi MsiPatchOldAssemblyName Table Class")]
    public class MsiPatchOldAssemblyNameMsi
    {
        /// <summary>
        // Gets or sets the Assembly Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(72)]
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual string Assembly { get; set; }

        /// <summary>
        // Gets or sets the Name Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(255)]
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual string Name { get; set; }

        /// <summary>
        // Gets or sets the Value Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(255)]
        [Data.Annotations.DataKey]
        public virtual string Value { get; set; }
    }
}
