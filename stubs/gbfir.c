/*
 * gbfir.c - stand-in for GBFIR.dll, the finger image record library that 010 (GBFIR_NET_WRAPPER)
 * wraps. Built as libGBFIR.so. It writes and reads real finger image records:
 *   ISO/IEC 19794-4:2005  - 32-byte general header;
 *   ANSI/INCITS 381-2004  - 36-byte general header (adds the 4-byte CBEFF product id);
 * each image is a 14-byte image header followed by the image data as given (raw pixels or a
 * whole compressed file). All fields are big-endian.
 * Like the library it replaces, it holds one record at a time and takes no handle.
 * Return codes are 010's: 0 OK, 1 bad parameter, 2 no record, 3 memory, 4 parse error.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#define GBFIR_OK 0
#define GBFIR_BAD_PARAMETER 1
#define GBFIR_NO_RECORD 2
#define GBFIR_MEMORY 3
#define GBFIR_PARSE_ERROR 4

#define FORMAT_ISO 1
#define FORMAT_ANSI 2
#define CBEFF_LEN 4
#define ISO_HEADER_LEN 32
#define ANSI_HEADER_LEN 36
#define IMAGE_HEADER_LEN 14

typedef struct
{
    uint8_t countView, viewNumber, quality, position, impression;
    uint16_t width, height;
    uint8_t *data;
    uint32_t len;
} FingerImage;

typedef struct
{
    int type;
    uint16_t acqLevel, deviceId, scanH, scanV, imgH, imgV;
    uint8_t cbeff[CBEFF_LEN], scaleUnits, depth, compression;
    FingerImage *images;
    int count;
} Record;

static Record *held;

static void put16(uint8_t *p, uint32_t v) { p[0] = v >> 8; p[1] = v; }
static void put32(uint8_t *p, uint32_t v) { p[0] = v >> 24; p[1] = v >> 16; p[2] = v >> 8; p[3] = v; }
static uint16_t get16(const uint8_t *p) { return (uint16_t)(p[0] << 8 | p[1]); }
static uint32_t get32(const uint8_t *p) { return (uint32_t)p[0] << 24 | (uint32_t)p[1] << 16 | (uint32_t)p[2] << 8 | p[3]; }

static int headerLen(int type) { return type == FORMAT_ANSI ? ANSI_HEADER_LEN : ISO_HEADER_LEN; }

static uint64_t recordLen(const Record *r)
{
    uint64_t len = headerLen(r->type);
    for (int i = 0; i < r->count; i++)
        len += IMAGE_HEADER_LEN + r->images[i].len;
    return len;
}

void GBFIR_FreeFIR(void)
{
    if (!held)
        return;
    for (int i = 0; i < held->count; i++)
        free(held->images[i].data);
    free(held->images);
    free(held);
    held = NULL;
}

int GBFIR_CreateFIR(int type, uint16_t acqLevel, const uint8_t *cbeff, uint16_t deviceId,
                    uint8_t scaleUnits, uint16_t scanH, uint16_t scanV, uint16_t imgH,
                    uint16_t imgV, uint8_t depth, uint8_t compression)
{
    if (type != FORMAT_ISO && type != FORMAT_ANSI)
        return GBFIR_BAD_PARAMETER;
    GBFIR_FreeFIR();
    held = calloc(1, sizeof(Record));
    if (!held)
        return GBFIR_MEMORY;
    held->type = type;
    held->acqLevel = acqLevel;
    if (cbeff)
        memcpy(held->cbeff, cbeff, CBEFF_LEN);
    held->deviceId = deviceId;
    held->scaleUnits = scaleUnits;
    held->scanH = scanH;
    held->scanV = scanV;
    held->imgH = imgH;
    held->imgV = imgV;
    held->depth = depth;
    held->compression = compression;
    return GBFIR_OK;
}

static int addImage(const uint8_t *img, uint32_t len, const FingerImage *fields)
{
    FingerImage *grown = realloc(held->images, (held->count + 1) * sizeof(FingerImage));
    if (!grown)
        return GBFIR_MEMORY;
    held->images = grown;
    FingerImage *f = &held->images[held->count];
    *f = *fields;
    f->len = len;
    f->data = malloc(len ? len : 1);
    if (!f->data)
        return GBFIR_MEMORY;
    memcpy(f->data, img, len);
    held->count++;
    return GBFIR_OK;
}

int GBFIR_AddImageToFIR(const uint8_t *img, int len, int width, int height, uint8_t countView,
                        uint8_t viewNumber, int quality, int position, int impression)
{
    if (!held)
        return GBFIR_NO_RECORD;
    if (!img || len <= 0 || width <= 0 || width > 0xFFFF || height <= 0 || height > 0xFFFF ||
        quality < 0 || quality > 0xFF || position < 0 || position > 0xFF ||
        impression < 0 || impression > 0xFF || held->count == 0xFF)
        return GBFIR_BAD_PARAMETER;
    FingerImage f = { countView, viewNumber, (uint8_t)quality, (uint8_t)position,
                      (uint8_t)impression, (uint16_t)width, (uint16_t)height, NULL, 0 };
    return addImage(img, (uint32_t)len, &f);
}

int GBFIR_GetFIRLen(void)
{
    return held ? (int)recordLen(held) : 0;
}

int GBFIR_WriteFIRToBuffer(uint8_t *out)
{
    if (!out)
        return GBFIR_BAD_PARAMETER;
    if (!held)
        return GBFIR_NO_RECORD;
    uint64_t total = recordLen(held);
    uint8_t *p = out;
    memcpy(p, "FIR\0" "010\0", 8);
    put16(p + 8, (uint32_t)(total >> 32));
    put32(p + 10, (uint32_t)total);
    p += 14;
    if (held->type == FORMAT_ANSI)
    {
        memcpy(p, held->cbeff, CBEFF_LEN);
        p += CBEFF_LEN;
    }
    put16(p, held->deviceId);
    put16(p + 2, held->acqLevel);
    p[4] = (uint8_t)held->count;
    p[5] = held->scaleUnits;
    put16(p + 6, held->scanH);
    put16(p + 8, held->scanV);
    put16(p + 10, held->imgH);
    put16(p + 12, held->imgV);
    p[14] = held->depth;
    p[15] = held->compression;
    p[16] = p[17] = 0;
    p += 18;
    for (int i = 0; i < held->count; i++)
    {
        const FingerImage *f = &held->images[i];
        put32(p, IMAGE_HEADER_LEN + f->len);
        p[4] = f->position;
        p[5] = f->countView;
        p[6] = f->viewNumber;
        p[7] = f->quality;
        p[8] = f->impression;
        put16(p + 9, f->width);
        put16(p + 11, f->height);
        p[13] = 0;
        memcpy(p + IMAGE_HEADER_LEN, f->data, f->len);
        p += IMAGE_HEADER_LEN + f->len;
    }
    return GBFIR_OK;
}

int GBFIR_ReadFIRFromBuffer(const uint8_t *buf, int len, int type)
{
    if (!buf || len <= 0 || (type != FORMAT_ISO && type != FORMAT_ANSI))
        return GBFIR_BAD_PARAMETER;
    GBFIR_FreeFIR();
    int hl = headerLen(type);
    if (len < hl || memcmp(buf, "FIR\0" "010\0", 8) != 0)
        return GBFIR_PARSE_ERROR;
    uint64_t total = (uint64_t)get16(buf + 8) << 32 | get32(buf + 10);
    if (total < (uint64_t)hl || total > (uint64_t)len)
        return GBFIR_PARSE_ERROR;
    const uint8_t *p = buf + 14;
    const uint8_t *cbeff = NULL;
    if (type == FORMAT_ANSI)
    {
        cbeff = p;
        p += CBEFF_LEN;
    }
    int ret = GBFIR_CreateFIR(type, get16(p + 2), cbeff, get16(p), p[5], get16(p + 6),
                              get16(p + 8), get16(p + 10), get16(p + 12), p[14], p[15]);
    if (ret != GBFIR_OK)
        return ret;
    int count = p[4];
    uint64_t pos = hl;
    for (int i = 0; i < count && ret == GBFIR_OK; i++)
    {
        const uint8_t *f = buf + pos;
        uint32_t flen = total - pos >= IMAGE_HEADER_LEN ? get32(f) : 0;
        if (flen < IMAGE_HEADER_LEN || flen > total - pos)
        {
            ret = GBFIR_PARSE_ERROR;
            break;
        }
        FingerImage fi = { f[5], f[6], f[7], f[4], f[8], get16(f + 9), get16(f + 11), NULL, 0 };
        ret = addImage(f + IMAGE_HEADER_LEN, flen - IMAGE_HEADER_LEN, &fi);
        pos += flen;
    }
    if (ret == GBFIR_OK && pos != total)
        ret = GBFIR_PARSE_ERROR;
    if (ret != GBFIR_OK)
        GBFIR_FreeFIR();
    return ret;
}

int GBFIR_GetFIRHeaderFields(uint16_t *acqLevel, uint8_t *cbeff, uint16_t *deviceId,
                             uint8_t *scaleUnits, uint16_t *scanH, uint16_t *scanV,
                             uint16_t *imgH, uint16_t *imgV, uint8_t *depth, uint8_t *compression)
{
    if (!acqLevel || !deviceId || !scaleUnits || !scanH || !scanV || !imgH || !imgV || !depth ||
        !compression)
        return GBFIR_BAD_PARAMETER;
    if (!held)
        return GBFIR_NO_RECORD;
    *acqLevel = held->acqLevel;
    if (cbeff)
        memcpy(cbeff, held->cbeff, CBEFF_LEN);
    *deviceId = held->deviceId;
    *scaleUnits = held->scaleUnits;
    *scanH = held->scanH;
    *scanV = held->scanV;
    *imgH = held->imgH;
    *imgV = held->imgV;
    *depth = held->depth;
    *compression = held->compression;
    return GBFIR_OK;
}

int GBFIR_GetNumberOfFingers(void)
{
    return held ? held->count : 0;
}

/* Checks the index against the held record; 0 when it names an image. */
static int findImage(int index, FingerImage **f)
{
    if (!held)
        return GBFIR_NO_RECORD;
    if (index < 0 || index >= held->count)
        return GBFIR_BAD_PARAMETER;
    *f = &held->images[index];
    return GBFIR_OK;
}

