/*
 * Stand-in for user32.dll on Linux, built with gcc. The machine's power is not touched:
 * ExitWindowsEx only records the request (see power.h) and answers success, and refuses flags
 * it does not know with EINVAL, which GetLastWin32Error reads under Mono. GetSystemMetrics
 * answers 0: this machine is no Tablet PC, Media Center, Starter or Server R2 edition, and
 * Windows answers 0 for an index it does not know.
 */
#include <errno.h>
#include "power.h"

#define EWX_KNOWN (0x0 | 0x1 | 0x2 | 0x4 | 0x8 | 0x10 | 0x40 | 0x400000)

int ExitWindowsEx(int flags, int reserved)
{
    char line[64];
    (void)reserved;
    if (flags & ~EWX_KNOWN) {
        errno = EINVAL;
        return 0;
    }
    snprintf(line, sizeof line, "ExitWindowsEx flags=0x%x", (unsigned)flags);
    record_request(line);
    return 1;
}

int GetSystemMetrics(int index)
{
    (void)index;
    return 0;
}
