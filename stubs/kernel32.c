/*
 * Stand-in for kernel32.dll on Linux, built with gcc. Only the functions that the library
 * calls: process image paths from /proc, the machine's processor architecture, the OS version
 * from uname (GetVersionEx) and no Windows edition (GetProductInfo), loading the other
 * stand-ins by their Windows DLL names, and error texts. Under Mono, GetLastWin32Error reads
 * errno, so errors are reported through errno.
 */
#define _GNU_SOURCE
#include <ctype.h>
#include <dlfcn.h>
#include <errno.h>
#include <limits.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>
#include <sys/utsname.h>
#include <unistd.h>

typedef struct {
    uint16_t wProcessorArchitecture;
    uint16_t wReserved;
    uint32_t dwPageSize;
    void *lpMinimumApplicationAddress;
    void *lpMaximumApplicationAddress;
    uintptr_t dwActiveProcessorMask;
    uint32_t dwNumberOfProcessors;
    uint32_t dwProcessorType;
    uint32_t dwAllocationGranularity;
    uint16_t wProcessorLevel;
    uint16_t wProcessorRevision;
} SYSTEM_INFO;

typedef struct { int pid; } process_handle;

void *OpenProcess(uint32_t access, int inherit, int pid)
{
    char path[64];
    struct stat st;
    process_handle *h;
    (void)access; (void)inherit;
    snprintf(path, sizeof path, "/proc/%d", pid);
    if (stat(path, &st) != 0)
        return NULL;
    h = malloc(sizeof *h);
    h->pid = pid;
    return h;
}

int CloseHandle(void *handle)
{
    if (handle == NULL) {
        errno = EBADF;
        return 0;
    }
    free(handle);
    return 1;
}

/* size holds the buffer's length in characters and gets the path's length. */
int QueryFullProcessImageName(void *handle, int flags, char *buffer, int *size)
{
    char link[64], target[PATH_MAX];
    ssize_t n;
    (void)flags;
    snprintf(link, sizeof link, "/proc/%d/exe", ((process_handle *)handle)->pid);
    n = readlink(link, target, sizeof target - 1);
    if (n < 0)
        return 0;
    if (n >= *size) {
        errno = ENAMETOOLONG;
        return 0;
    }
    memcpy(buffer, target, n);
    buffer[n] = '\0';
    *size = (int)n;
    return 1;
}

static uint16_t architecture(void)
{
    struct utsname u;
    if (uname(&u) != 0)
        return 0xFFFF;
    if (strcmp(u.machine, "x86_64") == 0)
        return 9;   /* PROCESSOR_ARCHITECTURE_AMD64 */
    if (strcmp(u.machine, "ia64") == 0)
        return 6;   /* PROCESSOR_ARCHITECTURE_IA64 */
    if (u.machine[0] == 'i' && strcmp(u.machine + 2, "86") == 0)
        return 0;   /* PROCESSOR_ARCHITECTURE_INTEL */
    if (strcmp(u.machine, "aarch64") == 0)
        return 12;  /* PROCESSOR_ARCHITECTURE_ARM64 */
    if (strncmp(u.machine, "arm", 3) == 0)
        return 5;   /* PROCESSOR_ARCHITECTURE_ARM */
    return 0xFFFF;
}

void GetNativeSystemInfo(SYSTEM_INFO *info)
{
    memset(info, 0, sizeof *info);
    info->wProcessorArchitecture = architecture();
    info->dwPageSize = (uint32_t)sysconf(_SC_PAGESIZE);
    info->dwNumberOfProcessors = (uint32_t)sysconf(_SC_NPROCESSORS_ONLN);
}

void GetSystemInfo(SYSTEM_INFO *info)
{
    GetNativeSystemInfo(info);
}

/* The structure as Mono marshals it here: CharSet.Auto is ANSI, so CSDVersion holds 128 bytes. */
typedef struct {
    uint32_t dwOSVersionInfoSize;
    uint32_t dwMajorVersion;
    uint32_t dwMinorVersion;
    uint32_t dwBuildNumber;
    uint32_t dwPlatformId;
    char szCSDVersion[128];
    uint16_t wServicePackMajor;
    uint16_t wServicePackMinor;
    uint16_t wSuiteMask;
    uint8_t wProductType;
    uint8_t wReserved;
} OSVERSIONINFOEXA;

/* Mono looks this declaration up as GetVersionEx, then GetVersionExA. */
int GetVersionExA(OSVERSIONINFOEXA *info)
{
    struct utsname u;
    unsigned major = 0, minor = 0, build = 0;
    if (info->dwOSVersionInfoSize != sizeof *info) {
        errno = EINVAL;
        return 0;
    }
    if (uname(&u) != 0)
        return 0;
    sscanf(u.release, "%u.%u.%u", &major, &minor, &build);
    memset((char *)info + sizeof info->dwOSVersionInfoSize, 0,
           sizeof *info - sizeof info->dwOSVersionInfoSize);
    info->dwMajorVersion = major;
    info->dwMinorVersion = minor;
    info->dwBuildNumber = build;
    info->dwPlatformId = 2;   /* VER_PLATFORM_WIN32_NT */
    info->wProductType = 1;   /* VER_NT_WORKSTATION */
    return 1;
}

/* No Windows edition is installed here: PRODUCT_UNDEFINED. */
int GetProductInfo(uint32_t osMajor, uint32_t osMinor, uint32_t spMajor, uint32_t spMinor, uint32_t *productType)
{
    (void)osMajor; (void)osMinor; (void)spMajor; (void)spMinor;
    *productType = 0;
    return 1;
}

/* "POWRPROF.dll" opens powrprof.so beside this file; a DLL without a stand-in is not found. */
void *LoadLibraryA(const char *name)
{
    Dl_info self;
    char path[PATH_MAX];
    const char *slash;
    size_t dir, i, len = strlen(name);
    void *lib = NULL;
    if (len > 4 && strcasecmp(name + len - 4, ".dll") == 0)
        len -= 4;
    if (dladdr((void *)LoadLibraryA, &self) && strchr(name, '/') == NULL) {
        slash = strrchr(self.dli_fname, '/');
        dir = slash ? (size_t)(slash - self.dli_fname) + 1 : 0;
        if (dir + len + 4 <= sizeof path) {
            memcpy(path, self.dli_fname, dir);
            for (i = 0; i < len; i++)
                path[dir + i] = (char)tolower((unsigned char)name[i]);
            strcpy(path + dir + len, ".so");
            if (access(path, F_OK) == 0)
                lib = dlopen(path, RTLD_NOW);
        }
    }
    if (lib == NULL)
        errno = ENOENT;
    return lib;
}

void *GetProcAddress(void *module, const char *name)
{
    return dlsym(module, name);
}

int FreeLibrary(void *module)
{
    return dlclose(module) == 0;
}

/* The text of an error number as GetLastWin32Error gives it here, that is an errno value. */
int FormatMessageA(int flags, void *source, int messageId, int languageId, char *buffer, int size, void *arguments)
{
    (void)flags; (void)source; (void)languageId; (void)arguments;
    if (size <= 0)
        return 0;
    snprintf(buffer, (size_t)size, "%s", strerror(messageId));
    return (int)strlen(buffer);
}
