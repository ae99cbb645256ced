/*
 * Holds one IniFile row describing an INI entry: the row key, target file name, optional directory
 * property, section, key and value, an integer action and the component it belongs to.
 */
using System;
using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
    [DebuggerDisplay ("Msi IniFile Table Class")]
    public class IniFileMsi
    {
        [Key]
        [MaxLength (72)]
        [Required]
        [DataKey]
        public virtual String IniFile { get; set; }
        
        [MaxLength (255)]
        [Required]
        [DataKey]
        public virtual String FileName { get; set; }
        
        [MaxLength (72)]
        [DataKey]
        public virtual String DirProperty { get; set; }
        
        [MaxLength (255)]
        [Required]
        [DataKey]
        public virtual String Section { get; set; }
        
        /// <summary>
        /// This Key property is a plain column capped at 128 characters; the row's [Key] attribute
        /// sits on IniFile.
        /// </summary>
        [MaxLength (128)]
        [Required]
        [DataKey]
        public virtual String Key { get; set; }
        
        [MaxLength (255)]
        [Required]
        [DataKey]
        public virtual String Value { get; set; }
        
        /// <summary>
        /// Action is an int, so it reads 0 when never assigned.
        /// </summary>
        [Required]
        [DataKey]
        public virtual int Action { get; set; }
        
        [MaxLength (255)]
        [Required]
        [DataKey]
        public virtual String Component_ { get; set; }
    }
}
