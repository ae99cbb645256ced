/*
 * Transforms for the msi.dll stand-in (msi.so), built with gcc over libmsi. No tool on this
 * machine writes .mst files, so the stand-in takes as the transform a changed copy of the
 * package: MsiDatabaseApplyTransformW with MSITRANSFORM_ERROR_VIEWTRANSFORM compares the copy's
 * tables with the database's, leaves the database's tables unchanged, and lists the
 * differences in a temporary `_TransformView` table (Table, Column, Row, Data, Current), as
 * Windows Installer does.
 */
#include <stdlib.h>
#include "msi.h"

#define MSITRANSFORM_ERROR_VIEWTRANSFORM 0x100

/* The table's column names in column order. */
static GPtrArray *columns(LibmsiDatabase *db, const char *table)
{
    GPtrArray *names = g_ptr_array_new_with_free_func(g_free);
    GPtrArray *rows = read_rows(db, "SELECT `Table`, `Number`, `Name` FROM `_Columns`");
    guint i;
    for (i = 0; i < rows->len; i++) {
        gchar **row = g_ptr_array_index(rows, i);
        guint number = (guint)atoi(row[1]);
        if (strcmp(row[0], table) != 0 || number == 0)
            continue;
        if (names->len < number)
            g_ptr_array_set_size(names, number);
        g_ptr_array_index(names, number - 1) = g_strdup(row[2]);
    }
    g_ptr_array_unref(rows);
    return names;
}

static int column_index(GPtrArray *names, const char *name)
{
    guint i;
    for (i = 0; i < names->len; i++)
        if (g_strcmp0(g_ptr_array_index(names, i), name) == 0)
            return (int)i;
    return -1;
}

/* The table's rows keyed by their primary key values joined by tabs. */
static GHashTable *rows_by_key(LibmsiDatabase *db, const char *table, int *keys, guint key_count)
{
    GHashTable *result = g_hash_table_new_full(g_str_hash, g_str_equal, g_free, (GDestroyNotify)g_strfreev);
    char *sql = g_strdup_printf("SELECT * FROM `%s`", table);
    GPtrArray *rows = read_rows(db, sql);
    guint i, k;
    for (i = 0; i < rows->len; i++) {
        gchar **row = g_ptr_array_index(rows, i);
        GString *key = g_string_new(NULL);
        for (k = 0; k < key_count; k++)
            g_string_append_printf(key, "%s%s", k ? "\t" : "", row[keys[k]]);
        g_hash_table_insert(result, g_string_free(key, FALSE), g_strdupv(row));
    }
    g_ptr_array_unref(rows);
    g_free(sql);
    return result;
}

static void add_change(LibmsiQuery *insert, const char *table, const char *column, const char *row,
                       const char *data, const char *current)
{
    LibmsiRecord *rec = libmsi_record_new(5);
    libmsi_record_set_string(rec, 1, table);
    libmsi_record_set_string(rec, 2, column);
    libmsi_record_set_string(rec, 3, row);
    if (data != NULL)
        libmsi_record_set_string(rec, 4, data);
    if (current != NULL)
        libmsi_record_set_string(rec, 5, current);
    libmsi_query_execute(insert, rec, NULL);
    g_object_unref(rec);
}

