/*
 * Loads the version.ini named by the first argument, prints its product name and release, and says
 * whether that release is greater than the version in the second argument. The log path is set
 * first so that every later log message goes to VersionCheck.log in the current directory. The
 * install log starts only after the ini has passed validation and ends after the comparison. Exit
 * code 2 means a wrong argument count, 1 means a file that is not a product version.ini, and 0
 * means the check ran.
 */
using System;
using System.IO;
using Siemens.Automation.Setup.Core;
using Siemens.Automation.Setup.Core.Param;
using Siemens.Automation.Setup.Core.Tools;

/// <summary>
/// Reads a product's version.ini, tells whether its release is newer than the given version and
/// records the check in the install log beside VersionCheck.log.
/// </summary>
class Program
{
    static int Main(string[] args)
    {
        if (args.Length != 2)
        {
            Console.WriteLine("usage: VersionCheck.exe <version.ini> <installed version>");
            return 2;
        }
        LogFile.GetInstance().FullPath = Path.GetFullPath("VersionCheck.log");

        VersionIni ini = new VersionIni();
        // The checks short-circuit in order, so Release is only read from a loaded ini that passed
        // IsSiemensVersionIni. A null Release is rejected because the install log setup and the
        // output below dereference it.
        if (!ini.LoadFile(args[0]) || !ini.IsSiemensVersionIni() || ini.Release == null)
        {
            Console.WriteLine("Not a product version.ini: " + args[0]);
            return 1;
        }
        Citamis installLog = new Citamis();
        installLog.DisplayName = ini.NameDispl;
        installLog.BundleRelease = ini.Release.Release;
        installLog.Start();

        Console.WriteLine("Product: " + ini.NameDispl);
        Console.WriteLine("Release: " + ini.Release.VersionString + " (" + ini.Release.Release + ")");
        bool newer = ini.Release > new CVersion(args[1]);
        Console.WriteLine(newer ? "Newer than " + args[1] : "Not newer than " + args[1]);

        installLog.EndLog();
        Console.WriteLine("Install log: " + Path.Combine(Path.GetDirectoryName(LogFile.GetInstance().FullPath), Citamis.StandardFileName));
        return 0;
    }
}
