/*
 * Plain stand-in for the Windows Installer service, part of the msi.dll stand-in (msi.so),
 * built with gcc. It installs nothing on this machine. MsiInstallProductW opens the package
 * with libmsi and reports each action of its InstallExecuteSequence to the registered UI
 * handler and to the log, then records the product, and a patch given as PATCH=, in a store
 * file: the one that the environment variable SETUPCORE_MSI_STORE names, else
 * setupcore-msi-store.ini in the temporary folder. The query functions answer from that store.
 */
#include <stdarg.h>
#include <stdlib.h>
#include <time.h>
#include "msi.h"

#define IDCANCEL 2
#define INSTALLMESSAGE_ACTIONSTART 0x08000000u
#define INSTALLMESSAGE_ACTIONDATA  0x09000000u
#define INSTALLMESSAGE_PROGRESS    0x0A000000u
#define INSTALLMESSAGE_COMMONDATA  0x0B000000u

/* Mono hands the LPTStr message of MsiH.InstallUIHandler over as UTF-8. */
typedef int (*ui_handler)(void *context, unsigned type, const char *message);

static GMutex settings_lock;
static int ui_level = 1;                /* INSTALLUILEVEL_DEFAULT */
static ui_handler handler;
static unsigned handler_filter;
static void *handler_context;
static unsigned log_mode;
static unsigned log_attributes;
static char *log_path;

int MsiSetInternalUI(int level, void **window)
{
    int previous;
    (void)window;
    g_mutex_lock(&settings_lock);
    previous = ui_level;
    if (level != 0)                     /* INSTALLUILEVEL_NOCHANGE */
        ui_level = level;
    g_mutex_unlock(&settings_lock);
    return previous;
}

ui_handler MsiSetExternalUIW(ui_handler new_handler, unsigned filter, void *context)
{
    ui_handler previous;
    g_mutex_lock(&settings_lock);
    previous = handler;
    handler = new_handler;
    handler_filter = filter;
    handler_context = context;
    g_mutex_unlock(&settings_lock);
    return previous;
}

/* A null file switches the log off. */
unsigned MsiEnableLogW(unsigned mode, const wchar *file, unsigned attributes)
{
    g_mutex_lock(&settings_lock);
    g_free(log_path);
    log_path = to_utf8(file);
    log_mode = mode;
    log_attributes = attributes;
    g_mutex_unlock(&settings_lock);
    return ERROR_SUCCESS;
}

/* The settings one installation runs with. */
struct session {
    ui_handler handler;
    unsigned filter;
    void *context;
    unsigned log_mode;
    FILE *log;
};

static const char *message_names[] = {
    "FATALEXIT", "ERROR", "WARNING", "USER", "INFO", "FILESINUSE", "RESOLVESOURCE", "OUTOFDISKSPACE",
    "ACTIONSTART", "ACTIONDATA", "PROGRESS", "COMMONDATA", "INITIALIZE", "TERMINATE", "SHOWDIALOG"
};

/* Logs the message if its type's log mode is on, sends it to the handler if its filter takes
 * it, and gives the handler's answer. A message type's bit in both is 1 << (type >> 24). */
static int report(struct session *s, unsigned type, const char *format, ...)
{
    unsigned bit = 1u << (type >> 24);
    int answer = 0;
    va_list args;
    char *text;
    va_start(args, format);
    text = g_strdup_vprintf(format, args);
    va_end(args);
    if (s->log != NULL && (s->log_mode & bit))
        fprintf(s->log, "%s: %s\n", message_names[type >> 24], text);
    if (s->handler != NULL && (s->filter & bit))
        answer = s->handler(s->context, type, text);
    g_free(text);
    return answer;
}

/* NAME=value, NAME="value with spaces" and bare NAME, separated by blanks. In a quoted value a
 * doubled quote stands for one quote. */
