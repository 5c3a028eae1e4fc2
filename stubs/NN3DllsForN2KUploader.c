/*
 * Stand-in for NN3DllsForN2KUploader.dll, part of the devices' network layer. It is not the real
 * library: the OS program number comes from the environment variable NN3_OSPG_NUMBER.
 */
#include <stdlib.h>
#include <string.h>

enum { WS_NONE, WS_TRUE, WS_FALSE };

/* Writes the number as UTF-16LE, at most size bytes, zeros after it. */
int WSGetOSPGNumber(unsigned char *osnum, int size)
{
    const char *number = getenv("NN3_OSPG_NUMBER");
    int i;

    if (!number)
        return WS_FALSE;
    memset(osnum, 0, size);
    for (i = 0; number[i] && 2 * i + 1 < size; i++)
        osnum[2 * i] = (unsigned char)number[i];
    return WS_NONE;
}
