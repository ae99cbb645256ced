using Siemens.Automation.Setup.Core.Data;

namespace Siemens.Automation.Setup.Core.Tables
{
    /// <summary>
    /// Msi LaunchCondition Table Class
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Msi LaunchCondition Table Class")]
    public class LaunchConditionMsi
    {
        /// <summary>
        // Gets or sets the Condition Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(255)]
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual string Condition { get; set; }

        /// <summary>
        // Gets or sets the Description Column (Primary or Primary Key)
        /// </summary>
        [Data.Annotations.MaxLength(255)]
        [Data.Annotations.Required]
        [Data.Annotations.DataKey]
        public virtual string Description { get; set; }
    }
}
