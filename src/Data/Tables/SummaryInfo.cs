/*
 * Represents one summary-information entry: an MSISUMMARYINFOPROPERTY marked as the key and a
 * string value, both marked Required.
 */
namespace Siemens.Automation.Setup.Core.Data.Tables
{
    using Siemens.Automation.Setup.Core.Data.Annotations;
    using Siemens.Automation.Setup.Core.Msi.Interop;

    [System.Diagnostics.DebuggerDisplay("SummaryInfo: {Property} : {Value}")]
    public class SummaryInfo
    {
        [Key, Required, DataKey]
        public MSISUMMARYINFOPROPERTY Property { get; set; }

        [Required, DataKey]
        public string Value { get; set; }
    }
}
