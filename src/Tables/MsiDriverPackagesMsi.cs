using System;

using Siemens.Automation.Setup.Core.Data;

namespace Siemens.Automation.Setup.Core.Tables
{
    /// <summary>
    /// Msi MsiDriverPackages Table Class
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Msi MsiDriverPackages Table Class")]
    public class MsiDriverPackagesMsi
    {
        /// <summary>
        // Gets or sets the Component Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.Key]
        [Data.Annotations.MaxLength(255)]
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual string Component { get; set; }

        /// <summary>
        // Gets or sets the Flags Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual int Flags { get; set; }

        /// <summary>
        // Gets or sets the Sequence Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.DataKey]
        public virtual int Sequence { get; set; }

        /// <summary>
        // Gets or sets the ReferenceComponents Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.DataKey]
        public virtual string ReferenceComponents { get; set; }
    }
}
