/*
 * Describes one reserve-cost row keyed by ReserveKey, linking a required component and an optional
 * folder to two required integer amounts, one local and one source.
 */
using Siemens.Automation.Setup.Core.Data.Annotations;
using System.Diagnostics;

namespace Siemens.Automation.Setup.Core.Tables
{
    [DebuggerDisplay("Msi ReserveCost Table Class")]
    public class ReserveCostMsi
    {
        [Key]
        [MaxLength(72)]
        [Required]
        [DataKey]
        public virtual string ReserveKey { get; set; }

        [MaxLength(255)]
        [Required]
        [DataKey]
        public virtual string Component_ { get; set; }

        /// <summary>
        /// ReserveFolder is the only optional column and may be null.
        /// </summary>
        [MaxLength(72)]
        [DataKey]
        public virtual string ReserveFolder { get; set; }

        [Required]
        [DataKey]
        public virtual int ReserveLocal { get; set; }

        [Required]
        [DataKey]
        public virtual int ReserveSource { get; set; }
    }
}
