/*
 * Holds one Feature row: its key, an optional parent feature, title and description text, display,
 * level and attribute integers, and an optional directory reference.
 */
using System;
using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
    [DebuggerDisplay ("Msi Feature Table Class")]
    public class FeatureMsi
    {
        [Key]
        [MaxLength (72)]
        [Required]
        [DataKey]
        public virtual String Feature { get; set; }
        
        /// <summary>
        /// A null parent leaves the feature without a parent entry.
        /// </summary>
        [MaxLength (72)]
        [DataKey]
        public virtual String Feature_Parent { get; set; }
        
        [MaxLength (64)]
        [DataKey]
        public virtual String Title { get; set; }
        
        [MaxLength (255)]
        [DataKey]
        public virtual String Description { get; set; }
        
        /// <summary>
        /// Display is optional yet, as an int, reads 0 when unset, the same as an explicit zero.
        /// </summary>
        [DataKey]
        public virtual int Display { get; set; }
        
        [Required]
        [DataKey]
        public virtual int Level { get; set; }
        
        [MaxLength (72)]
        [DataKey]
        public virtual String Directory_ { get; set; }
        
        [Required]
        [DataKey]
        public virtual int Attributes { get; set; }
        
    }
}
