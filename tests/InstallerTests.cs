/*
 * Exercises the installer layer end to end through xunit tests. InstallerStore gives each test a
 * temporary directory and points the installer code, via a process-wide environment variable, at a
 * store file inside it. It also builds product and patch packages there. MsiWorkerTests drive
 * MsiWorker asynchronously and check its progress events, log file and installed-product list.
 * InstallerQueryTests install packages and then query or remove products and patches, reading the
 * store back through MsiH, MsiFunctions and MsiPatchInfo.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Siemens.Automation.Setup.Core;
using Siemens.Automation.Setup.Core.Msi;
using Siemens.Automation.Setup.Core.Msi.Interop;
using Siemens.Automation.Setup.Core.Runtime.Worker;
using Xunit;

/// <summary>
/// Points the Windows Installer stand-in at a store of its own for one test.
/// </summary>
public sealed class InstallerStore : IDisposable
{
    /// <summary>
    /// Product code given to the first package; Upgrade is written into every package Product
    /// builds, and PatchCode is the code stamped on the patch summary.
    /// </summary>
    public const string Code = "{5B3C9A2E-1F4D-4C6B-9E7A-0D2F8B1C3A45}";
    public const string Upgrade = "{1F3C9A2E-1F4D-4C6B-9E7A-0D2F8B1C3A45}";
    public const string PatchCode = "{AAAAAAAA-1F4D-4C6B-9E7A-0D2F8B1C3A45}";

    /// <summary>
    /// The variable is process-wide, so it stays set until Dispose clears it, and every installer
    /// call made in between reads and writes this store file.
    /// </summary>
    public InstallerStore()
    {
        Dir = new TempDir();
        Environment.SetEnvironmentVariable("SETUPCORE_MSI_STORE", Path.Combine(Dir.Path, "store.ini"));
    }

    public TempDir Dir { get; private set; }

    /// <summary>
    /// A product package whose sequence, in order, is CostInitialize, InstallFiles, InstallFinalize.
    /// </summary>
    public string Product(string name, string code)
    {
        // Property names and values alternate in one flat array; every product shares the Upgrade
        // code and version 2.1.3, which the query tests rely on when they list related products
        // and read VersionString.
        return Dir.Package(name, new[] { "ProductCode", code, "ProductName", "Tool " + name, "ProductVersion", "2.1.3",
            "Manufacturer", "Maker", "UpgradeCode", Upgrade, "ProductLanguage", "1031" },
            "InstallFinalize", "InstallFiles", "CostInitialize");
    }

    public string Patch(string name)
    {
        string path = Dir.Msi(name,
            "CREATE TABLE `MsiPatchSequence` (`PatchFamily` CHAR(72) NOT NULL, `ProductCode` CHAR(38), `Sequence` CHAR(72) NOT NULL, `Attributes` INT PRIMARY KEY `PatchFamily`, `ProductCode`)",
            "INSERT INTO `MsiPatchSequence` (`PatchFamily`, `Sequence`, `Attributes`) VALUES ('ToolFixes', '1.2.0.0', 1)");
        // Targets are joined with a semicolon; GetInfo later splits them into two TargetProduct
        // entries, in this order.
        Dir.Summary(path, Code + ";" + Upgrade, PatchCode);
        return path;
    }

    public static int Install(MsiWorker worker, List<OperationProgressEventArgs<OperationProgressEventType>> progress, bool cancel)
    {
        // int.MinValue stays only if Completed never sets result, and in that case the wait
        // assertion fails first.
        int result = int.MinValue;
        using (var done = new ManualResetEvent(false))
        {
            // Handlers may run on other threads, hence the lock; a null list lets callers ignore
            // progress while still waiting for completion.
            worker.Progress += (s, e) => { if (progress != null) lock (progress) progress.Add(e); };
            worker.Completed += (s, e) => { result = e.Result; done.Set(); };
            // Both handlers are attached before the start, so an early Completed event cannot be
            // missed.
            worker.StartAsync();
            // Cancelling straight after the start is what produces the cancelled result in
            // StopsWhenCancelledAndReportsMissingPackages.
            if (cancel) worker.CancelAsync();
            // Waits at most 60 seconds; a run that never completes fails the test here instead of
            // hanging.
            Assert.True(done.WaitOne(60000));
        }
        return result;
    }

    public int Install(string package, string commandLine)
    {
        // Synchronous install through the same store; 0 is the success value the tests expect.
        return (int)MsiH.MsiInstallProduct(package, commandLine);
    }

    public void Dispose()
    {
        // The variable is cleared before the directory is deleted, so later installer calls in
        // this process no longer use the removed store.
        Environment.SetEnvironmentVariable("SETUPCORE_MSI_STORE", null);
        Dir.Dispose();
    }
}

public class MsiWorkerTests
{
    [Fact]
    public void InstallsAPackageAndReportsItsActions()
    {
        using (var store = new InstallerStore())
        {
            var progress = new List<OperationProgressEventArgs<OperationProgressEventType>>();
            string log = Path.Combine(store.Dir.Path, "install.log");
            var worker = new MsiWorker { MsiFile = store.Product("a.msi", InstallerStore.Code), MsiLogFile = log };
            // REBOOT is added twice; the expected command line shows that the second, empty value
            // replaces the first and prints as a bare name, while the value containing a space is
            // quoted.
            worker.AddProperty("TARGETDIR", "/opt/tool dir");
            worker.AddProperty("REBOOT", "ReallySuppress");
            worker.AddProperty("REBOOT", "");
            Assert.Equal(0, InstallerStore.Install(worker, progress, false));
            Predicate<OperationProgressEventArgs<OperationProgressEventType>> commandLine =
                p => p.Message != null && p.Message.EndsWith("Command line:  TARGETDIR=\"/opt/tool dir\" REBOOT");
            // Completed can fire before every Progress handler has run, so this polls up to 100
            // times 50 ms for the command-line message and ten non-message events before
            // asserting.
            for (int i = 0; i < 100; i++)
            {
                lock (progress)
                    if (progress.Exists(commandLine) && progress.FindAll(p => p.EventType != OperationProgressEventType.Message).Count == 10) break;
                Thread.Sleep(50);
            }

            // Progress reaches the handlers through the thread pool, so not in the order it was sent.
            lock (progress)
            {
                // A SortedSet drops duplicates and ignores arrival order, so only the distinct
                // action names and tick values are compared.
                Assert.Equal(new[] { " CostInitialize", " InstallFiles", " InstallFinalize" }, new SortedSet<string>(
                    progress.FindAll(p => p.EventType == OperationProgressEventType.ActionStart).ConvertAll(p => p.Message)));
                List<int> ticks = progress.FindAll(p => p.EventType == OperationProgressEventType.Tick).ConvertAll(p => p.Progress);
                Assert.Equal(new[] { 0, 8, 33, 41, 66, 75, 100 }, new SortedSet<int>(ticks));
                Assert.Contains(progress, commandLine);
            }
            string text = File.ReadAllText(log);
            // The log, unlike the events, is written in order, so the regex checks the three
            // actions appear in sequence.
            Assert.Matches("ACTIONSTART: Action .*: CostInitialize\\. (.|\\n)*ACTIONSTART: Action .*: InstallFiles\\. (.|\\n)*: InstallFinalize\\. ", text);
            Assert.Contains("COMMONDATA: 1: 0 2: 1031 3: 1252", text);
            Assert.Contains("TARGETDIR=\"/opt/tool dir\" REBOOT", text);
            Assert.Equal(new List<string> { InstallerStore.Code }, MsiH.GetInstalledProducts());
        }
    }

    [Fact]
    public void StopsWhenCancelledAndReportsMissingPackages()
    {
        using (var store = new InstallerStore())
        {
            var worker = new MsiWorker { MsiFile = store.Product("a.msi", InstallerStore.Code) };
            bool cancelled = false;
            // Added before Install attaches its own handlers; it records whether the worker
            // reported the run as cancelled.
            worker.Completed += (s, e) => cancelled = e.Cancelled;
            // 1602 is the result the worker is expected to report for this cancelled run.
            Assert.Equal(1602, InstallerStore.Install(worker, null, true));
            Assert.True(cancelled);
            // The cancelled run leaves no product registered.
            Assert.Empty(MsiH.GetInstalledProducts());
            // A package path that does not exist completes with 1619 rather than throwing.
            Assert.Equal(1619, InstallerStore.Install(new MsiWorker { MsiFile = Path.Combine(store.Dir.Path, "none.msi") }, null, false));
        }
    }
}

public class InstallerQueryTests
{
    /// <summary>
    /// A second product code; b.msi still carries the shared Upgrade code.
    /// </summary>
    const string Second = "{6B3C9A2E-1F4D-4C6B-9E7A-0D2F8B1C3A45}";

    [Fact]
    public void AnswersForInstalledProducts()
    {
        using (var store = new InstallerStore())
        {
            Assert.Equal(0, store.Install(store.Product("a.msi", InstallerStore.Code), null));
            string second = store.Product("b.msi", Second);
            // The command-line property replaces the package's ProductName, which
            // InstalledProductName later returns as Renamed.
            Assert.Equal(0, store.Install(second, "ProductName=Renamed"));
            Assert.Equal(new List<string> { InstallerStore.Code, Second }, MsiH.GetInstalledProducts());
            // Both products share Upgrade, so both are related to it; Second is a product code,
            // not an upgrade code, so nothing is related to it.
            Assert.Equal(new List<string> { InstallerStore.Code, Second }, MsiH.GetRelatedProducts(InstallerStore.Upgrade));
            Assert.Empty(MsiH.GetRelatedProducts(Second));

            string value;
            Assert.Equal(MSIERROR.ERROR_SUCCESS, MsiH.GetProductInfo(Second, INSTALLPROPERTY.InstalledProductName, out value));
            Assert.Equal("Renamed", value);
            Assert.Equal(MSIERROR.ERROR_SUCCESS, MsiFunctions.GetProductInfo(new MsiGuid(InstallerStore.Code), INSTALLPROPERTY.VersionString, out value));
            Assert.Equal("2.1.3", value);
            Assert.Equal(MSIERROR.ERROR_UNKNOWN_PROPERTY, MsiH.GetProductInfo(Second, INSTALLPROPERTY.RegOwner, out value));
            // An upgrade code passed where a product code belongs is reported as an unknown
            // product.
            Assert.Equal(MSIERROR.ERROR_UNKNOWN_PRODUCT, MsiH.GetProductInfo(InstallerStore.Upgrade, INSTALLPROPERTY.VersionString, out value));
            // The empty GUID is rejected with an exception instead of an error code.
            Assert.Throws<ArgumentNullException>(() => MsiFunctions.GetProductInfo(new MsiGuid(Guid.Empty.ToString()), INSTALLPROPERTY.VersionString, out value));

            // REMOVE=ALL removes only the product it is run against; the first stays installed.
            Assert.Equal(0, store.Install(second, "REMOVE=ALL"));
            Assert.Equal(new List<string> { InstallerStore.Code }, MsiH.GetInstalledProducts());
        }
    }

    [Fact]
    public void RegistersAndRemovesPatches()
    {
        using (var store = new InstallerStore())
        {
            string patch = store.Patch("fix.msp");
            // Installing with PATCH= registers the patch under PatchCode for this product, with
            // the patch path as its LocalPackage.
            Assert.Equal(0, store.Install(store.Product("a.msi", InstallerStore.Code), "PATCH=" + patch));
            string value;
            Assert.Equal(MSIERROR.ERROR_SUCCESS, MsiH.GetPatchInfo(InstallerStore.PatchCode, InstallerStore.Code, INSTALLPROPERTY.LocalPackage, out value));
            Assert.Equal(patch, value);
            // Removing the patch from a product that is not installed fails without touching the
            // registration.
            Assert.Equal(MSIERROR.ERROR_UNKNOWN_PRODUCT, MsiH.UninstallPatch(patch, Second));
            Assert.Equal(MSIERROR.ERROR_SUCCESS, MsiH.UninstallPatch(patch, InstallerStore.Code));
            Assert.Equal(MSIERROR.ERROR_UNKNOWN_PATCH, MsiH.GetPatchInfo(InstallerStore.PatchCode, InstallerStore.Code, INSTALLPROPERTY.LocalPackage, out value));
            // After removal, asking by patch code also finds nothing.
            Assert.Equal(MSIERROR.ERROR_UNKNOWN_PATCH, MsiH.UninstallPatch(InstallerStore.PatchCode, InstallerStore.Code));
        }
    }

    [Fact]
    public void ReadsAPatchsApplicability()
    {
        using (var store = new InstallerStore())
        {
            OperationResult<MsiPatchInfo> info = MsiPatchInfo.GetInfo(store.Patch("fix.msp"));
            Assert.False(info.Failed, info.ErrorMessage);
            MsiPatch patch = info.Result.MspXmlData;
            Assert.Equal(InstallerStore.PatchCode, patch.PatchGUID);
            Assert.Equal(new[] { InstallerStore.Code, InstallerStore.Upgrade }, Array.ConvertAll(patch.TargetProduct, t => t.TargetProductCode.Value));
            Assert.Equal("ToolFixes", patch.SequenceData[0].PatchFamily);
            Assert.Equal("1.2.0.0", patch.SequenceData[0].Sequence);

            // A plain text file is not a patch; GetInfo reports failure but still returns a result
            // whose MspXmlData is null.
            OperationResult<MsiPatchInfo> none = MsiPatchInfo.GetInfo(store.Dir.File("none.msp", "no patch"));
            Assert.True(none.Failed);
            Assert.Null(none.Result.MspXmlData);
        }
    }
}
