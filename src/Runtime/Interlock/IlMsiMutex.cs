using System;
using System.Threading;

namespace Siemens.Automation.Setup.Core.Runtime.Interlock
{
    /// <summary>
    /// Implements an interlock that checks, if MSI service is running.
    /// </summary>
    public class IlMsiMutex
        :IlBase
    {
        #region Constructors
        public IlMsiMutex(string title)
        {
            SetName("MSI Mutex");
            Title = title;
        }
        #endregion

        #region IlBase Overrides

        /// <summary>
        /// IsLocked tries to obtain a lock to the well known MSIMutex Object for monitoring msi-service-usage.
        /// if object is locked, IsLocked returns true, else false.
        /// </summary>
        /// <returns></returns>
        public override bool IsLocked()
        {
            SetContext("IsLocked()");
            bool retVal = false;
            // The mutex is opened with the name the Installer service holds while an installation
            // runs; a wait of zero only tests it.
            using (var mut = new Mutex(false, "_MSIExecute"))
            {
                if (!mut.WaitOne(0, false))
                {
                    RaiseLogMessage(LogMessageSeverity.Info2, "MSI MUTEX IS LOCKED");
                    retVal = true;
                }
                else
                {
                    RaiseLogMessage(LogMessageSeverity.Debug, "MSI mutex is not locked.");
                    mut.ReleaseMutex();
                }
            }
            RestoreContext();
            return retVal;
        }
        #endregion
    }

}
