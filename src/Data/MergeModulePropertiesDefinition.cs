/*
 * Defines one merge module property, Destination, which is marked as a data key under that same
 * name.
 */
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Data
{    
    internal class MergeModulePropertiesDefinition
    {
        [DataKey("Destination")]
        public string Destination { get; set; }
    }
}
