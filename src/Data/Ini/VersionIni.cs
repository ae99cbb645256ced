/*
 * Models a versioned setup description as named sections of key/value data. Properties are tagged
 * with DataSection, DataKey and DataArray attributes. VersionIni holds five sections, and each
 * section holds either fixed keys or a list of entries. Some values are typed as CVersion,
 * MsiGuid, Guid or bool rather than string. The constructor creates every section, so a new
 * instance has no null section.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.Setup.Core.Data.Annotations;

namespace Siemens.Automation.Setup.Core.Data.Ini
{
    public class VersionIni
    {
        [DataSection]
        public IdentificationSection Identification { get; set; }

        [DataSection]
        public MergeModuleSection MergeModules { get; set; }

        /// <summary>
        /// The DataSection arguments here differ from the property names (FRAME_Info vs FrameInfo),
        /// so renaming the property leaves the section name from the attribute unchanged.
        /// Identification and MergeModules pass no name.
        /// </summary>
        [DataSection("FRAME_Info")]
        public FrameInfoSection FrameInfo { get; set; }

        [DataSection("ClientEntryCompSetup")]
        public ClientCompSetupSection ClientCompSetup { get; set; }

        /// <summary>
        /// Uses the same ClientCompSetupSection type as ClientCompSetup, so only the section name
        /// passed to the attribute tells the two apart.
        /// </summary>
        [DataSection("ClientCompSetupSectionX64")]
        public ClientCompSetupSection ClientCompSetupX64 { get; set; }

        /// <summary>
        /// Creates all five sections so callers can fill or read any of them without a null check.
        /// The list inside MergeModuleSection is not created here and stays null until assigned.
        /// </summary>
        public VersionIni()
        {
            this.Identification = new IdentificationSection();
            this.MergeModules = new MergeModuleSection();
            this.FrameInfo = new FrameInfoSection();
            this.ClientCompSetup = new ClientCompSetupSection();
            this.ClientCompSetupX64 = new ClientCompSetupSection();
        }
        
        /// <summary>
        /// Holds a repeating list of entries rather than fixed keys. The constructor creates an
        /// empty list, so a section with no entries reports Count 0 instead of being null.
        /// </summary>
        public class ClientCompSetupSection
        {
            [DataArray]
            public List<ClientCompSetupEntry> ClientCompSetupEntries { get; set; }

            public ClientCompSetupSection()
            {
                this.ClientCompSetupEntries = new List<ClientCompSetupEntry>();
            }
        }

        [System.Diagnostics.DebuggerDisplay("ClientEntry: {RkAutSw} - {Condition}")]
        public class ClientCompSetupEntry
        {
            [DataKey("RK_AUTSW")]
            public string RkAutSw { get; set; }

            [DataKey("Condition")]
            public string Condition { get; set; }
        }

        /// <summary>
        /// Unlike ClientCompSetupSection it has no constructor, so MergeModules is null on a new
        /// instance until assigned.
        /// </summary>
        public class MergeModuleSection
        {
            [DataArray]
            public List<MergeModuleEntry> MergeModules { get; set; }
        }

        /// <summary>
        /// Mixes string and CVersion keys. FrameVersion and FrameLib_Version stay plain strings,
        /// while FrameworkVersion and all four SeCon keys, including both date keys, are typed
        /// CVersion.
        /// </summary>
        public class FrameInfoSection
        {
            [DataKey]
            public string FrameName { get; set; }

            [DataKey]
            public string FrameVersion { get; set; }

            [DataKey]
            public string FrameDate { get; set; }

            [DataKey]
            public string FrameLib_Name { get; set; }

            [DataKey]
            public string FrameLib_Version { get; set; }

            [DataKey]
            public string FrameLib_Date { get; set; }

            [DataKey]
            public string FrameworkName { get; set; }

            [DataKey]
            public CVersion FrameworkVersion { get; set; }

            [DataKey]
            public string FrameworkDate { get; set; }

            [DataKey]
            public CVersion SeCon_Version { get; set; }

            [DataKey]
            public CVersion SeCon_Date { get; set; }

            [DataKey]
            public CVersion SeCon64_Version { get; set; }

            [DataKey]
            public CVersion SeCon64_Date { get; set; }
        }

        /// <summary>
        /// ModuleName is the only member marked Key. FrameVersion is bound under the name
        /// Frame_Version rather than its property name.
        /// </summary>
        [System.Diagnostics.DebuggerDisplay("MM: {ModuleName} - {Release}")]
        public class MergeModuleEntry
        {
            [Key, DataKey]
            public string ModuleName { get; set; }

            [DataKey]
            public string Version { get; set; }

            [DataKey]
            public CVersion Release { get; set; }

            [DataKey("Frame_Version")]
            public CVersion FrameVersion { get; set; }
        }

        /// <summary>
        /// A flat set of identification keys. Setup64 and PackedMSI are bool, ProductCode and
        /// UpgradeCode are MsiGuid while PackageCode is System.Guid, and only Release carries a
        /// FormatString attribute.
        /// </summary>
        public class IdentificationSection
        {
            [DataKey]
            public string SetupClass { get; set; }
            [DataKey]
            public string RegKey { get; set; }
            [DataKey]
            public string NameDispl { get; set; }
            [DataKey]
            public string EditionDisplayName { get; set; }

            [DataKey]
            public string EditionKey { get; set; }
            [DataKey]
            public string PathAnchor { get; set; }
            [DataKey]
            public string Version { get; set; }
            [DataKey]
            public string TechnVersion { get; set; }
            [DataKey]
            public bool Setup64 { get; set; }
            [DataKey, FormatString("Release")]
            public CVersion Release { get; set; }
            [DataKey]
            public MsiGuid ProductCode { get; set; }
            [DataKey]
            public MsiGuid UpgradeCode { get; set; }
            [DataKey]
            public Guid PackageCode { get; set; }
            [DataKey]
            public string DefaultLogFileName { get; set; }
            [DataKey]
            public string LogFileName { get; set; }
            [DataKey]
            public string OverwriteLogFile { get; set; }
            [DataKey]
            public string USEMSILOGFILE { get; set; }
            [DataKey]
            public string LanguagePack { get; set; }
            [DataKey]
            public string Name { get; set; }
            [DataKey]
            public string MsiFile { get; set; }
            [DataKey]
            public bool PackedMSI { get; set; }
            [DataKey]
            public string VersionTyp { get; set; }
            [DataKey]
            public string RK_AUTSW { get; set; }
            [DataKey]
            public string RP_Company { get; set; }
            [DataKey]
            public string RP_PrivateKey { get; set; }
            [DataKey]
            public string RP_VersionKey { get; set; }
            [DataKey]
            public string SetupLanguages { get; set; }
            [DataKey]
            public string ProductLanguages { get; set; }
        }
    }
}
