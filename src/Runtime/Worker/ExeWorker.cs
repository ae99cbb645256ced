/*
 * Runs an external program on the background thread that InstallWorkerTemplate provides and turns
 * the outcome into an integer exit code. The property setters fill private fields.
 * GetStartArguments packs them into an array in a fixed order, and DoWorkInternal unpacks them by
 * the same indexes, so the two must change together. DoWorkInternal checks that the file exists
 * and starts it. It then returns at once, waits on the started process with an optional time
 * limit, or waits for it and then for each running process that matches a semicolon-separated
 * list. A missing file, a timeout and an unexpected exception map to the three public constants.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Threading;

namespace Siemens.Automation.Setup.Core.Runtime.Worker
{
  public class ExeWorker : InstallWorkerTemplate
  {
    /// <summary>
    /// Returned when the path is empty, or when the file exists neither as given nor under the
    /// working directory.
    /// </summary>
    public const Int32 s_ExitCodeFileNotFound = -777;
    /// <summary>
    /// Returned for any exception caught while starting or waiting, after the exception's message
    /// has been logged.
    /// </summary>
    public const Int32 s_ExitCodeUnexpectedException = -888;
    /// <summary>
    /// Set only on the direct-wait path; the list-wait path has no time limit and never returns
    /// this value.
    /// </summary>
    public const Int32 s_ExitCodeTimeOutOccured = 0x00000102; //258


    #region Private Members

    private String m_ExePath;
    private String m_Arguments;
    /// <summary>
    /// Semicolon-separated entries, each compared case-insensitively with a running process's
    /// window title, its process name and its main module file name.
    /// </summary>
    private String m_WaitForApplication;
    /// <summary>
    /// Seconds for the direct wait. -1 (the default), zero, negative values and values over 2147483
    /// all mean waiting without a limit. The value is ignored when WaitForApplication is set.
    /// </summary>
    private Int32 m_WaitForApplicationTime = -1;
    private Boolean m_Silent;
    private String m_WorkDir;
    /// <summary>
    /// When true, DoWorkInternal returns 0 right after starting the program and skips both kinds of
    /// wait.
    /// </summary>
    private Boolean m_NoWait;

    #endregion

    #region Public Properties
    public Boolean NoWait
    {
      get
      {
        ThrowExceptionIfDisposed();
        return m_NoWait;
      }
      set
      {
        ThrowExceptionIfDisposed();
        m_NoWait = value;
      }
    }

    /// <summary>
    /// Passed to ProcessStartInfo.FileName as given; surrounding double quotes are allowed because
    /// the existence check strips them first.
    /// </summary>
    public String ExePath
    {
      get
      {
        ThrowExceptionIfDisposed();
        return m_ExePath;
      }
      set
      {
        ThrowExceptionIfDisposed();
        m_ExePath = value;
      }
    }

    public String Arguments
    {
      get
      {
        ThrowExceptionIfDisposed();
        return m_Arguments;
      }
      set
      {
        ThrowExceptionIfDisposed();
        m_Arguments = value;
      }
    }

    public String WaitForApplication
    {
      get
      {
        ThrowExceptionIfDisposed();
        return m_WaitForApplication;
      }
      set
      {
        ThrowExceptionIfDisposed();
        m_WaitForApplication = value;
      }
    }

    public Int32 WaitForApplicationTime
    {
      get
      {
        ThrowExceptionIfDisposed();
        return m_WaitForApplicationTime;
      }
      set
      {
        ThrowExceptionIfDisposed();
        m_WaitForApplicationTime = value;
      }
    }

    public Boolean Silent
    {
      get
      {
        ThrowExceptionIfDisposed();
        return m_Silent;
      }
      set
      {
        ThrowExceptionIfDisposed();
        m_Silent = value;
      }
    }

    /// <summary>
    /// When empty, the executable's folder becomes the working directory. When set, it is also a
    /// second place to look for a relative ExePath.
    /// </summary>
    public String WorkDir
    {
      get
      {
        ThrowExceptionIfDisposed();
        return m_WorkDir;
      }
      set
      {
        ThrowExceptionIfDisposed();
        m_WorkDir = value;
      }
    }
    #endregion

    /// <summary>
    /// The order here is the index contract read by DoWorkInternal: 0 path, 1 arguments, 2 app
    /// list, 3 silent, 4 work dir, 5 no-wait, 6 wait time. StartAsync reads these values when it is
    /// called, so later property changes do not reach work that is already running.
    /// </summary>
    protected override Object[] GetStartArguments()
    {
      return new Object[] { m_ExePath, 
                            m_Arguments, 
                            m_WaitForApplication, 
                            m_Silent, 
                            m_WorkDir,
      															m_NoWait,
                            m_WaitForApplicationTime
                          };
    }

    protected override Object DoWorkInternal(Object[] args)
    {
      // The Boolean and Int32 entries are unboxed with casts outside the try block. A missing or
      // wrongly typed entry throws from here into the worker's error path, not into
      // s_ExitCodeUnexpectedException.
      String exePath = args[0] as String;
      String arguments = args[1] as String;
      String waitForApplication = args[2] as String;
      Boolean silent = ((Boolean)args[3]);
      String workDir = args[4] as String;
      Boolean noWait = ((Boolean)args[5]);
      Int32 waitForApplicationTime = ((Int32)args[6]);
      
      OnMessage(LogMessageSeverity.Debug, "Executing: " + exePath + " " + arguments + "; WaitForApp: " + waitForApplication);
      OnMessage(LogMessageSeverity.Debug5, "Silent: " + silent.ToString() +
        "; workDir: " + workDir +
        "; noWait: " + noWait.ToString() +
        "; waitForApplicationTime: " + waitForApplicationTime.ToString());

      ProcessStartInfo psi = new ProcessStartInfo();
      Int32 exitCode = 0;
      Process process = null;

      try
      {
        // An empty path is reported as file-not-found without touching the file system.
        if (String.IsNullOrEmpty(exePath))
        { 
          OnMessage("EXE file path is empty");
          return s_ExitCodeFileNotFound;
        }

        // Trim " characters from the begin and end of the string
        // which disturbs the file.exists check.
        // Example for spec parameter: 
        // "C:\Program Files\Siemens\Step7\bin\wpcom\WPCOM_64_V61_SL04.exe"
        String unquotedExePath = exePath.Trim(new char[]{'"'});
        // Example: "setup.exe" with workDir C:\Temp is accepted when C:\Temp\setup.exe exists,
        // even if the current directory has no setup.exe.
        if (!System.IO.File.Exists(unquotedExePath))
        {
          if (String.IsNullOrEmpty(workDir) ||
              !System.IO.File.Exists(System.IO.Path.Combine(workDir, unquotedExePath)))
          {
            OnMessage("EXE file not found: " + exePath);
            return s_ExitCodeFileNotFound;
          }
        }

        // Only the existence check uses the unquoted form; FileName keeps any quotes the caller
        // supplied.
        psi.FileName = exePath;
        psi.Arguments = arguments;

        if(String.IsNullOrEmpty(workDir))
        {
          // The fallback is derived from the unquoted path, so no quote character ends up in the
          // directory.
          workDir = Path.GetDirectoryName(unquotedExePath);
        }
        psi.WorkingDirectory = workDir;
        OnMessage("Working Directory is set to: " + workDir);
        
        if (silent)
        {
          psi.CreateNoWindow = true;
          psi.WindowStyle = ProcessWindowStyle.Hidden;
        }
        else
        {
          psi.WindowStyle = ProcessWindowStyle.Normal;
        }

        process = Process.Start(psi);
        if (noWait)
        {
          OnMessage(LogMessageSeverity.Debug,
            "NOWAIT flag is set, so the worker will not wait till the end of application");
          // The finally block still runs after this return and disposes only this Process object;
          // the started program keeps running.
          return 0;
        }

        // This log line appears for any value other than -1, including values that the range check
        // below turns into an unlimited wait.
        if (String.IsNullOrEmpty(waitForApplication) && waitForApplicationTime != -1)
        {
          OnMessage(
            "WaitForApplicationTime is set by user, so the worker will wait finity seconds=" +
            waitForApplicationTime.ToString());
        }

        //We need to wait for the process
        if (String.IsNullOrEmpty(waitForApplication))
        {
          //The default waitForApplicationTime is -1, which is infinity for Wait function
          int waitForMilliseconds = -1;

          //Our spec said that to be careful with the WaitTime because of .NET limitation
          //The max number of milliseconds is around Int32.MaxValue, which is 
          //equal to approx. 2147483 seconds. The below if ensures this.
          if (waitForApplicationTime > 0 && waitForApplicationTime <= 2147483) 
          {
            // Converts seconds to milliseconds. The 2147483 cap keeps the product at 2147483000 or
            // less, below Int32.MaxValue 2147483647. Example: 30 becomes 30000, while 0 or 3000000
            // leave -1 and so an unlimited wait.
            waitForMilliseconds = waitForApplicationTime * 1000;
          }

          // WaitForExit returns false only when a finite wait expires, and the started program is
          // left running in that case.
          if(!process.WaitForExit(waitForMilliseconds))
          {
            //If the thread doesn't exit until waitForApplicationTime, than
            //we return with a magic 258 return code which is used by some
            //installshield application.
            exitCode = s_ExitCodeTimeOutOccured;
          }
          else
          {
            exitCode = process.ExitCode;
          }
        }
        //We need to wait for the sub-processes not for this one(WaitForApp)
        else
        {
          // WaitForInputIdle throws for a program without a message loop, which is then only
          // waited for. After that, the exit state is polled every 2 seconds.
          try
          {
            process.WaitForInputIdle();
          }
          catch (InvalidOperationException)
          {
          }
          // Unlike the direct path, this loop has no time limit and ends only when the started
          // process exits.
          while (!process.HasExited)
          {
            Thread.Sleep(2000);
          }

          exitCode = process.ExitCode;
        }

        // This second stage runs only after the started process has exited. Its waits never change
        // exitCode, so the caller gets the started program's own exit code.
        if (!String.IsNullOrEmpty(waitForApplication))
        {
          OnMessage("Waiting for Apps string: " + waitForApplication);
          // Example: "a.exe;;Setup;" yields two entries, a.exe and Setup, because the empty pieces
          // are dropped.
          String[] waitForApps = waitForApplication.Split(new char[] { ';' },
            StringSplitOptions.RemoveEmptyEntries);
          // Each pass enumerates all processes again, and any match sets needToWait. Passes
          // therefore repeat until one full pass finds no listed process, which also catches
          // processes that started while an earlier one was being waited for.
          Boolean needToWait = true;
          while (needToWait)
          {
            needToWait = false;
            Process[] allProcesses = Process.GetProcesses();
            foreach (Process tempProcess in allProcesses)
            {
              String processName = null;
              
              //these processes are not having MainModule, we skip them
              if (tempProcess.ProcessName != "System" &&
                  tempProcess.ProcessName != "Idle")
              {
                ProcessModule mainMod = null;
                try
                {
                  // MainModule can throw for processes the caller may not inspect; the name then
                  // falls back to ProcessName below.
                  mainMod = tempProcess.MainModule;
                  if (mainMod != null)
                  {
                    processName = Path.GetFileName(mainMod.FileName);
                  }
                }
                catch (Exception ex)
                {
                  //Exception handled because some processes are running under
                  //user different from LocalSystem or Administrators or PowerUsers
                  //For this processes 'unable to enumerate ... list'
                  OnMessage(LogMessageSeverity.Debug, "Getting of the main module " +
                    "of the process: '" + tempProcess.ProcessName +
                    "' failed. Details: " + ex.Message);
                }
              }
              if (String.IsNullOrEmpty(processName))
              {
                // ProcessName has no file extension while the module file name does. So an entry
                // such as setup.exe matches through the module name, and setup matches through
                // ProcessName.
                processName = tempProcess.ProcessName;
              }
              
              foreach (String waitFor in waitForApps)
              {
                if ( String.Compare(waitFor, tempProcess.MainWindowTitle,
				  StringComparison.OrdinalIgnoreCase) == 0 ||
                     String.Compare(waitFor, tempProcess.ProcessName,
                  StringComparison.OrdinalIgnoreCase) == 0 ||
                     String.Compare(waitFor, processName,
                  StringComparison.OrdinalIgnoreCase) == 0)
                {
                  OnMessage("Waiting for App: " + tempProcess.ProcessName +
                    " (" + tempProcess.MainWindowTitle + ")");
                  try
                  {
                    tempProcess.WaitForInputIdle();
                  }
                  catch (InvalidOperationException)
                  {
                    // A program without a message loop is only waited for.
                  }
                  while (!tempProcess.HasExited)
                  {
                    Thread.Sleep(2000);
                  }
                  OnMessage("Process end: " + tempProcess.ProcessName +
                    " (" + tempProcess.MainWindowTitle + ")");
                  // Set only after the matched process has exited, so another full pass is made.
                  needToWait = true;
                }
              }
              // Each enumerated Process is disposed after its checks, whether it matched or not.
              tempProcess.Dispose();
            }
          }
        }
      }
      catch (ThreadAbortException)
      {
        OnMessage(LogMessageSeverity.Debug2, "ThreadAbortException catched");
      }
      catch(Exception ex)
      {
        // Any other exception, including a failed Process.Start, is logged by its message only and
        // becomes s_ExitCodeUnexpectedException.
        OnMessage(LogMessageSeverity.Info1, ex.Message);
        exitCode = s_ExitCodeUnexpectedException;
      }
      finally
      {
        // Disposing releases this object's handle and does not stop the program.
        if (process != null)
          process.Dispose();
      }
      return exitCode;
    }
  }
}
