/*
 * Routes log messages through LogMessageEvent, which both constructors wire to the LogFile
 * singleton's WriteLogMessage. The RaiseLogMessage overloads build a LogMessageEventArgs and pass
 * it, with the stored sender, to OnLogMessage. Unless a context is given explicitly, it comes from
 * GetCallingContext. That method returns the current context string when one is set, and otherwise
 * names the first method outside MessageSender on the call stack. SetContext and RestoreContext
 * push and pop a stack of contexts, so each SetContext should be paired with one RestoreContext.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Reflection;
using Siemens.Automation.Setup.Core.Tools;

namespace Siemens.Automation.Setup.Core
{
    public class MessageSender : ISendLogMessages
    {
        /// <summary>
        /// Reported as the sender by the instance overloads; the protected constructor sets it to
        /// the instance itself.
        /// </summary>
        private Object m_Sender;
        /// <summary>
        /// Guards the context and its stack in Context, SetContext and RestoreContext;
        /// ReplaceContext writes without it.
        /// </summary>
        private Object m_SyncLock = new Object();
        private string m_context = string.Empty;
        private Stack<string> m_contextStack = new Stack<string>();

        #region Constructor
        
        protected MessageSender()
        {
            m_Sender = this;
            // Runs for every instance, including each one the static RaiseLogMessage creates.
            LogMessageEvent += LogFile.GetInstance().WriteLogMessage;
        }

        public MessageSender(object sender) 
        {
            m_Sender = sender;
            LogMessageEvent += LogFile.GetInstance().WriteLogMessage;
        }
        #endregion
        #region Event
        public event LogMessageHandler LogMessageEvent;
        #endregion
        #region Properties

        public string Context
        {
            get
            {
                // The context becomes null when SetContext or ReplaceContext is given null; this
                // getter turns it back into an empty string.
                if(m_context == null)
                {
                    lock(m_SyncLock)
                    {
                        if(m_context == null)
                        {
                            m_context = string.Empty;
                        }
                    }
                }
                return m_context;
            }
        }
        #endregion
        #region Methods
        public void SetContext(string context)
        {
            lock(m_SyncLock)
            {
                // Saving the old value first lets RestoreContext undo nesting: from "",
                // SetContext("A") then SetContext("B"), the first RestoreContext gives "A" and the
                // second gives "".
                m_contextStack.Push(m_context);
                m_context = context;
            }
        }

        public void ReplaceContext(string context)
        {
            // Nothing is pushed, so the next RestoreContext returns to the value saved before, not
            // to the one replaced here.
            m_context = context;
        }

        public void RestoreContext()
        {
            lock(m_SyncLock)
            {
                // An unmatched RestoreContext leaves an empty context instead of throwing.
                if(m_contextStack.Count == 0)
                {
                    m_context = string.Empty;
                }
                else
                {
                    m_context = m_contextStack.Pop();
                }
            }
        }

        /// <summary>
        /// all log messages are sent via this event
        /// </summary>
        protected virtual void OnLogMessage(object sender, LogMessageEventArgs e)
        {
            // If every handler has been removed, the message is dropped without notice.
            if (LogMessageEvent != null)
                LogMessageEvent(sender, e);
        }

        public void RaiseLogMessage(string message)
        {
            // Uses Text severity and an empty title.
            LogMessageEventArgs e = new LogMessageEventArgs(LogMessageSeverity.Text, message, string.Empty,
                GetCallingContext());
            OnLogMessage(this.m_Sender, e);
        }

        public void RaiseLogMessage(LogMessageSeverity severity, string message)
        {
            LogMessageEventArgs e = new LogMessageEventArgs(severity, message, string.Empty,
                GetCallingContext());
            OnLogMessage(this.m_Sender, e);
        }

        /// <summary>
        /// exception message with DEBUG output --> mark as error
        /// </summary>
        public void RaiseLogMessage(Exception ex)
        {
            this.RaiseLogMessage(LogMessageSeverity.Error, ex);
        }
        
        /// <summary>
        /// exception message with DEBUG output
        /// </summary>
        public void RaiseLogMessage(LogMessageSeverity severity, Exception ex)
        {
            // A null exception logs nothing.
            if(ex == null)
            {
                return;
            }
            // An InvalidOperationException with message "x" gives "InvalidOperationException x";
            // with detailed exceptions, the full ToString text, including the stack trace, follows
            // the type name.
            string message = ex.GetType().Name + " ";

            if (LogFile.GetInstance().DetailedExceptions)
                message += ex.ToString();
            else
                message += ex.Message;

            LogMessageEventArgs e = new LogMessageEventArgs(severity, message, "Exception",
                GetCallingContext());
            OnLogMessage(this.m_Sender, e);
        }

        public void RaiseLogMessage(string severity, string context, string message)
        {
            LogMessageEventArgs e = new LogMessageEventArgs(severity, context, message);
            OnLogMessage(this.m_Sender, e);
        }

        /// <summary>
        /// message output with title and default severity
        /// </summary>
        /// <param name="message">what you want</param>
        /// <param name="title">what you want</param>
        public void RaiseLogMessage(string message, string title)
        {
            LogMessageEventArgs e = new LogMessageEventArgs(LogMessageSeverity.Text, message, title,
                GetCallingContext());
            OnLogMessage(this.m_Sender, e);
        }

        public void RaiseLogMessage(LogMessageEventArgs e)
        {
            OnLogMessage(this.m_Sender, e);
        }

        /// <summary>
        /// message output with title
        /// </summary>
        /// <param name="message">what you want</param>
        /// <param name="title">what you want</param>
        public void RaiseLogMessage(LogMessageSeverity severity, string message, string title)
        {
            LogMessageEventArgs e = new LogMessageEventArgs(severity, message, title,
                GetCallingContext());
            OnLogMessage(this.m_Sender, e);
        }

        public void RaiseLogMessage(LogMessageSeverity severity, string message, string title, string context)
        {
            // The context is used as given, with no stack walk.
            LogMessageEventArgs e = new LogMessageEventArgs(severity, message, title, context);
            OnLogMessage(this.m_Sender, e);
        }

        //static method is for a class's static method
        public static void RaiseLogMessage(string sender, LogMessageSeverity severity, string message, string title,
            string context)
        {
            // The string sender argument goes straight to OnLogMessage in place of the new
            // instance's own sender, and the caller supplies the context.
            MessageSender msgSender = new MessageSender();
            LogMessageEventArgs e = new LogMessageEventArgs(severity, message, title, context);
            msgSender.OnLogMessage(sender, e);
        }

        /// <summary>
        /// Frame 0 is this method and frame 1 the public RaiseLogMessage overload, so the default
        /// depth of 2 names the code that asked for the log entry. The frame of an overload that
        /// forwards to another is passed over.
        /// </summary>
        private string GetCallingContext(int depth = 2)
        {
            // While a context is set, every entry from this instance carries that string instead
            // of a method name.
            if (string.IsNullOrEmpty(m_context) == false)
            {
                return m_context;
            }
            StackTrace stackTrace = new StackTrace();
            // Clamps depth to a valid frame index; a negative depth becomes 1.
            if (depth >= stackTrace.FrameCount)
                depth = stackTrace.FrameCount - 1;
            else if (depth < 0)
                depth = 1;
            MethodBase callingMethod = stackTrace.GetFrame(depth).GetMethod();
            // RaiseLogMessage(ex) forwards to RaiseLogMessage(severity, ex), which puts the
            // forwarder at frame 2, so the walk ends at frame 3, the outside caller. The type
            // check is exact, so a frame declared in a derived class ends the walk and is
            // reported.
            while (callingMethod.DeclaringType == typeof(MessageSender) && depth + 1 < stackTrace.FrameCount)
                callingMethod = stackTrace.GetFrame(++depth).GetMethod();

            // Produces text such as "Worker::Start()".
            return string.Format("{0}::{1}()", callingMethod.DeclaringType.Name, callingMethod.Name);
        }
        #endregion
    }
}
