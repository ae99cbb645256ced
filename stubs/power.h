/* Records a power request of the user32 and powrprof stand-ins. */
#include <stdio.h>
#include <stdlib.h>

/* Appends one line to the file that SETUPCORE_POWER_LOG names, or else to standard error. */
static void record_request(const char *line)
{
    const char *path = getenv("SETUPCORE_POWER_LOG");
    FILE *f = path ? fopen(path, "a") : stderr;
    if (f == NULL)
        return;
    fprintf(f, "%s\n", line);
    if (f != stderr)
        fclose(f);
}
