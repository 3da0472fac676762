/*
 * gbnfiq.c - plain stand-in for GBNFIQ.dll, the NFIQ image quality library that 015
 * (GBNFIQ_NET_WRAPPER) wraps. Built as libGBNFIQ.so. No served package computes NFIQ, so the
 * quality comes from the measures and minutiae of fingerprint.c, on 015's documented scale: 1 is
 * the worst quality and 5 the best. Return codes are 015's: 0 no error, 1 empty image, 2 too few
 * minutiae (which still gives the quality and the minutiae).
 */
#include "fingerprint.h"

#include <math.h>
#include <stdlib.h>

#define GBNFIQ_NO_ERROR 0
#define GBNFIQ_EMPTY_IMG 1
#define GBNFIQ_TOO_FEW_MINUTIAE 2
#define GBNFIQ_MAX_MINUTIAE 1000
#define GBNFIQ_MIN_MINUTIAE 5
#define GBNFIQ_WORST 1
#define GBNFIQ_BEST 5

#pragma pack(push, 1)
typedef struct
{
    int x, y, direction, type;
    double reliability;
} GBNFIQ_MINUTIA_DESCRIPTOR;

typedef struct
{
    GBNFIQ_MINUTIA_DESCRIPTOR MinutiaeList[GBNFIQ_MAX_MINUTIAE];
    int MinutiaeNumber;
} GBNFIQ_MINUTIAE_INFO;
#pragma pack(pop)

int GBNFIQ_GetImageQuality(const uint8_t *img, int width, int height, int *quality, GBNFIQ_MINUTIAE_INFO *info)
{
    if (!quality || !info)
        return GBNFIQ_EMPTY_IMG;
    *quality = GBNFIQ_WORST;
    info->MinutiaeNumber = 0;
    if (!img || width <= 0 || height <= 0)
        return GBNFIQ_EMPTY_IMG;
    MINUTIA *found = malloc(sizeof(MINUTIA) * GBNFIQ_MAX_MINUTIAE);
    FpMeasures m;
    int count = found ? fp_extract(img, width, height, found, GBNFIQ_MAX_MINUTIAE, &m) : -1;
    for (int i = 0; i < count; i++)
    {
        GBNFIQ_MINUTIA_DESCRIPTOR *d = &info->MinutiaeList[i];
        d->x = found[i].x;
        d->y = found[i].y;
        d->direction = found[i].direction;
        d->type = found[i].type;
        d->reliability = found[i].reliability;
    }
    free(found);
    if (count <= 0 && m.foreground == 0)
        return GBNFIQ_EMPTY_IMG;
    info->MinutiaeNumber = count < 0 ? 0 : count;
    if (count < GBNFIQ_MIN_MINUTIAE)
        return GBNFIQ_TOO_FEW_MINUTIAE;
    /* a fingerprint that fills a third of the image, with sharp ridges and forty minutiae, is the best */
    double score = 0.35 * fmin(1, m.foreground / 0.3) + 0.35 * m.contrast + 0.3 * fmin(1, count / 40.0);
    *quality = GBNFIQ_WORST + (int)lround(score * (GBNFIQ_BEST - GBNFIQ_WORST));
    return GBNFIQ_NO_ERROR;
}

void GBNFIQ_GetVersion(uint8_t *v1, uint8_t *v2, uint8_t *v3, uint8_t *v4)
{
    *v1 = 1;
    *v2 = 0;
    *v3 = 0;
    *v4 = 0;
}