static GHashTable *parse_command_line(const char *line)
{
    GHashTable *properties = g_hash_table_new_full(g_str_hash, g_str_equal, g_free, g_free);
    const char *p = line ? line : "";
    while (*p) {
        const char *name, *value;
        char *quoted = NULL;
        size_t name_length, value_length = 0;
        while (*p == ' ')
            p++;
        if (!*p)
            break;
        name = p;
        while (*p && *p != ' ' && *p != '=')
            p++;
        name_length = p - name;
        value = p;
        if (*p == '=') {
            value = ++p;
            if (*p == '"') {
                GString *text = g_string_new(NULL);
                for (p++; *p && (*p != '"' || p[1] == '"'); p++) {
                    if (*p == '"')
                        p++;
                    g_string_append_c(text, *p);
                }
                if (*p)
                    p++;
                quoted = g_string_free(text, FALSE);
            } else {
                while (*p && *p != ' ')
                    p++;
                value_length = p - value;
            }
        }
        g_hash_table_insert(properties, g_strndup(name, name_length), quoted ? quoted : g_strndup(value, value_length));
    }
    return properties;
}

static char *store_path(void)
{
    const char *path = g_getenv("SETUPCORE_MSI_STORE");
    return path ? g_strdup(path) : g_build_filename(g_get_tmp_dir(), "setupcore-msi-store.ini", NULL);
}

static GKeyFile *load_store(void)
{
    GKeyFile *store = g_key_file_new();
    char *path = store_path();
    g_key_file_load_from_file(store, path, G_KEY_FILE_NONE, NULL);
    g_free(path);
    return store;
}

static void save_store(GKeyFile *store)
{
    char *path = store_path();
    g_key_file_save_to_file(store, path, NULL);
    g_free(path);
}

static char *patch_group(const char *patch, const char *product)
{
    return g_strdup_printf("Patch %s %s", patch, product);
}

/* Opens a patch package; msibuild writes it as a database, so it is opened as one. */
static LibmsiSummaryInfo *open_patch(const char *path, LibmsiDatabase **db)
{
    LibmsiSummaryInfo *info;
    *db = libmsi_database_new(path, LIBMSI_DB_FLAGS_READONLY, NULL, NULL);
    if (*db == NULL)
        return NULL;
    info = libmsi_summary_info_new(*db, 0, NULL);
    if (info == NULL)
        g_clear_object(db);
    return info;
}

/* The patch code: the first GUID of the patch's Revision Number. */
static char *patch_code(LibmsiSummaryInfo *info)
{
    const char *revision = libmsi_summary_info_get_string(info, LIBMSI_PROPERTY_UUID, NULL);
    return revision && strlen(revision) >= 38 ? g_strndup(revision, 38) : NULL;
}

static void register_patch(GKeyFile *store, const char *product, const char *path)
{
    LibmsiDatabase *db;
    LibmsiSummaryInfo *info = open_patch(path, &db);
    char *code = info ? patch_code(info) : NULL;
    if (code != NULL) {
        char *group = patch_group(code, product);
        char *full = g_canonicalize_filename(path, NULL);
        g_key_file_set_string(store, group, "LocalPackage", full);
        g_free(full);
        g_free(group);
    }
    g_free(code);
    if (info != NULL) {
        g_object_unref(info);
        g_object_unref(db);
    }
}

static void record_product(GHashTable *properties, const char *package)
{
    const char *product = g_hash_table_lookup(properties, "ProductCode");
    const char *remove = g_hash_table_lookup(properties, "REMOVE");
    const char *patch = g_hash_table_lookup(properties, "PATCH");
    GKeyFile *store;
    if (product == NULL)
        return;
    store = load_store();
    if (remove != NULL && g_ascii_strcasecmp(remove, "ALL") == 0) {
        g_key_file_remove_group(store, product, NULL);
    } else {
        static const char *keys[][2] = {
            { "InstalledProductName", "ProductName" }, { "VersionString", "ProductVersion" },
            { "Publisher", "Manufacturer" }, { "UpgradeCode", "UpgradeCode" }
        };
        char date[9], *source = g_path_get_dirname(package);
        time_t now = time(NULL);
        guint i;
        for (i = 0; i < G_N_ELEMENTS(keys); i++) {
            const char *value = g_hash_table_lookup(properties, keys[i][1]);
            g_key_file_set_string(store, product, keys[i][0], value ? value : "");
        }
        strftime(date, sizeof date, "%Y%m%d", localtime(&now));
        g_key_file_set_string(store, product, "InstallDate", date);
        g_key_file_set_string(store, product, "LocalPackage", package);
        g_key_file_set_string(store, product, "InstallSource", source);
        g_free(source);
        if (patch != NULL && *patch)
            register_patch(store, product, patch);
    }
    save_store(store);
    g_key_file_free(store);
}