int GBFIR_GetFingerRecordHeaderFields(int index, uint8_t *countView, uint8_t *viewNumber,
                                      int *quality, int *position, int *impression)
{
    FingerImage *f;
    int ret = findImage(index, &f);
    if (ret != GBFIR_OK)
        return ret;
    if (!countView || !viewNumber || !quality || !position || !impression)
        return GBFIR_BAD_PARAMETER;
    *countView = f->countView;
    *viewNumber = f->viewNumber;
    *quality = f->quality;
    *position = f->position;
    *impression = f->impression;
    return GBFIR_OK;
}

int GBFIR_GetFingerImageSize(int index, int *size)
{
    FingerImage *f;
    int ret = findImage(index, &f);
    if (ret != GBFIR_OK)
        return ret;
    if (!size)
        return GBFIR_BAD_PARAMETER;
    *size = (int)f->len;
    return GBFIR_OK;
}

int GBFIR_GetFingerImage(int index, uint8_t *out, int *width, int *height)
{
    FingerImage *f;
    int ret = findImage(index, &f);
    if (ret != GBFIR_OK)
        return ret;
    if (!out || !width || !height)
        return GBFIR_BAD_PARAMETER;
    memcpy(out, f->data, f->len);
    *width = f->width;
    *height = f->height;
    return GBFIR_OK;
}
