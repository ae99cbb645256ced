/*
 * Describes one service-control row keyed by ServiceControl: the service name, an event number,
 * optional arguments, a wait number and the owning component.
 */
using Siemens.Automation.Setup.Core.Data.Annotations;
using System.Diagnostics;

namespace Siemens.Automation.Setup.Core.Tables
{
    [DebuggerDisplay("Msi ServiceControl Table Class")]
    public class ServiceControlMsi
    {
        [Key]
        [MaxLength(255)]
        [Required]
        [DataKey]
        public virtual string ServiceControl { get; set; }

        [MaxLength(255)]
        [Required]
        [DataKey]
        public virtual string Name { get; set; }

        [Required]
        [DataKey]
        public virtual int Event { get; set; }

        [MaxLength(255)]
        [DataKey]
        public virtual string Arguments { get; set; }

        /// <summary>
        /// Wait is not Required, but as an int it holds 0 when unset, so an unset value and zero
        /// look the same.
        /// </summary>
        [DataKey]
        public virtual int Wait { get; set; }

        [MaxLength(255)]
        [Required]
        [DataKey]
        public virtual string Component_ { get; set; }
    }
}
