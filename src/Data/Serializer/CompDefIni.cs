/*
 * Models component definitions as a string-keyed dictionary of ComponentDefinition objects, each a
 * flat set of values covering files, install behaviour and service settings. Properties marked
 * DataKey are bound by key name, with Guid and Setup64_Original given explicit names. Setup64,
 * Name, Files, Assemblies and FullIniFilePath carry no DataKey and are set by other code. OpSystem
 * and Language start as an asterisk.
 */
using System;
using System.Collections.Generic;

namespace Siemens.Automation.Setup.Core.Data.Serializer
{
    public class CompDefIni
    {
        /// <summary>
        /// Has no initializer, so Components is null on a new CompDefIni until assigned.
        /// </summary>
        public Dictionary<string, ComponentDefinition> Components { get; set; }
    }

    public class ComponentDefinition
    {
        [Annotations.DataKey("GUID")]
        public MsiGuid Guid { get; set; }
        [Annotations.DataKey]
        public string Destination { get; set; }

        /// <summary>
        /// The backing field starts at "*", so OpSystem reads "*" until a value is assigned.
        /// Assigning null replaces the default with null.
        /// </summary>
        private string opSystem = "*";
        [Annotations.DataKey]
        public string OpSystem
        {
            get { return opSystem; }
            set { opSystem = value; }
        }

        [Annotations.DataKey]
        public string Condition { get; set; }

        /// <summary>
        /// Same pattern as opSystem: Language reads "*" until it is explicitly set.
        /// </summary>
        private string language = "*";
        [Annotations.DataKey]
        public string Language
        {
            get { return language; }
            set { language = value; }
        }

        [Annotations.DataKey]
        public string KeyObject { get; set; }

        [Annotations.DataKey]
        public string AssemblyManifest { get; set; }
        [Annotations.DataKey]
        public string Reevaluation { get; set; }
        [Annotations.DataKey]
        public string AppPath { get; set; }
        [Annotations.DataKey]
        public string ExtractAtBuild { get; set; }
        [Annotations.DataKey]
        public string v { get; set; }
        [Annotations.DataKey]
        public bool Shared { get; set; }
        [Annotations.DataKey]
        public bool Permanent { get; set; }
        [Annotations.DataKey]
        public bool NeverOverwrite { get; set; }
        [Annotations.DataKey]
        public bool ALWAYS_OVERWRITE { get; set; }
        /// <summary>
        /// Nullable and bound to the key name Setup64, so null means no value was assigned. The
        /// plain Setup64 property below has no DataKey and is separate, and nothing in this class
        /// copies one into the other.
        /// </summary>
        [Annotations.DataKey("Setup64")]
        public bool? Setup64_Original { get; set; }
        public bool Setup64 { get; set; }
        [Annotations.DataKey]
        public bool Empty { get; set; }
        /// <summary>
        /// Unlike its neighbours, Name has no DataKey attribute, so it is not among the keyed
        /// values.
        /// </summary>
        public string Name { get; set; }
        [Annotations.DataKey]
        public bool CopyFromSource { get; set; }
        [Annotations.DataKey]
        public bool ReplaceLockedFileAtReboot { get; set; }

        /// <summary>
        /// Files, Assemblies and FullIniFilePath have no DataKey and no initializer, so both lists
        /// are null until assigned.
        /// </summary>
        public List<string> Files { get; set; }
        public List<string> Assemblies { get; set; }
        public string FullIniFilePath { get; set; }
        [Annotations.DataKey]
        public string ServiceName { get; set; }
        [Annotations.DataKey]
        public string ServiceDisplayName { get; set; }
        [Annotations.DataKey]
        public string ServiceType { get; set; }
        [Annotations.DataKey]
        public string ServiceStartType { get; set; }
        [Annotations.DataKey]
        public string ServiceErrorControl { get; set; }
        [Annotations.DataKey]
        public bool ServiceStartAfterReboot { get; set; }
        [Annotations.DataKey]
        public string SupressReboot { get; set; }
        [Annotations.DataKey]
        public bool ServiceWait { get; set; }
        [Annotations.DataKey]
        public string ServiceDependencies { get; set; }
        [Annotations.DataKey]
        public string RestartServices { get; set; }
        [Annotations.DataKey]
        public string StopServices { get; set; }
        /// <summary>
        /// Nullable like Setup64_Original, so an unset value can be told apart from false.
        /// </summary>
        [Annotations.DataKey]
        public bool? SecurityXML { get; set; }
        [Annotations.DataKey]
        public string AssemblyType { get; set; }
        [Annotations.DataKey]
        public bool CopyToDisk1 { get; set; }
        [Annotations.DataKey]
        public string UnzipDestination { get; set; }
        [Annotations.DataKey]
        public string UnzipMainFolder { get; set; }
        [Annotations.DataKey]
        public string UnzipDeinst { get; set; }
        [Annotations.DataKey]
        public string ServiceDescription { get; set; }
        [Annotations.DataKey]
        public string ServiceArguments { get; set; }
        [Annotations.DataKey]
        public string ServiceLoadOrderGroup { get; set; }
        [Annotations.DataKey]
        public string ServicePassword { get; set; }
        [Annotations.DataKey]
        public string ServiceStartName { get; set; }
    }
}
