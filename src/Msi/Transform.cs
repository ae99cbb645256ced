using System;
using System.Collections.Generic;
using System.Text;
using Siemens.Automation.Setup.Core.Msi;
using Siemens.Automation.Setup.Core.Msi.Interop;

namespace Siemens.Automation.Setup.Core.Msi
{
    /// <summary>
    /// Stores all transformed table rows.
    /// </summary>
    public class TransformedTables
    {
        Dictionary<string, TransformedTable> _tables = new Dictionary<string,TransformedTable>();

        /// <summary>
        /// Gets the transformed table with name as index.
        /// </summary>
        public TransformedTable this[string index]
        {
            // Throws KeyNotFoundException for a table the transform did not touch, so check
            // ContainsTable first.
            get { return this._tables[index]; }
        }

        /// <summary>
        /// Gets a collection containing the names of the contained tables.
        /// </summary>
        public Dictionary<string, TransformedTable>.KeyCollection Keys
        {
            get { return this._tables.Keys; }
        }

        /// <summary>
        /// Gets a collection containing the contained transformed tables.
        /// </summary>
        public Dictionary<string, TransformedTable>.ValueCollection Values
        {
            get { return this._tables.Values; }
        }

        /// <summary>
        /// Checks if certain Table was transformed.
        /// </summary>
        /// <param name="table">name of table.</param>
        /// <returns>True, if table was transformed.</returns>
        public bool ContainsTable(String table)
        {
            return this._tables.ContainsKey(table);
        }

