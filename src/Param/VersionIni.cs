namespace Siemens.Automation.Setup.Core.Param
{
    using System;
    using Siemens.Automation.Setup.Core.Msi;

    /// <summary>
    /// Reads the product descriptor file. Every property below reads from the file on each access,
    /// so nothing is cached.
    /// </summary>
    public class VersionIni : ConfigFile
    {
        #region Constructors

        public VersionIni()
            : base(typeof(VersionIni.Definition))
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Determines whether this instance is siemens version ini.
        /// </summary>
        /// <returns><value>true</value> if this instance is siemens version ini; otherwise, <value>false</value>.</returns>
        public bool IsSiemensVersionIni()
        {
            // Normal case: both RegKey and SetupClass must be non-empty.
            bool retVal = !string.IsNullOrEmpty(this.RegKey) && !string.IsNullOrEmpty(this.SetupClass);
            // Fallback for hotfix patches. A SetupClass of "PATCH_Hotfix", compared
            // case-insensitively, counts only when MSIFILE ends in ".msp". This branch is reached
            // only when RegKey is empty, since SetupClass is non-empty here.
            if (!retVal && StringComparer.OrdinalIgnoreCase.Compare(this.SetupClass, "PATCH_Hotfix") == 0)
            {
                retVal = !string.IsNullOrEmpty(this.MsiFile) && this.MsiFile.EndsWith(".msp", StringComparison.OrdinalIgnoreCase);
            }

            return retVal;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the setup class value out of the file in [IDENTIFICATION] section.
        /// </summary>
        public string SetupClass
        {
            get
            {
                // Missing keys yield an empty string, never null. This lets IsSiemensVersionIni
                // test with IsNullOrEmpty.
                return this.ReadSectionValue<string>(VersionIni.Definition.Identification.SetupClass, string.Empty);
            }
        }

        /// <summary>
        /// Gets the regkey value out of the file in [IDENTIFICATION] section.
        /// </summary>
        public string RegKey
        {
            get
            {
                return this.ReadSectionValue<string>(VersionIni.Definition.Identification.RegKey, string.Empty);
            }
        }

        /// <summary>
        /// Gets the name of the display, this value is used by the package to register at windows.
        /// </summary>
        public string NameDispl
        {
            get
            {
                return this.ReadSectionValue<string>(VersionIni.Definition.Identification.NameDispl, string.Empty);
            }
        }

        /// <summary>
        /// Gets the release Value. Read globally from Version.in_ [IDENTIFICATION] Release=V1.2.0.0 and detailed TechnVersion=1.2.0.0.0
        /// </summary>
        public CVersion Release
        {
            get
            {
                // The context must be restored before returning. The catch only handles
                // SetupException, so any other exception from CVersion would skip RestoreContext.
                this.SetContext("GetRelease()");
                string release = this.ReadSectionValue<string>(VersionIni.Definition.Identification.Release, string.Empty);
                string technVersion = this.ReadSectionValue<string>(VersionIni.Definition.Identification.TechnVersion, string.Empty);

                CVersion retVal = null;
                if (!string.IsNullOrEmpty(release))
                {
                    try
                    {
                        if (string.IsNullOrEmpty(technVersion))
                        {
                            retVal = new CVersion(release);
                        }
                        else
                        {
                            retVal = new CVersion(release, technVersion);
                        }
                    }
                    catch (SetupException exc)
                    {
                        this.RaiseLogMessage(LogMessageSeverity.Info2, this.Path + " " + exc.Message);
                        // Null is also returned when Release is missing.
                        retVal = null;
                    }
                }
                this.RestoreContext();

                return retVal;
            }
        }

        /// <summary>
        /// Gets the msi product code.
        /// </summary>
        public MsiGuid ProductCode
        {
            get
            {
                // A missing key falls back to the all-zero GUID string, so the result is never
                // null, but it may be the empty GUID.
                return new MsiGuid(this.ReadSectionValue<string>(Definition.Identification.ProductCode, Guid.Empty.ToString()));
            }
        }

        /// <summary>
        /// Gets the upgrade code.
        /// </summary>
        public MsiGuid UpgradeCode
        {
            get
            {
                return new MsiGuid(this.ReadSectionValue<string>(Definition.Identification.UpgradeCode, Guid.Empty.ToString()));
            }
        }

        /// <summary>
        /// Gets the package code.
        /// </summary>
        public MsiGuid PackageCode
        {
            get
            {
                return new MsiGuid(this.ReadSectionValue<string>(Definition.Identification.PackageCode, Guid.Empty.ToString()));
            }
        }

        /// <summary>
        /// Gets the name of the log file.
        /// </summary>
        public string LogFileName
        {
            get
            {
                return this.ReadSectionValue<string>(Definition.Identification.LogFileName, string.Empty);
            }
        }

        /// <summary>
        /// Gets the msi file name.
        /// </summary>
        public string MsiFile
        {
            get
            {
                return this.ReadSectionValue<string>(Definition.Identification.MsiFile, string.Empty);
            }
        }

        #endregion

        public class Definition : SectionDefinition
        {
            #region Constructors

            /// <summary>
            /// The constructor is private so the four static fields are the only sections of this
            /// file.
            /// </summary>
            private Definition(int value, Type section, string sectionName, bool isOptional, bool isList, string obsoleteMessage)
                : base(value, section, sectionName, isOptional, isList, obsoleteMessage)
            {
            }

            #endregion
            #region Fields

            /// <summary>
            /// Describes the section IDENTIFICATION with all <see cref="SectionValueDefinition" /> in the version.ini
            /// </summary>
            public static readonly VersionIni.Definition SectionIdentification =
                new VersionIni.Definition(0, typeof(VersionIni.Definition.Identification), VersionIni.Definition.Identification.Empty.SectionName, true, false, null);

            /// <summary>
            /// Describes the section FRAME_INFO with all <see cref="SectionValueDefinition" /> in the version.ini
            /// </summary>
            public static readonly VersionIni.Definition SectionFrameInfo =
                new VersionIni.Definition(1, typeof(VersionIni.Definition.FrameInfo), VersionIni.Definition.FrameInfo.Empty.SectionName, true, false, null);

            /// <summary>
            /// Describes the section CONFIGURATIONMANAGEMENT with all <see cref="SectionValueDefinition" /> in the version.ini
            /// </summary>
            public static readonly VersionIni.Definition SectionConfigurationManagement =
                new VersionIni.Definition(2, typeof(VersionIni.Definition.ConfigurationManagement), VersionIni.Definition.ConfigurationManagement.Empty.SectionName, true, false, null);

            /// <summary>
            /// Describes the section MERGEMODULES with all <see cref="SectionValueDefinition" /> in the version.ini
            /// </summary>
            public static readonly VersionIni.Definition SectionMergeModules =
                new VersionIni.Definition(3, typeof(VersionIni.Definition.MergeModules), VersionIni.Definition.MergeModules.Empty.SectionName, true, true, null);
            #endregion

            #region Classes

            /// <summary>
            /// Defines all values available in the IDENTIFICATION section of the version.ini
            /// </summary>
            /// <ul>
            /// <ol>
            /// SetupClass => SetupClass
            /// </ol>
            /// <ol>
            /// RegKey => RegKey
            /// </ol>
            /// <ol>
            /// PathAnchor => PathAnchor
            /// </ol>
            /// <ol>
            /// NameDispl => NameDispl
            /// </ol>
            /// <ol>
            /// Release => Release
            /// </ol>
            /// <ol>
            /// Version => Version
            /// </ol>
            /// <ol>
            /// TechnVersion => TechnVersion
            /// </ol>
            /// <ol>
            /// ProductCode => ProductCode
            /// </ol>
            /// <ol>
            /// UpgradeCode => UpgradeCode
            /// </ol>
            /// <ol>
            /// PackageCode => PackageCode
            /// </ol>
            /// <ol>
            /// LogFileName => LogFileName
            /// </ol>
            /// <ol>
            /// MsiFile => MSIFILE
            /// </ol>
            /// <ol>
            /// PackedMsi => PackedMSI
            /// </ol>
            /// <ol>
            /// EditionDisplayName => EditionDisplayName
            /// </ol>
            /// <ol>
            /// EditionKey => EditionKey
            /// </ol>
            /// <ol>
            /// Name => Name
            /// </ol>
            /// <ol>
            /// Setup64 => Setup64
            /// </ol>
            /// <ol>
            /// OverwriteLogFile => OverwriteLogFile
            /// </ol>
            /// <ol>
            /// UseMsiLogFile => USEMSILOGFILE
            /// </ol>
            /// <ol>
            /// DefaultLogFileName => DefaultLogFileName
            /// </ol>
            /// </ul>
            public class Identification : SectionValueDefinition
            {
                #region Initialize

                /// <summary>
                /// Keys here are optional. With this overload they are strings; the overload below
                /// takes an explicit value type for bool flags.
                /// </summary>
                private Identification(int intValue, string valueName)
                    : base(intValue, "IDENTIFICATION", valueName)
                {
                }

                private Identification(int intValue, string valueName, Type valueType)
                    : base(intValue, "IDENTIFICATION", valueName, valueType)
                {
                }

                #endregion

                public static readonly VersionIni.Definition.Identification Empty = new VersionIni.Definition.Identification(0, "Empty");
                public static readonly VersionIni.Definition.Identification SetupClass = new VersionIni.Definition.Identification(1, "SetupClass");
                public static readonly VersionIni.Definition.Identification RegKey = new VersionIni.Definition.Identification(2, "RegKey");
                public static readonly VersionIni.Definition.Identification PathAnchor = new VersionIni.Definition.Identification(3, "PathAnchor");
                public static readonly VersionIni.Definition.Identification NameDispl = new VersionIni.Definition.Identification(4, "NameDispl");
                public static readonly VersionIni.Definition.Identification Release = new VersionIni.Definition.Identification(5, "Release");
                public static readonly VersionIni.Definition.Identification Version = new VersionIni.Definition.Identification(6, "Version");
                public static readonly VersionIni.Definition.Identification TechnVersion = new VersionIni.Definition.Identification(7, "TechnVersion");
                public static readonly VersionIni.Definition.Identification ProductCode = new VersionIni.Definition.Identification(8, "ProductCode");
                public static readonly VersionIni.Definition.Identification UpgradeCode = new VersionIni.Definition.Identification(9, "UpgradeCode");
                public static readonly VersionIni.Definition.Identification PackageCode = new VersionIni.Definition.Identification(10, "PackageCode");
                public static readonly VersionIni.Definition.Identification LogFileName = new VersionIni.Definition.Identification(11, "LogFileName");
                /// <summary>
                /// The member name MsiFile maps to the key "MSIFILE". IsSiemensVersionIni depends
                /// on this key.
                /// </summary>
                public static readonly VersionIni.Definition.Identification MsiFile = new VersionIni.Definition.Identification(12, "MSIFILE");
                /// <summary>
                /// Declared as bool, so reads through the definition are typed as bool and not as
                /// string.
                /// </summary>
                public static readonly VersionIni.Definition.Identification PackedMsi = new VersionIni.Definition.Identification(13, "PackedMSI", typeof(bool));
                public static readonly VersionIni.Definition.Identification EditionDisplayName = new VersionIni.Definition.Identification(14, "EditionDisplayName");
                public static readonly VersionIni.Definition.Identification EditionKey = new VersionIni.Definition.Identification(15, "EditionKey");
                public static readonly VersionIni.Definition.Identification Name = new VersionIni.Definition.Identification(16, "Name");
                public static readonly VersionIni.Definition.Identification Setup64 = new VersionIni.Definition.Identification(17, "Setup64", typeof(bool));
                public static readonly VersionIni.Definition.Identification OverwriteLogFile = new VersionIni.Definition.Identification(18, "OverwriteLogFile");
                public static readonly VersionIni.Definition.Identification UseMsiLogFile = new VersionIni.Definition.Identification(19, "USEMSILOGFILE", typeof(bool));
                public static readonly VersionIni.Definition.Identification DefaultLogFileName = new VersionIni.Definition.Identification(20, "DefaultLogFileName");
            }

            /// <summary>
            /// Defines all values available in the FRAME_INFO section of the version.ini
            /// </summary>
            /// <ul>
            /// <ol>
            /// FrameName => FrameName
            /// </ol>
            /// <ol>
            /// FrameVersion => FrameVersion
            /// </ol>
            /// <ol>
            /// FrameDate => FrameDate
            /// </ol>
            /// <ol>
            /// FrameLib_Name => FrameLib_Name
            /// </ol>
            /// <ol>
            /// FrameLib_Version => FrameLib_Version
            /// </ol>
            /// <ol>
            /// FrameLib_Date => FrameLib_Date
            /// </ol>
            /// </ul>
            public class FrameInfo : SectionValueDefinition
            {
                #region Initialize

                private FrameInfo(int intValue, string valueName)
                    : base(intValue, "FRAME_INFO", valueName)
                {
                }

                #endregion
                public static readonly VersionIni.Definition.FrameInfo Empty = new VersionIni.Definition.FrameInfo(0, "Empty");
                public static readonly VersionIni.Definition.FrameInfo FrameName = new VersionIni.Definition.FrameInfo(1, "FrameName");
                public static readonly VersionIni.Definition.FrameInfo FrameVersion = new VersionIni.Definition.FrameInfo(2, "FrameVersion");
                public static readonly VersionIni.Definition.FrameInfo FrameDate = new VersionIni.Definition.FrameInfo(3, "FrameDate");
                public static readonly VersionIni.Definition.FrameInfo FrameLib_Name = new VersionIni.Definition.FrameInfo(4, "FrameLib_Name");
                public static readonly VersionIni.Definition.FrameInfo FrameLib_Version = new VersionIni.Definition.FrameInfo(5, "FrameLib_Version");
                public static readonly VersionIni.Definition.FrameInfo FrameLib_Date = new VersionIni.Definition.FrameInfo(6, "FrameLib_Date");
            }

            /// <summary>
            /// Defines all values available in the CONFIGURATIONMANAGEMENT section of the version.ini
            /// </summary>
            /// <ul>
            /// <ol>
            /// DateGen => DAT_GEN
            /// </ol>
            /// <ol>
            /// ProductLeaderId => PRODUCT_LEADER_ID
            /// </ol>
            /// <ol>
            /// CmOfficerId => CM_OFFICER_ID
            /// </ol>
            /// <ol>
            /// CmId => CM_ID
            /// </ol>
            /// <ol>
            /// ProductId => PRODUCT_ID
            /// </ol>
            /// <ol>
            /// BuildId => BUILD_ID
            /// </ol>
            /// <ol>
            /// Date => Date
            /// </ol>
            /// </ul>
            public class ConfigurationManagement : SectionValueDefinition
            {
                private ConfigurationManagement(int intValue, string valueName)
                    : base(intValue, "CONFIGURATIONMANAGEMENT", valueName)
                {
                }
                /// <summary>
                /// Key names here are the uppercase strings, for example "DAT_GEN". They differ
                /// from the member names.
                /// </summary>
                public static readonly VersionIni.Definition.ConfigurationManagement Empty = new VersionIni.Definition.ConfigurationManagement(0, "Empty");
                public static readonly VersionIni.Definition.ConfigurationManagement DateGen = new VersionIni.Definition.ConfigurationManagement(1, "DAT_GEN");
                public static readonly VersionIni.Definition.ConfigurationManagement ProductLeaderId = new VersionIni.Definition.ConfigurationManagement(2, "PRODUCT_LEADER_ID");
                public static readonly VersionIni.Definition.ConfigurationManagement CmOfficerId = new VersionIni.Definition.ConfigurationManagement(3, "CM_OFFICER_ID");
                public static readonly VersionIni.Definition.ConfigurationManagement CmId = new VersionIni.Definition.ConfigurationManagement(4, "CM_ID");
                public static readonly VersionIni.Definition.ConfigurationManagement ProductId = new VersionIni.Definition.ConfigurationManagement(5, "PRODUCT_ID");
                public static readonly VersionIni.Definition.ConfigurationManagement BuildId = new VersionIni.Definition.ConfigurationManagement(6, "BUILD_ID");
                public static readonly VersionIni.Definition.ConfigurationManagement Date = new VersionIni.Definition.ConfigurationManagement(7, "Date");
            }

            /// <summary>
            /// Defines all values available in the MERGEMODULES section of the version.ini
            /// </summary>
            public class MergeModules : SectionValueDefinition
            {
                #region Initialize

                private MergeModules(int intValue, string valueName)
                    : base(intValue, "MERGEMODULES", valueName)
                {
                }

                #endregion
                /// <summary>
                /// Only Empty is declared, so no key in these sections is known. The section exists
                /// just to allow one or more MERGEMODULES sections.
                /// </summary>
                public static readonly VersionIni.Definition.MergeModules Empty = new VersionIni.Definition.MergeModules(0, "Empty");
            }

            #endregion
        }
    }
}
