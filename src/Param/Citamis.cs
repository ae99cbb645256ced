using System;
using System.IO;
using Siemens.Automation.Setup.Core.Tools;

namespace Siemens.Automation.Setup.Core.Param
{
    /// <summary>
    /// Writes Information to Citamis log file
    /// </summary>
    public class Citamis : MessageSender
    {
        #region constants

        public const string StandardFileName = "SiemInstGlob.log";
        #endregion

        #region format tags
        /// <summary>
        /// Indexed by the numeric value of FormatTag, so both lists must keep the same order and
        /// length.
        /// </summary>
        static string[] s_Tags = new string[]
                {
                    "action",   //0
                    "product",  //1
                    "release",  //2
                    "version",  //3
                    "time",      //4
                    "context",  //5
                    "errors",   //6
                    "warnings", //7
                    "abort",    //8
                    "reboot"    //9
                };

        /// <summary>
        /// Gets a String for a formatTag.
        /// </summary>
        /// <param name="tag"></param>
        /// <returns></returns>
        public static string GetFormatTagString(FormatTag tag)
        {
            var r = "unknown";
            var v =(int) tag;
            // Tags outside the table are written as "unknown" instead of throwing.
            if ((0 <= v) && (v < s_Tags.Length))
            {
                r = s_Tags[v];
            }
            return r;                    
        }
        #endregion


        #region Members

        bool m_InstallAborted = false;
        bool m_InstallReboot = false;
        string m_BundleRelease;
        CVersion m_BundleVersion = null;
        string m_DisplayName;
        string m_FileName;
        string m_LogPath = null;


        eInstallSzenario m_InstallSzenario = eInstallSzenario.Install;

        #endregion

        #region Public members

        /// <summary>
        /// Gets/sets the install aborted status.
        /// </summary>
        public bool InstallAborted
        {
            get { return m_InstallAborted; }
            set { m_InstallAborted = value; }
        }
        /// <summary>
        /// Gets/sets  the install-reboot status. if "InstallReaboot" is set to false, "reboot" code is not reported.
        /// </summary>
        public bool InstallReboot
        {
            get { return m_InstallReboot; }
            set { m_InstallReboot = value; }
        }

        /// <summary>
        /// Get/sets the bundle (or product) Release (extended version) #already converted from DotNet-format!#
        /// </summary>
        public string BundleRelease
        {
            get
            {
                return m_BundleRelease;
            }
            set
            {
                m_BundleRelease = value;
                // An invalid release string leaves any previously parsed version in place, so
                // EndLog and Start may still report that old version.
                if (CVersion.IsValidVersionString(m_BundleRelease))
                {
                    m_BundleVersion = new CVersion(m_BundleRelease);
                }
            }
        }
        /// <summary>
        /// Gets/sets the product name.
        /// </summary>
        public string DisplayName { get { return m_DisplayName; } set { m_DisplayName = value; } }


        /// <summary>
        /// Gets/sets the file name only
        /// </summary>
        public string FileName { get { return m_FileName; } set { m_FileName = value; } }

        /// <summary>
        /// Gets/sets the install szenario
        /// </summary>
        public eInstallSzenario InstallSzenario
        {
            get
            {
                return m_InstallSzenario;
            }
            set
            {
                m_InstallSzenario = value;
            }
        }
        /// <summary>
        /// Gets/sets the path.
        /// </summary>
        public string MainPath { get { return m_LogPath; } set { m_LogPath = value; } }

        #endregion
        #region ctor

        /// <summary>
        /// Ctor
        /// </summary>
        public Citamis()
        {
            // The most recently constructed instance replaces the one returned by GetInstance.
            s_CurrentInstance = this;
        }
        #endregion

        #region Static Methods

