/* Declarations shared by the parts of the msi.dll stand-in (msi.c, installer.c). */
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <glib.h>
#include <libmsi.h>

#define ERROR_SUCCESS 0
#define ERROR_FILE_NOT_FOUND 2
#define ERROR_INVALID_HANDLE 6
#define ERROR_INVALID_PARAMETER 87
#define ERROR_OPEN_FAILED 110
#define ERROR_CALL_NOT_IMPLEMENTED 120
#define ERROR_MORE_DATA 234
#define ERROR_NO_MORE_ITEMS 259
#define ERROR_BAD_QUERY_SYNTAX 1615
#define ERROR_INSTALL_PACKAGE_OPEN_FAILED 1619
#define ERROR_FUNCTION_FAILED 1627
#define ERROR_INVALID_TABLE 1628

typedef uintptr_t MSIHANDLE;
typedef gunichar2 wchar;

#define ERROR_INSTALL_USEREXIT 1602
#define ERROR_UNKNOWN_PRODUCT 1605
#define ERROR_UNKNOWN_PROPERTY 1608
#define ERROR_PATCH_PACKAGE_OPEN_FAILED 1635
#define ERROR_UNKNOWN_PATCH 1647

enum kind { FREE, DATABASE, VIEW, RECORD, SESSION };

MSIHANDLE new_handle(enum kind kind, gpointer object, GHashTable *properties);
gpointer get_object(MSIHANDLE h, enum kind kind);
char *to_utf8(const wchar *text);
unsigned copy_out(const char *value, wchar *buffer, uint32_t *size);
unsigned open_database(const wchar *path, guint flags, LibmsiDatabase **db);
GPtrArray *read_rows(LibmsiDatabase *db, const char *sql);
GHashTable *read_pairs(LibmsiDatabase *db, const char *sql);
