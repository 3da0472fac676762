/*
 * lfs.c - plain stand-in for Lfs.dll, the minutiae extractor that LFS_NET_WRAPPER imports. Built
 * as libLfs.so. No served package extracts minutiae, so it hands on to the extractor of
 * fingerprint.c and returns its minutiae in the MINUTIAE layout of fingerprint.h.
 */
#include "fingerprint.h"

#include <stdlib.h>

#define LFS_OK 0
#define LFS_BAD_PARAMETER 1
#define LFS_MEMORY 2
#define LFS_MAX_MINUTIAE 1000

/* Releases what LFS_GetMinutiae allocated. */
void LFS_FreeMinutiae(MINUTIAE *minutiae)
{
    if (!minutiae || !minutiae->list)
        return;
    for (int i = 0; i < minutiae->num; i++)
        free(minutiae->list[i]);
    free(minutiae->list);
    minutiae->list = NULL;
    minutiae->num = 0;
}

/* Fills minutiae with a list the library allocates; LFS_FreeMinutiae releases it. */
int LFS_GetMinutiae(const uint8_t *img, int width, int height, int bitsPerPixel, double pixelsPerMm,
                    MINUTIAE *minutiae)
{
    if (!img || !minutiae || width <= 0 || height <= 0 || bitsPerPixel != 8 || pixelsPerMm <= 0)
        return LFS_BAD_PARAMETER;
    minutiae->num = 0;
    minutiae->list = NULL;
    MINUTIA *found = malloc(sizeof(MINUTIA) * LFS_MAX_MINUTIAE);
    int count = found ? fp_extract(img, width, height, found, LFS_MAX_MINUTIAE, NULL) : -1;
    minutiae->list = count >= 0 ? calloc(count + 1, sizeof(MINUTIA *)) : NULL;
    for (int i = 0; minutiae->list && i < count; i++)
    {
        if (!(minutiae->list[i] = malloc(sizeof(MINUTIA))))
            break;
        *minutiae->list[i] = found[i];
        minutiae->num++;
    }
    free(found);
    if (!minutiae->list || minutiae->num < count)
    {
        LFS_FreeMinutiae(minutiae);
        return LFS_MEMORY;
    }
    return LFS_OK;
}
