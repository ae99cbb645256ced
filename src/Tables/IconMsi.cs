/*
 * Holds one Icon row: a name key of up to 72 characters and the icon's raw bytes.
 */
using System;
using System.Diagnostics;
using Siemens.Automation.Setup.Core.Data;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Tables
{
    [DebuggerDisplay ("Msi Icon Table Class")]
    public class IconMsi
    {
        [Key]
        [MaxLength (72)]
        [Required]
        [DataKey]
        public virtual String Name { get; set; }
        
        /// <summary>
        /// As an array reference, Data can still hold null or zero bytes.
        /// </summary>
        [Required]
        [DataKey]
        public virtual byte[] Data { get; set; }
        
    }
}
