/*
 * Groups five Windows Installer data sets as dictionaries, each tagged with DataSection naming the
 * matching MSI table or the _SummaryInformation stream. Summary entries are keyed by
 * MSISUMMARYINFOPROPERTY, the tables use string keys, and none of the dictionaries is initialized
 * here.
 */
using System.Collections.Generic;

namespace Siemens.Automation.Setup.Core.Data.Tables
{
    using Siemens.Automation.Setup.Core.Data.Annotations;
    using Siemens.Automation.Setup.Core.Msi.Interop;
    using Siemens.Automation.Setup.Core.Tables;


     public class BasicMsi
    {
        [DataSection("_SummaryInformation")]
        public Dictionary<MSISUMMARYINFOPROPERTY, SummaryInfo> SummaryInformation { get; set; }

        [DataSection("Component")]
        public Dictionary<string, ComponentMsi> Components { get; set; }

        [DataSection("Directory")]
        public Dictionary<string, DirectoryMsi> Directories { get; set; }

        [DataSection("Binary")]
        public Dictionary<string, BinaryMsi> Binaries { get; set; }

        [DataSection("Property")]
        public Dictionary<string, PropertyMsi> Properties { get; set; }
    }
}