static unsigned run_sequence(struct session *s, GHashTable *properties, GPtrArray *actions)
{
    const char *language = g_hash_table_lookup(properties, "ProductLanguage");
    guint i;
    if (report(s, INSTALLMESSAGE_COMMONDATA, "1: 0 2: %s 3: 1252 ", language ? language : "1033") == IDCANCEL ||
        report(s, INSTALLMESSAGE_PROGRESS, "1: 0 2: %u 3: 0 4: 1 ", actions->len * 100) == IDCANCEL)
        return ERROR_INSTALL_USEREXIT;
    for (i = 0; i < actions->len; i++) {
        const char *action = ((gchar **)g_ptr_array_index(actions, i))[0];
        char clock[9];
        time_t now = time(NULL);
        strftime(clock, sizeof clock, "%H:%M:%S", localtime(&now));
        /* Each action moves the progress by 100: 25 through its ACTIONDATA, 75 reported. */
        if (report(s, INSTALLMESSAGE_ACTIONSTART, "Action %s: %s. ", clock, action) == IDCANCEL ||
            report(s, INSTALLMESSAGE_PROGRESS, "1: 1 2: 25 3: 1 ") == IDCANCEL ||
            report(s, INSTALLMESSAGE_ACTIONDATA, "%s: done", action) == IDCANCEL ||
            report(s, INSTALLMESSAGE_PROGRESS, "1: 2 2: 75 ") == IDCANCEL)
            return ERROR_INSTALL_USEREXIT;
    }
    return ERROR_SUCCESS;
}

/* Orders rows of (Action, Sequence) by their sequence number. */
static gint by_sequence(gconstpointer a, gconstpointer b)
{
    return atoi((*(gchar ***)a)[1]) - atoi((*(gchar ***)b)[1]);
}

unsigned MsiInstallProductW(const wchar *package, const wchar *command_line)
{
    LibmsiDatabase *db;
    struct session s;
    GHashTable *properties, *arguments;
    GHashTableIter iter;
    gpointer name, value;
    GPtrArray *actions;
    char *line, *path, *full;
    unsigned result;

    if (open_database(package, LIBMSI_DB_FLAGS_READONLY, &db) != ERROR_SUCCESS)
        return ERROR_INSTALL_PACKAGE_OPEN_FAILED;
    properties = read_pairs(db, "SELECT `Property`, `Value` FROM `Property`");
    actions = read_rows(db, "SELECT `Action`, `Sequence` FROM `InstallExecuteSequence` WHERE `Sequence` > 0");
    g_ptr_array_sort(actions, by_sequence);
    g_object_unref(db);
    line = to_utf8(command_line);
    arguments = parse_command_line(line);
    g_hash_table_iter_init(&iter, arguments);
    while (g_hash_table_iter_next(&iter, &name, &value))
        g_hash_table_insert(properties, g_strdup(name), g_strdup(value));

    g_mutex_lock(&settings_lock);
    s.handler = handler;
    s.filter = handler_filter;
    s.context = handler_context;
    s.log_mode = log_mode;
    s.log = log_path ? fopen(log_path, (log_attributes & 1) ? "a" : "w") : NULL;
    g_mutex_unlock(&settings_lock);

    path = to_utf8(package);
    full = g_canonicalize_filename(path, NULL);
    if (s.log != NULL)
        fprintf(s.log, "Installing %s. Command line: %s\n", full, line ? line : "");
    result = run_sequence(&s, properties, actions);
    if (result == ERROR_SUCCESS)
        record_product(properties, full);
    if (s.log != NULL) {
        fprintf(s.log, "Installation of %s ended with %u\n", full, result);
        fclose(s.log);
    }
    g_free(full);
    g_free(path);
    g_free(line);
    g_hash_table_destroy(arguments);
    g_hash_table_destroy(properties);
    g_ptr_array_unref(actions);
    return result;
}

