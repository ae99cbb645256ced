/*
 * Reports whether a named process image appears among the running process files. While the base
 * class has a transaction open (TransactionId not Guid.Empty), the running-process list is fetched
 * once and cached in static fields shared by every IlProcess instance, so several checks in one
 * transaction see the same snapshot. Outside a transaction, each call fetches a fresh list.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.Setup.Core.Tools;

namespace Siemens.Automation.Setup.Core.Runtime.Interlock
{
    /// <summary>
    /// Implements a process interlock that and provides checking against running processes.
    /// </summary>
    public class IlProcess
        : IlBase
    {
        #region Members
        /// <summary>
        /// Holds the transaction the cached list belongs to. It is static, so one instance's fetch
        /// serves all others in the same transaction.
        /// </summary>
        static Guid m_CurrentTransaction = Guid.Empty;
        /// <summary>
        /// Stays null until the first check inside a transaction fills it.
        /// </summary>
        static List<string> m_RunningProcesses = null;
        private string m_ProcessName;
        #endregion

        #region Public members
        /// <summary>
        /// Gets the process name that is checked.
        /// </summary>
        public string ProcessName
        {
            get
            {
                return m_ProcessName;
            }
        }

        #endregion

        #region Constructors

        /// <param name="processName">Name of the process Image, typically with extension</param>
        /// <param name="title">Descriptive title</param>
        public IlProcess(string processName,string title)
        {
            m_ProcessName = processName;
            // An empty or null title falls back to the process name, so GUIs always have something
            // to show.
            if (string.IsNullOrEmpty(title))
            {
                Title = processName;
            }
            else
            {
                Title = title;
            }
            SetName("PROC: " + processName);
        }
        #endregion

        #region IlBase Overrides
        /// <summary>
        /// IsLocked returns true, if the named process is running and is not closed.
        /// </summary>
        /// <returns></returns>
        public override bool IsLocked()
        {
            SetContext("IsLocked()");
            bool retVal = false;

            List<string> ps = null;
            RaiseLogMessage(LogMessageSeverity.Debug2, "Check, if process is running: '" + m_ProcessName + "'");
            // Guid.Empty means no transaction is open, so the cache is bypassed.
            if (TransactionId != Guid.Empty)
            {
                RaiseLogMessage(LogMessageSeverity.Debug2, "TRANSACTION: " + TransactionId);
                // A different id means the cache is from an earlier transaction. For example,
                // three IlProcess checks under one id trigger only one GetRunningProcessFiles
                // call.
                if (m_CurrentTransaction != TransactionId)
                {
                    m_RunningProcesses = null; //force re-check
                }
                if (m_RunningProcesses == null)
                {
                    m_RunningProcesses = General.GetRunningProcessFiles(RunningProcessInfoFlags.All);
                    RaiseLogMessage(LogMessageSeverity.Debug, "TRANSACTION INITIALIZED: " + TransactionId);
                    RaiseLogMessage(LogMessageSeverity.Debug2, "Currently running: " + string.Join(",", m_RunningProcesses.ToArray()));
                }
                // Recorded after the fetch so later checks under the same id reuse the list
                // instead of clearing it.
                m_CurrentTransaction = TransactionId;
                ps = m_RunningProcesses;
            }
            else
            {
                RaiseLogMessage(LogMessageSeverity.Debug2, "NO TRANSACTION");
                ps = General.GetRunningProcessFiles(RunningProcessInfoFlags.All);
                RaiseLogMessage(LogMessageSeverity.Debug2, "Currently running: " + string.Join(",", ps.ToArray()));
            }
            foreach (var item in ps)
            {
                // The comparison is ordinal and case-insensitive on the whole name, so "Setup.EXE"
                // matches "setup.exe", but "setup" without its extension does not.
                if (0 == string.Compare(item, m_ProcessName, StringComparison.OrdinalIgnoreCase))
                {
                    RaiseLogMessage(LogMessageSeverity.Info2, "PROCESS IS RUNNING: " + m_ProcessName);
                    retVal = true;
                    break;
                }
            }
            RaiseLogMessage(LogMessageSeverity.Debug, string.Format("Process running: {0}; ({1})", retVal ? "YES" : "NO", m_ProcessName));
            RestoreContext();
            return retVal;
        }
        #endregion
    }

}
