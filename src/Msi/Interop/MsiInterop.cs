/*
 * Platform-invoke declarations for msi.dll that the Database, View and Record wrappers call, plus
 * Check, which turns a non-success return code into an exception. The string functions bind
 * explicitly to the W entry points with Unicode marshalling and ExactSpelling, so no A/W name
 * lookup happens. The other functions pass raw handles that the wrappers own and close.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Siemens.Automation.Setup.Core.Msi.Interop
{
    /// <summary>
    /// The msi.dll functions behind Database, View and Record that MsiH does not declare, and the
    /// file hash structure of MsiGetFileHash.
    /// </summary>
    public static class MsiInterop
    {
        /// <summary>
        /// MSIFILEHASHINFO: fileHashInfoSize must hold the structure's size before the call.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct MSIFILEHASHINFO
        {
            /// <summary>
            /// The size is 20 bytes: one uint and four ints, all 4 bytes wide, laid out
            /// sequentially.
            /// </summary>
            public uint fileHashInfoSize;
            /// <summary>
            /// data0 to data3 receive the four 32-bit parts of the 128-bit file hash.
            /// </summary>
            public int data0;
            public int data1;
            public int data2;
            public int data3;
        }

        [DllImport("msi.dll", EntryPoint = "MsiGetFileHashW", CharSet = CharSet.Unicode, ExactSpelling = true)]
        public static extern uint MsiGetFileHash(string filePath, uint options, ref MSIFILEHASHINFO hashInfo);

        [DllImport("msi.dll", EntryPoint = "MsiDatabaseOpenViewW", CharSet = CharSet.Unicode, ExactSpelling = true)]
        public static extern uint MsiDatabaseOpenView(IntPtr database, string query, out IntPtr view);

        [DllImport("msi.dll", ExactSpelling = true)]
        public static extern uint MsiViewExecute(IntPtr view, IntPtr record);

        [DllImport("msi.dll", ExactSpelling = true)]
        public static extern uint MsiViewFetch(IntPtr view, out IntPtr record);

        [DllImport("msi.dll", ExactSpelling = true)]
        public static extern uint MsiViewClose(IntPtr view);

        /// <summary>
        /// Returns a zero handle on failure instead of an error code, which is why Record checks it
        /// by hand.
        /// </summary>
        [DllImport("msi.dll", ExactSpelling = true)]
        public static extern IntPtr MsiCreateRecord(uint fieldCount);

        [DllImport("msi.dll", ExactSpelling = true)]
        public static extern uint MsiRecordGetFieldCount(IntPtr record);

        [DllImport("msi.dll", EntryPoint = "MsiRecordSetStringW", CharSet = CharSet.Unicode, ExactSpelling = true)]
        public static extern uint MsiRecordSetString(IntPtr record, uint field, string value);

        /// <summary>
        /// valueSize is in-out: the buffer capacity in characters on input, the string length on
        /// output. Record.GetString relies on that output to resize after ERROR_MORE_DATA.
        /// </summary>
        [DllImport("msi.dll", EntryPoint = "MsiRecordGetStringW", CharSet = CharSet.Unicode, ExactSpelling = true)]
        public static extern uint MsiRecordGetString(IntPtr record, uint field, [Out] StringBuilder value, ref int valueSize);

        /// <summary>
        /// Throws with the error code when a call did not succeed.
        /// </summary>
        internal static void Check(uint result, string function)
        {
            // The message names the failing function and the code's MSIERROR name; a code that
            // MSIERROR does not define prints as a number. The code itself becomes the exception's
            // ErrorCode.
            if (result != (uint)MSIERROR.ERROR_SUCCESS)
            {
                throw new ExternalException(function + " failed: " + (MSIERROR)result, (int)result);
            }
        }
    }
}
