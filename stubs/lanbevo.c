/*
 * lanbevo.c - plain stand-in for LANBEVO.dll, the NFIQ2-style quality library that 014 (QUATEDOR)
 * wraps. Built as libLANBEVO.so. No served package computes NFIQ2, so the 0..100 quality comes
 * from the measures of fingerprint.c: the share of the image that holds ridges, their contrast
 * and how consistently they flow. 255 means it cannot be computed (no ridges at all). Return codes
 * are 014's: 0 no error, 1 parameter, 2 exception (here: used before LANBEVO_Load).
 */
#include "fingerprint.h"

#include <math.h>
#include <stddef.h>

#define NO_ERROR 0
#define ERROR_PARAMETER 1
#define ERROR_EXCEPTION 2
#define CANNOT_BE_CALCULATED 255

static int loaded;

int LANBEVO_Load(void)
{
    loaded = 1;
    return NO_ERROR;
}

int LANBEVO_Unload(void)
{
    loaded = 0;
    return NO_ERROR;
}

int LANBEVO_GetImageQuality(const uint8_t *img, int width, int height, int *quality)
{
    if (!quality)
        return ERROR_PARAMETER;
    *quality = CANNOT_BE_CALCULATED;
    if (!img || width <= 0 || height <= 0)
        return ERROR_PARAMETER;
    if (!loaded)
        return ERROR_EXCEPTION;
    FpMeasures m;
    if (fp_extract(img, width, height, NULL, 0, &m) < 0)
        return ERROR_EXCEPTION;
    if (m.foreground > 0)
        *quality = (int)lround(100 * sqrt(fmin(1, m.foreground / 0.3)) * sqrt(m.contrast) * m.coherence);
    return NO_ERROR;
}