        static Citamis s_CurrentInstance = null;
        /// <summary>
        /// Gets the current singleton instance of Citamis.
        /// </summary>
        /// <returns></returns>
        public static Citamis GetInstance()
        {
            return s_CurrentInstance;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Gets a full path to the Filename. if m_Path is undefined, the folder of the log file is used;
        /// if that is not available either, it will use a default folder, that will be created if it doesn't exist.
        /// </summary>
        /// <returns></returns>
        private string GetFullPath()
        {
            string retVal = null;
            SetContext("GetFullPath()");
            try
            {
                // The resolved folder and file name are kept in the fields, so later calls reuse
                // the first result.
                if (string.IsNullOrEmpty(m_LogPath))
                {
                    LogFile log = LogFile.GetInstance();
                    if (log != null)
                    {
                        m_LogPath = Path.GetDirectoryName(log.FullPath);
                    }
                    if (string.IsNullOrEmpty(m_LogPath))
                    {
                        m_LogPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                        m_LogPath = Path.Combine(m_LogPath, @"Siemens\Automation\Logfiles\Setup");
                    }
                }

                if (string.IsNullOrEmpty(m_FileName))
                {
                    m_FileName = StandardFileName;
                }
                // Prepare result
                retVal = Path.Combine(m_LogPath, m_FileName);

                // Make sure the directory is available for future use
                if (!Directory.Exists(m_LogPath))
                {
                    Directory.CreateDirectory(m_LogPath);
                }

            }
            catch (Exception ex)
            {
                RaiseLogMessage(ex);
            }
            RestoreContext();
            return retVal;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Writes a START-Entry for an item.
        /// After completion of the whole operation, call WriteEntryEnd.
        /// </summary>
        /// <param name="startEntry"></param>
        public void WriteEntryStart(CitamisEntry startEntry)
        {
            WriteEntryStart(startEntry, string.Empty);
        }
        /// <summary>
        /// Writes a START-Entry for an item.
        /// After completion of the whole operation, call WriteEntryEnd.
        /// </summary>
        /// <param name="startEntry"></param>
        /// <param name="prefix">will be added as the first literal. this could be environment.NewLine/> </param>
        public void WriteEntryStart(CitamisEntry startEntry, string prefix)
        {
            string fmt = prefix+"<START {0}>";
            WriteEntry(startEntry, fmt);
        }

        /// <summary>
        /// Writes the END (RESULT) entry for an item.
        /// </summary>
        /// <param name="endEntry"></param>
        public void WriteEntryEnd(CitamisEntry endEntry)
        {
            // This is designed to close the element opened by WriteEntryStart, so start and end
            // entries are expected to be written in pairs.
            string fmt = "<RESULT {0}/>" + System.Environment.NewLine + "\t</START>";
            WriteEntry(endEntry, fmt);
        }

        private void WriteEntry(CitamisEntry entry, string formatString)
        {
            SetContext("WriteEntry()");
            try
            {
                // A failure to open or write the file is only logged, so the installation
                // continues without the entry.
                string line = string.Format(formatString, entry.GetAttributesString());
                // Open logfile for appending, write line, close stream.
                using (StreamWriter sw = new StreamWriter(GetFullPath(), true))
                {
                    sw.WriteLine(line);
                }            
            }
            catch (Exception ex)
            {
                RaiseLogMessage(ex);
            }
            RestoreContext();
        }
        /// <summary>
        /// EndLog. 
        /// </summary>
        public void EndLog()
        {
            LogFile log=LogFile.GetInstance();
            CitamisEntry entry=new CitamisEntry();
            entry.AddAttribute(FormatTag.Subject, m_InstallSzenario);
            entry.AddAttribute(FormatTag.Product, m_DisplayName);
            if (m_BundleVersion == null)
            {
                entry.AddAttribute(FormatTag.Release,m_BundleRelease);
                entry.AddAttribute(FormatTag.Version, m_BundleRelease);
            }
            else
            {
                entry.AddAttribute(FormatTag.Release, m_BundleVersion.Complete);
                entry.AddAttribute(FormatTag.Version, m_BundleVersion.TechnVersion);
            }
            entry.AddAttribute(FormatTag.Abort, m_InstallAborted?"Yes":"No");

            // The reboot tag is written only when a reboot is needed; when it is not, the tag is
            // left out rather than written as No.
            if (m_InstallReboot)
            {
                entry.AddAttribute(FormatTag.Reboot, m_InstallReboot ? "Yes" : "No");
            }
            if (log != null)
            {
                entry.AddAttribute(FormatTag.Errors, log.Errors);
                entry.AddAttribute(FormatTag.Warnings,log.Warnings);
            }
            WriteEntryEnd(entry);
        }

        /// <summary>
        /// Start
        /// </summary>
        public void Start()
        {
            CitamisEntry entry=new CitamisEntry();                
            entry.AddAttribute(FormatTag.Subject, m_InstallSzenario.ToString());
            entry.AddAttribute(FormatTag.Product, m_DisplayName);
            if (m_BundleVersion == null)
            {
                entry.AddAttribute(FormatTag.Release, m_BundleRelease);
                entry.AddAttribute(FormatTag.Version, m_BundleRelease);
            }
            else
            {
                entry.AddAttribute(FormatTag.Release, m_BundleVersion.Complete);
                entry.AddAttribute(FormatTag.Version, m_BundleVersion.TechnVersion);
            }
            WriteEntryStart(entry, Environment.NewLine);        
        }
        #endregion


        #region Enumerations
        /// <summary>
        /// Enumerates the Citamis FormatTag.
        /// Types are
        /// writing action always with context="SIA"       
        /// reading result with given context
        /// 
        /// IMPORTANT! This Enumeration maps to an internal list of strings. If enum is changed, the string index must be updated as well!
        /// </summary>
        public enum FormatTag
        {
            /// <summary>
            /// clarification of the associated activity 
            /// </summary>
            Subject,
            /// <summary>
            /// Product
            /// </summary>
            Product,
            /// <summary>
            /// Version (MDR)
            /// </summary>
            Release,
            /// <summary>
            /// Version (Technical)
            /// </summary>
            Version,
            /// <summary>
            /// Time of and or time span describing the activity
            /// </summary>
            /// <remarks>Timestamp have allways the format YYYY.MM.DD;HH:MM:SS</remarks>
            /// <example>time="2005.11.16;16:16:24"</example>
            Timestamp,
            /// <summary>
            /// location of the component causing or logging the activity
            /// </summary>
            Context,
            /// <summary>
            /// number of errors that have been detected
            /// </summary>
            Errors,
            /// <summary>
            /// number of warnings that have been detected
            /// </summary>
            Warnings,
            /// <summary>
            /// indicating a user cancel or a critical error
            /// </summary>
            Abort,
            /// <summary>
            /// indicating a required reboot of the machine
            /// </summary>
            Reboot
        }

        /// <summary>
        /// Enumerates the subject (ACTION) type.
        /// </summary>
        public enum eInstallSzenario
        {
            Install,
            Repair,
            Change,
            Remove
        }
        #endregion
    }

}
