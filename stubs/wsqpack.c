/*
 * wsqpack.c - plain stand-in for WSQPack.dll, the WSQ codec that 017 (WSQPACK_NET_WRAPPER) wraps.
 * Built as libWSQPack.so. It is NOT a WSQ codec: no WSQ library is served here, and a real one
 * would outgrow all its callers. It keeps 017's conventions (the output buffer is allocated here,
 * its address is written into the caller's slot and released with WSQPACK_Free; nonzero is a
 * failure) and stores the pixels unchanged in a small container of its own:
 *   FFA0 (SOI)
 *   FFA2, length 15, width (4), height (4), depth (1), ppi (4, signed)   - all big-endian
 *   FFA8, length 2 + n, comment text (n bytes)                         - only when given
 *   FFA3, then width * height pixels
 *   FFA1 (EOI)
 * The .wsq files it writes are therefore not readable by other WSQ tools, and it reads no others.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#define WSQPACK_OK 0
#define WSQPACK_BAD_PARAMETER 1
#define WSQPACK_NOT_THIS_CONTAINER 2
#define WSQPACK_MEMORY 3

#define SOI 0xA0
#define EOI 0xA1
#define SOF 0xA2
#define SOB 0xA3
#define COM 0xA8
#define SOF_LEN 15

static uint8_t *putMarker(uint8_t *p, uint8_t marker) { p[0] = 0xFF; p[1] = marker; return p + 2; }
static uint8_t *put16(uint8_t *p, uint32_t v) { p[0] = v >> 8; p[1] = v; return p + 2; }
static uint8_t *put32(uint8_t *p, uint32_t v) { p[0] = v >> 24; p[1] = v >> 16; p[2] = v >> 8; p[3] = v; return p + 4; }
static uint32_t get16(const uint8_t *p) { return (uint32_t)p[0] << 8 | p[1]; }
static uint32_t get32(const uint8_t *p) { return (uint32_t)p[0] << 24 | (uint32_t)p[1] << 16 | (uint32_t)p[2] << 8 | p[3]; }
static int isMarker(const uint8_t *p, uint8_t marker) { return p[0] == 0xFF && p[1] == marker; }

int WSQPACK_Compress(uint8_t **dest, int *destLen, float bitrate, const uint8_t *source, int width,
                     int height, int depth, int ppi, const char *comment)
{
    (void)bitrate; /* the pixels are stored as they are */
    if (!dest || !destLen || !source || width <= 0 || height <= 0 || depth != 8)
        return WSQPACK_BAD_PARAMETER;
    size_t commentLen = comment ? strlen(comment) : 0;
    size_t pixels = (size_t)width * (size_t)height;
    if (commentLen > 0xFFFF - 2 || pixels > (size_t)INT32_MAX - 64 - commentLen)
        return WSQPACK_BAD_PARAMETER;
    size_t total = 2 + 2 + SOF_LEN + (comment ? 4 + commentLen : 0) + 2 + pixels + 2;
    uint8_t *out = malloc(total);
    if (!out)
        return WSQPACK_MEMORY;
    uint8_t *p = putMarker(out, SOI);
    p = putMarker(p, SOF);
    p = put16(p, SOF_LEN);
    p = put32(p, (uint32_t)width);
    p = put32(p, (uint32_t)height);
    *p++ = (uint8_t)depth;
    p = put32(p, (uint32_t)ppi);
    if (comment)
    {
        p = putMarker(p, COM);
        p = put16(p, (uint32_t)(2 + commentLen));
        memcpy(p, comment, commentLen);
        p += commentLen;
    }
    p = putMarker(p, SOB);
    memcpy(p, source, pixels);
    p = putMarker(p + pixels, EOI);
    *dest = out;
    *destLen = (int)total;
    return WSQPACK_OK;
}

int WSQPACK_Uncompress(uint8_t **dest, int *width, int *height, int *depth, int *ppi,
                       int *lossyFlag, const uint8_t *source, int sourceLen)
{
    if (!dest || !width || !height || !depth || !ppi || !lossyFlag || !source || sourceLen <= 0)
        return WSQPACK_BAD_PARAMETER;
    const uint8_t *p = source, *end = source + sourceLen;
    if (sourceLen < 2 + 4 + SOF_LEN + 4 || !isMarker(p, SOI) || !isMarker(p + 2, SOF) ||
        get16(p + 4) != SOF_LEN)
        return WSQPACK_NOT_THIS_CONTAINER;
    uint32_t w = get32(p + 6), h = get32(p + 10);
    int d = p[14];
    int32_t resolution = (int32_t)get32(p + 15);
    p += 4 + SOF_LEN;
    if (isMarker(p, COM))
    {
        if (end - p < 4 || get16(p + 2) < 2 || get16(p + 2) > end - p - 2)
            return WSQPACK_NOT_THIS_CONTAINER;
        p += 2 + get16(p + 2);
    }
    if (w == 0 || h == 0 || w > INT32_MAX || h > INT32_MAX || d != 8 || end - p < 4 ||
        !isMarker(p, SOB) || (uint64_t)w * h != (uint64_t)(end - p - 4) || !isMarker(end - 2, EOI))
        return WSQPACK_NOT_THIS_CONTAINER;
    uint8_t *out = malloc((size_t)w * h);
    if (!out)
        return WSQPACK_MEMORY;
    memcpy(out, p + 2, (size_t)w * h);
    *dest = out;
    *width = (int)w;
    *height = (int)h;
    *depth = d;
    *ppi = resolution;
    *lossyFlag = 0; /* the container keeps every pixel */
    return WSQPACK_OK;
}

void WSQPACK_Free(void *p)
{
    free(p);
}
