/*
 * Runs a derived class's work on a BackgroundWorker and reports back through two events.
 * StartAsync captures the arguments from GetStartArguments on the calling thread. The worker
 * thread passes them to DoWorkInternal, and its result becomes an Int32 code for the Completed
 * event. While the work runs, OnMessage and OnProgress send reports through the same
 * BackgroundWorker, which raises Progress via ProgressChanged. Cancellation is cooperative:
 * CancelAsync only sets a flag, and work is reported as cancelled only if it called IsCancelled
 * and saw that flag set.
 */
using System;
using Siemens.Automation.Setup.Core.Msi.Interop;

namespace Siemens.Automation.Setup.Core.Runtime.Worker
{
  public abstract class InstallWorkerTemplate : MessageSender, IInstallWorker, IDisposable
  {
    /// <summary>
    /// Once true, public members throw SetupException through ThrowExceptionIfDisposed, except
    /// CancelAsync, which then does nothing.
    /// </summary>
    private Boolean m_Disposed;

    private System.ComponentModel.BackgroundWorker m_Worker;

    /// <summary>
    /// The worker internally uses it
    /// </summary>
    private System.ComponentModel.BackgroundWorker m_WorkerNonGuiThread;

    /// <summary>
    /// Set once IsCancelled has told the running work that it is cancelled.
    /// </summary>
    private Boolean m_Cancelled;

    #region Public Events
    public event EventHandler<OperationCompletedEventArgs<Int32>> Completed;
    public event EventHandler<OperationProgressEventArgs<OperationProgressEventType>> Progress;

    public void StartAsync()
    {
      ThrowExceptionIfDisposed();
      // BackgroundWorker throws InvalidOperationException when it is already busy, so a second
      // StartAsync before completion fails.
      m_Worker.RunWorkerAsync(GetStartArguments());
    }

    public void CancelAsync()
    {
      if (!m_Disposed)
      {
        m_Worker.CancelAsync();
      }
    }

    public Boolean IsBusy
    {
      get
      {
        ThrowExceptionIfDisposed();
        return m_Worker.IsBusy;
      }
    }
    #endregion

    #region Protected Abstract methods

    /// <summary>
    /// Returns the actual arguments
    /// </summary>
    /// <returns>The arguments passed to the worker thread</returns>
    protected abstract Object[] GetStartArguments();
    /// <summary>
    /// This is the main work. 
    /// </summary>
    protected abstract Object DoWorkInternal(Object[] args);

    #endregion

    public InstallWorkerTemplate()
      : base()
    {
      m_Worker = new System.ComponentModel.BackgroundWorker();

      m_Worker.WorkerReportsProgress = true;
      m_Worker.WorkerSupportsCancellation = true;
      m_Worker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(m_Worker_ProgressChanged);
      m_Worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(m_Worker_RunWorkerCompleted);
      m_Worker.DoWork += new System.ComponentModel.DoWorkEventHandler(m_Worker_DoWork);
    }

    /// <summary>
    /// Branch order matters here. RunWorkerCompletedEventArgs.Result throws when the work was
    /// cancelled or failed, so Result is read only in the last branch.
    /// </summary>
    void m_Worker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
    {
      OperationCompletedEventArgs<Int32> args = null;

      if (e.Cancelled)
      {
        args = new OperationCompletedEventArgs<int>((int)MSIERROR.ERROR_INSTALL_USEREXIT, null, true);
      }
      else if (e.Error != null)
      {
        args = new OperationCompletedEventArgs<int>((int)MSIERROR.ERROR_FUNCTION_FAILED, e.Error, false);
      }
      else
      {
			// If 0 returned, then that also means success so in turn 
			// 1627 will not be returned.
 
			int returnValue = (int)MSIERROR.ERROR_FUNCTION_FAILED; 
			if (e.Result != null)
			{
				// An MSIERROR result is matched by type name and converted to its numeric value;
				// any other result goes through its string form. Example: ExeWorker's boxed 258
				// gives "258" and so 258, while null or a non-numeric string leaves
				// ERROR_FUNCTION_FAILED.
				if (e.Result.GetType().Name == "MSIERROR")
				{
					returnValue = Convert.ToInt32(e.Result);
				}
				else
				{
					int resultInt = 0;
					if (Int32.TryParse(e.Result.ToString(), out resultInt))
					{
						returnValue = resultInt;
					}
				}
			}

        args = new OperationCompletedEventArgs<int>(returnValue, null, false);
      }

      if (this.Completed != null)
      {
        this.Completed(this, args);
      }
    }

    void m_Worker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
    {
      if (this.Progress != null)
      {
        // The UserState set by OnMessage and OnProgress is already of this type; any other state
        // would arrive as null.
        this.Progress(this, e.UserState as OperationProgressEventArgs<OperationProgressEventType>);
      }
    }

    protected void ThrowExceptionIfDisposed()
    {
      if (m_Disposed)
        throw new SetupException("InstallWorker is already disposed");
    }

    #region Implement IDisposable
    public void Dispose()
    {
      Dispose(true);
    }

    protected virtual void CustomDisposing()
    {
      //Derived class doing something special in case of disposing
    }

    private void Dispose(Boolean disposing)
    {
      if (!m_Disposed)
      {
        CustomDisposing();

				// This only requests cancellation; running work continues until it checks
				// IsCancelled or finishes.
				m_Worker.CancelAsync();

        if (disposing)
        {
          GC.SuppressFinalize(this);
        }

        m_Disposed = true;
      }
    }

    ~InstallWorkerTemplate()
    {
      Dispose(false);
    }
    #endregion

    /// <summary>
    /// This is the entry point of the worker thread
    /// </summary>
    void m_Worker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
    {
      // OnMessage, OnProgress and IsCancelled reach the worker through this field, so they work
      // only from the start of DoWorkInternal onward.
      m_WorkerNonGuiThread = sender as System.ComponentModel.BackgroundWorker;
      // Reset on each run so that a cancellation seen in an earlier run does not mark this run as
      // cancelled.
      m_Cancelled = false;
      Object[] args = e.Argument as Object[];
      e.Result = DoWorkInternal(args);
      // Work that stopped because IsCancelled said so is reported as cancelled.
      e.Cancel = m_Cancelled;
    }

    protected void OnMessage(String message)
    {
      OnMessage(new LogMessageEventArgs(LogMessageSeverity.Debug, message));
    }

    protected void OnMessage(LogMessageSeverity severity, String message)
    {
      OnMessage(new LogMessageEventArgs(severity, message));
    }

    protected void OnMessage(LogMessageEventArgs e)
    {
      OperationProgressEventArgs<OperationProgressEventType> args =
          new OperationProgressEventArgs<OperationProgressEventType>(e.Message, -1, OperationProgressEventType.Message);
      // Each log message becomes a progress report with the value -1 and the type Message; the
      // severity in e is not passed on.
      m_WorkerNonGuiThread.ReportProgress(args.Progress, args);
    }

    protected void OnProgress(OperationProgressEventArgs<OperationProgressEventType> e)
    {
      m_WorkerNonGuiThread.ReportProgress(e.Progress, e);
    }

    protected Boolean IsCancelled()
    {
      // Reading CancellationPending also records it in m_Cancelled, which DoWork copies into
      // e.Cancel after the work returns.
      m_Cancelled = m_WorkerNonGuiThread.CancellationPending;
      return m_Cancelled;
    }
  }
}