/* Lists what changes in one table that both databases hold. */
static void compare_table(LibmsiDatabase *db, LibmsiDatabase *changed, const char *table, LibmsiQuery *insert)
{
    GPtrArray *names = columns(db, table), *changed_names = columns(changed, table);
    LibmsiRecord *primary = libmsi_database_get_primary_keys(db, table, NULL);
    guint key_count = primary ? libmsi_record_get_field_count(primary) : 0, k, c;
    int *keys = g_new0(int, key_count + 1), *changed_keys = g_new0(int, key_count + 1);
    GHashTable *old_rows, *new_rows;
    GHashTableIter iter;
    gpointer key, value;
    for (k = 0; k < key_count; k++) {
        char *name = libmsi_record_get_string(primary, k + 1);
        keys[k] = column_index(names, name);
        changed_keys[k] = column_index(changed_names, name);
        if (keys[k] < 0 || changed_keys[k] < 0)
            key_count = 0;
        g_free(name);
    }
    if (key_count == 0)
        goto done;
    old_rows = rows_by_key(db, table, keys, key_count);
    new_rows = rows_by_key(changed, table, changed_keys, key_count);
    g_hash_table_iter_init(&iter, old_rows);
    while (g_hash_table_iter_next(&iter, &key, &value)) {
        gchar **old_row = value, **new_row = g_hash_table_lookup(new_rows, key);
        if (new_row == NULL) {
            add_change(insert, table, "DELETE", key, NULL, NULL);
            continue;
        }
        for (c = 0; c < names->len; c++) {
            int n = column_index(changed_names, g_ptr_array_index(names, c));
            if (n >= 0 && strcmp(old_row[c], new_row[n]) != 0)
                add_change(insert, table, g_ptr_array_index(names, c), key, new_row[n], old_row[c]);
        }
    }
    g_hash_table_iter_init(&iter, new_rows);
    while (g_hash_table_iter_next(&iter, &key, &value)) {
        gchar **new_row = value;
        if (g_hash_table_contains(old_rows, key))
            continue;
        add_change(insert, table, "INSERT", key, NULL, NULL);
        for (c = 0; c < changed_names->len; c++)
            add_change(insert, table, g_ptr_array_index(changed_names, c), key, new_row[c], NULL);
    }
    g_hash_table_destroy(old_rows);
    g_hash_table_destroy(new_rows);
done:
    g_free(keys);
    g_free(changed_keys);
    if (primary != NULL)
        g_object_unref(primary);
    g_ptr_array_unref(names);
    g_ptr_array_unref(changed_names);
}

unsigned MsiDatabaseGetPrimaryKeysW(MSIHANDLE database, const wchar *table_name, MSIHANDLE *record)
{
    LibmsiDatabase *db = get_object(database, DATABASE);
    char *table = to_utf8(table_name);
    LibmsiRecord *keys = db && table ? libmsi_database_get_primary_keys(db, table, NULL) : NULL;
    g_free(table);
    *record = keys ? new_handle(RECORD, keys, NULL) : 0;
    if (db == NULL)
        return ERROR_INVALID_HANDLE;
    return keys ? ERROR_SUCCESS : ERROR_INVALID_TABLE;
}

unsigned MsiDatabaseApplyTransformW(MSIHANDLE database, const wchar *transform, int conditions)
{
    LibmsiDatabase *db = get_object(database, DATABASE), *changed;
    LibmsiQuery *create, *insert;
    GPtrArray *tables;
    guint i;
    if (db == NULL)
        return ERROR_INVALID_HANDLE;
    if (!(conditions & MSITRANSFORM_ERROR_VIEWTRANSFORM))
        return ERROR_CALL_NOT_IMPLEMENTED;
    if (open_database(transform, LIBMSI_DB_FLAGS_READONLY, &changed) != ERROR_SUCCESS)
        return ERROR_OPEN_FAILED;
    create = libmsi_query_new(db, "CREATE TABLE `_TransformView` (`Table` CHAR(0) NOT NULL, `Column` CHAR(0) NOT NULL, "
                              "`Row` CHAR(0), `Data` CHAR(0), `Current` CHAR(0) PRIMARY KEY `Table`, `Column`, `Row`) HOLD", NULL);
    if (create != NULL) {
        libmsi_query_execute(create, NULL, NULL);
        g_object_unref(create);
    }
    insert = libmsi_query_new(db, "INSERT INTO `_TransformView` (`Table`, `Column`, `Row`, `Data`, `Current`) "
                              "VALUES (?, ?, ?, ?, ?) TEMPORARY", NULL);
    tables = read_rows(db, "SELECT `Name` FROM `_Tables`");
    for (i = 0; insert != NULL && i < tables->len; i++) {
        const char *table = ((gchar **)g_ptr_array_index(tables, i))[0];
        if (table[0] != '_' && libmsi_database_is_table_persistent(changed, table, NULL))
            compare_table(db, changed, table, insert);
    }
    g_ptr_array_unref(tables);
    g_object_unref(changed);
    if (insert == NULL)
        return ERROR_FUNCTION_FAILED;
    g_object_unref(insert);
    return ERROR_SUCCESS;
}
