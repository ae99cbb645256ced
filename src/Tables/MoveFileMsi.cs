using Siemens.Automation.Setup.Core.Data;

namespace Siemens.Automation.Setup.Core.Tables
{
    /// <summary>
    /// Msi MoveFile Table Class
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Msi MoveFile Table Class")]
    public class MoveFileMsi
    {
        /// <summary>
        // Gets or sets the FileKey Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.Key]
        [Data.Annotations.MaxLength(72)]
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual string FileKey { get; set; }

        /// <summary>
        // Gets or sets the Component_ Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(255)]
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual string Component_ { get; set; }

        /// <summary>
        // Gets or sets the SourceName Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(255)]
        [Data.Annotations.DataKey]
        public virtual string SourceName { get; set; }

        /// <summary>
        // Gets or sets the DestName Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(255)]
        [Data.Annotations.DataKey]
        public virtual string DestName { get; set; }

        /// <summary>
        // Gets or sets the SourceFolder Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(72)]
        [Data.Annotations.DataKey]
        public virtual string SourceFolder { get; set; }

        /// <summary>
        // Gets or sets the DestFolder Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(72)]
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual string DestFolder { get; set; }

        /// <summary>
        // Gets or sets the Options Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual int Options { get; set; }
    }
}
