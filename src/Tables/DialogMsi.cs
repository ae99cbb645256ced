/*
 * Holds one Dialog row: the dialog name as key, its centering, size and attribute integers, a
 * title and the names of its first, default and cancel controls.
 */
using System;
using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
    [DebuggerDisplay ("Msi Dialog Table Class")]
    public class DialogMsi
    {
        [Key]
        [MaxLength (72)]
        [Required]
        [DataKey]
        public virtual String Dialog { get; set; }
        
        /// <summary>
        /// These int columns hold 0 when never assigned, as an int cannot be null.
        /// </summary>
        [Required]
        [DataKey]
        public virtual int HCentering { get; set; }
        
        [Required]
        [DataKey]
        public virtual int VCentering { get; set; }
        
        [Required]
        [DataKey]
        public virtual int Width { get; set; }
        
        [Required]
        [DataKey]
        public virtual int Height { get; set; }
        
        [DataKey]
        public virtual int Attributes { get; set; }
        
        [MaxLength (128)]
        [DataKey]
        public virtual String Title { get; set; }
        
        /// <summary>
        /// Control names are limited to 50 characters, while only the first control is required;
        /// default and cancel may stay null.
        /// </summary>
        [MaxLength (50)]
        [Required]
        [DataKey]
        public virtual String Control_First { get; set; }
        
        [MaxLength (50)]
        [DataKey]
        public virtual String Control_Default { get; set; }
        
        [MaxLength (50)]
        [DataKey]
        public virtual String Control_Cancel { get; set; }
        
    }
}
