using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace Siemens.Automation.Setup.Core.Tools
{
    /// <summary>
    /// This class is used to read a running processes on the current local computer.
    /// The used methods use P\Invoke to be able to access all running processes. 
    /// </summary>
    public class RunningProcessList : NamedElements<RunningProcess>
    {
        /// <summary>
        /// This method is used to refresh the current list by deleting all
        /// internally stored objects an by regeating a list based on a current
        /// process list read again. 
        /// </summary>
        public void Refresh()
        {
            // The list is emptied before re-reading, so entries for processes that have exited do
            // not remain.
            Clear();
            List<RunningProcess> processList = RunningProcess.GetRunningProcesses();
            foreach (RunningProcess proc in processList)
            {
                Add(proc);
            }
        }
    }

    /// <summary>
    /// This class holds the data from the runnging process
    /// It cannot be set from the outside. The values, for example, 
    /// main window title are read to the object during the construction a two 
    /// private constructors based on <see cref="System.Diagnostics.Process"/>. 
    /// The process ID can be taken to relaod the current <see cref="RunningProcess"/>
    /// object.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("{ToString()}")]
    public class RunningProcess : NamedElement
    {
        #region Private properties

        /// <summary>
        /// The ID doubles as the element name, so lookups by name in RunningProcessList use the
        /// process ID as text.
        /// </summary>
        private int m_ProcessId;
        private string m_ProcessName;
        private string m_WindowTitle;
        private string m_MainModuleName;
        private string m_MainModulePath;

        /// <summary>
        ///  Access Operation: This is an CUA lock optimization flag.
        ///  For more information see
        ///  http://www.microsoft.com/communities/newsgroups/list/en-us/default.aspx?dg=microsoft.public.win32.programmer.kernel&tid=676f79ce-b788-4415-a6f1-fe74686d362f&cat=&lang=&cr=&sloc=&p=1
        ///  If this flag is expensive to implement you can either make OpenProcess
        ///  fail all the time, or do
        ///  #define PROCESS_QUERY_LIMITED_INFORMATION PROCESS_QUERY_INFORMATION
        /// </summary>
        private const uint s_ProcessQueryLimitedInformation = 0x1000;

        #endregion

        #region Private methods

        /// <summary>
        /// The managed marshaler uses the Unicode-default export resolution here; size is read as
        /// the buffer length in characters and updated with the path length.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool QueryFullProcessImageName([In]IntPtr hprocess, [In]int dwFlags,[Out]StringBuilder lpExeName, out int size);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern IntPtr OpenProcess(uint dwDesiredAccess, bool bInheritHandle, int dwProcessId);

        [DllImport("kernel32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool CloseHandle(IntPtr hHandle);

        #endregion

        private RunningProcess(int procId, string procName, string windowTitle, string mainModuleName, string mainModulePath)
        {
            m_ProcessId = procId;
            m_ProcessName = procName;
            m_WindowTitle = windowTitle;
            m_MainModuleName = mainModuleName;
            m_MainModulePath = mainModulePath;
            // The element name is the ID as a decimal string, which is unique among running
            // processes.
            SetName(m_ProcessId.ToString());
        }

        public override string ToString()
        {
            return string.Format("ID: {0}; Name: {1}; FullPath: {2}; Window: {3}", this.m_ProcessId, this.m_ProcessName, this.FullPath, this.m_WindowTitle);
        }

        public string FullPath
        {
            get
            {
                // Null is formatted as an empty string, so FullPath never returns null.
                return string.Format("{0}", this.m_MainModulePath);
            }
        }

        public string MainModulePath
        {
            get
            {
                return m_MainModulePath;
            }
        }

        public string MainModuleName
        {
            get
            {
                return m_MainModuleName;
            }
        }

        public string WindowTitle
        {
            get
            {
                return m_WindowTitle;
            }
        }

        public string ProcessName
        {
            get
            {
                return m_ProcessName;
            }
        }

        public int ProcessId
        {
            get
            {
                return m_ProcessId;
            }
        }

        #region Static methods

        /// <summary>
        /// This function returns a list of available e.g the current running processes based on
        /// <see cref="System.Diagnostics.Process"/>
        /// </summary>
        /// <returns></returns>
        public static List<RunningProcess> GetRunningProcesses()
        {
            #region Setup declaration

            List<RunningProcess> resultList = new List<RunningProcess>();

            // use the log wrapper         
            MessageSender logSender = new MessageSender("GetRunningProcessFiles()");

            #endregion

            // A failure in enumeration or construction is logged and ends the loop. The processes
            // collected so far are still returned.
            try
            {
                Process[] list = System.Diagnostics.Process.GetProcesses();

                foreach (Process proc in list)
                {
                    #region setup declaration

                    string processName = string.Empty;
                    int processId = 0;
                    string windowTitle = string.Empty;
                    string fullpath = string.Empty;
                    string mainmodulename = string.Empty;

                    #endregion

                    #region Query additional properties of a process

                    processId = proc.Id;
                    processName = proc.ProcessName;

                    // The title may be unavailable for processes without a window or that have
                    // exited. The entry is still added with an empty title.
                    try
                    {
                        windowTitle = proc.MainWindowTitle;
                    }
                    catch (Exception ex)
                    {
                        logSender.RaiseLogMessage(LogMessageSeverity.Debug, "Getting of the main window title of the process: '" + proc.ProcessName + "' failed. Details: " + ex.Message);
                    }

                    #region Query the process executable location in the file system

                    // We can't query a System process or the Idle process. They are never executable and an attempt to query the info 
                    // provokes access denied messages.
                    if ((String.Compare(processName, "System", StringComparison.OrdinalIgnoreCase) != 0) &&
                        (String.Compare(processName, "Idle", StringComparison.OrdinalIgnoreCase) != 0))
                    {
                        // Processes whose path cannot be read, for example because access is
                        // denied, are kept with an empty path and an empty module name.
                        try
                        {
                            fullpath = GetExecutablePath(proc);
                            mainmodulename = Path.GetFileName(fullpath);
                        }
                        catch (Exception ex)
                        {
                            logSender.RaiseLogMessage(LogMessageSeverity.Debug, "Could not get the main module's path: '" + proc.ProcessName + "'. Details: " + ex.Message);
                        }
                    }

                    #endregion

                    #endregion

                    #region Add process to resulting list

                    RunningProcess newListEntry = new RunningProcess(processId, processName, windowTitle, mainmodulename, fullpath);
                    resultList.Add(newListEntry);
                    proc.Dispose();

                    #endregion
                }
            }
            catch (Exception ex)
            {
                logSender.RaiseLogMessage(LogMessageSeverity.Info2, ex);
            }

            return resultList;
        }

        private static string GetExecutablePath(Process process)
        {
            // Major version 6 and above use QueryFullProcessImageName, which works across
            // 32/64-bit boundaries where Process.MainModule may fail.
            if (Environment.OSVersion.Version.Major >= 6)
            {
                return GetExecutablePathAboveVista(process.Id);
            }
            return process.MainModule.FileName;
        }

        private static string GetExecutablePathAboveVista(int processId)
        {
            // Paths longer than 1024 characters fail the query and end in the Win32Exception
            // below.
            StringBuilder buffer = new StringBuilder(1024);
            IntPtr hprocess = OpenProcess(s_ProcessQueryLimitedInformation, false, processId);
            int lastWin32Error = Marshal.GetLastWin32Error();
            if (hprocess != IntPtr.Zero)
            {
                try
                {
                    int bufferSize = buffer.Capacity;
                    if (QueryFullProcessImageName(hprocess, 0, buffer, out bufferSize))
                    {
                        return buffer.ToString();
                    }
                    lastWin32Error = Marshal.GetLastWin32Error();
                }
                finally
                {
                    // The handle is closed even when the query fails. The error code is read before
                    // this, as CloseHandle may overwrite it.
                    CloseHandle(hprocess);
                }
            }
            throw new Win32Exception(lastWin32Error);
        }

        #endregion
    }
}
