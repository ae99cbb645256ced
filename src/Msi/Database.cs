/*
 * Thin wrappers over msi.dll handles. A Database opens a package, OpenExecuteView returns a View
 * that has already been executed, and View.Fetch yields one Record per row until it reports none.
 * Each wrapper owns one handle and releases it only in Close, which then zeroes the stored handle.
 * Nothing closes them automatically, so callers close every Record and View they obtain, as MsiDS
 * does in finally blocks.
 */
using System;
using Siemens.Automation.Setup.Core.Msi.Interop;

namespace Siemens.Automation.Setup.Core.Msi
{
    /// <summary>
    /// An open installer database (msi.dll handle). A call that fails throws ExternalException
    /// with its error code.
    /// </summary>
    public class Database
    {
        private IntPtr m_Handle;

        public Database(string path, OpenDatabase mode)
        {
            // The mode enum is passed as its integer value. A failed open throws from the
            // constructor, so no half-opened Database reaches the caller.
            MsiInterop.Check(MsiH.MsiOpenDatabase(path, (int)mode, out m_Handle), "MsiOpenDatabase");
        }

        public IntPtr InternalHandle
        {
            get { return m_Handle; }
        }

        /// <summary>
        /// Opens a view on the query and executes it, ready for Fetch.
        /// </summary>
        public View OpenExecuteView(string sql)
        {
            IntPtr handle;
            // If opening fails, Check throws before any View wrapper exists, so nothing needs
            // closing.
            MsiInterop.Check(MsiInterop.MsiDatabaseOpenView(m_Handle, sql, out handle), "MsiDatabaseOpenView");
            View view = new View(handle);
            // Execution runs with no parameter record. If it fails, the view handle opened above
            // is closed here before the exception is rethrown, so it does not leak.
            try
            {
                MsiInterop.Check(MsiInterop.MsiViewExecute(handle, IntPtr.Zero), "MsiViewExecute");
            }
            catch
            {
                view.Close();
                throw;
            }
            return view;
        }

        public void Close()
        {
            MsiH.MsiCloseHandle(m_Handle);
            // After Close, InternalHandle reports IntPtr.Zero.
            m_Handle = IntPtr.Zero;
        }
    }

    /// <summary>
    /// The rows of an executed query.
    /// </summary>
    public class View
    {
        private IntPtr m_Handle;

        internal View(IntPtr handle)
        {
            m_Handle = handle;
        }

        /// <summary>
        /// Gives the next row, or null after the last one.
        /// </summary>
        public void Fetch(out Record record)
        {
            IntPtr handle;
            // ERROR_NO_MORE_ITEMS is the normal end of the rows and leaves record null. Any other
            // non-success code throws, and only a success wraps the returned handle in a Record
            // that the caller must Close.
            uint result = MsiInterop.MsiViewFetch(m_Handle, out handle);
            record = null;
            if (result != (uint)MSIERROR.ERROR_NO_MORE_ITEMS)
            {
                MsiInterop.Check(result, "MsiViewFetch");
                record = new Record(handle);
            }
        }

        public void Close()
        {
            // The view is closed first, releasing its result set, and then its handle is freed.
            MsiInterop.MsiViewClose(m_Handle);
            MsiH.MsiCloseHandle(m_Handle);
            m_Handle = IntPtr.Zero;
        }
    }

    /// <summary>
    /// A record of fields, numbered from 1.
    /// </summary>
    public class Record
    {
        private IntPtr m_Handle;

        public Record(int fieldCount)
        {
            // MsiCreateRecord returns a handle instead of an error code, so a zero handle is the
            // only sign of failure. It is reported as ExternalException with
            // ERROR_FUNCTION_FAILED.
            m_Handle = MsiInterop.MsiCreateRecord((uint)fieldCount);
            if (m_Handle == IntPtr.Zero)
            {
                throw new System.Runtime.InteropServices.ExternalException("MsiCreateRecord failed", (int)MSIERROR.ERROR_FUNCTION_FAILED);
            }
        }

        /// <summary>
        /// Wraps a handle obtained elsewhere, such as from MsiViewFetch; this Record then owns it
        /// and frees it in Close.
        /// </summary>
        public Record(IntPtr handle)
        {
            m_Handle = handle;
        }

        public IntPtr InternalHandle
        {
            get { return m_Handle; }
        }

        public int GetFieldCount()
        {
            return (int)MsiInterop.MsiRecordGetFieldCount(m_Handle);
        }

        public void SetString(int field, string value)
        {
            MsiInterop.Check(MsiInterop.MsiRecordSetString(m_Handle, (uint)field, value), "MsiRecordSetString");
        }

        /// <summary>
        /// A null field gives an empty string.
        /// </summary>
        public string GetString(int field)
        {
            // The first call uses a 256-character buffer. On ERROR_MORE_DATA the API has written
            // the needed length without the terminating null into size. For example, a
            // 300-character value returns 300 and the retry allocates 301.
            int size = 256;
            System.Text.StringBuilder value = new System.Text.StringBuilder(size);
            uint result = MsiInterop.MsiRecordGetString(m_Handle, (uint)field, value, ref size);
            if (result == (uint)MSIERROR.ERROR_MORE_DATA)
            {
                // The ++ also updates size itself, so the retry tells the API the buffer now holds
                // size+1 characters.
                value = new System.Text.StringBuilder(++size);
                result = MsiInterop.MsiRecordGetString(m_Handle, (uint)field, value, ref size);
            }
            // Whichever call ran last, the first or the retry, is checked, so any other failure
            // throws.
            MsiInterop.Check(result, "MsiRecordGetString");
            return value.ToString();
        }

        public void Close()
        {
            MsiH.MsiCloseHandle(m_Handle);
            m_Handle = IntPtr.Zero;
        }
    }
}
