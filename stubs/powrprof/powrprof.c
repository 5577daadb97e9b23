/*
 * Stand-in for Windows power management (powrprof.dll), built off Windows into
 * libpowrprof.so beside Rest.exe, where Mono loads it for "powrprof.dll".
 * It holds the four functions PowerSetting calls. One active power scheme and
 * the values written to it are kept in a small text file, so a run can show
 * what was set: its path comes from POWRPROF_STUB_FILE, else
 * $TMPDIR/powrprof-stub.txt (or /tmp). Lines read "active <scheme>" and
 * "<scheme> <subgroup> <setting> AC|DC <value>".
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct {
    unsigned int Data1;
    unsigned short Data2;
    unsigned short Data3;
    unsigned char Data4[8];
} GUID;

#define ERROR_SUCCESS 0u
#define ERROR_FILE_NOT_FOUND 2u
#define ERROR_INVALID_PARAMETER 87u
#define MAX_LINES 256
#define LINE_SIZE 256

/* The scheme that is active until PowerSetActiveScheme picks another. */
static const char *DEFAULT_SCHEME = "381b4222-f694-41f0-9685-ff5bb260df2e";

static const char *store_path(void)
{
    static char path[1024];
    const char *file = getenv("POWRPROF_STUB_FILE");
    const char *tmp = getenv("TMPDIR");
    if (file != NULL && *file != '\0')
        return file;
    snprintf(path, sizeof(path), "%s/powrprof-stub.txt", (tmp != NULL && *tmp != '\0') ? tmp : "/tmp");
    return path;
}

static void guid_to_string(const GUID *g, char *out)
{
    sprintf(out, "%08x-%04x-%04x-%02x%02x-%02x%02x%02x%02x%02x%02x",
            g->Data1, g->Data2, g->Data3, g->Data4[0], g->Data4[1], g->Data4[2],
            g->Data4[3], g->Data4[4], g->Data4[5], g->Data4[6], g->Data4[7]);
}

static int guid_from_string(const char *s, GUID *g)
{
    unsigned int d[11];
    int i;
    if (sscanf(s, "%8x-%4x-%4x-%2x%2x-%2x%2x%2x%2x%2x%2x", &d[0], &d[1], &d[2],
               &d[3], &d[4], &d[5], &d[6], &d[7], &d[8], &d[9], &d[10]) != 11)
        return 0;
    g->Data1 = d[0];
    g->Data2 = (unsigned short)d[1];
    g->Data3 = (unsigned short)d[2];
    for (i = 0; i < 8; i++)
        g->Data4[i] = (unsigned char)d[3 + i];
    return 1;
}

/* Reads the store's lines; returns their count (0 when there is no file yet). */
static int read_lines(char lines[][LINE_SIZE])
{
    int count = 0;
    FILE *f = fopen(store_path(), "r");
    if (f == NULL)
        return 0;
    while (count < MAX_LINES && fgets(lines[count], LINE_SIZE, f) != NULL)
    {
        lines[count][strcspn(lines[count], "\n")] = '\0';
        count++;
    }
    fclose(f);
    return count;
}

/* Sets "key value" in the store, replacing the line that holds key. */
static unsigned int write_value(const char *key, const char *value)
{
    static char lines[MAX_LINES][LINE_SIZE];
    size_t keylen = strlen(key);
    int count = read_lines(lines);
    int i;
    FILE *f;
    for (i = 0; i < count; i++)
        if (strncmp(lines[i], key, keylen) == 0 && lines[i][keylen] == ' ')
            break;
    if (i == MAX_LINES)
        return ERROR_INVALID_PARAMETER;
    snprintf(lines[i], LINE_SIZE, "%s %s", key, value);
    if (i == count)
        count++;
    f = fopen(store_path(), "w");
    if (f == NULL)
        return ERROR_FILE_NOT_FOUND;
    for (i = 0; i < count; i++)
        fprintf(f, "%s\n", lines[i]);
    fclose(f);
    return ERROR_SUCCESS;
}

/* Hands out a copy of the active scheme's GUID, which the caller frees. */
unsigned int PowerGetActiveScheme(void *userRootPowerKey, GUID **activePolicyGuid)
{
    static char lines[MAX_LINES][LINE_SIZE];
    const char *scheme = DEFAULT_SCHEME;
    int count = read_lines(lines);
    int i;
    (void)userRootPowerKey;
    for (i = 0; i < count; i++)
        if (strncmp(lines[i], "active ", 7) == 0)
            scheme = lines[i] + 7;
    *activePolicyGuid = malloc(sizeof(GUID));
    if (!guid_from_string(scheme, *activePolicyGuid))
    {
        free(*activePolicyGuid);
        *activePolicyGuid = NULL;
        return ERROR_INVALID_PARAMETER;
    }
    return ERROR_SUCCESS;
}

unsigned int PowerSetActiveScheme(void *userRootPowerKey, const GUID *schemeGuid)
{
    char scheme[40];
    (void)userRootPowerKey;
    if (schemeGuid == NULL)
        return ERROR_INVALID_PARAMETER;
    guid_to_string(schemeGuid, scheme);
    return write_value("active", scheme);
}

static unsigned int write_index(const GUID *scheme, const GUID *subGroup, const GUID *setting,
                                const char *power, unsigned int value)
{
    char key[160];
    char text[16];
    if (scheme == NULL || subGroup == NULL || setting == NULL)
        return ERROR_INVALID_PARAMETER;
    guid_to_string(scheme, key);
    strcat(key, " ");
    guid_to_string(subGroup, key + strlen(key));
    strcat(key, " ");
    guid_to_string(setting, key + strlen(key));
    strcat(key, " ");
    strcat(key, power);
    snprintf(text, sizeof(text), "%u", value);
    return write_value(key, text);
}

unsigned int PowerWriteACValueIndex(void *rootPowerKey, const GUID *schemeGuid, const GUID *subGroupGuid,
                                    const GUID *settingGuid, unsigned int acValueIndex)
{
    (void)rootPowerKey;
    return write_index(schemeGuid, subGroupGuid, settingGuid, "AC", acValueIndex);
}

unsigned int PowerWriteDCValueIndex(void *rootPowerKey, const GUID *schemeGuid, const GUID *subGroupGuid,
                                    const GUID *settingGuid, unsigned int dcValueIndex)
{
    (void)rootPowerKey;
    return write_index(schemeGuid, subGroupGuid, settingGuid, "DC", dcValueIndex);
}
