/*
 * Stand-in for powrprof.dll on Linux, built with gcc. SetSuspendState suspends nothing: it
 * records the request (see power.h) and answers success.
 */
#include "power.h"

int SetSuspendState(int hibernate, int forceCritical, int disableWakeEvent)
{
    char line[96];
    snprintf(line, sizeof line, "SetSuspendState hibernate=%d force=%d disableWakeEvent=%d",
             hibernate, forceCritical, disableWakeEvent);
    record_request(line);
    return 1;
}
