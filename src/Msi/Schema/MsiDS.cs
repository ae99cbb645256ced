/*
 * Loads chosen MSI tables into typed dictionaries by reflection. ReadFromDatabase selects each
 * DataSection property whose table name was requested, and ReadColumns learns that table's column
 * order from the _Columns system table. ReadTable then maps each column to the row property with
 * the matching DataKey name, builds one row object per record and stores it under its key.
 * TryToGetProperty later answers lookups from Properties before ADS_SIA_Properties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Siemens.Automation.Setup.Core.Data.Annotations;
using Siemens.Automation.Setup.Core.Data.Tables;
using Siemens.Automation.Setup.Core.Tables;
using Siemens.Automation.Setup.Core.Tools;

namespace Siemens.Automation.Setup.Core.Msi.Schema
{
    /// <summary>
    /// The tables of a package, read into the row classes of Tables. Each [DataSection] table
    /// stays null until ReadFromDatabase reads it, and stays null when the package lacks it.
    /// </summary>
    public class MsiDS : BasicMsi
    {
        /// <summary>
        /// Filled only when the table named by the attribute is in the list passed to
        /// ReadFromDatabase.
        /// </summary>
        [DataSection("ADS_SIA_Properties")]
        public Dictionary<string, ADS_SIA_PropertiesMsi> ADS_SIA_Properties { get; set; }

        /// <summary>
        /// Reads each table of extraTablesToRead that this class declares. A read error is thrown,
        /// or, when non_critical, only logged through ms.
        /// </summary>
        public void ReadFromDatabase(Database db, bool non_critical, MessageSender ms, List<string> extraTablesToRead)
        {
            // GetProperties also returns inherited public properties, so any DataSection
            // properties of BasicMsi are candidates too.
            foreach (PropertyInfo section in GetType().GetProperties())
            {
                DataSectionAttribute dataSection = (DataSectionAttribute)Attribute.GetCustomAttribute(section, typeof(DataSectionAttribute));
                // The attribute's Name, when given, overrides the property name as the table name.
                // A property without the attribute gets null and is skipped.
                string table = dataSection == null ? null : dataSection.Name ?? section.Name;
                // A null list reads nothing. List.Contains compares table names case-sensitively.
                if (table == null || extraTablesToRead == null || !extraTablesToRead.Contains(table))
                {
                    continue;
                }
                try
                {
                    List<string> columns = ReadColumns(db, table);
                    // A table with no entries in _Columns is absent from the package, and its
                    // property is left as it was.
                    if (columns.Count > 0)
                    {
                        section.SetValue(this, ReadTable(db, table, columns, section.PropertyType), null);
                    }
                }
                catch (Exception ex)
                {
                    // With non_critical set, a failure is logged as a warning through ms and the
                    // loop moves on to the next table; the failed table's property keeps its
                    // earlier value.
                    if (!non_critical)
                    {
                        throw;
                    }
                    ms.RaiseLogMessage(LogMessageSeverity.Warning, ex);
                }
            }
        }

        /// <summary>
        /// Looks in Property first, then in ADS_SIA_Properties.
        /// </summary>
        public bool TryToGetProperty(string name, out string value)
        {
            value = null;
            PropertyMsi property;
            ADS_SIA_PropertiesMsi siaProperty;
            // A name present in both tables returns the Property value.
            if (Properties != null && Properties.TryGetValue(name, out property))
            {
                value = property.Value;
                return true;
            }
            if (ADS_SIA_Properties != null && ADS_SIA_Properties.TryGetValue(name, out siaProperty))
            {
                value = siaProperty.Value;
                return true;
            }
            return false;
        }

        /// <summary>
        /// The table's column names in column order; none for a table the package lacks.
        /// </summary>
        private static List<string> ReadColumns(Database db, string table)
        {
            // Keying by column Number puts the names in column order, whatever order _Columns
            // returns its rows in.
            SortedList<int, string> columns = new SortedList<int, string>();
            View view = db.OpenExecuteView("SELECT `Table`, `Number`, `Name` FROM `_Columns`");
            try
            {
                Record rec;
                for (view.Fetch(out rec); rec != null; view.Fetch(out rec))
                {
                    if (rec.GetString(1) == table)
                    {
                        // Field 2 holds the column number as text and is parsed to int. For
                        // example, _Columns rows (Property, 1, Property) and (Property, 2, Value)
                        // give the list [Property, Value].
                        columns.Add(int.Parse(rec.GetString(2)), rec.GetString(3));
                    }
                    // Every fetched record is closed, whether it belongs to the table or not.
                    rec.Close();
                }
            }
            finally
            {
                // The finally block closes the view even when GetString or int.Parse throws.
                view.Close();
            }
            return new List<string>(columns.Values);
        }

        private static IDictionary ReadTable(Database db, string table, List<string> columns, Type dictionaryType)
        {
            // dictionaryType must be a constructible generic dictionary whose type arguments are
            // the key type and the row type, such as Dictionary<string, ADS_SIA_PropertiesMsi>.
            IDictionary rows = (IDictionary)Activator.CreateInstance(dictionaryType);
            Type keyType = dictionaryType.GetGenericArguments()[0];
            Type rowType = dictionaryType.GetGenericArguments()[1];
            // fields is indexed by column position, so fields[i] receives record field i+1. A
            // column with no matching DataKey property stays null and is skipped.
            PropertyInfo[] fields = new PropertyInfo[columns.Count];
            PropertyInfo key = null;
            MethodInfo keyCreation = null;
            foreach (PropertyInfo property in rowType.GetProperties())
            {
                DataKeyAttribute dataKey = (DataKeyAttribute)Attribute.GetCustomAttribute(property, typeof(DataKeyAttribute));
                // IndexOf matches column names exactly, including case.
                int column = dataKey == null ? -1 : columns.IndexOf(dataKey.Name ?? property.Name);
                if (column >= 0)
                {
                    fields[column] = property;
                }
                // If several properties carry Key, or several methods carry KeyCreation below, the
                // last one found is used.
                if (Attribute.IsDefined(property, typeof(KeyAttribute)))
                {
                    key = property;
                }
            }
            foreach (MethodInfo method in rowType.GetMethods())
            {
                if (Attribute.IsDefined(method, typeof(KeyCreationAttribute)))
                {
                    keyCreation = method;
                }
            }

            // SELECT * returns fields in column order, the same order ReadColumns produced, so
            // positions line up with fields.
            View view = db.OpenExecuteView("SELECT * FROM `" + table + "`");
            try
            {
                Record rec;
                for (view.Fetch(out rec); rec != null; view.Fetch(out rec))
                {
                    object row = Activator.CreateInstance(rowType);
                    for (int i = 0; i < fields.Length; i++)
                    {
                        string message;
                        if (fields[i] != null)
                        {
                            // The default is null, so an empty field or a value that fails to
                            // convert leaves a reference property null and a value-type property
                            // at its default. The conversion message is not used.
                            fields[i].SetValue(row, General.ConvertString(fields[i].PropertyType, rec.GetString(i + 1), null, out message), null);
                        }
                    }
                    rec.Close();
                    // A KeyCreation method takes precedence over the Key property. The key is
                    // computed after every field is set, so it can depend on any column.
                    object rowKey = keyCreation != null ? keyCreation.Invoke(row, null) : key.GetValue(row, null);
                    // For string-keyed dictionaries the key goes through Convert.ToString. Writing
                    // through the indexer means a repeated key replaces the earlier row instead of
                    // throwing.
                    rows[keyType == typeof(string) ? Convert.ToString(rowKey) : rowKey] = row;
                }
            }
            finally
            {
                view.Close();
            }
            return rows;
        }
    }
}
