/*
 * Static helpers. The ConvertString family turns INI or database text into a requested type and
 * falls back to a default on empty or unparseable input. GetRunningProcessFiles gathers chosen
 * identifiers of running processes into one flat list. StartProgram logs a process launch and
 * starts it without waiting. Both generic overloads end in the Type-based overload, which
 * IniSerializer and MsiDS call directly.
 */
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
            return (T)ConvertString(typeof(T), text, defaultValue, out message);
        }

        /// <summary>
        /// ConvertString for a type known only at run time, such as a property's.
        /// </summary>
        internal static object ConvertString(Type type, string text, object defaultValue, out string message)
        {
            message = null;
            // The emptiness test runs before any trimming, so whitespace-only text is not treated
            // as empty. It goes on to parsing, where for example int fails and returns the default
            // with a message.
            if (string.IsNullOrEmpty(text))
            {
                return defaultValue;
            }
            // A Nullable target converts to its underlying type. For example, int? parses "5" as
            // int, and the boxed int is assignable to the int? property.
            type = Nullable.GetUnderlyingType(type) ?? type;
            try
            {
                // Strings come back untrimmed, unlike every other type below.
                if (type == typeof(string))
                    return text;
                // Enum names match regardless of case. Enum.Parse also accepts numeric text and
                // comma-separated flag names.
                if (type.IsEnum)
                    return Enum.Parse(type, text.Trim(), true);
                if (type == typeof(Guid))
                    return new Guid(text.Trim());
                if (type == typeof(MsiGuid))
                    return new MsiGuid(text.Trim());
                if (type == typeof(CVersion))
                {
                    // The validity check sees the untrimmed text. Throwing here sends the failure
                    // through the same catch and message as every other parse error.
                    if (!CVersion.IsValidVersionString(text))
                        throw new FormatException("The text is no version string.");
                    return new CVersion(text.Trim());
                }
                // Invariant culture makes "1.5" parse as one and a half for double on any machine
                // locale.
                return Convert.ChangeType(text.Trim(), type, CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                // For example, "seven" for int gives "'seven' cannot be converted to Int32: ..."
                // followed by the parser's reason.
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
            // The flags are tested per process, so names come grouped by process in the order
            // ProcessName, ModuleName, MainWindowTitle, ProcessId. Duplicates are kept.
            foreach (RunningProcess process in RunningProcess.GetRunningProcesses())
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
            // The using block disposes the returned Process object at once, which neither waits
            // for nor stops the started program; a null result is tolerated by using.
            using (Process.Start(exe, arguments))
            {
            }
        }
    }
}
