/*
 * Tests the interlocks and ExeWorker against real files, processes and mutexes, using /bin/sleep
 * and /bin/sh on a Linux-style host. NamedSleeper starts a uniquely named copy of sleep, waits
 * until the child really runs it, and on Dispose kills it if needed and waits for it to end;
 * Eventually retries a check that can miss for a moment. Interlock tests switch a condition on and
 * off (an open file, a live process, a held mutex) and compare IsLocked before and after.
 * ExeWorker tests go through Run, which waits on the Completed event and returns the exit code it
 * carries.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Siemens.Automation.Setup.Core;
using Siemens.Automation.Setup.Core.Runtime.Interlock;
using Siemens.Automation.Setup.Core.Runtime.Worker;
using Xunit;

/// <summary>
/// Starts a copy of sleep under a name of its own, so that no other process on the machine
/// matches it. Mono drops the ".exe" of the name from the process name, not from the module's.
/// </summary>
public sealed class NamedSleeper : IDisposable
{
    public NamedSleeper(TempDir dir, int seconds)
    {
        // Eight hex digits of a new GUID plus ".exe" make a name no other process is likely to
        // share.
        Name = "sl" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".exe";
        FullPath = Path.Combine(dir.Path, Name);
        File.Copy("/bin/sleep", FullPath);
        Process = Process.Start(new ProcessStartInfo(FullPath, seconds.ToString()) { UseShellExecute = false });
        // The child runs as a copy of this process until it has executed the program.
        string cmdline = "/proc/" + Process.Id + "/cmdline";
        // Up to 100 tries 20 ms apart, about two seconds, ending once the command line begins with
        // the copy's path or the child has exited.
        for (int i = 0; i < 100 && !Process.HasExited; i++)
        {
            try
            {
                if (File.ReadAllText(cmdline).StartsWith(FullPath)) break;
            }
            catch (IOException)
            {
                // Reading fails once the process is gone, so there is nothing left to wait for.
                break;
            }
            Thread.Sleep(20);
        }
    }

    public string Name { get; private set; }
    public string FullPath { get; private set; }
    public Process Process { get; private set; }

    /// <summary>
    /// RunningProcess stops listing at a process that exits while it reads the list, so a check
    /// for the sleeper gets a few tries on a busy machine.
    /// </summary>
    public static bool Eventually(Func<bool> check)
    {
        for (int i = 0; i < 4; i++)
        {
            if (check()) return true;
            Thread.Sleep(100);
        }
        // After four failed tries 100 ms apart, a fifth check gives the final answer.
        return check();
    }

    public void Dispose()
    {
        // WaitForExit makes sure the process has ended before the enclosing TempDir deletes its
        // file.
        if (!Process.HasExited) Process.Kill();
        Process.WaitForExit();
    }
}

public class InterlockTests
{
    [Fact]
    public void FileInterlockSeesAnOpenFile()
    {
        using (var dir = new TempDir())
        {
            string path = dir.File("data.bin", "x");
            var il = new IlFile(dir.Path, "data.bin", null);
            // Title is the joined path, and Name adds the "FILE: " prefix to it.
            Assert.Equal(path, il.Title);
            Assert.Equal("FILE: " + path, il.Name);
            Assert.False(il.IsLocked());
            // Opening the file with FileShare.None is what the interlock must see as a lock; a
            // missing file and null parts count as unlocked.
            using (new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.None))
            {
                Assert.True(il.IsLocked());
            }
            Assert.False(new IlFile(dir.Path, "missing.bin", "t").IsLocked());
            Assert.False(new IlFile(null, null, "t").IsLocked());
        }
    }

    [Fact]
    public void ProcessInterlockFindsARunningProcess()
    {
        using (var dir = new TempDir())
        using (var sleeper = new NamedSleeper(dir, 30))
        {
            // The process name matches regardless of case, and with or without the ".exe" ending.
            Assert.True(NamedSleeper.Eventually(() => new IlProcess(sleeper.Name.ToUpperInvariant(), null).IsLocked()));
            Assert.True(NamedSleeper.Eventually(() => new IlProcess(Path.GetFileNameWithoutExtension(sleeper.Name), null).IsLocked()));
            // Killing the sleeper early lets the last check see no process; the second Dispose at
            // the end of the using is harmless because Kill runs only while it is still running.
            sleeper.Dispose();
            Assert.False(new IlProcess(sleeper.Name, "t").IsLocked());
        }
    }

    [Fact]
    public void MsiMutexInterlockSeesTheMutexHeld()
    {
        // The holder thread creates "_MSIExecute" already owned and signals held only then, so
        // IsLocked runs while the mutex is taken; release and Join free it afterwards.
        var il = new IlMsiMutex("Installer");
        using (var held = new ManualResetEvent(false))
        using (var release = new ManualResetEvent(false))
        {
            var holder = new Thread(() =>
            {
                using (var mutex = new Mutex(true, "_MSIExecute"))
                {
                    held.Set();
                    release.WaitOne();
                    mutex.ReleaseMutex();
                }
            });
            holder.Start();
            held.WaitOne();
            try
            {
                Assert.True(il.IsLocked());
            }
            finally
            {
                release.Set();
                holder.Join();
            }
        }
        // Once the holder has gone, the mutex must read as free.
        Assert.False(il.IsLocked());
        bool taken = false;
        // A mutex belongs to the thread that takes it, so a second thread acquiring it within 500
        // ms shows that the IsLocked calls left it free.
        var other = new Thread(() =>
        {
            using (var mutex = new Mutex(false, "_MSIExecute"))
            {
                taken = mutex.WaitOne(500);
                if (taken)
                    mutex.ReleaseMutex();
            }
        });
        other.Start();
        other.Join();
        Assert.True(taken);
    }

    [Fact]
    public void CombinedInterlockListsTheLockedItems()
    {
        using (var dir = new TempDir())
        using (var sleeper = new NamedSleeper(dir, 30))
        {
            dir.File("free.txt", "x");
            var combined = new IlCombined("all");
            // Two arguments add a process interlock and three add a file interlock; the process
            // interlock is added to Items a second time, yet the expected list holds it once.
            IInterlock process = combined.AddItem(sleeper.Name, "sleeper");
            combined.AddItem(dir.Path, "free.txt", null);
            combined.AddItem("no-such-process-name", null);
            combined.Items.Add(process);
            Assert.True(NamedSleeper.Eventually(() => combined.IsLocked()));
            List<IInterlock> locked = null;
            Assert.True(NamedSleeper.Eventually(() => (locked = combined.GetLockedItems()).Count > 0));
            Assert.Equal(new List<IInterlock> { process }, locked);

            var free = new IlCombined("none");
            free.AddItem(dir.Path, "free.txt", null);
            Assert.False(free.IsLocked());
        }
    }
}

public class ExeWorkerTests
{
    /// <summary>
    /// Subscribes before StartAsync so no event is missed, and waits up to 60 s; int.MinValue is
    /// returned only if Completed never set a result.
    /// </summary>
    static int Run(ExeWorker worker, List<OperationProgressEventArgs<OperationProgressEventType>> progress = null)
    {
        int result = int.MinValue;
        using (var done = new ManualResetEvent(false))
        {
            // Progress arrives on other threads, so the shared list is locked on each add.
            worker.Progress += (s, e) => { if (progress != null) lock (progress) progress.Add(e); };
            worker.Completed += (s, e) => { result = e.Result; done.Set(); };
            worker.StartAsync();
            Assert.True(done.WaitOne(60000));
        }
        return result;
    }

    [Fact]
    public void ReturnsTheExitCodeAndReportsProgress()
    {
        var progress = new List<OperationProgressEventArgs<OperationProgressEventType>>();
        using (var worker = new ExeWorker { ExePath = "/bin/sh", Arguments = "-c \"exit 3\"", Silent = true })
        {
            Assert.Equal(3, Run(worker, progress));
        }
        // Progress is posted to the thread pool, so its last reports may arrive after Completed.
        for (int i = 0; i < 100 && progress.Count < 3; i++) Thread.Sleep(50);
        lock (progress)
        {
            // The command line is echoed with an empty WaitForApp part, and the working directory
            // defaults to the folder of ExePath, here /bin.
            Assert.Contains(progress, p => p.Message == "Executing: /bin/sh -c \"exit 3\"; WaitForApp: ");
            Assert.Contains(progress, p => p.Message == "Working Directory is set to: /bin");
            // Every report is a plain Message with progress -1.
            Assert.All(progress, p => { Assert.Equal(-1, p.Progress); Assert.Equal(OperationProgressEventType.Message, p.EventType); });
        }
    }

    [Fact]
    public void ReportsMissingFilesTimeOutsAndNoWait()
    {
        using (var dir = new TempDir())
        {
            // A missing file and an unset ExePath both give s_ExitCodeFileNotFound.
            Assert.Equal(ExeWorker.s_ExitCodeFileNotFound, Run(new ExeWorker { ExePath = Path.Combine(dir.Path, "none") }));
            Assert.Equal(ExeWorker.s_ExitCodeFileNotFound, Run(new ExeWorker()));
            // A wait limit of 1 is shorter than the 5-second sleep, so the timeout code comes
            // back.
            Assert.Equal(ExeWorker.s_ExitCodeTimeOutOccured, Run(new ExeWorker { ExePath = "/bin/sleep", Arguments = "5", WaitForApplicationTime = 1 }));
            // With NoWait the result is 0, not the script's exit code 4.
            Assert.Equal(0, Run(new ExeWorker { ExePath = "/bin/sh", Arguments = "-c \"exit 4\"", NoWait = true }));
            dir.File("script.sh", "exit 5\n");
            // WorkDir makes the relative script.sh resolve inside the test folder.
            Assert.Equal(5, Run(new ExeWorker { ExePath = "/bin/sh", Arguments = "script.sh", WorkDir = dir.Path }));
        }
    }

    [Fact]
    public void WaitsForTheNamedApplication()
    {
        using (var dir = new TempDir())
        using (var sleeper = new NamedSleeper(dir, 0))
        {
            var watch = Stopwatch.StartNew();
            var worker = new ExeWorker
            {
                ExePath = "/bin/sh",
                Arguments = "-c \"'" + sleeper.FullPath + "' 3 & sleep 0.5; exit 6\"",
                WaitForApplication = ";" + sleeper.Name + ";",
            };
            // The shell starts the copy for 3 s in the background and exits with 6 after 0.5 s;
            // WaitForApplication names the copy, so the run lasts until it ends, which the 2.5 s
            // bound checks with some margin.
            Assert.Equal(6, Run(worker));
            Assert.True(watch.Elapsed >= TimeSpan.FromSeconds(2.5), watch.Elapsed.ToString());
        }
    }

    [Fact]
    public void RefusesUseAfterDispose()
    {
        var worker = new ExeWorker();
        worker.Dispose();
        // CancelAsync after Dispose does not throw, while StartAsync and reading ExePath throw
        // SetupException.
        worker.CancelAsync();
        Assert.Throws<SetupException>(() => worker.StartAsync());
        Assert.Throws<SetupException>(() => worker.ExePath);
    }
}
