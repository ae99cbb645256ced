using System;
using System.ComponentModel;

namespace Siemens.Automation.Setup.Core
{
    public enum OperationProgressEventType
    {
        Message,
        Tick,
        ActionStart
    }

    /// <summary>
    /// A progress report of an operation: a message, the progress (-1 when it carries none) and
    /// the kind of report.
    /// </summary>
    public class OperationProgressEventArgs<T> : EventArgs
    {
        public OperationProgressEventArgs(string message, int progress, T eventType)
        {
            Message = message;
            Progress = progress;
            EventType = eventType;
        }

        public string Message { get; private set; }
        public int Progress { get; private set; }
        public T EventType { get; private set; }
    }

    /// <summary>
    /// The outcome of an operation: its result, the error that ended it, and whether it was
    /// cancelled.
    /// </summary>
    public class OperationCompletedEventArgs<T> : AsyncCompletedEventArgs
    {
        public OperationCompletedEventArgs(T result, Exception error, bool cancelled)
            : base(error, cancelled, null)
        {
            Result = result;
        }

        public T Result { get; private set; }
    }

    /// <summary>
    /// The result of an operation, and the message of the error that kept it from completing.
    /// </summary>
    public class OperationResult<T>
    {
        public OperationResult(T result, string errorMessage)
        {
            Result = result;
            ErrorMessage = errorMessage;
        }

        public T Result { get; private set; }
        public string ErrorMessage { get; private set; }

        public bool Failed
        {
            get { return !string.IsNullOrEmpty(ErrorMessage); }
        }
    }
}