/* Product codes in the store, which also holds the patch groups. */
static gchar **products(GKeyFile *store, gsize *count)
{
    gchar **groups = g_key_file_get_groups(store, count);
    gsize i, n = 0;
    for (i = 0; i < *count; i++) {
        if (g_str_has_prefix(groups[i], "Patch "))
            g_free(groups[i]);
        else
            groups[n++] = groups[i];
    }
    groups[n] = NULL;
    *count = n;
    return groups;
}

/* Copies the index-th product whose UpgradeCode is upgrade (any, when NULL) into buffer. */
static unsigned enum_products(const char *upgrade, int index, wchar *buffer)
{
    GKeyFile *store = load_store();
    gsize count, i;
    gchar **codes = products(store, &count);
    unsigned result = ERROR_NO_MORE_ITEMS;
    for (i = 0; i < count && result == ERROR_NO_MORE_ITEMS; i++) {
        char *code = g_key_file_get_string(store, codes[i], "UpgradeCode", NULL);
        if ((upgrade == NULL || (code && g_ascii_strcasecmp(code, upgrade) == 0)) && index-- == 0) {
            uint32_t size = 39;
            result = copy_out(codes[i], buffer, &size);
        }
        g_free(code);
    }
    g_strfreev(codes);
    g_key_file_free(store);
    return result;
}

unsigned MsiEnumProductsW(int index, wchar *buffer)
{
    return index < 0 ? ERROR_INVALID_PARAMETER : enum_products(NULL, index, buffer);
}

unsigned MsiEnumRelatedProductsW(const wchar *upgrade_code, int reserved, int index, wchar *buffer)
{
    char *upgrade = to_utf8(upgrade_code);
    unsigned result;
    (void)reserved;
    result = upgrade == NULL || index < 0 ? ERROR_INVALID_PARAMETER : enum_products(upgrade, index, buffer);
    g_free(upgrade);
    return result;
}

unsigned MsiGetProductInfoW(const wchar *product_code, const wchar *property, wchar *buffer, uint32_t *size)
{
    static const char *known[] = {
        "InstalledProductName", "VersionString", "Publisher", "InstallDate", "LocalPackage", "InstallSource", NULL
    };
    char *product = to_utf8(product_code), *name = to_utf8(property), *value = NULL;
    GKeyFile *store = load_store();
    unsigned result;
    if (product == NULL || name == NULL)
        result = ERROR_INVALID_PARAMETER;
    else if (!g_key_file_has_group(store, product))
        result = ERROR_UNKNOWN_PRODUCT;
    else if (!g_strv_contains(known, name))
        result = ERROR_UNKNOWN_PROPERTY;
    else {
        value = g_key_file_get_string(store, product, name, NULL);
        result = copy_out(value, buffer, size);
    }
    g_free(value);
    g_free(name);
    g_free(product);
    g_key_file_free(store);
    return result;
}

unsigned MsiGetPatchInfoExW(const wchar *patch_code, const wchar *product_code, const wchar *user_sid,
                            int context, const wchar *property, wchar *buffer, uint32_t *size)
{
    char *patch = to_utf8(patch_code), *product = to_utf8(product_code), *name = to_utf8(property);
    char *group = patch && product ? patch_group(patch, product) : NULL, *value = NULL;
    GKeyFile *store = load_store();
    unsigned result;
    (void)user_sid;
    (void)context;
    if (group == NULL || name == NULL)
        result = ERROR_INVALID_PARAMETER;
    else if (!g_key_file_has_group(store, product))
        result = ERROR_UNKNOWN_PRODUCT;
    else if (!g_key_file_has_group(store, group))
        result = ERROR_UNKNOWN_PATCH;
    else if ((value = g_key_file_get_string(store, group, name, NULL)) == NULL)
        result = ERROR_UNKNOWN_PROPERTY;
    else
        result = copy_out(value, buffer, size);
    g_free(value);
    g_free(group);
    g_free(name);
    g_free(product);
    g_free(patch);
    g_key_file_free(store);
    return result;
}

