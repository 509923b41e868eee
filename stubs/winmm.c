/*
 * Stand-in for Windows' winmm.dll (MCI) on Linux, built as libwinmm.so.
 * It plays no sound: it keeps one state per alias so that PlayListsWinForms runs.
 * open "<file>" ... alias <a>  checks that the file exists (MCIERR_FILE_NOT_FOUND when not);
 * play, pause, resume, stop, close <a>; status <a> mode answers playing, paused or stopped.
 */
#include <stdio.h>
#include <string.h>
#include <strings.h>
#include <unistd.h>

#define MCIERR_UNRECOGNIZED_COMMAND 261
#define MCIERR_INVALID_DEVICE_NAME 263
#define MCIERR_FILE_NOT_FOUND 275

static struct { char alias[64]; const char *mode; } devices[16];

static int find(const char *alias, int create)
{
    for (int i = 0; i < 16; i++)
        if (strcasecmp(devices[i].alias, alias) == 0 && alias[0])
            return i;
    for (int i = 0; create && i < 16; i++)
        if (!devices[i].alias[0]) {
            snprintf(devices[i].alias, sizeof devices[i].alias, "%s", alias);
            return i;
        }
    return -1;
}

int mciSendString(const char *command, char *ret, unsigned retLength, void *callback)
{
    char verb[16], alias[64] = "", file[1024] = "";
    const char *a = strstr(command, " alias ");
    int i;

    if (ret && retLength)
        ret[0] = 0;
    if (sscanf(command, "%15s", verb) != 1)
        return MCIERR_UNRECOGNIZED_COMMAND;
    if (strcasecmp(verb, "open") == 0) {
        if (!a || sscanf(a, " alias %63s", alias) != 1 ||
            (sscanf(command, "open \"%1023[^\"]\"", file) != 1 && sscanf(command, "open %1023s", file) != 1))
            return MCIERR_UNRECOGNIZED_COMMAND;
        if (access(file, R_OK) != 0)
            return MCIERR_FILE_NOT_FOUND;
        if ((i = find(alias, 1)) < 0)
            return MCIERR_INVALID_DEVICE_NAME;
        devices[i].mode = "stopped";
        return 0;
    }
    if (sscanf(command, "%*s %63s", alias) != 1 || (i = find(alias, 0)) < 0)
        return MCIERR_INVALID_DEVICE_NAME;
    if (strcasecmp(verb, "play") == 0 || strcasecmp(verb, "resume") == 0)
        devices[i].mode = "playing";
    else if (strcasecmp(verb, "pause") == 0)
        devices[i].mode = "paused";
    else if (strcasecmp(verb, "stop") == 0)
        devices[i].mode = "stopped";
    else if (strcasecmp(verb, "close") == 0)
        devices[i].alias[0] = 0;
    else if (strcasecmp(verb, "status") == 0 && strstr(command, " mode"))
        snprintf(ret, retLength, "%s", devices[i].mode);
    else
        return MCIERR_UNRECOGNIZED_COMMAND;
    return 0;
}
