/*
 * Stand-in for the rig-site data system's Windows DLLs (InsiteWrapper.dll, adi1497.dll,
 * Alarms14.dll, InsiteUtils1497.dll) and user32's MessageBeep, which can't be had off Windows.
 * Elneto.dll.config maps each DLL name to this library under Mono. Every call appends a line
 * to the file named by STUB_LOG (standard error when unset): the function's name, then its
 * arguments, tab-separated.
 */
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct { char *buffer; int size; } ServerData;
typedef int (*ImportAdiCallBack)(const char *line);

static char *registered;

static void logcall(const char *fmt, ...)
{
    const char *path = getenv("STUB_LOG");
    FILE *out = path ? fopen(path, "a") : stderr;
    va_list args;
    if (!out)
        return;
    va_start(args, fmt);
    vfprintf(out, fmt, args);
    va_end(args);
    fputc('\n', out);
    if (out != stderr)
        fclose(out);
}

int NETAdiServerSelect(ServerData *server)
{
    const char *name = getenv("ADI_SERVER");
    logcall("NETAdiServerSelect\t%s\t%d", server->buffer, server->size);
    if (server->size > 0)
        snprintf(server->buffer, server->size, "%s", name ? name : "localhost");
    return 1;
}

int exportADI(const char *well, const char *run, const char *destinationFile)
{
    FILE *file;
    logcall("exportADI\t%s\t%s\t%s", well, run, destinationFile);
    file = fopen(destinationFile, "w");
    if (!file)
        return 0;
    fprintf(file, "Well=%s\nRun=%s\n", well, run);
    return fclose(file) == 0;
}

int importADI(int overwrite, const char *destinationFile, ImportAdiCallBack callback)
{
    char line[4096];
    int ok = 1;
    FILE *file;
    logcall("importADI\t%d\t%s\t%lu", overwrite, destinationFile, (unsigned long)(uintptr_t)callback);
    file = fopen(destinationFile, "r");
    if (!file)
        return 0;
    while (ok && fgets(line, sizeof line, file)) {
        line[strcspn(line, "\r\n")] = '\0';
        ok = callback(line) != 0;
    }
    fclose(file);
    return ok;
}

void SessionLogMessage(const char *majorEvent, const char *minorEvent, const char *message)
{
    logcall("SessionLogMessage\t%s\t%s\t%s", majorEvent, minorEvent, message);
}

void AlarmAdd(const char *server, const char *appDesc, short severity, short category, const char *desc)
{
    logcall("AlarmAdd\t%s\t%s\t%d\t%d\t%s", server, appDesc, severity, category, desc);
}

/* Reached through the dllentry maps of Elneto.dll.config: the decorated names can't be exported here. */
int RegisterWithCp(const char *processName, int options, unsigned long *key, unsigned long *receivedFlags, void *terminateRoutine)
{
    logcall("RegisterWithCp\t%s\t%d\t%lu\t%lu\t%lu", processName, options, (unsigned long)(uintptr_t)key,
            (unsigned long)(uintptr_t)receivedFlags, (unsigned long)(uintptr_t)terminateRoutine);
    free(registered);
    registered = strdup(processName ? processName : "");
    return 1;
}

int UnRegisterWithCp(void)
{
    logcall("UnRegisterWithCp");
    if (!registered)
        return 0;
    free(registered);
    registered = NULL;
    return 1;
}

int InvokeProcessingUsingProcMan(const char *serverName, unsigned int processType, const char *commandLine)
{
    logcall("InvokeProcessingUsingProcMan\t%s\t%u\t%s", serverName, processType, commandLine);
    return 1;
}

int MessageBeep(unsigned int type)
{
    logcall("MessageBeep\t%u", type);
    return 1;
}
