using System;

using Siemens.Automation.Setup.Core.Data;

namespace Siemens.Automation.Setup.Core.Tables
{
    /// <summary>
    /// Msi IniLocator Table Class
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Msi IniLocator Table Class")]
    public class IniLocatorMsi
    {
        /// <summary>
        // Gets or sets the Signature_ Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.Key]
        [Data.Annotations.MaxLength(72)]
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual string Signature_ { get; set; }

        /// <summary>
        // Gets or sets the FileName Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(255)]
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual string FileName { get; set; }

        /// <summary>
        // Gets or sets the Section Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(96)]
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual string Section { get; set; }

        /// <summary>
        // Gets or sets the Key Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(128)]
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual string Key { get; set; }

        /// <summary>
        // Gets or sets the Field Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.DataKey]
        public virtual int Field { get; set; }

        /// <summary>
        // Gets or sets the Type Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.DataKey]
        public virtual int Type { get; set; }
    }
}
