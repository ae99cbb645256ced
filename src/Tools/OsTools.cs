/*
 * Declares an ordered OS family scale from 0 to 6, a two-value platform width, and the
 * process-detail enum, which alone is a [Flags] type.
 */
using System;

namespace Siemens.Automation.Setup.Core.Tools 
{
    public enum OsFamily
    {
        WindowsOlder  = 0,
        Windows2000   = 1,
        WindowsXP     = 2,
        Windows2003   = 3,
        WindowsVista  = 4,
        Windows2008   = 5,
        WindowsNewer  = 6
    }

    public enum OsPlatform
    {
        x32 = 0,
        x64 = 1
    }

    [Flags]
    public enum RunningProcessInfoFlags
    {
        None = 0,
        ProcessName = 1,
        ModuleName = 2,
        MainWindowTitle = 4,
        ProcessId = 8,
        /// <summary>
        /// All equals 1 | 2 | 4 | 8 = 15, with every single flag set.
        /// </summary>
        All = ProcessName | ModuleName | MainWindowTitle | ProcessId
    }
}
