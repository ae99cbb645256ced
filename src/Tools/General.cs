using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;

namespace Siemens.Automation.Setup.Core.Tools
{
    public static class General
    {
        public static T ConvertString<T>(string text, T defaultValue)
        {
            string message;
            return ConvertString<T>(text, defaultValue, out message);
        }

        /// <summary>
        /// Null or empty text gives defaultValue. Text that does not convert to T gives
        /// defaultValue too, and message says why; otherwise message is null.
        /// </summary>
        public static T ConvertString<T>(string text, T defaultValue, out string message)
        {
            message = null;
            if (string.IsNullOrEmpty(text))
            {
                return defaultValue;
            }
            Type type = typeof(T);
            try
            {
                object value;
                if (type == typeof(string))
                    value = text;
                else if (type.IsEnum)
                    value = Enum.Parse(type, text.Trim(), true);
                else if (type == typeof(Guid))
                    value = new Guid(text.Trim());
                else if (type == typeof(MsiGuid))
                    value = new MsiGuid(text.Trim());
                else if (type == typeof(CVersion))
                {
                    if (!CVersion.IsValidVersionString(text))
                        throw new FormatException("The text is no version string.");
                    value = new CVersion(text.Trim());
                }
                else
                    value = Convert.ChangeType(text.Trim(), type, CultureInfo.InvariantCulture);
                return (T)value;
            }
            catch (Exception ex)
            {
                message = string.Format("'{0}' cannot be converted to {1}: {2}", text, type.Name, ex.Message);
                return defaultValue;
            }
        }

        /// <summary>
        /// For each running process, the names that the flags ask for; names that are empty are
        /// left out.
        /// </summary>
        public static List<string> GetRunningProcessFiles(RunningProcessInfoFlags flags)
        {
            List<string> result = new List<string>();
            foreach (RunningProcess process in RunningProcess.GetRunningProceses())
            {
                if ((flags & RunningProcessInfoFlags.ProcessName) != 0)
                    AddName(result, process.ProcessName);
                if ((flags & RunningProcessInfoFlags.ModuleName) != 0)
                    AddName(result, process.MainModuleName);
                if ((flags & RunningProcessInfoFlags.MainWindowTitle) != 0)
                    AddName(result, process.WindowTitle);
                if ((flags & RunningProcessInfoFlags.ProcessId) != 0)
                    AddName(result, process.ProcessId.ToString(CultureInfo.InvariantCulture));
            }
            return result;
        }

        private static void AddName(List<string> names, string name)
        {
            if (!string.IsNullOrEmpty(name))
                names.Add(name);
        }

        public static void StartProgram(string exe, string arguments)
        {
            MessageSender.RaiseLogMessage("General", LogMessageSeverity.Debug, exe + " " + arguments, "Starting program", "StartProgram()");
            using (Process.Start(exe, arguments))
            {
            }
        }
    }
}
