/*
 * Describes one publish-component row: a Guid component id, a qualifier, a component reference,
 * optional app data and a feature reference.
 */
using Siemens.Automation.Setup.Core.Data.Annotations;
using System;
using System.Diagnostics;

namespace Siemens.Automation.Setup.Core.Tables
{
    [DebuggerDisplay("Msi PublishComponent Table Class")]
    public class PublishComponentMsi
    {
        /// <summary>
        /// No property here carries Key, so no column is marked as the row's identity; MaxLength 38
        /// fits a Guid's braced text.
        /// </summary>
        [MaxLength(38)]
        [Required]
        [DataKey]
        public virtual Guid ComponentId { get; set; }

        [MaxLength(255)]
        [Required]
        [DataKey]
        public virtual string Qualifier { get; set; }

        [MaxLength(255)]
        [Required]
        [DataKey]
        public virtual string Component_ { get; set; }

        [MaxLength(255)]
        [DataKey]
        public virtual string AppData { get; set; }

        [MaxLength(38)]
        [Required]
        [DataKey]
        public virtual string Feature_ { get; set; }
    }
}
