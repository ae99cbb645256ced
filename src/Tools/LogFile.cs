using System;
using System.IO;
using Siemens.Automation.Setup.Core.Msi.Interop;

namespace Siemens.Automation.Setup.Core.Tools
{
    /// <summary>
    /// The one log that every MessageSender writes to. Messages are counted always and written, a
    /// line each, once FullPath is set.
    /// </summary>
    public class LogFile
    {
        private static readonly LogFile s_Instance = new LogFile();
        private readonly object m_SyncLock = new object();

        private LogFile()
        {
        }

        public static LogFile GetInstance()
        {
            return s_Instance;
        }

        /// <summary>
        /// The file the messages are appended to; null writes nothing.
        /// </summary>
        public string FullPath { get; set; }

        /// <summary>
        /// Exceptions are logged with their stack trace and inner exceptions when set.
        /// </summary>
        public bool DetailedExceptions { get; set; }

        /// <summary>
        /// The message types that an installation writes to its MSI log: all of them.
        /// </summary>
        public INSTALLLOGMODE GetMsiLogAttributes()
        {
            return INSTALLLOGMODE.INSTALLLOGMODE_FATALEXIT | INSTALLLOGMODE.INSTALLLOGMODE_ERROR |
                INSTALLLOGMODE.INSTALLLOGMODE_WARNING | INSTALLLOGMODE.INSTALLLOGMODE_USER | INSTALLLOGMODE.INSTALLLOGMODE_INFO |
                INSTALLLOGMODE.INSTALLLOGMODE_FILESINUSE | INSTALLLOGMODE.INSTALLLOGMODE_RESOLVESOURCE |
                INSTALLLOGMODE.INSTALLLOGMODE_OUTOFDISKSPACE | INSTALLLOGMODE.INSTALLLOGMODE_ACTIONSTART |
                INSTALLLOGMODE.INSTALLLOGMODE_ACTIONDATA | INSTALLLOGMODE.INSTALLLOGMODE_PROGRESS |
                INSTALLLOGMODE.INSTALLLOGMODE_COMMONDATA | INSTALLLOGMODE.INSTALLLOGMODE_INITIALIZE |
                INSTALLLOGMODE.INSTALLLOGMODE_TERMINATE | INSTALLLOGMODE.INSTALLLOGMODE_SHOWDIALOG;
        }

        public int Errors { get; private set; }

        public int Warnings { get; private set; }

        public void WriteLogMessage(object sender, LogMessageEventArgs e)
        {
            lock (m_SyncLock)
            {
                if (e.Severity == LogMessageSeverity.Error)
                {
                    Errors++;
                }
                else if (e.Severity == LogMessageSeverity.Warning || e.Severity == LogMessageSeverity.Warning2)
                {
                    Warnings++;
                }
                if (string.IsNullOrEmpty(FullPath))
                {
                    return;
                }
                using (StreamWriter writer = new StreamWriter(FullPath, true))
                {
                    writer.WriteLine("{0:yyyy-MM-dd HH:mm:ss.fff} {1,-8} [{2}] {3}: {4}",
                        e.Time, e.Severity, e.Context, e.Title, e.Message);
                }
            }
        }
    }
}
