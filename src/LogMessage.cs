using System;

namespace Siemens.Automation.Setup.Core
{
    public enum LogMessageSeverity
    {
        Text,
        Debug,
        Debug2,
        Debug5,
        Info1,
        Info2,
        Warning,
        Warning2,
        Error,
        Header,
        Footer
    }

    public delegate void LogMessageHandler(object sender, LogMessageEventArgs e);

    /// <summary>
    /// Implemented by every class whose log messages can be received through LogMessageEvent.
    /// </summary>
    public interface ISendLogMessages
    {
        event LogMessageHandler LogMessageEvent;
    }

    /// <summary>
    /// One log message: its severity, text, title and the context it was raised in, stamped with
    /// the time it was created.
    /// </summary>
    public class LogMessageEventArgs : EventArgs
    {
        public LogMessageEventArgs(LogMessageSeverity severity, string message)
            : this(severity, message, string.Empty, string.Empty)
        {
        }

        public LogMessageEventArgs(LogMessageSeverity severity, string message, string title)
            : this(severity, message, title, string.Empty)
        {
        }

        public LogMessageEventArgs(LogMessageSeverity severity, string message, string title, string context)
        {
            Time = DateTime.Now;
            Severity = severity;
            Message = message;
            Title = title;
            Context = context;
        }

        /// <summary>
        /// The severity is given by name; a name that is no LogMessageSeverity gives Text.
        /// </summary>
        public LogMessageEventArgs(string severity, string context, string message)
            : this(LogMessageSeverity.Text, message, string.Empty, context)
        {
            LogMessageSeverity parsed;
            if (Enum.TryParse(severity, true, out parsed))
            {
                Severity = parsed;
            }
        }

        public DateTime Time { get; private set; }
        public LogMessageSeverity Severity { get; private set; }
        public string Message { get; private set; }
        public string Title { get; private set; }
        public string Context { get; private set; }
    }
}
