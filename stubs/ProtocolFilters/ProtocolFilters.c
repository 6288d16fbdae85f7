/*
 * Stand-in of the ProtocolFilters library, an outside SDK's native library that can't be had
 * here. It exports the PFObject_ functions that NativeObject imports and does their work on
 * plain C memory: an object keeps its type, its read-only flag and its streams. A stream here is
 * an empty buffer; clear empties the streams, clone copies the object, detach moves its content
 * into a new object and leaves this one empty, free releases it.
 * Built as libProtocolFilters.so: gcc -shared -fPIC -o libProtocolFilters.so ProtocolFilters.c
 */
#include <stdlib.h>
#include <string.h>

typedef struct
{
    unsigned char *data;
    size_t size;
} PFStream;

typedef struct
{
    int type;
    int readOnly;
    int streamCount;
    PFStream **streams;
} PFObject;

static void free_streams(PFObject *obj)
{
    for (int i = 0; i < obj->streamCount; i++)
    {
        free(obj->streams[i]->data);
        free(obj->streams[i]);
    }
    free(obj->streams);
    obj->streams = NULL;
    obj->streamCount = 0;
}

PFObject *PFObject_create(int type, int streamCount)
{
    PFObject *obj = calloc(1, sizeof(PFObject));
    if (obj == NULL)
        return NULL;
    obj->type = type;
    if (streamCount > 0)
    {
        obj->streams = calloc((size_t)streamCount, sizeof(PFStream *));
        for (int i = 0; obj->streams != NULL && i < streamCount; i++, obj->streamCount++)
        {
            obj->streams[i] = calloc(1, sizeof(PFStream));
            if (obj->streams[i] == NULL)
                break;
        }
    }
    return obj;
}

int PFObject_getType(PFObject *obj)
{
    return obj == NULL ? 0 : obj->type;
}

void PFObject_setType(PFObject *obj, int type)
{
    if (obj != NULL)
        obj->type = type;
}

int PFObject_isReadOnly(PFObject *obj)
{
    return obj != NULL && obj->readOnly;
}

int PFObject_setReadOnly(PFObject *obj, int readOnly)
{
    if (obj == NULL)
        return 0;
    obj->readOnly = readOnly != 0;
    return 1;
}

int PFObject_getStreamCount(PFObject *obj)
{
    return obj == NULL ? 0 : obj->streamCount;
}

PFStream *PFObject_getStream(PFObject *obj, int index)
{
    if (obj == NULL || index < 0 || index >= obj->streamCount)
        return NULL;
    return obj->streams[index];
}

void PFObject_clear(PFObject *obj)
{
    for (int i = 0; obj != NULL && i < obj->streamCount; i++)
    {
        free(obj->streams[i]->data);
        obj->streams[i]->data = NULL;
        obj->streams[i]->size = 0;
    }
}

PFObject *PFObject_clone(PFObject *obj)
{
    if (obj == NULL)
        return NULL;
    PFObject *copy = PFObject_create(obj->type, obj->streamCount);
    if (copy == NULL)
        return NULL;
    copy->readOnly = obj->readOnly;
    for (int i = 0; i < copy->streamCount; i++)
    {
        PFStream *from = obj->streams[i];
        if (from->size == 0)
            continue;
        copy->streams[i]->data = malloc(from->size);
        if (copy->streams[i]->data == NULL)
            continue;
        memcpy(copy->streams[i]->data, from->data, from->size);
        copy->streams[i]->size = from->size;
    }
    return copy;
}

PFObject *PFObject_detach(PFObject *obj)
{
    if (obj == NULL)
        return NULL;
    PFObject *moved = malloc(sizeof(PFObject));
    if (moved == NULL)
        return NULL;
    *moved = *obj;
    memset(obj, 0, sizeof(PFObject));
    return moved;
}

void PFObject_free(PFObject *obj)
{
    if (obj == NULL)
        return;
    free_streams(obj);
    free(obj);
}
