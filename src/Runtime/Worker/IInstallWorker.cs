using System;

namespace Siemens.Automation.Setup.Core.Runtime.Worker
{
    /// <summary>
    /// Represents an object that can set up an installation.
    /// </summary>
    public interface IInstallWorker : IDisposable
    {
        /// <summary>
        /// Occurs when the installation has been finished.
        /// </summary>
        event EventHandler<OperationCompletedEventArgs<int>> Completed;

        /// <summary>
        /// Occurs on installation progress events e.g. when the installer of some 
        /// .NET components has been started/ended etc.
        /// </summary>
        event EventHandler<OperationProgressEventArgs<OperationProgressEventType>> Progress;

        /// <summary>
        /// Gets a value indicating whether this instance is busy.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is busy; otherwise, <c>false</c>.
        /// </value>
        bool IsBusy { get; }

        /// <summary>
        /// Starts the installation process.
        /// </summary>
        void StartAsync();

        /// <summary>
        /// Cancels the installation process.
        /// </summary>
        void CancelAsync();
    }
}
