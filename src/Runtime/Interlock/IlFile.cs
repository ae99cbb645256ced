using System;
using System.IO;

namespace Siemens.Automation.Setup.Core.Runtime.Interlock
{
    /// <summary>
    ///   Implements a file interlock business logic. This class contains the logic to check, if the provides named file is locked and available or not.
    /// </summary>
    public class IlFile
        : IlBase
    {
        #region Members
        private string m_Path;

        private string m_FileName;
        #endregion

        #region Public members
        /// <summary>
        /// Gets the file path
        /// </summary>
        public string FilePath
        {
            get
            {
                return m_Path;
            }
        }

        /// <summary>
        /// Gets the file name.
        /// </summary>
        public string FileName
        {
            get
            {
                return m_FileName;
            }
        }
        /// <summary>
        ///  Gets the full path (path + file)
        /// </summary>
        public string FullPath
        {
            // Returns an empty string when no file name is set; relative paths are resolved
            // against the current working directory at each call.
            get
            {
                string fullPath = string.Empty;
                if (!String.IsNullOrEmpty(m_FileName))
                {
                    fullPath = m_FileName;
                    if (!String.IsNullOrEmpty(m_Path))
                    {
                        fullPath = Path.Combine(m_Path, m_FileName);
                    }
                    fullPath = Path.GetFullPath(fullPath);
                }
                return fullPath;
            }
        }
        #endregion
        #region Constructors

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="path">Folder</param>
        /// <param name="fileName">File name without path.</param>
        /// <param name="title">Title (if null, filename (with path) will be used as title</param>
        public IlFile(string path, string fileName, string title)
        {
            m_Path = path;
            m_FileName = fileName;
            if (string.IsNullOrEmpty(title))
            {
                // FullPath already resolves against the current directory here, so the title and
                // name are fixed at construction.
                Title = FullPath; //set title to filename    if title was not set
            }
            else
            {
                Title = title; // get title
            }
            SetName("FILE: " + FullPath);
        }
        #endregion

        #region Overrides
        /// <summary>
        /// IsLocked returns true if the file is locked (=cannot be openend for writing/appending).
        /// this method temporarly (if possible) opens the file for writting (not appending) and if successfuly closes it.
        /// </summary>
        /// <returns></returns>

        public override bool IsLocked()
        {
            SetContext("IsLocked()");
            bool retVal = false;
            string fn = FullPath;
            RaiseLogMessage(LogMessageSeverity.Debug2, "Check, if file is locked: '" + fn + "'");
            if (!String.IsNullOrEmpty(fn))
            {
                // A missing file counts as not locked.
                if (File.Exists(fn))
                {
                    try
                    {
                        // OpenWrite succeeds only if the file can be opened for writing; any
                        // exception, including access denied, is reported as locked.
                        using (File.OpenWrite(fn))
                        {
                            RaiseLogMessage(LogMessageSeverity.Debug, "File OK, is not locked: " + fn);
                        }

                    }
                    catch (Exception ex)
                    {
                        RaiseLogMessage(LogMessageSeverity.Info2, "File is locked: '" + fn + "'. Details: " + ex.Message);
                        retVal = true;
                    }
                }
                else
                {
                    RaiseLogMessage(LogMessageSeverity.Debug, "File doesn't exist: " + fn);
                }
            }
            else
            {
                RaiseLogMessage(LogMessageSeverity.Debug, "File-Interlock unexpected: file path is empty");
            }
            RestoreContext();
            return retVal;
        }
        #endregion

    }

}
