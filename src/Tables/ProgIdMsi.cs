/*
 * Describes one ProgId row keyed by the ProgId string alone, with optional parent, class,
 * description and icon columns.
 */
using Siemens.Automation.Setup.Core.Data.Annotations;
using System;
using System.Diagnostics;

namespace Siemens.Automation.Setup.Core.Tables
{
    [DebuggerDisplay("Msi ProgId Table Class")]
    public class ProgIdMsi
    {
        [Key]
        [MaxLength(255)]
        [Required]
        [DataKey]
        public virtual string ProgId { get; set; }

        [MaxLength(255)]
        [DataKey]
        public virtual string ProgId_Parent { get; set; }

        /// <summary>
        /// Class_ is a non-nullable Guid, so an unset value reads as Guid.Empty rather than null,
        /// even though it is not marked Required.
        /// </summary>
        [MaxLength(38)]
        [DataKey]
        public virtual Guid Class_ { get; set; }

        [MaxLength(255)]
        [DataKey]
        public virtual string Description { get; set; }

        [MaxLength(72)]
        [DataKey]
        public virtual string Icon_ { get; set; }

        [DataKey]
        public virtual int IconIndex { get; set; }
    }
}
