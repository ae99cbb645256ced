/*
 * Describes one service-install row keyed by ServiceInstall: the service name and display name,
 * three required integer settings for type, start and error control, optional load-order group,
 * dependencies, start name, password and arguments, the owning component, and a description.
 */
using Siemens.Automation.Setup.Core.Data.Annotations;
using System.Diagnostics;

namespace Siemens.Automation.Setup.Core.Tables
{
    [DebuggerDisplay("Msi ServiceInstall Table Class")]
    public class ServiceInstallMsi
    {
        [Key]
        [MaxLength(255)]
        [Required]
        [DataKey]
        public virtual string ServiceInstall { get; set; }

        [MaxLength(255)]
        [Required]
        [DataKey]
        public virtual string Name { get; set; }

        [MaxLength(255)]
        [DataKey]
        public virtual string DisplayName { get; set; }

        /// <summary>
        /// ServiceType, StartType and ErrorControl are the required int columns; as value types
        /// they hold 0 unless set.
        /// </summary>
        [Required]
        [DataKey]
        public virtual int ServiceType { get; set; }

        [Required]
        [DataKey]
        public virtual int StartType { get; set; }

        [Required]
        [DataKey]
        public virtual int ErrorControl { get; set; }

        [MaxLength(255)]
        [DataKey]
        public virtual string LoadOrderGroup { get; set; }

        [MaxLength(255)]
        [DataKey]
        public virtual string Dependencies { get; set; }

        [MaxLength(255)]
        [DataKey]
        public virtual string StartName { get; set; }

        [MaxLength(255)]
        [DataKey]
        public virtual string Password { get; set; }

        [MaxLength(255)]
        [DataKey]
        public virtual string Arguments { get; set; }

        [MaxLength(255)]
        [Required]
        [DataKey]
        public virtual string Component_ { get; set; }

        /// <summary>
        /// Description alone allows 256 characters, one more than every other text column here.
        /// </summary>
        [MaxLength(256)]
        [DataKey]
        public virtual string Description { get; set; }
    }
}
