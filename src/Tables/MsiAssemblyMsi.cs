using Siemens.Automation.Setup.Core.Data;

namespace Siemens.Automation.Setup.Core.Tables
{
    /// <summary>
    /// Msi MsiAssembly Table Class
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Msi MsiAssembly Table Class")]
    public class MsiAssemblyMsi
    {
        /// <summary>
        // Gets or sets the Component_ Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(255)]
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        [Data.Annotations.Key]
        public virtual string Component_ { get; set; }

        /// <summary>
        // Gets or sets the Feature_ Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(38)]
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual string Feature_ { get; set; }

        /// <summary>
        // Gets or sets the File_Manifest Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(255)]
        [Data.Annotations.DataKey]
        public virtual string File_Manifest { get; set; }

        /// <summary>
        // Gets or sets the File_Application Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(255)]
        [Data.Annotations.DataKey]
        public virtual string File_Application { get; set; }

        /// <summary>
        // Gets or sets the Attributes Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.DataKey]
        public virtual int Attributes { get; set; }
    }
}
