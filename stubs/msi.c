/*
 * Stand-in for msi.dll (Windows Installer) on Linux, built with gcc. It exports only the
 * functions that the library calls and hands all database work to Debian's libmsi. Handles are
 * numbers into a table of libmsi objects; strings cross as UTF-16, as the W functions declare,
 * and string results follow Windows Installer's buffer protocol (ERROR_MORE_DATA with the
 * needed length, not counting the terminating null).
 */
#include "msi.h"

struct handle {
    enum kind kind;
    gpointer object;          /* LibmsiDatabase, LibmsiQuery or LibmsiRecord */
    GHashTable *properties;   /* SESSION: the package's Property table */
};

static GMutex lock;
static GArray *handles;

MSIHANDLE new_handle(enum kind kind, gpointer object, GHashTable *properties)
{
    struct handle h = { kind, object, properties };
    guint i;
    g_mutex_lock(&lock);
    if (handles == NULL)
        handles = g_array_new(FALSE, TRUE, sizeof(struct handle));
    for (i = 0; i < handles->len && g_array_index(handles, struct handle, i).kind != FREE; i++)
        ;
    if (i == handles->len)
        g_array_append_val(handles, h);
    else
        g_array_index(handles, struct handle, i) = h;
    g_mutex_unlock(&lock);
    return i + 1;
}

/* The entry of handle h if it is of the kind asked for, else an entry with nothing in it. */
static struct handle get_handle(MSIHANDLE h, enum kind kind)
{
    struct handle result = { FREE, NULL, NULL };
    g_mutex_lock(&lock);
    if (handles != NULL && h >= 1 && h <= handles->len &&
        g_array_index(handles, struct handle, h - 1).kind == kind)
        result = g_array_index(handles, struct handle, h - 1);
    g_mutex_unlock(&lock);
    return result;
}

gpointer get_object(MSIHANDLE h, enum kind kind)
{
    return get_handle(h, kind).object;
}

char *to_utf8(const wchar *text)
{
    return text ? g_utf16_to_utf8(text, -1, NULL, NULL, NULL) : NULL;
}

/* Copies value into buffer, whose size in characters *size gives; *size gets the length. */
unsigned copy_out(const char *value, wchar *buffer, uint32_t *size)
{
    glong length = 0;
    wchar *text = g_utf8_to_utf16(value ? value : "", -1, NULL, &length, NULL);
    unsigned result = ERROR_SUCCESS;
    if (size == NULL) {
        result = buffer ? ERROR_INVALID_PARAMETER : ERROR_SUCCESS;
    } else if (buffer != NULL && *size <= (uint32_t)length) {
        if (*size > 0) {
            memcpy(buffer, text, (*size - 1) * sizeof(wchar));
            buffer[*size - 1] = 0;
        }
        result = ERROR_MORE_DATA;
    } else if (buffer != NULL) {
        memcpy(buffer, text, (length + 1) * sizeof(wchar));
    }
    if (size != NULL)
        *size = (uint32_t)length;
    g_free(text);
    return result;
}

unsigned open_database(const wchar *path, guint flags, LibmsiDatabase **db)
{
    char *file = to_utf8(path);
    GError *error = NULL;
    unsigned result = ERROR_SUCCESS;
    *db = NULL;
    if (file == NULL)
        return ERROR_INVALID_PARAMETER;
    if (!(flags & LIBMSI_DB_FLAGS_CREATE) && !g_file_test(file, G_FILE_TEST_EXISTS))
        result = ERROR_FILE_NOT_FOUND;
    else if ((*db = libmsi_database_new(file, flags, NULL, &error)) == NULL)
        result = ERROR_OPEN_FAILED;
    g_clear_error(&error);
    g_free(file);
    return result;
}

unsigned MsiOpenDatabaseW(const wchar *path, int persist, MSIHANDLE *database)
{
    static const guint flags[] = {
        LIBMSI_DB_FLAGS_READONLY, LIBMSI_DB_FLAGS_TRANSACT, 0, LIBMSI_DB_FLAGS_CREATE, LIBMSI_DB_FLAGS_CREATE
    };
    LibmsiDatabase *db;
    unsigned result;
    if (persist == 32 || persist == 33)
        result = open_database(path, LIBMSI_DB_FLAGS_PATCH | (persist == 32 ? LIBMSI_DB_FLAGS_READONLY : 0), &db);
    else if (persist >= 0 && persist <= 4)
        result = open_database(path, flags[persist], &db);
    else
        return ERROR_INVALID_PARAMETER;
    *database = result == ERROR_SUCCESS ? new_handle(DATABASE, db, NULL) : 0;
    return result;
}

