using Siemens.Automation.Setup.Core.Data;

namespace Siemens.Automation.Setup.Core.Tables
{
    /// <summary>
    /// Msi MsiFileHash Table Class
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Msi MsiFileHash Table Class")]
    public class MsiFileHashMsi
    {
        /// <summary>
        // Gets or sets the File_ Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.Key]
        [Data.Annotations.MaxLength(255)]
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual string File_ { get; set; }

        /// <summary>
        // Gets or sets the Options Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual int Options { get; set; }

        /// <summary>
        // Gets or sets the HashPart1 Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual int HashPart1 { get; set; }

        /// <summary>
        // Gets or sets the HashPart2 Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual int HashPart2 { get; set; }

        /// <summary>
        // Gets or sets the HashPart3 Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual int HashPart3 { get; set; }

        /// <summary>
        // Gets or sets the HashPart4 Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual int HashPart4 { get; set; }
    }
}
