/*
 * Holds one EventMapping row linking a dialog and one of its controls to an event and an attribute
 * name, all required strings.
 */
using System;
using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
    [DebuggerDisplay ("Msi EventMapping Table Class")]
    public class EventMappingMsi
    {
        /// <summary>
        /// No property here carries [Key], so unlike most classes in these files the row declares
        /// no key column.
        /// </summary>
        [MaxLength (72)]
        [Required]
        [DataKey]
        public virtual String Dialog_ { get; set; }
        
        [MaxLength (50)]
        [Required]
        [DataKey]
        public virtual String Control_ { get; set; }
        
        [MaxLength (50)]
        [Required]
        [DataKey]
        public virtual String Event { get; set; }
        
        [MaxLength (50)]
        [Required]
        [DataKey]
        public virtual String Attribute { get; set; }
        
    }
}