unsigned MsiCloseHandle(MSIHANDLE h)
{
    struct handle closed = { FREE, NULL, NULL };
    if (h == 0)
        return ERROR_SUCCESS;
    g_mutex_lock(&lock);
    if (handles != NULL && h >= 1 && h <= handles->len) {
        closed = g_array_index(handles, struct handle, h - 1);
        g_array_index(handles, struct handle, h - 1).kind = FREE;
    }
    g_mutex_unlock(&lock);
    if (closed.kind == FREE)
        return ERROR_INVALID_HANDLE;
    if (closed.object != NULL)
        g_object_unref(closed.object);
    if (closed.properties != NULL)
        g_hash_table_destroy(closed.properties);
    return ERROR_SUCCESS;
}

unsigned MsiDatabaseOpenViewW(MSIHANDLE database, const wchar *query, MSIHANDLE *view)
{
    LibmsiDatabase *db = get_object(database, DATABASE);
    char *sql;
    LibmsiQuery *q;
    GError *error = NULL;
    *view = 0;
    if (db == NULL)
        return ERROR_INVALID_HANDLE;
    sql = to_utf8(query);
    if (sql != NULL && strstr(sql, "<> NULL") != NULL) {
        /* Windows Installer takes "<> NULL" where libmsi wants IS NOT NULL. */
        gchar **parts = g_strsplit(sql, "<> NULL", -1);
        g_free(sql);
        sql = g_strjoinv("IS NOT NULL", parts);
        g_strfreev(parts);
    }
    q = sql ? libmsi_query_new(db, sql, &error) : NULL;
    g_clear_error(&error);
    g_free(sql);
    if (q == NULL)
        return ERROR_BAD_QUERY_SYNTAX;
    *view = new_handle(VIEW, q, NULL);
    return ERROR_SUCCESS;
}

unsigned MsiViewExecute(MSIHANDLE view, MSIHANDLE record)
{
    LibmsiQuery *q = get_object(view, VIEW);
    LibmsiRecord *params = record ? get_object(record, RECORD) : NULL;
    GError *error = NULL;
    gboolean ok;
    if (q == NULL || (record && params == NULL))
        return ERROR_INVALID_HANDLE;
    ok = libmsi_query_execute(q, params, &error);
    g_clear_error(&error);
    return ok ? ERROR_SUCCESS : ERROR_FUNCTION_FAILED;
}

unsigned MsiViewFetch(MSIHANDLE view, MSIHANDLE *record)
{
    LibmsiQuery *q = get_object(view, VIEW);
    LibmsiRecord *rec;
    GError *error = NULL;
    *record = 0;
    if (q == NULL)
        return ERROR_INVALID_HANDLE;
    rec = libmsi_query_fetch(q, &error);
    if (rec == NULL) {
        unsigned result = error == NULL ? ERROR_NO_MORE_ITEMS : ERROR_FUNCTION_FAILED;
        g_clear_error(&error);
        return result;
    }
    *record = new_handle(RECORD, rec, NULL);
    return ERROR_SUCCESS;
}

unsigned MsiViewClose(MSIHANDLE view)
{
    LibmsiQuery *q = get_object(view, VIEW);
    GError *error = NULL;
    if (q == NULL)
        return ERROR_INVALID_HANDLE;
    libmsi_query_close(q, &error);
    g_clear_error(&error);
    return ERROR_SUCCESS;
}

MSIHANDLE MsiCreateRecord(unsigned count)
{
    return new_handle(RECORD, libmsi_record_new(count), NULL);
}

unsigned MsiRecordGetFieldCount(MSIHANDLE record)
{
    LibmsiRecord *rec = get_object(record, RECORD);
    return rec ? libmsi_record_get_field_count(rec) : (unsigned)-1;
}

unsigned MsiRecordSetStringW(MSIHANDLE record, unsigned field, const wchar *value)
{
    LibmsiRecord *rec = get_object(record, RECORD);
    char *text;
    gboolean ok;
    if (rec == NULL)
        return ERROR_INVALID_HANDLE;
    text = to_utf8(value);
    ok = libmsi_record_set_string(rec, field, text);
    g_free(text);
    return ok ? ERROR_SUCCESS : ERROR_INVALID_PARAMETER;
}