/* Removes the listed patches, given by patch code or package path and separated by ';'. */
unsigned MsiRemovePatchesW(const wchar *patch_list, const wchar *product_code, int uninstall_type, const wchar *property_list)
{
    char *list = to_utf8(patch_list), *product = to_utf8(product_code);
    GKeyFile *store = load_store();
    unsigned result = ERROR_SUCCESS;
    (void)uninstall_type;
    (void)property_list;
    if (list == NULL || product == NULL) {
        result = ERROR_INVALID_PARAMETER;
    } else if (!g_key_file_has_group(store, product)) {
        result = ERROR_UNKNOWN_PRODUCT;
    } else {
        gchar **patches = g_strsplit(list, ";", -1), **groups = g_key_file_get_groups(store, NULL);
        char *suffix = g_strconcat(" ", product, NULL);
        guint i, j;
        for (i = 0; patches[i] != NULL && result == ERROR_SUCCESS; i++) {
            gboolean found = FALSE;
            for (j = 0; groups[j] != NULL; j++) {
                char *local = g_key_file_get_string(store, groups[j], "LocalPackage", NULL);
                if (g_str_has_prefix(groups[j], "Patch ") && g_str_has_suffix(groups[j], suffix) &&
                    (strncmp(groups[j] + 6, patches[i], 38) == 0 || g_strcmp0(local, patches[i]) == 0)) {
                    g_key_file_remove_group(store, groups[j], NULL);
                    found = TRUE;
                }
                g_free(local);
            }
            if (!found)
                result = ERROR_UNKNOWN_PATCH;
        }
        if (result == ERROR_SUCCESS)
            save_store(store);
        g_free(suffix);
        g_strfreev(groups);
        g_strfreev(patches);
    }
    g_free(product);
    g_free(list);
    g_key_file_free(store);
    return result;
}

/* The patch's applicability as XML: its code, the target products of its Template and the
 * rows of its MsiPatchSequence table. */
unsigned MsiExtractPatchXMLDataW(const wchar *patch_path, unsigned reserved, wchar *xml, uint32_t *size)
{
    char *path = to_utf8(patch_path), *code;
    LibmsiDatabase *db;
    LibmsiSummaryInfo *info = path ? open_patch(path, &db) : NULL;
    GString *text;
    gchar **targets;
    GPtrArray *rows;
    guint i;
    unsigned result;
    (void)reserved;
    g_free(path);
    if (info == NULL)
        return ERROR_PATCH_PACKAGE_OPEN_FAILED;
    code = patch_code(info);
    text = g_string_new(NULL);
    g_string_append_printf(text, "<MsiPatch xmlns=\"http://www.microsoft.com/msi/patch_applicability.xsd\" "
                           "SchemaVersion=\"1.0.0.0\" PatchGUID=\"%s\" MinMsiVersion=\"%d\">",
                           code ? code : "", libmsi_summary_info_get_int(info, LIBMSI_PROPERTY_VERSION, NULL));
    targets = g_strsplit(libmsi_summary_info_get_string(info, LIBMSI_PROPERTY_TEMPLATE, NULL) ?: "", ";", -1);
    for (i = 0; targets[i] != NULL; i++)
        if (*targets[i])
            g_string_append_printf(text, "<TargetProduct><TargetProductCode Validate=\"true\">%s</TargetProductCode></TargetProduct>", targets[i]);
    rows = read_rows(db, "SELECT `PatchFamily`, `ProductCode`, `Sequence`, `Attributes` FROM `MsiPatchSequence`");
    for (i = 0; i < rows->len; i++) {
        gchar **row = g_ptr_array_index(rows, i);
        char *family = g_markup_escape_text(row[0], -1), *sequence = g_markup_escape_text(row[2], -1);
        g_string_append_printf(text, "<SequenceData><PatchFamily>%s</PatchFamily><ProductCode>%s</ProductCode>"
                               "<Sequence>%s</Sequence><Attributes>%s</Attributes></SequenceData>",
                               family, row[1], sequence, *row[3] ? row[3] : "0");
        g_free(family);
        g_free(sequence);
    }
    g_string_append(text, "</MsiPatch>");
    result = copy_out(text->str, xml, size);
    g_ptr_array_unref(rows);
    g_strfreev(targets);
    g_string_free(text, TRUE);
    g_free(code);
    g_object_unref(info);
    g_object_unref(db);
    return result;
}
