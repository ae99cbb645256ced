namespace Siemens.Automation.Setup.Core.Param
{
    using System.IO;

    /// <summary>
    /// Configuration file for unattended installs whose layout is fixed by the nested Definition
    /// class. Each section and key there is an EnumClass instance, so adding a key means adding a
    /// static field and not editing any reading or writing code.
    /// </summary>
    public class OpFile : ConfigFile
    {
        #region Constructors

        /// <summary>
        /// The base class takes the Definition type so it can enumerate every section this file may
        /// hold. The sections themselves are the static fields of that type.
        /// </summary>
        public OpFile()
            : base(typeof(OpFile.Definition))
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Copies the SETUPREQUESTS keys from an already loaded ini into this file, whatever
        /// section name they sit under there. If the section is missing, nothing is written and no
        /// error is logged.
        /// </summary>
        public void ReadFromSection(IIniFile ini, string sectionName)
        {
            // This check is needed because the indexer is only used once the section is known to
            // exist. A missing section therefore leaves this file unchanged instead of failing.
            if (ini.ContainsSection(sectionName))
            {
                IIniSection section = ini[sectionName];
                // Iterates the defined keys rather than the keys in the source section. Unknown
                // keys in the source are dropped, and the Empty placeholder is only copied if a
                // key literally named "Empty" exists.
                foreach (OpFile.Definition.SetupRequests member in EnumClass.GetValues<OpFile.Definition.SetupRequests>())
                {
                    string key = member.FriendlyName;
                    // Keys absent from the source keep whatever value this file already had. A key
                    // that is present but empty overwrites that value with an empty string.
                    if (section.ContainsKey(key))
                    {
                        this.WriteValue(member, section.GetValue<string>(key, string.Empty));
                    }
                }
            }
        }

        /// <summary>
        /// writes all values to an OP-File
        /// </summary>
        /// <param name="opFilePath">path where the OP-File should be created</param>
        /// <returns><value>true</value> if the OP-File could be written, otherwise <value>false</value></returns>
        public override bool WriteFile(string opFilePath)
        {
            // Stays false on an empty path and on any exception, so callers see one failure signal
            // for both cases.
            bool success = false;
            // SetContext and RestoreContext must stay paired. There is no early return between
            // them, and the catch below keeps exceptions from skipping the restore.
            this.SetContext("WriteFile()");
            if (!string.IsNullOrEmpty(opFilePath))
            {
                try
                {
                    // Resolves a relative path against the current working directory before
                    // writing. GetFullPath can throw on malformed paths, which is why it sits
                    // inside the try.
                    opFilePath = System.IO.Path.GetFullPath(opFilePath);
                    success = base.WriteFile(opFilePath);
                }
                catch (System.Exception ex)
                {
                    // Every exception is downgraded to an informational log message and a false
                    // return. Callers must check the result, because nothing propagates.
                    this.RaiseLogMessage(LogMessageSeverity.Info1, ex);
                }
            }
            else
            {
                this.RaiseLogMessage(LogMessageSeverity.Info1, "Cannot write down this OP-File because the file path is empty");
            }
            this.RestoreContext();
            return success;
        }

        /// <summary>
        /// Writes value <paramref name="value" /> to the section <paramref name="member" />.
        /// </summary>
        /// <param name="member">value definition to that the value should be written</param>
        /// <param name="value">new value</param>
        public void WriteValue(OpFile.Definition.SetupRequests member, string value)
        {
            // The typed overloads only narrow which definitions callers may pass. Both forward to
            // the untyped base method through an object cast.
            base.WriteValue((object)member, value);
        }

        /// <summary>
        /// Writes value <paramref name="value" /> to the section <paramref name="member" />.
        /// </summary>
        /// <param name="member">value definition to that the value should be written</param>
        /// <param name="value">new value</param>
        public void WriteValue(OpFile.Definition.Description member, string value)
        {
            base.WriteValue((object)member, value);
        }

        #endregion

        /// <summary>
        /// Lists the four sections of an OP-File. The integer values 0 to 3 must stay unique
        /// because EnumClass identifies members by them.
        /// </summary>
        public class Definition : SectionDefinition
        {
            #region Fields

            /// <summary>
            /// Describes the section DESCRIPTION in the op-file with all <see cref="SectionValueDefinition" />
            /// </summary>
            public static readonly OpFile.Definition SectionDescription =
                new OpFile.Definition(0, typeof(OpFile.Definition.Description), OpFile.Definition.Description.Empty.SectionName, false, false, null);

            /// <summary>
            /// Describes the section SETUPREQUESTS in the op-file with all <see cref="SectionValueDefinition" />
            /// </summary>
            public static readonly OpFile.Definition SectionSetupRequests =
                new OpFile.Definition(1, typeof(OpFile.Definition.SetupRequests), OpFile.Definition.SetupRequests.Empty.SectionName, false, false, null);

            /// <summary>
            /// Describes the section RESULTS in the op-file with all <see cref="SectionValueDefinition" />
            /// </summary>
            public static readonly OpFile.Definition SectionResults =
                new OpFile.Definition(2, typeof(OpFile.Definition.Results), OpFile.Definition.Results.Empty.SectionName, true, false, null);

            /// <summary>
            /// Describes the section StartOnEnd in the op-file with all <see cref="SectionValueDefinition" />
            /// </summary>
            public static readonly OpFile.Definition SectionStartOnEnd =
                new OpFile.Definition(3, typeof(OpFile.Definition.StartOnEnd), OpFile.Definition.StartOnEnd.Empty.SectionName, true, true, null);

            #endregion

            #region Constructors

            /// <summary>
            /// The constructor is private so the four static fields are the only possible sections.
            /// </summary>
            private Definition(int value, System.Type section, string sectionName, bool isOptional, bool isList, string obsoleteMessage)
                : base(value, section, sectionName, isOptional, isList, obsoleteMessage)
            {
            }

            #endregion

            #region Classes

            /// <summary>
            /// Defines all values available in the DESCRIPTION section of an OP-File
            /// </summary>
            /// <ul>
            /// <ol>
            /// Note => Note
            /// </ol>
            /// <ol>
            /// ProductTitle => ProductTitle
            /// </ol>
            /// <ol>
            /// SetupFile => SetupFile
            /// </ol>
            /// <ol>
            /// SetupFileParameters => SetupFileParameters
            /// </ol>
            /// </ul>
            public class Description : SectionValueDefinition
            {
                /// <summary>
                /// Empty has value 0. The section-level definitions use it to read the section
                /// name, so it must stay declared.
                /// </summary>
                public static readonly Definition.Description Empty = new Definition.Description(0, "Empty");
                public static readonly Definition.Description Note = new Definition.Description(1, "Note");
                public static readonly Definition.Description ProductTitle = new Definition.Description(2, "ProductTitle");
                public static readonly Definition.Description SetupFile = new Definition.Description(3, "SetupFile");
                public static readonly Definition.Description SetupFileParameters = new Definition.Description(4, "SetupFileParameters");

                /// <summary>
                /// Every key of this class is tied to the section "DESCRIPTION". Through the
                /// three-argument base constructor it is optional and typed as string.
                /// </summary>
                public Description(int intValue, string valueName)
                    : base(intValue, "DESCRIPTION", valueName)
                {
                }
            }

            /// <summary>
            /// Defines all values available in the SETUPREQUESTS section of an OP-File
            /// </summary>
            /// <ul>
            /// <ol>
            /// Setuplanguage => Setuplanguage
            /// </ol>
            /// <ol>
            /// LanguagesToInstall => LanguagesToInstall
            /// </ol>
            /// <ol>
            /// StartLanguage => StartLanguage
            /// </ol>
            /// <ol>
            /// NameOfUser => NameOfUser
            /// </ol>
            /// <ol>
            /// NameOfCompany => NameOfCompany
            /// </ol>
            /// <ol>
            /// Id => ID
            /// </ol>
            /// <ol>
            /// SetupMode => SetupMode
            /// </ol>
            /// <ol>
            /// DestinationDrive => DestinationDrive
            /// </ol>
            /// <ol>
            /// DestinationPath => DestinationPath
            /// </ol>
            /// <ol>
            /// CommonDrive => CommonDrive
            /// </ol>
            /// <ol>
            /// AuthorizationDrive => AuthorizationDrive
            /// </ol>
            /// <ol>
            /// LicenseSource => LicenseSource
            /// </ol>
            /// <ol>
            /// AuthorizationDestination => AuthorizationDestination
            /// </ol>
            /// <ol>
            /// LicenseDestination => LicenseDestination
            /// </ol>
            /// <ol>
            /// AuthorizationRequested => AuthorizationRequested
            /// </ol>
            /// <ol>
            /// LicenseRequested => LicenseRequested
            /// </ol>
            /// <ol>
            /// InstType => InstType
            /// </ol>
            /// <ol>
            /// JumpOverParam => JumpOverParam
            /// </ol>
            /// <ol>
            /// RsInstallVersion => RSInstallVersion
            /// </ol>
            /// <ol>
            /// NoOSCheck => NoOSCheck
            /// </ol>
            /// <ol>
            /// LicenseManagerHandling => LicenseManagerHandling
            /// </ol>
            /// </ul>
            public class SetupRequests : SectionValueDefinition
            {
                public static readonly Definition.SetupRequests Empty = new Definition.SetupRequests(0, "Empty");
                public static readonly Definition.SetupRequests Setuplanguage = new Definition.SetupRequests(1, "Setuplanguage");
                public static readonly Definition.SetupRequests LanguagesToInstall = new Definition.SetupRequests(2, "LanguagesToInstall");
                public static readonly Definition.SetupRequests StartLanguage = new Definition.SetupRequests(3, "StartLanguage");
                public static readonly Definition.SetupRequests NameOfUser = new Definition.SetupRequests(4, "NameOfUser");
                public static readonly Definition.SetupRequests NameOfCompany = new Definition.SetupRequests(5, "NameOfCompany");
                /// <summary>
                /// The member name Id maps to the key "ID". Lookups use the string, not the member
                /// name.
                /// </summary>
                public static readonly Definition.SetupRequests Id = new Definition.SetupRequests(6, "ID");
                public static readonly Definition.SetupRequests SetupMode = new Definition.SetupRequests(7, "SetupMode");
                public static readonly Definition.SetupRequests DestinationDrive = new Definition.SetupRequests(8, "DestinationDrive");
                public static readonly Definition.SetupRequests DestinationPath = new Definition.SetupRequests(9, "DestinationPath");
                public static readonly Definition.SetupRequests CommonDrive = new Definition.SetupRequests(10, "CommonDrive");
                public static readonly Definition.SetupRequests AuthorizationDrive = new Definition.SetupRequests(11, "AuthorizationDrive");
                public static readonly Definition.SetupRequests LicenseSource = new Definition.SetupRequests(12, "LicenseSource");
                public static readonly Definition.SetupRequests AuthorizationDestination = new Definition.SetupRequests(13, "AuthorizationDestination");
                public static readonly Definition.SetupRequests LicenseDestination = new Definition.SetupRequests(14, "LicenseDestination");
                public static readonly Definition.SetupRequests AuthorizationRequested = new Definition.SetupRequests(15, "AuthorizationRequested");
                public static readonly Definition.SetupRequests LicenseRequested = new Definition.SetupRequests(16, "LicenseRequested");
                public static readonly Definition.SetupRequests InstType = new Definition.SetupRequests(17, "InstType");
                public static readonly Definition.SetupRequests JumpOverParam = new Definition.SetupRequests(18, "JumpOverParam");
                public static readonly Definition.SetupRequests RsInstallVersion = new Definition.SetupRequests(19, "RSInstallVersion");
                public static readonly Definition.SetupRequests NoOSCheck = new Definition.SetupRequests(20, "NoOSCheck");
                public static readonly Definition.SetupRequests LicenseManagerHandling = new Definition.SetupRequests(21, "LicenseManagerHandling");

                /// <summary>
                /// All keys here belong to "SETUPREQUESTS" and default to optional string values.
                /// </summary>
                public SetupRequests(int intValue, string valueName)
                    : base(intValue, "SETUPREQUESTS", valueName)
                {
                }
            }

            /// <summary>
            /// Defines all values available in the RESULTS section of an OP-File
            /// </summary>
            /// <ul>
            /// <ol>
            /// SetupSucceeded => SetupSucceeded
            /// </ol>
            /// <ol>
            /// RebootRequested => RebootRequested
            /// </ol>
            /// <ol>
            /// AuthorizationDone => AuthorizationDone
            /// </ol>
            /// <ol>
            /// LicenseDestination => LicenseDestination
            /// </ol>
            /// <ol>
            /// LicenseRequested => LicenseRequested
            /// </ol>
            /// <ol>
            /// LicenseSource => LicenseSource
            /// </ol>
            /// <ol>
            /// ParamAfterReboot => ParamAfterReboot
            /// </ol>
            /// <ol>
            /// ErrorNumber => ErrorNumber
            /// </ol>
            /// <ol>
            /// ErrorMessage => ErrorMessage
            /// </ol>
            /// </ul>
            public class Results : SectionValueDefinition
            {
                /// <summary>
                /// These keys have the same names as some SETUPREQUESTS keys, but they are distinct
                /// definitions because their section name differs.
                /// </summary>
                public static readonly Definition.Results Empty = new Definition.Results(0, "Empty");
                public static readonly Definition.Results SetupSucceeded = new Definition.Results(1, "SetupSucceeded");
                public static readonly Definition.Results RebootRequested = new Definition.Results(2, "RebootRequested");
                public static readonly Definition.Results AuthorizationDone = new Definition.Results(3, "AuthorizationDone");
                public static readonly Definition.Results LicenseDestination = new Definition.Results(4, "LicenseDestination");
                public static readonly Definition.Results LicenseRequested = new Definition.Results(5, "LicenseRequested");
                public static readonly Definition.Results LicenseSource = new Definition.Results(6, "LicenseSource");
                public static readonly Definition.Results ParamAfterReboot = new Definition.Results(7, "ParamAfterReboot");
                public static readonly Definition.Results ErrorNumber = new Definition.Results(8, "ErrorNumber");
                public static readonly Definition.Results ErrorMessage = new Definition.Results(9, "ErrorMessage");

                public Results(int intValue, string valueName)
                    : base(intValue, "RESULTS", valueName)
                {
                }
            }

            /// <summary>
            /// The section name "StartOnEnd" is mixed case, unlike the other sections. One key
            /// shares that exact name, which is why the member is called StartOnEndKey.
            /// </summary>
            public class StartOnEnd : SectionValueDefinition
            {
                public static readonly Definition.StartOnEnd Empty = new Definition.StartOnEnd(0, "Empty");
                public static readonly Definition.StartOnEnd StartOnEndKey = new Definition.StartOnEnd(1, "StartOnEnd");
                public static readonly Definition.StartOnEnd ParaStartOnEnd = new Definition.StartOnEnd(2, "ParaStartOnEnd");

                public StartOnEnd(int intValue, string valueName) : base(intValue, "StartOnEnd", valueName)
                {
                }
            }

            #endregion
        }
    }
}
