/*
 * Models one row of the Windows Installer _Validation table, which describes the nullability,
 * bounds, key reference, category and allowed set for one column of another table.
 */
using System;
using Siemens.Automation.Setup.Core.Data.Annotations;
using System.Diagnostics;

namespace Siemens.Automation.Setup.Core.Tables
{
    [DebuggerDisplay("Msi _Validation Table Class")]
    public class _ValidationMsi
    {
        /// <summary>
        /// Table and Column together name the column being described, but neither carries a Key
        /// attribute.
        /// </summary>
        [Required]
        [DataKey]
        [MaxLength(32)]
        public virtual string Table { get; set; }

        [Required]
        [DataKey]
        [MaxLength(32)]
        public virtual string Column { get; set; }

        [Required]
        [DataKey]
        [MaxLength(4)]
        public virtual string Nullable { get; set; }
        
        /// <summary>
        /// MinValue and MaxValue are non-nullable ints, so an unset bound reads as 0.
        /// </summary>
        [DataKey]
        public virtual int MinValue { get; set; }
        
        [DataKey]
        public virtual int MaxValue { get; set; }

        [DataKey]
        [MaxLength(255)]
        public virtual string KeyTable { get; set; }

        [DataKey]
        public virtual int KeyColumn { get; set; }

        [DataKey]
        [MaxLength(32)]
        public virtual string Category { get; set; }

        [DataKey]
        [MaxLength(255)]
        public virtual string Set { get; set; }

        [DataKey]
        [MaxLength(255)]
        public virtual string Description { get; set; }
    }
}
