using System;
using System.Collections.Generic;
using System.Text;

using Siemens.Automation.Setup.Core.Msi.Interop;
using Siemens.Automation.Setup.Core.Tools;

namespace Siemens.Automation.Setup.Core.Runtime.Worker
{
    /// <summary>
    /// Implements the MSIWorker for background processes.
    /// </summary>
    public class MsiWorker
        : InstallWorkerTemplate
    {

        /// <summary>
        /// Defines the Set of Evaluatable MSI DialogResults
        /// </summary>
        private enum DialogResult
        {
            None,
            OK,
            Cancel,
        }

        #region Members
        /// <summary>
        /// Holds the MSI command line properties.
        /// </summary>
        Dictionary<string, string> m_Properties;

        /// <summary>
        /// Holds the path to the MsiFile
        /// </summary>
        string m_MsiFile;
        /// <summary>
        /// Holds the path to the MSi logfile file
        /// </summary>
        string m_LogFile;

        #endregion

        #region Public Members

        /// <summary>
        /// Gets/Sets the MSI logfile the msi uses
        /// </summary>
        public string MsiLogFile
        {
            get
            {
                ThrowExceptionIfDisposed();
                return m_LogFile;
            }
            set
            {
                ThrowExceptionIfDisposed();
                m_LogFile = value;
            }
        }

        /// <summary>
        /// Gets/sets the Msi-File to handle the command line to
        /// </summary>
        public string MsiFile
        {
            get
            {
                ThrowExceptionIfDisposed();
                return m_MsiFile;
            }
            set
            {
                ThrowExceptionIfDisposed();
                m_MsiFile = value;
            }
        }

        /// <summary>
        /// Gets the MSI command line properties.
        /// Key = Name, Value=Value
        /// </summary>
        public Dictionary<string, string> Properties
        {
            get
            {
                ThrowExceptionIfDisposed();
                return m_Properties;
            }
        }

        #endregion
        #region Public Methods

        /// <summary>
        /// Adds an MSI property to the list of MSI properties.
        /// If the property exists, it is replaced by the new value.
        /// </summary>
        /// <param name="property"></param>
        /// <param name="value"></param>
        public void AddProperty(string property, string value)
        {
            ThrowExceptionIfDisposed();
            SetContext("AddProperty()");
            if (m_Properties.ContainsKey(property))
            {
                m_Properties[property] = value;
                this.RaiseLogMessage(LogMessageSeverity.Debug, string.Format("{0}={1} //replaced", property, value));
            }
            else
            {
                m_Properties.Add(property, value);
                this.RaiseLogMessage(LogMessageSeverity.Debug, string.Format("{0}={1} //added", property, value));
            }
            RestoreContext();
        }
        #endregion

        #region Internal members

        /// <summary>
        /// Stores the current progress step wich is used for progressing MsiWorking.
        /// This step specifies the progress on ACTIONDATA-Messages.
        /// </summary>
        int m_Step = 1;
        /// <summary>
        /// Stores the current total progress
        /// </summary>
        int m_ProgressTotal = 0;
        /// <summary>
        /// Stores the state of the progress
        /// </summary>
        int m_Progress = 0;
        /// <summary>
        /// Stores the current progress-direction.
        /// true=forwards, false=off
        /// </summary>
        bool m_IsForwardProgress = true;
        /// <summary>
        /// Stores the state if ACTIONDATA information should be counted
        /// </summary>
        bool m_EnableActionData = true;
        int m_LangId = 0;

        bool m_IsScriptInProgress = false;
        #endregion
        #region Constructors

        /// <summary>
        /// Ctor
        /// </summary>
        public MsiWorker()
        {
            m_Properties = new Dictionary<string, string>();
        }
        #endregion

        #region InstallWorkerTemplate Overrides

        /// <summary>
        /// GetStartArguments
        /// </summary>
        /// <returns>ObjectArray: MsiFile, Properties, LogFile</returns>
        protected override object[] GetStartArguments()
        {
            return new object[] { m_MsiFile, m_Properties, m_LogFile };
        }
        /// <summary>
        /// DoWork will perform the operation by calling MsiInstallProducts.
        /// while MsiInstallProduct doesn't return, the caller-thread is blocked.
        /// cancelling and progress-reporting will be handled by our UI-Handlerfunctions.
        /// </summary>
        /// <param name="args">ObjectArray: </param>
        /// <returns>Returnvalue of MsiInstallProduct(string,string)</returns>
        protected override object DoWorkInternal(object[] args)
        {
            // objects to work on
            var msiFile = args[0] as string;
            // Only the three values passed in by GetStartArguments are read; a null property
            // dictionary would throw in the loop below before any Installer state is changed.
            var properties = args[1] as Dictionary<string, string>;
            var logFile = args[2] as string;

            // prepare command-line from property-array
            var commandLine = string.Empty;
            {
                // build command line string from array
                var sb = new StringBuilder();
                foreach (string key in properties.Keys)
                {
                    var value = properties[key];
                    // A property with a null or empty value is passed as the bare name, with no
                    // "=" after it.
                    if (!string.IsNullOrEmpty(value))
                    {
                        // Values containing a space are wrapped in double quotes so the command
                        // line keeps them as one token; quotes inside the value are doubled.
                        if (value.Contains(" "))
                        {
                            sb.AppendFormat(" {0}=\"{1}\"", key, value.Replace("\"", "\"\""));
                        }
                        else
                        {
                            sb.AppendFormat(" {0}={1}", key, value);
                        }
                    }
                    else
                    {
                        sb.Append(" " + key);
                    }
                }
                commandLine = sb.ToString();
            }

            // initialize handling
            //      UI
            var pContext = IntPtr.Zero;
            var old = IntPtr.Zero;
            var uiHandler = new MsiH.InstallUIHandler(UIHandlerCallback);
            OnMessage(new LogMessageEventArgs(LogMessageSeverity.Debug, "Redirecting UI handling"));
            // The internal UI is switched off and the previous level kept, so it can be restored
            // after the install; pContext is shared with the external handler restore below.
            var uiLevel = MsiH.MsiSetInternalUI(INSTALLUILEVEL.INSTALLUILEVEL_NONE, ref pContext);
            // The callback delegate is kept in a local that GC.KeepAlive below keeps referenced,
            // so it is not collected while Windows Installer still calls it.
            var oldHandler = MsiH.MsiSetExternalUI(uiHandler, 32735, old);

            //      Log
            if (!string.IsNullOrEmpty(logFile))
            {
                // Logging is enabled only for this install; it is switched back to a default mode
                // with no file once MsiInstallProduct returns.
                MsiH.MsiEnableLog(LogFile.GetInstance().GetMsiLogAttributes(), logFile, 0);
                OnMessage(new LogMessageEventArgs(LogMessageSeverity.Debug, logFile, "Log file enabled"));
            }

            OnMessage(new LogMessageEventArgs(LogMessageSeverity.Debug, "Starting MsiInstallProduct(). File: " + msiFile + ", Command line: " + commandLine));
            // perform msi-operation
            MSIERROR res = MSIERROR.ERROR_FUNCTION_FAILED;
            try
            {
                res = DoMsiAction(msiFile, commandLine);
            }
            catch (Exception ex)
            {
                OnMessage(new LogMessageEventArgs(LogMessageSeverity.Debug2, "Error executing MsiInstallProduct(): " + ex.ToString()));
            }
            OnMessage(new LogMessageEventArgs(LogMessageSeverity.Debug, "MsiInstallProduct finished. Return Value: " + res.ToString()));

            //      Log
            MsiH.MsiEnableLog(INSTALLLOGMODE.INSTALLLOGMODE_VERBOSE, null, 0);
            // finalize handling
            //      UI
            if (uiHandler != null)
            {
                MsiH.MsiSetExternalUI(oldHandler, 0, pContext);
            }
            MsiH.MsiSetInternalUI(uiLevel, ref pContext);
            GC.KeepAlive(uiHandler);

            // return result
            return res;
        }

        /// <summary>
        /// Virtual so the actual Installer call can be replaced while the UI and log redirection in
        /// DoWorkInternal stays the same.
        /// </summary>
        protected virtual MSIERROR DoMsiAction(string msiFile, string msiCommandLine)
        {
            return (MSIERROR)MsiH.MsiInstallProduct(msiFile, msiCommandLine);
        }

        #endregion

        #region MSI UI Handler Helper Methods
        // Event delegate that returns a cancel status to the MSI service.
        /// <summary>
        /// MSI callback function where Windows Installer sends its event notification messages.
        /// Returns 0 on user cancel, in which case the rest of the install will not continue.
        /// Returns 1 on message successfully handled.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="messageType"></param>
        /// <param name="message"></param>
        /// <returns>0(cancel) or 1(ok)</returns>
        protected int UIHandlerCallback(IntPtr context, UInt32 messageType, string message)
        {
            // A null or empty message returns 0, which the Installer treats as unhandled.
            if (string.IsNullOrEmpty(message))
            {
                return 0;
            }
            DialogResult res = DialogResult.None;
            int[] fields;
            // The top byte carries the message type and the lower 24 bits carry flags such as
            // button and icon, so the type must be masked before the switch.
            INSTALLMESSAGE msgType = (INSTALLMESSAGE)(messageType & 0xFF000000);
            switch (msgType)
            {

                case INSTALLMESSAGE.INSTALLMESSAGE_FATALEXIT:
                    OnMessage(new LogMessageEventArgs(LogMessageSeverity.Warning, message, "Fatal Error"));
                    res = DialogResult.OK;
                    break;
                case INSTALLMESSAGE.INSTALLMESSAGE_ERROR:
                    OnMessage(new LogMessageEventArgs(LogMessageSeverity.Warning, message, "Error"));
                    res = DialogResult.OK;
                    break;
                case INSTALLMESSAGE.INSTALLMESSAGE_WARNING:
                    OnMessage(new LogMessageEventArgs(LogMessageSeverity.Warning2, message, "Warning"));
                    res = DialogResult.OK;
                    break;
                case INSTALLMESSAGE.INSTALLMESSAGE_USER:
                    res = DialogResult.OK;
                    break;
                case INSTALLMESSAGE.INSTALLMESSAGE_INFO:
                    res = DialogResult.OK;
                    break;
                // No result is set, so this returns 0 (None) and the Installer handles the
                // files-in-use case itself.
                case INSTALLMESSAGE.INSTALLMESSAGE_FILESINUSE:
                    OnMessage(new LogMessageEventArgs(LogMessageSeverity.Warning2, message, "Files in use"));
                    break;
                case INSTALLMESSAGE.INSTALLMESSAGE_OUTOFDISKSPACE:
                    OnMessage(new LogMessageEventArgs(LogMessageSeverity.Warning, message, "Out of Disk space"));
                    res = DialogResult.OK;
                    break;
                case INSTALLMESSAGE.INSTALLMESSAGE_ACTIONSTART:
                    {
                        var action = ParseActionStart(message);
                        OnProgress(new OperationProgressEventArgs<OperationProgressEventType>(action, 0, OperationProgressEventType.ActionStart));
                        res = DialogResult.OK;
                    }
                    break;
                case INSTALLMESSAGE.INSTALLMESSAGE_ACTIONDATA:
                    // ACTIONDATA ticks are counted only after a reset message has given a nonzero
                    // total, which also avoids a division by zero in OnProgress.
                    if (m_ProgressTotal != 0)
                    {
                        if (m_EnableActionData)
                        {
                            m_Progress += m_Step;
                        }
                        OnProgress(message, m_Progress, m_ProgressTotal);
                    }
                    // Returning 0 here would make the Installer treat the message as unhandled.
                    res = DialogResult.OK; // Don't remove this line!!!!
                    break;
                case INSTALLMESSAGE.INSTALLMESSAGE_PROGRESS:
                    {
                        fields = ParseProgressString(message);
                        if (fields != null)
                        {
                            switch (fields[0])
                            {
                                // Reset message: the direction field is 0 for forward, so progress
                                // starts at 0 going forward and at the total going backward.
                                case 0:
                                    //[messageType][status][ActionTotal][IsForwardDirection][IsScriptInProgress]
                                    m_ProgressTotal = fields[1]; //2
                                    m_IsForwardProgress = fields[2] == 0; //3
                                    m_Progress = m_IsForwardProgress ? 0 : m_ProgressTotal;

                                    OnProgress(null, m_Progress, m_ProgressTotal);

                                    m_IsScriptInProgress = (fields[3] == 1); //4

                                    break;
                                // Action-info message: ACTIONDATA messages advance the bar by the
                                // step only when the third field is 1; otherwise they leave
                                // progress unchanged.
                                case 1:
                                    if (fields[2] == 1)
                                    {
                                        //[messageType][status][Step][IsUsingScriptTiming]
                                        m_Step = m_IsForwardProgress ? fields[1] : (-1 * fields[1]);
                                        m_EnableActionData = true;
                                    }
                                    else
                                    {
                                        m_EnableActionData = false;
                                    }
                                    break;
                                // Progress-report message: the offset is added forward or
                                // subtracted backward, for example a total of 1000 and an offset
                                // of 250 gives 25 %.
                                case 2:
                                    if (m_ProgressTotal != 0)
                                    {
                                        //[messageType][status][actionoffset]
                                        m_Progress += m_IsForwardProgress ? fields[1] : (-1 * fields[1]);
                                        OnProgress(null, m_Progress, m_ProgressTotal);
                                    } break;
                                case 3:
                                    break;
                            }
                            // test, if user cancelled
                            if (IsCancelled())
                            {
                                res = DialogResult.Cancel;
                            }
                            else
                            {
                                // Without an explicit OK, a parsed progress message would return 0
                                // and stop the install.
                                res = DialogResult.OK; // Don't remove this line!!!!
                            }
                        }
                    }
                    break;
                case INSTALLMESSAGE.INSTALLMESSAGE_COMMONDATA:
                    // Only the language id is stored; the native language id is logged as a
                    // warning and the UI language id is ignored.
                    fields = ParseCommonDataString(message);
                    if (fields != null)
                    {
                        switch (fields[0])
                        {
                            case 0:
                                // Langid
                                m_LangId = fields[1];
                                break;
                            case 1:
                                // NativeLangId
                                OnMessage(new LogMessageEventArgs(LogMessageSeverity.Warning2, message, "Installmessage_Commondata"));
                                break;
                            case 2:
                                // UserInterfaceLangID
                                break;
                        }
                    }
                    res = DialogResult.OK; // Don't remove this line!!!!
                    break;

                case INSTALLMESSAGE.INSTALLMESSAGE_INITIALIZE:
                    res = DialogResult.OK; // Don't remove this line!!!!
                    break;
                case INSTALLMESSAGE.INSTALLMESSAGE_TERMINATE:
                    res = DialogResult.OK; // Don't remove this line!!!!
                    break;
                case INSTALLMESSAGE.INSTALLMESSAGE_SHOWDIALOG:
                    res = DialogResult.OK; // Don't remove this line!!!!
                    break;
                // No result is set, so this returns 0 (None) and the Installer resolves the source
                // itself.
                case INSTALLMESSAGE.INSTALLMESSAGE_RESOLVESOURCE:
                    break;

            }
            return (int)res;
        }
        /// <summary>
        /// Generic progress event handler
        /// </summary>
        /// <param name="message">Generic message</param>
        /// <param name="progress">Progress value</param>
        /// <param name="progressTotal">total progress</param>
        protected void OnProgress(string message, int progress, int progressTotal)
        {
            double r = 0;
            // A zero total reports 0 %, and progress past the total is clamped to 100 %. For
            // example, 300 of 1200 gives 25 %.
            if (progressTotal != 0)
            {
                if (progressTotal < progress)
                {
                    r = 100.0;
                }
                else
                {

                    r = ((double)progress / (double)progressTotal) * 100.0;
                }
            }
            OnProgress(new OperationProgressEventArgs<OperationProgressEventType>(message, (int)r, OperationProgressEventType.Tick));
        }

        /// <summary>
        /// Parses the common data string and returns the parsed content as an array.
        /// Content-Index 0 = MessageType.
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        private int[] ParseCommonDataString(string msg)
        {

            if (string.IsNullOrEmpty(msg))
            {
                return null;
            }

            int[] va = null;

            // The fields come as "1: x 2: y"; splitting on both blanks and colons yields
            // alternating field numbers and values.
            string[] str = msg.Split(new char[] { ' ', ':' }, StringSplitOptions.RemoveEmptyEntries);
            int message_type = 0, offset = 0;
            // Accepted only when field 1 is a single leading digit other than 1 and field 2 is a
            // number; for example "1: 0 2: 1033" gives [0, 1033]. Anything else returns null.
            if (str.Length >= 4 && str[0] == "1" && !str[1].StartsWith("1")
                && int.TryParse(str[1].Substring(0, 1), out message_type)
                && str[2] == "2"
                && int.TryParse(str[3], out offset))
            {
                va = new int[2];
                va[0] = message_type;
                va[1] = offset;
            }
            return va;
        }
        /// <summary>
        /// Parses the "[9] " string and returns the name of the action
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        private string ParseActionStart(string msg)
        {
            var str = string.Empty;
            if (!string.IsNullOrEmpty(msg))
            {
                // The action name is the text after the last colon, cut at the first period; for
                // example "Action 12:00:00: InstallFiles. Copying" gives " InstallFiles" with its
                // leading blank kept.
                var pos = msg.LastIndexOf(':');
                if (pos >= 0 && pos + 1 < msg.Length)
                {
                    msg = msg.Substring(pos + 1);
                    pos = msg.IndexOf('.');
                    if (pos >= 0)
                    {
                        str = msg.Substring(0, pos);
                    }
                    else
                    {
                        str = msg;
                    }
                }
            }
            return str;
        }

        /// <summary>
        /// Parses the "[8] " string  and returns a numeric array that
        /// contains the status-code and the commands
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        private int[] ParseProgressString(string msg)
        {
            if (string.IsNullOrEmpty(msg))
            {
                return null;
            }

            // Index 0 is the sub-type; indices 1 to 3 hold fields 2 to 4. Fields that fail to
            // parse stay 0.
            int[] res = new int[4];
            char ch;
            string[] str = msg.Split(new char[] { ' ', ':' }, StringSplitOptions.RemoveEmptyEntries);
            // The loop walks "n: value" pairs; odd indices are values and the index before each is
            // its field number. At most 4 pairs are read.
            for (int i = 1; i < 9; i += 2)
            {
                if (i >= str.Length)
                {
                    break;
                }
                switch (str[i - 1])
                {
                    case "1":
                        ch = str[i][0];
                        if (Char.IsDigit(ch))
                            res[0] = ch - '0';
                        else
                            return null;
                        break;
                    case "2":
                        int.TryParse(str[i], out res[1]);
                        // Sub-types 2 and 3 need only field 2, and sub-type 1 needs fields 2 and
                        // 3, so parsing stops early for them.
                        if (res[0] == 2 || res[0] == 3) return res;
                        break;
                    case "3":
                        int.TryParse(str[i], out res[2]);
                        if (res[0] == 1) return res;
                        break;
                    case "4":
                        int.TryParse(str[i], out res[3]);
                        return res;
                    // An unexpected field number rejects the whole message, so the callback leaves
                    // progress unchanged for it.
                    default:
                        return null;
                }
            }
            return res;
        }
        #endregion

    }
}
