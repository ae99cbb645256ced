using Siemens.Automation.Setup.Core.Data;

namespace Siemens.Automation.Setup.Core.Tables
{
    /// <summary>
    /// Msi LockPermissions Table Class
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Msi LockPermissions Table Class")]
    public class LockPermissionsMsi
    {
        /// <summary>
        // Gets or sets the LockObject Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(72)]
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual string LockObject { get; set; }

        /// <summary>
        // Gets or sets the Table Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(32)]
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual string Table { get; set; }

        /// <summary>
        // Gets or sets the Domain Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(255)]
        [Data.Annotations.DataKey]
        public virtual string Domain { get; set; }

        /// <summary>
        // Gets or sets the User Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(255)]
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual string User { get; set; }

        /// <summary>
        // Gets or sets the Permission Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.DataKey]
        public virtual int Permission { get; set; }
    }
}
