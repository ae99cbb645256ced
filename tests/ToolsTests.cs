/*
 * Tests helper classes. RunningProcessList is checked against a NamedSleeper, then platform
 * detection and the registry view mode, WindowsController power requests, PathTools checks,
 * RegistryEx path handling and OsNativeFunc product descriptions. The power test puts the test
 * binaries' folder first on PATH and names a record file in SETUPCORE_POWER_LOG, then compares the
 * recorded lines with the requests it made, restoring both variables in finally.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using Siemens.Automation.Setup.Core.Tools;
using Siemens.Automation.Setup.Core.Tools.ApiNativeFunctions;
using Xunit;

public class ToolsTests
{
    [Fact]
    public void RefreshListsTheRunningProcesses()
    {
        using (var dir = new TempDir())
        using (var sleeper = new NamedSleeper(dir, 30))
        {
            var list = new RunningProcessList();
            RunningProcess found = null;
            Assert.True(NamedSleeper.Eventually(() =>
            {
                list.Refresh();
                // The list is keyed by process id as a string, and the indexer gives null for an
                // id not found, which ends the retries once it is found.
                return (found = list[sleeper.Process.Id.ToString()]) != null;
            }));
            // ProcessName lacks the ".exe" ending while MainModuleName keeps it.
            Assert.Equal(Path.GetFileNameWithoutExtension(sleeper.Name), found.ProcessName);
            Assert.Equal(sleeper.Process.Id, found.ProcessId);
            Assert.Equal(sleeper.FullPath, found.MainModulePath);
            Assert.Equal(sleeper.Name, found.MainModuleName);
            Assert.True(list.Contains(Process.GetCurrentProcess().Id.ToString()));
        }
    }

    [Fact]
    public void ReadsThePlatformOfThisMachine()
    {
        var expected = Environment.Is64BitOperatingSystem ? ProcessorArchitecture.PROCESSOR_ARCHITECTURE_AMD64 : ProcessorArchitecture.PROCESSOR_ARCHITECTURE_INTEL;
        Assert.Equal(expected, OsNativeFunc.GetPlatform());
        // Is64Mode set to true reads back true only on a 64-bit system, and it is left false
        // afterwards.
        RegistryEx.Is64Mode = false;
        RegistryEx.Is64Mode = true;
        Assert.Equal(Environment.Is64BitOperatingSystem, RegistryEx.Is64Mode);
        RegistryEx.Is64Mode = false;
    }

    /// <summary>
    /// Exists only to reach the protected CheckEntryPoint from the test.
    /// </summary>
    class Controller : WindowsController
    {
        public static bool Entry(string library, string method) { return CheckEntryPoint(library, method); }
    }

    [Fact]
    public void PowerRequestsReachTheSystem()
    {
        using (var dir = new TempDir())
        {
            string record = Path.Combine(dir.Path, "power.log");
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("SETUPCORE_POWER_LOG", record);
            Environment.SetEnvironmentVariable("PATH", AppDomain.CurrentDomain.BaseDirectory + ":" + path);
            try
            {
                WindowsController.ExitWindows(RestartOptions.LogOff, false);
                WindowsController.ExitWindows(RestartOptions.ShutDown, true);
                WindowsController.ExitWindows(RestartOptions.Reboot, false);
                WindowsController.ExitWindows(RestartOptions.PowerOff, true);
                WindowsController.ExitWindows(RestartOptions.Suspend, false);
                WindowsController.ExitWindows(RestartOptions.Hibernate, true);
                // An option value outside the defined ones is refused with a PrivilegeException
                // and the message "Invalid argument".
                var refused = Assert.Throws<PrivilegeException>(() => WindowsController.ExitWindows((RestartOptions)0x1000, false));
                Assert.Equal("Invalid argument", refused.Message);
                WindowsController.CallShutdown("/s /t 0");
                // Polls up to 100 times 50 ms until all seven lines are in the record.
                for (int i = 0; i < 100 && File.ReadAllLines(record).Length < 7; i++) System.Threading.Thread.Sleep(50);

                // In call order: LogOff gives flags 0x0, forced ShutDown 0x5, Reboot 0x2 and
                // forced PowerOff 0xc; Suspend and Hibernate go to SetSuspendState, where the
                // second ExitWindows argument shows as force.
                Assert.Equal(new[] {
                    "ExitWindowsEx flags=0x0", "ExitWindowsEx flags=0x5", "ExitWindowsEx flags=0x2", "ExitWindowsEx flags=0xc",
                    "SetSuspendState hibernate=0 force=0 disableWakeEvent=0", "SetSuspendState hibernate=1 force=1 disableWakeEvent=0",
                    "shutdown.exe /s /t 0" }, File.ReadAllLines(record));
                // The library name matches regardless of case, and an unknown function gives
                // false.
                Assert.True(Controller.Entry("POWRPROF.DLL", "SetSuspendState"));
                Assert.False(Controller.Entry("powrprof.dll", "NoSuchFunction"));
                Assert.False(Controller.Entry("advapi32.dll", "AdjustTokenPrivileges"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
                Environment.SetEnvironmentVariable("SETUPCORE_POWER_LOG", null);
            }
        }
    }

    [Fact]
    public void ChecksPathsAndFileNames()
    {
        string reason;
        // A valid path leaves reason null, and a trailing separator is allowed.
        Assert.True(PathTools.IsValidLocalPath("/tmp/a/b/", out reason));
        Assert.Null(reason);
        Assert.False(PathTools.IsValidLocalPath("a//b", out reason));
        Assert.Equal("Contains duplicated path separator", reason);
        // "/" counts as an empty path; "CD:" has a two-letter drive, and "Q:" names no local drive
        // here.
        Assert.False(PathTools.IsValidLocalPath("/", out reason));
        Assert.Equal("Empty path", reason);
        Assert.False(PathTools.IsValidLocalPath("CD:/x", out reason));
        Assert.Equal("DriveLetter is either too long or of wrong format", reason);
        Assert.False(PathTools.IsValidLocalPath("Q:/x", out reason));
        Assert.Equal("Non existent, not ready or not local drive", reason);
        Assert.False(PathTools.IsValidFileName("a\0b", out reason));
        Assert.Equal("Contains invalid character: 0 '\0'", reason);
        Assert.False(PathTools.IsValidFileName(null));
        Assert.False(PathTools.IsLocalDrive("Q:\\"));
    }

    [Fact]
    public void SplitsRegistryPaths()
    {
        // A leading backslash and the case of the hive name do not matter.
        Assert.Same(Registry.LocalMachine, RegistryEx.GetRoot("\\HKEY_LOCAL_MACHINE\\Software\\X"));
        Assert.True(RegistryEx.IsRooted("hkey_current_user\\Software"));
        Assert.False(RegistryEx.IsRooted("Software\\X"));
        Assert.Null(RegistryEx.GetRoot(null));
        // GetRelativePath strips the hive when present and returns a relative path unchanged.
        Assert.Equal("Software\\X", RegistryEx.GetRelativePath("\\HKEY_USERS\\Software\\X"));
        Assert.Equal("Software\\X", RegistryEx.GetRelativePath("Software\\X"));
        Assert.Same(Registry.ClassesRoot, RegistryEx.GetRootKey(RegistryEx.MsiRootKey.HKCR));
        // An undefined root value falls back to LocalMachine.
        Assert.Same(Registry.LocalMachine, RegistryEx.GetRootKey(42));
        Assert.Equal("HKEY_USERS", RegistryEx.GetRootKeyName(RegistryEx.MsiRootKey.HKU));
        Assert.Equal("Software\\Siemens\\AUTSW", RegistryEx.GetKnownSiemensKey(RegistryEx.KnownSiemensKeys.AUTSW));
    }

    [Fact]
    public void DescribesTheOperatingSystem()
    {
        Assert.Equal("Ultimate Edition N", OsNativeFunc.GetProductInfoDescription(ProductInfo.PRODUCT_ULTIMATE_N));
        // A defined product without text gives an empty string, while an undefined value gives
        // "Unknown product".
        Assert.Equal("", OsNativeFunc.GetProductInfoDescription(ProductInfo.PRODUCT_ENTERPRISE_S));
        Assert.Equal("Unknown product", OsNativeFunc.GetProductInfoDescription((ProductInfo)0x7777));
        Assert.Equal(Environment.OSVersion.VersionString, OsNativeFunc.GetOSFriendlyName());
    }
}