        /// <summary>
        /// Reads the transformed tables from an opened msi db.
        /// </summary>
        /// <param name="msiDB">the msi to read the transformation from.</param>
        public void ReadTransform(Database msiDB)
        {
            View view = null;
            Record rec = null;
            List<string> tables = new List<string>();
            try
            {
                // All table names are gathered and this view is closed before any per-table view
                // is opened on the same database.
                view = msiDB.OpenExecuteView("SELECT DISTINCT `Table` FROM `_TransformView`");
                view.Fetch(out rec);
                while (rec != null)
                {
                    // remember relevant tables
                    tables.Add(rec.GetString(1));

                    // next record
                    rec.Close();
                    rec = null;
                    view.Fetch(out rec);
                }
                view.Close();
                view = null;

                // read the changed data for every Table
                foreach (String table in tables)
                {
                    // A table whose data cannot be read is left out without an error. This
                    // includes a table whose primary keys are unavailable, or a table already
                    // added by an earlier call.
                    try
                    {
                        this._tables.Add(table, new TransformedTable(msiDB, table));
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (rec != null) { rec.Close(); }
                if (view != null) { view.Close(); }
            }
        }
    }

    /// <summary>
    /// Stores all transformed values of a table.
    /// </summary>
    public class TransformedTable
    {
        private String _name;
        private Dictionary<string, TransformedRow> _rows = new Dictionary<string, TransformedRow>();
        private string[] _primaryKeyNames;

        /// <summary>
        /// Gets the field names of the primary keys of this table.
        /// </summary>
        public string[] PrimaryKeyNames
        {
            get { return this._primaryKeyNames; }
        }

        /// <summary>
        /// Gets the name of the table.
        /// </summary>
        public String Name
        {
            get { return this._name; }
        }

        /// <summary>
        /// Reads transformation data because of one table.
        /// </summary>
        /// <param name="msiDB">msi db.</param>
        /// <param name="table">table we want to gather data</param>
        public TransformedTable(Database msiDB, String table)
        {
            this._name = table;
            View view = null;
            Record rec = null;
            List<String> rows = new List<string>();
            try
            {
                IntPtr record = IntPtr.Zero;
                MSIERROR result = MsiH.MsiDatabaseGetPrimaryKeys(msiDB.InternalHandle, table, out record);
                if (result == MSIERROR.ERROR_SUCCESS)
                {
                    rec = new Record(record);
                    // The record holds one field per primary key column, in key order, starting at
                    // field 1.
                    this._primaryKeyNames = new string[rec.GetFieldCount()];
                    for (int i = 0; i < this._primaryKeyNames.Length; i++)
                    {
                        this._primaryKeyNames[i] = rec.GetString(i + 1);
                    }
                    rec.Close();
                    rec = null;
                }
                else
                {
                    // This exception makes ReadTransform skip the table.
                    throw new System.ApplicationException("Cannot obtain primary keys of table: " + table);
                }



                // Entries without a Row value concern the table as a whole rather than a single
                // row, and are skipped here.
                view = msiDB.OpenExecuteView("SELECT DISTINCT `Row` FROM `_TransformView` WHERE `Table` = '" + table + "' AND `Row` <> NULL");
                view.Fetch(out rec);
                while (rec != null)
                {
                    // remember relevant rows
                    rows.Add(rec.GetString(1));

                    // next record
                    rec.Close();
                    rec = null;
                    view.Fetch(out rec);
                }
                view.Close();
                view = null;

                // read the changed data for every row
                foreach (String row in rows)
                {
                    // Rows are keyed by the raw Row text, which is the primary key values joined
                    // by tabs. For example, a two-column key gives "A\tB".
                    this._rows.Add(row, new TransformedRow(msiDB, table, row));
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (rec != null) { rec.Close(); }
                if (view != null) { view.Close(); }
            }
        }

        /// <summary>
        /// Gets the transformed row with primary keys as index.
        /// </summary>
        public TransformedRow this[string index]
        {
            // Index with the tab-joined key string, not with a single key value.
            get { return this._rows[index]; }
        }

        /// <summary>
        /// Gets a collection containing the primary keys of the contained rows.
        /// </summary>
        public Dictionary<string, TransformedRow>.KeyCollection Keys
        {
            get { return this._rows.Keys; }
        }

        /// <summary>
        /// Gets a collection containing the contained transformed rows.
        /// </summary>
        public Dictionary<string, TransformedRow>.ValueCollection Values
        {
            get { return this._rows.Values; }
        }
    }

    /// <summary>
    /// Stores all transformed values of a table row.
    /// </summary>
    public class TransformedRow
    {
        private TransformArt _changeArt;
        private Dictionary<string, TransformedValue> _values = new Dictionary<string, TransformedValue>();
        private string[] _primaryKeys;

        /// <summary>
        /// Gets the primary keys.
        /// </summary>
        public string[] PrimaryKeys
        {
            get { return this._primaryKeys; }
        }

        /// <summary>
        /// Gets or sets the transformation art of this row.
        /// </summary>
        public TransformArt ChangeArt
        {
            get { return this._changeArt; }
            set { this._changeArt = value; }
        }

        /// <summary>
        /// Counts the matching records by fetching all of them. The record and view are closed even
        /// if a fetch throws.
        /// </summary>
        private int CountRecords(Database db, string qry)
        {
            int i = 0;
            Siemens.Automation.Setup.Core.Msi.View view = null;
            Record rec = null;
            try
            {
                view = db.OpenExecuteView(qry);
                view.Fetch(out rec);
                while (rec != null)
                {
                    i++;
                    rec.Close();
                    rec = null;
                    view.Fetch(out rec);
                }
            }
            finally
            {
                if (rec != null) { rec.Close(); }
                if (view != null) { view.Close(); }
            }

            return i;
        }

        /// <summary>
        /// Reads changed values.
        /// </summary>
        /// <param name="table">table name.</param>
        /// <param name="row">primary keys.</param>
        public TransformedRow(Database msiDB, string table, string row)
        {
            // A key field consisting of exactly one space is stored as null in PrimaryKeys. The
            // unsplit row string is still used in the queries below.
            this._primaryKeys = row.Split('\t');
            for (int i = 0; i < this._primaryKeys.Length; i++)
            {
                if (this._primaryKeys[i] == " ")
                {
                    this._primaryKeys[i] = null;
                }
            }
            string whereClause = "`Table` = '" + table + "' AND `Row` = '" + row + "'";
            // INSERT and DELETE appear as marker entries in the Column field, and only a count of
            // exactly one counts. If both markers are present, Inserted wins; with neither, the
            // row is Changed.
            bool isInserted = this.CountRecords(msiDB, "SELECT * FROM `_TransformView` WHERE `Column` = 'INSERT' AND " + whereClause) == 1;
            bool isDeleted = this.CountRecords(msiDB, "SELECT * FROM `_TransformView` WHERE `Column` = 'DELETE' AND " + whereClause) == 1;
            if (isInserted)
            {
                this._changeArt = TransformArt.Inserted;
            }
            else if (isDeleted)
            {
                this._changeArt = TransformArt.Deleted;
            }
            else
            {
                this._changeArt = TransformArt.Changed;
            }


            // Marker entries are excluded so that only real columns become values. Current
            // supplies the old value and Data the new one.
            string qry = "SELECT `Column`, `Current`, `Data` FROM `_TransformView` WHERE " + whereClause + " AND `Column` <> 'INSERT' AND `Column` <> 'DELETE'";

            Siemens.Automation.Setup.Core.Msi.View view = null;
            Siemens.Automation.Setup.Core.Msi.Record rec = null;
            try
            {
                view = msiDB.OpenExecuteView(qry);
                view.Fetch(out rec);
                while (rec != null)
                {
                    // Every value takes the change art of its row.
                    TransformedValue changedValue = new TransformedValue(rec.GetString(1), rec.GetString(2), rec.GetString(3), this._changeArt);
                    // A column listed twice for the same row makes Add throw, which aborts reading
                    // this row.
                    this._values.Add(changedValue.Column, changedValue);
                    rec.Close();
                    rec = null;
                    view.Fetch(out rec);
                }
            }
            finally
            {
                if (rec != null) { rec.Close(); }
                if (view != null) { view.Close(); }
            }
        }

        /// <summary>
        /// Checks if a certain column was transformed.
        /// </summary>
        /// <param name="column">Name of column.</param>
        /// <returns>True is column was changed.</returns>
        public bool ContainsColumn(String column)
        {
            return this._values.ContainsKey(column);
        }

        /// <summary>
        /// Gets the transformed value with name as index.
        /// </summary>
        public TransformedValue this[string index]
        {
            // Throws KeyNotFoundException for a column that was not transformed, so check
            // ContainsColumn first.
            get { return this._values[index]; }
        }

        /// <summary>
        /// Gets a collection containing the keys of the contained values.
        /// </summary>
        public Dictionary<string, TransformedValue>.KeyCollection Keys
        {
            get { return this._values.Keys; }
        }

        /// <summary>
        /// Gets a collection containing the contained transformed values.
        /// </summary>
        public Dictionary<string, TransformedValue>.ValueCollection Values
        {
            get { return this._values.Values; }
        }
    }

    /// <summary>
    /// Stores every transformed value.
    /// </summary>
    public class TransformedValue
    {
        String _column;
        String _oldValue;
        String _newValue;
        TransformArt _changeArt;

        /// <summary>
        /// Builds a new TransformedValue.
        /// </summary>
        /// <param name="column">column name.</param>
        /// <param name="oldValue">old value.</param>
        /// <param name="newValue">new value.</param>
        /// <param name="changeArt">transformation art.</param>
        public TransformedValue(string column, string oldValue, string newValue, TransformArt changeArt)
        {
            this._changeArt = changeArt;
            this._column = column;
            this._oldValue = oldValue;
            this._newValue = newValue;
        }

        /// <summary>
        /// Gets how this value was changed.
        /// </summary>
        public TransformArt ChangeArt
        {
            get { return this._changeArt; }
        }

        /// <summary>
        /// Gets the new value.
        /// </summary>
        public string NewValue
        {
            get { return this._newValue; }
        }

        /// <summary>
        /// Gets the old value.
        /// </summary>
        public string OldValue
        {
            get { return this._oldValue; }
        }

        /// <summary>
        /// Gets the name of the column.
        /// </summary>
        public String Column
        {
            get { return this._column; }
        }
    }
}
