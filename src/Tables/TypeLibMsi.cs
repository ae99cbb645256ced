/*
 * Models one row of the Windows Installer TypeLib table. No column carries a Key attribute, though
 * LibID, Language, Component_ and Feature_ are marked required.
 */
using System;
using Siemens.Automation.Setup.Core.Data.Annotations;
using System.Diagnostics;

namespace Siemens.Automation.Setup.Core.Tables
{
    [DebuggerDisplay("Msi TypeLib Table Class")]
    public class TypeLibMsi
    {
        /// <summary>
        /// LibID is typed as Guid, and its 38-character cap matches the braced text form: 32 hex
        /// digits plus 4 hyphens and 2 braces.
        /// </summary>
        [Required]
        [DataKey]
        [MaxLength(38)]
        public virtual Guid LibID { get; set; }

        [Required]
        [DataKey]
        public virtual int Language { get; set; }

        [Required]
        [DataKey]
        [MaxLength(255)]
        public virtual string Component_ { get; set; }

        [DataKey]
        public virtual int Version { get; set; }

        [DataKey]
        [MaxLength(128)]
        public virtual string Description { get; set; }

        [DataKey]
        [MaxLength(72)]
        public virtual string Directory_ { get; set; }

        [Required]
        [DataKey]
        [MaxLength(38)]
        public virtual string Feature_ { get; set; }
        
        [DataKey]
        public virtual int Cost { get; set; }
    }
}
