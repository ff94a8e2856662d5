/*
 * Stand-in for the three native interfaces that src/ binds (DraleLioAPI, BraveLinUSBAPI,
 * BraveLinHookAPI). The real libraries talk to an audio driver's processing object, a device
 * this machine lacks; this one keeps each session in memory. stubs.targets builds it once per
 * interface, so each library has its own sessions, and a handle (the session's address) from
 * one is unknown to the others.
 */
#include <stddef.h>
#include <stdlib.h>
#include <string.h>

#define NAME_CHARS 512 /* API.CONTENT_TYPE_MAX_CHAR_COUNT: the size of the callers' buffers */
#define PARAM_COUNT 64

enum { OK = 0, ERROR_INVALID_HANDLE = 1, ERROR_INVALID_ARGUMENT = 2 };

typedef struct session
{
    struct session *next;
    int lastError;
    char apoType[NAME_CHARS], ioConfig[NAME_CHARS], userProfile[NAME_CHARS], contentType[NAME_CHARS];
    float params[PARAM_COUNT];
} session;

static session *sessions;

static session *find(void *handle)
{
    for (session *s = sessions; s; s = s->next)
        if (s == handle)
            return s;
    return NULL;
}

static int done(session *s, int error)
{
    s->lastError = error;
    return error == OK;
}

static void *open_session(void)
{
    session *s = calloc(1, sizeof *s);
    if (s)
    {
        s->next = sessions;
        sessions = s;
    }
    return s;
}

void *SEAPOCOMAPI_Initialize(int endpointId)
{
    (void)endpointId;
    return open_session();
}

void *SEAPOCOMAPI_InitializeEx(const char *endpointId, const char *endpointGuid, int hardwareOnly)
{
    (void)endpointGuid;
    (void)hardwareOnly;
    return endpointId && *endpointId ? open_session() : NULL;
}

int SEAPOCOMAPI_Free(void *handle)
{
    for (session **p = &sessions; *p; p = &(*p)->next)
        if (*p == handle)
        {
            session *s = *p;
            *p = s->next;
            free(s);
            return 1;
        }
    return 0;
}

static int set_text(void *handle, size_t field, const char *text)
{
    session *s = find(handle);
    if (!s)
        return 0;
    if (!text)
        return done(s, ERROR_INVALID_ARGUMENT);
    strncpy((char *)s + field, text, NAME_CHARS - 1); /* the last byte stays 0 from calloc */
    return done(s, OK);
}

static int get_text(void *handle, size_t field, char *buffer)
{
    session *s = find(handle);
    if (!s)
        return 0;
    if (!buffer)
        return done(s, ERROR_INVALID_ARGUMENT);
    strcpy(buffer, (char *)s + field);
    return done(s, OK);
}

int SEAPOCOMAPI_SetAPOType(void *handle, const char *apoType)
{
    return set_text(handle, offsetof(session, apoType), apoType);
}

#define TEXT_FIELD(Name, field)                                         \
    int SEAPOCOMAPI_Set##Name(void *handle, const char *text)           \
    {                                                                   \
        return set_text(handle, offsetof(session, field), text);        \
    }                                                                   \
    int SEAPOCOMAPI_Get##Name(void *handle, char *buffer)               \
    {                                                                   \
        return get_text(handle, offsetof(session, field), buffer);      \
    }

TEXT_FIELD(IOConfig, ioConfig)
TEXT_FIELD(UserProfile, userProfile)
TEXT_FIELD(ContentType, contentType)

int SEAPOCOMAPI_SetUserParameter(void *handle, int paramId, float value)
{
    session *s = find(handle);
    if (!s)
        return 0;
    if (paramId < 0 || paramId >= PARAM_COUNT)
        return done(s, ERROR_INVALID_ARGUMENT);
    s->params[paramId] = value;
    return done(s, OK);
}

float SEAPOCOMAPI_GetUserParameter(void *handle, int paramId)
{
    session *s = find(handle);
    if (!s)
        return 0;
    if (paramId < 0 || paramId >= PARAM_COUNT)
    {
        done(s, ERROR_INVALID_ARGUMENT);
        return 0;
    }
    done(s, OK);
    return s->params[paramId];
}

int SEAPOCOMAPI_ResetUserParameters(void *handle)
{
    session *s = find(handle);
    if (!s)
        return 0;
    memset(s->params, 0, sizeof s->params);
    return done(s, OK);
}

int SEAPOCOMAPI_GetLastError(void *handle)
{
    session *s = find(handle);
    return s ? s->lastError : ERROR_INVALID_HANDLE;
}