unsigned MsiRecordGetStringW(MSIHANDLE record, unsigned field, wchar *buffer, uint32_t *size)
{
    LibmsiRecord *rec = get_object(record, RECORD);
    char *text;
    unsigned result;
    if (rec == NULL)
        return ERROR_INVALID_HANDLE;
    text = libmsi_record_is_null(rec, field) ? NULL : libmsi_record_get_string(rec, field);
    result = copy_out(text, buffer, size);
    g_free(text);
    return result;
}

/* MSIFILEHASHINFO: its size, then the file's MD5 as four 32-bit parts. */
typedef struct {
    uint32_t size;
    uint32_t data[4];
} MSIFILEHASHINFO;

unsigned MsiGetFileHashW(const wchar *path, unsigned options, MSIFILEHASHINFO *hash)
{
    char *file = to_utf8(path);
    gchar *contents = NULL;
    gsize length = 0, digest_length = sizeof hash->data;
    GChecksum *md5;
    (void)options;
    if (hash == NULL || hash->size != sizeof *hash || file == NULL) {
        g_free(file);
        return ERROR_INVALID_PARAMETER;
    }
    if (!g_file_get_contents(file, &contents, &length, NULL)) {
        g_free(file);
        return ERROR_FILE_NOT_FOUND;
    }
    md5 = g_checksum_new(G_CHECKSUM_MD5);
    g_checksum_update(md5, (const guchar *)contents, length);
    g_checksum_get_digest(md5, (guint8 *)hash->data, &digest_length);
    g_checksum_free(md5);
    g_free(contents);
    g_free(file);
    return ERROR_SUCCESS;
}

/* The rows of a query, each a NULL-terminated array of its fields as text. */
GPtrArray *read_rows(LibmsiDatabase *db, const char *sql)
{
    GPtrArray *rows = g_ptr_array_new_with_free_func((GDestroyNotify)g_strfreev);
    LibmsiQuery *q = libmsi_query_new(db, sql, NULL);
    LibmsiRecord *rec;
    guint i, count;
    if (q == NULL)
        return rows;
    if (libmsi_query_execute(q, NULL, NULL))
        while ((rec = libmsi_query_fetch(q, NULL)) != NULL) {
            count = libmsi_record_get_field_count(rec);
            gchar **row = g_new0(gchar *, count + 1);
            for (i = 0; i < count; i++)
                row[i] = libmsi_record_is_null(rec, i + 1) ? g_strdup("") : libmsi_record_get_string(rec, i + 1);
            g_ptr_array_add(rows, row);
            g_object_unref(rec);
        }
    libmsi_query_close(q, NULL);
    g_object_unref(q);
    return rows;
}

/* The rows of a two-column query as a table from the first column to the second. */
GHashTable *read_pairs(LibmsiDatabase *db, const char *sql)
{
    GHashTable *pairs = g_hash_table_new_full(g_str_hash, g_str_equal, g_free, g_free);
    GPtrArray *rows = read_rows(db, sql);
    guint i;
    for (i = 0; i < rows->len; i++) {
        gchar **row = g_ptr_array_index(rows, i);
        g_hash_table_insert(pairs, g_strdup(row[0]), g_strdup(row[1]));
    }
    g_ptr_array_unref(rows);
    return pairs;
}

/* An install session on a package: its Property table gives the session's properties. */
unsigned MsiOpenPackageExW(const wchar *path, int options, MSIHANDLE *session)
{
    LibmsiDatabase *db;
    (void)options;
    *session = 0;
    if (open_database(path, LIBMSI_DB_FLAGS_READONLY, &db) != ERROR_SUCCESS)
        return ERROR_INSTALL_PACKAGE_OPEN_FAILED;
    *session = new_handle(SESSION, db, read_pairs(db, "SELECT `Property`, `Value` FROM `Property`"));
    return ERROR_SUCCESS;
}

unsigned MsiGetPropertyW(MSIHANDLE session, const wchar *name, wchar *buffer, uint32_t *size)
{
    GHashTable *properties = get_handle(session, SESSION).properties;
    char *key;
    unsigned result;
    if (properties == NULL)
        return ERROR_INVALID_HANDLE;
    key = to_utf8(name);
    result = copy_out(key ? g_hash_table_lookup(properties, key) : NULL, buffer, size);
    g_free(key);
    return result;
}
