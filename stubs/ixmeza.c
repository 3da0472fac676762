/*
 * ixmeza.c - plain stand-in for IXMEZA.dll, the fingerprint segmentation library that 006
 * (RENMEVIO) wraps. Built as libIXMEZA.so. No served package segments slaps, and a real
 * segmenter would outgrow its callers, so this one finds the fingers or the palm by projection:
 * 16x16 blocks whose pixels vary hold ridges, and the runs of such block columns are the fingers.
 * It returns as many segments as the image type holds (4, 2 or 1), or one per external info entry,
 * measures each (box, centre, quality, pattern validity and completeness, size, inclination),
 * copies its pixels into the caller's segment frames, and answers the post-queries from the last
 * result. The licence query always refuses: no scanner the licence needs is attached here.
 * Return codes are 006's: 0 no error, 1 parameter, 2 unavailable option, 3 memory.
 */
#include "fingerprint.h"

#include <math.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#define NO_ERROR 0
#define ERROR_PARAMETER 1
#define ERROR_UNAVAILABLE_OPTION 2
#define ERROR_NO_MEMORY 3

#define TEMP_BUFFER_SIZE 21708951u
#define MAX_SIZE_500DPI 2520u
#define MAX_SIZE_1000DPI 5040u
#define MAX_SEGMENTS 4

/* options (IXMEZA_NW_SegmentationOptions.cs) */
#define OPT_1000DPI 0x10u
#define OPT_FAST_PRELIMINARY_DATA 0x80u
#define OPT_CLEAN_BACKGROUND 0x800u
#define OPT_ALL 0xFFFFu

/* image types (NW_IXMEZA_IMAGE_TYPES.cs) */
#define TYPE_LEFT_HAND_4 1u
#define TYPE_RIGHT_HAND_4 2u
#define TYPE_THUMBS_2 3u
#define TYPE_LEFT_HAND_2 5u
#define TYPE_RIGHT_HAND_2 6u
#define TYPE_LEFT_HALF_PALM 7u
#define TYPE_RIGHT_HALF_PALM 8u
#define TYPE_LEFT_WRITER_PALM 9u
#define TYPE_RIGHT_WRITER_PALM 10u
#define TYPE_JOINT_FV1 0x0Eu
#define TYPE_JOINT_FV4 0x11u
#define TYPE_LEFT_HALF_PALM_UPPER 0x13u
#define TYPE_RIGHT_HALF_PALM_UPPER 0x14u
#define TYPE_LAST 0x14u

/* diagnostic bits (IXMEZA_DiagConstants.cs), hands and fingers */
#define DIAG_INCOMPLETE_SLAP 0x2u
#define DIAG_AMBIGUOUS_SLAP 0x4u
#define HAND_LEFT 1u
#define HAND_RIGHT 2u
#define FINGER_THUMB 1u
#define FINGER_INDEX 2u
#define FINGER_MIDDLE 3u

#pragma pack(push, 1)
typedef struct
{
    uint8_t *SegmentImagePtr;
    uint32_t FingerCenterX, FingerCenterY, Quality, Hand, Finger;
    int32_t BoundingBoxL, BoundingBoxR, BoundingBoxT, BoundingBoxB;
    uint32_t PatternValidity, PatternCompleteness, Size;
    int32_t Inclination;
} SEGMENT_DESCRIPTOR;

typedef struct
{
    uint32_t FingerCenterX, FingerCenterY, Hand, Finger;
} EXTERNAL_INFO;
#pragma pack(pop)

typedef struct
{
    int32_t Result;
    uint32_t UsbDriverErrorCodeDetail;
} LICENSE_CHECK;

typedef struct
{
    int l, r, t, b;
} Box;

/* The blocks of the image last processed, and what was found in it. */
static struct
{
    int valid, block, bw, bh;
    uint8_t *fg;
    double *sd, *coherence;
    uint32_t type, count;
    Box boxes[MAX_SEGMENTS];
} last;

static int32_t fingerprintCounter;
static uint8_t missingFingers;
static void *rotationBuffer;
static uint32_t rotationBufferSize;
static int32_t internalParameters[64];

static uint32_t expectedSegments(uint32_t type)
{
    switch (type)
    {
    case TYPE_LEFT_HAND_4: case TYPE_RIGHT_HAND_4: return 4;
    case TYPE_THUMBS_2: case TYPE_LEFT_HAND_2: case TYPE_RIGHT_HAND_2: return 2;
    default: return 1;
    }
}

static int isPalm(uint32_t type)
{
    return type == TYPE_LEFT_HALF_PALM || type == TYPE_RIGHT_HALF_PALM || type == TYPE_LEFT_WRITER_PALM ||
           type == TYPE_RIGHT_WRITER_PALM || type == TYPE_LEFT_HALF_PALM_UPPER || type == TYPE_RIGHT_HALF_PALM_UPPER;
}

/* Cuts the image into blocks and marks those whose pixels vary: they hold ridges. */
static int analyse(const uint8_t *img, uint32_t sx, uint32_t sy, int block)
{
    free(last.fg);
    free(last.sd);
    free(last.coherence);
    last.block = block;
    last.bw = (int)sx / block;
    last.bh = (int)sy / block;
    size_t n = (size_t)last.bw * last.bh + 1;
    last.fg = calloc(n, 1);
    last.sd = calloc(n, sizeof(double));
    last.coherence = calloc(n, sizeof(double));
    if (!last.fg || !last.sd || !last.coherence)
        return ERROR_NO_MEMORY;
    fp_block_measures(img, (int)sx, (int)sy, block, last.sd, last.coherence);
    for (size_t i = 0; i < n - 1; i++)
        last.fg[i] = last.sd[i] > FP_FOREGROUND_SD;
    return NO_ERROR;
}

/* The runs of block columns holding ridges, as boxes in blocks, left to right. */
static int findRuns(Box *runs, int max, int *weights)
{
    int n = 0;
    for (int bx = 0; bx < last.bw; bx++)
    {
        int column = 0;
        for (int by = 0; by < last.bh; by++)
            column += last.fg[by * last.bw + bx];
        if (!column)
            continue;
        if (n > 0 && runs[n - 1].r == bx - 1)
            runs[n - 1].r = bx;
        else if (n < max)
        {
            runs[n].l = runs[n].r = bx;
            n++;
        }
        else
            continue;
        weights[n - 1] += column;
    }
    for (int k = 0; k < n; k++)
    {
        runs[k].t = last.bh;
        runs[k].b = -1;
        for (int by = 0; by < last.bh; by++)
            for (int bx = runs[k].l; bx <= runs[k].r; bx++)
                if (last.fg[by * last.bw + bx])
                {
                    runs[k].t = by < runs[k].t ? by : runs[k].t;
                    runs[k].b = by > runs[k].b ? by : runs[k].b;
                }
    }
    return n;
}

static void removeRun(Box *runs, int *weights, int *n, int k)
{
    memmove(&runs[k], &runs[k + 1], sizeof(Box) * (*n - k - 1));
    memmove(&weights[k], &weights[k + 1], sizeof(int) * (*n - k - 1));
    (*n)--;
}

/* Brings the runs down to at most want: specks go first, then the closest neighbours merge. */
static int reduceRuns(Box *runs, int *weights, int n, int want, int *merged)
{
    int heaviest = 0;
    for (int k = 0; k < n; k++)
        heaviest = weights[k] > heaviest ? weights[k] : heaviest;
    for (int k = n - 1; k >= 0 && n > want; k--)
        if (weights[k] * 5 < heaviest)
            removeRun(runs, weights, &n, k);
    *merged = n > want;
    while (n > want)
    {
        int k = 0;
        for (int j = 1; j < n - 1; j++)
            if (runs[j + 1].l - runs[j].r < runs[k + 1].l - runs[k].r)
                k = j;
        runs[k].r = runs[k + 1].r;
        runs[k].t = runs[k + 1].t < runs[k].t ? runs[k + 1].t : runs[k].t;
        runs[k].b = runs[k + 1].b > runs[k].b ? runs[k + 1].b : runs[k].b;
        weights[k] += weights[k + 1];
        removeRun(runs, weights, &n, k + 1);
    }
    return n;
}

static Box toPixels(Box blocks, uint32_t sx, uint32_t sy)
{
    Box b = { blocks.l * last.block, (blocks.r + 1) * last.block - 1, blocks.t * last.block, (blocks.b + 1) * last.block - 1 };
    b.r = b.r >= (int)sx ? (int)sx - 1 : b.r;
    b.b = b.b >= (int)sy ? (int)sy - 1 : b.b;
    return b;
}

/* Share of the blocks inside a pixel box that hold ridges, with their mean contrast and flow. */
static double boxShare(Box b, double *contrast, double *coherence)
{
    int blocks = 0, fg = 0;
    double c = 0, h = 0;
    for (int by = b.t / last.block; by <= b.b / last.block && by < last.bh; by++)
        for (int bx = b.l / last.block; bx <= b.r / last.block && bx < last.bw; bx++)
        {
            int i = by * last.bw + bx;
            blocks++;
            if (last.fg[i])
            {
                fg++;
                c += last.sd[i];
                h += last.coherence[i];
            }
        }
    if (contrast)
        *contrast = fg ? c / fg : 0;
    if (coherence)
        *coherence = fg ? h / fg : 0;
    return blocks ? (double)fg / blocks : 0;
}

static uint32_t percent(double v)
{
    return (uint32_t)lround(v < 0 ? 0 : v > 1 ? 100 : v * 100);
}

/* Fills a descriptor from the box of one segment and copies its pixels into the frame. */
static void describe(SEGMENT_DESCRIPTOR *d, Box b, const uint8_t *img, uint32_t sx, uint32_t segSx, uint32_t segSy, int dpi1000)
{
    double contrast, coherence, mx = 0, my = 0, mxx = 0, myy = 0, mxy = 0;
    double share = boxShare(b, &contrast, &coherence);
    int fgBlocks = 0;
    for (int by = b.t / last.block; by <= b.b / last.block && by < last.bh; by++)
        for (int bx = b.l / last.block; bx <= b.r / last.block && bx < last.bw; bx++)
            if (last.fg[by * last.bw + bx])
            {
                fgBlocks++;
                mx += bx;
                my += by;
                mxx += (double)bx * bx;
                myy += (double)by * by;
                mxy += (double)bx * by;
            }
    d->BoundingBoxL = b.l;
    d->BoundingBoxR = b.r;
    d->BoundingBoxT = b.t;
    d->BoundingBoxB = b.b;
    d->FingerCenterX = (uint32_t)(b.l + b.r) / 2;
    d->FingerCenterY = (uint32_t)(b.t + b.b) / 2;
    d->Quality = percent(contrast / 50);
    d->PatternValidity = percent(coherence);
    /* a print fills an ellipse, pi/4 of its box */
    d->PatternCompleteness = percent(share / (M_PI / 4));
    double ppmm = dpi1000 ? 39.37 : 19.69;
    d->Size = (uint32_t)lround(fgBlocks * (double)last.block * last.block / (ppmm * ppmm));
    d->Inclination = 0;
    if (fgBlocks > 1)
    {
        /* the long axis of the print, in degrees from the vertical */
        mx /= fgBlocks;
        my /= fgBlocks;
        double cxx = mxx / fgBlocks - mx * mx, cyy = myy / fgBlocks - my * my, cxy = mxy / fgBlocks - mx * my;
        double axis = 0.5 * atan2(2 * cxy, cxx - cyy) * 180 / M_PI;
        d->Inclination = (int32_t)lround(axis > 0 ? axis - 90 : axis + 90);
    }
    if (!d->SegmentImagePtr)
        return;
    /* the pixels of the box, centred in the frame on white */
    memset(d->SegmentImagePtr, 255, (size_t)segSx * segSy);
    int w = b.r - b.l + 1, h = b.b - b.t + 1;
    int ox = ((int)segSx - w) / 2, oy = ((int)segSy - h) / 2;
    for (int y = 0; y < h; y++)
        for (int x = 0; x < w; x++)
            if (x + ox >= 0 && x + ox < (int)segSx && y + oy >= 0 && y + oy < (int)segSy)
                d->SegmentImagePtr[(size_t)(y + oy) * segSx + x + ox] = img[(size_t)(b.t + y) * sx + b.l + x];
}

/* Hand and finger of segment k of n, left to right, when no external info names them. */
static void fingerOf(uint32_t type, uint32_t options, int k, int n, uint32_t *hand, uint32_t *finger)
{
    *hand = *finger = 0;
    if (options & OPT_FAST_PRELIMINARY_DATA)
    {
        /* the preliminary mode takes every segment for a left middle finger */
        *hand = HAND_LEFT;
        *finger = FINGER_MIDDLE;
        return;
    }
    if (type == TYPE_LEFT_HAND_4 || type == TYPE_RIGHT_HAND_4)
    {
        /* fingers 2..5 (index..little) in image order, without the ones declared missing */
        uint32_t present[4];
        int m = 0;
        for (int i = 0; i < 4; i++)
        {
            uint32_t f = type == TYPE_LEFT_HAND_4 ? 5 - i : 2 + i;
            if (!(missingFingers & (1u << (f - 2))))
                present[m++] = f;
        }
        if (k < m)
        {
            *hand = type == TYPE_LEFT_HAND_4 ? HAND_LEFT : HAND_RIGHT;
            *finger = present[k];
        }
    }
    else if (type == TYPE_THUMBS_2)
    {
        *hand = k == 0 && n > 1 ? HAND_LEFT : HAND_RIGHT;
        *finger = FINGER_THUMB;
    }
    else if (type == TYPE_LEFT_HAND_2 || type == TYPE_RIGHT_HAND_2)
    {
        *hand = type == TYPE_LEFT_HAND_2 ? HAND_LEFT : HAND_RIGHT;
        *finger = (type == TYPE_LEFT_HAND_2) == (k == 0) ? FINGER_MIDDLE : FINGER_INDEX;
    }
}

int IXMEZA_ProcessImage(uint8_t *img, uint32_t sx, uint32_t sy, uint32_t type, uint32_t options,
                        SEGMENT_DESCRIPTOR *list, uint32_t segSx, uint32_t segSy, uint32_t *segments,
                        uint32_t *diagnostic, EXTERNAL_INFO *external, uint32_t externalCount,
                        void *tempBuffer, uint32_t tempBufferSize)
{
    uint32_t limit = (options & OPT_1000DPI) ? MAX_SIZE_1000DPI : MAX_SIZE_500DPI;
    if (!img || !segments || !diagnostic || sx < 32 || sy < 32 || sx > limit || sy > limit || type == 0 ||
        type > TYPE_LAST || (external && externalCount > MAX_SEGMENTS))
        return ERROR_PARAMETER;
    if (options & ~OPT_ALL)
        return ERROR_UNAVAILABLE_OPTION;
    if (tempBuffer && tempBufferSize < TEMP_BUFFER_SIZE)
        return ERROR_NO_MEMORY;
    *segments = *diagnostic = 0;
    last.valid = 0;
    int ret = analyse(img, sx, sy, (options & OPT_1000DPI) ? 32 : 16);
    if (ret != NO_ERROR)
        return ret;

    uint32_t want = external && externalCount ? externalCount : expectedSegments(type);
    if (!external && (type == TYPE_LEFT_HAND_4 || type == TYPE_RIGHT_HAND_4))
        for (int i = 0; i < 4; i++)
            want -= (missingFingers >> i) & 1;
    Box runs[64];
    int weights[64] = { 0 }, merged = 0;
    int n = findRuns(runs, 64, weights);
    if (!(external && externalCount))
        n = reduceRuns(runs, weights, n, (int)want, &merged);
    if (want == 1)
        merged = 0; /* a single print, a palm or a joint: all its parts make one segment */

    uint32_t count = 0;
    if (external && externalCount)
    {
        /* one segment per entry, on the run nearest to the centre it gives */
        for (uint32_t e = 0; e < externalCount && n > 0; e++)
        {
            int best = 0;
            for (int k = 1; k < n; k++)
                if (abs((runs[k].l + runs[k].r + 1) * last.block / 2 - (int)external[e].FingerCenterX) <
                    abs((runs[best].l + runs[best].r + 1) * last.block / 2 - (int)external[e].FingerCenterX))
                    best = k;
            last.boxes[count] = toPixels(runs[best], sx, sy);
            if (list)
            {
                list[count].Hand = external[e].Hand;
                list[count].Finger = external[e].Finger;
            }
            count++;
        }
    }
    else
        for (int k = 0; k < n && count < MAX_SEGMENTS; k++)
        {
            last.boxes[count] = toPixels(runs[k], sx, sy);
            if (list)
                fingerOf(type, options, k, n, &list[count].Hand, &list[count].Finger);
            count++;
        }
    for (uint32_t k = 0; k < count && list; k++)
        describe(&list[k], last.boxes[k], img, sx, segSx, segSy, (options & OPT_1000DPI) != 0);

    if (count < want)
        *diagnostic |= DIAG_INCOMPLETE_SLAP;
    if (merged)
        *diagnostic |= DIAG_AMBIGUOUS_SLAP;
    if (options & OPT_CLEAN_BACKGROUND)
    {
        /* what holds no ridges becomes white */
        for (int y = 0; y < (int)sy; y++)
            for (int x = 0; x < (int)sx; x++)
            {
                int bx = x / last.block, by = y / last.block;
                if (bx >= last.bw || by >= last.bh || !last.fg[by * last.bw + bx])
                    img[(size_t)y * sx + x] = 255;
            }
    }
    *segments = count;
    last.valid = 1;
    last.type = type;
    last.count = count;
    fingerprintCounter += (int32_t)count;
    missingFingers = 0; /* the mask applies to one call */
    return NO_ERROR;
}

void IXMEZA_GetLicenseInfo(LICENSE_CHECK *check)
{
    if (!check)
        return;
    /* the licence needs the maker's scanner on USB; none is attached here */
    check->Result = 2;
    check->UsbDriverErrorCodeDetail = 2;
}

void IXMEZA_Slap4_MissingFingers(uint8_t mask)
{
    missingFingers = mask & 0x0F;
}

void IXMEZA_SetRotationBuffer1000DPI(void *buffer, uint32_t size)
{
    rotationBuffer = buffer;
    rotationBufferSize = size;
}

void IXMEZA_SetInternalParameterValue(int32_t type, int32_t value)
{
    if (type >= 0 && type < 64)
        internalParameters[type] = value;
}

int32_t IXMEZA_GetFingerprintCounter(void)
{
    return fingerprintCounter;
}

void IXMEZA_CheckFingerRotation180Degree(int32_t *probability, uint8_t *diagnostic)
{
    if (!probability || !diagnostic)
        return;
    *probability = 0;
    *diagnostic = 1;
    if (!last.valid || !last.count || isPalm(last.type))
        return;
    /* a finger is wider at its joint than at its tip */
    Box b = last.boxes[0];
    int third = (b.b - b.t + 1) / 3;
    Box top = { b.l, b.r, b.t, b.t + third - 1 }, bottom = { b.l, b.r, b.b - third + 1, b.b };
    double up = boxShare(top, NULL, NULL), down = boxShare(bottom, NULL, NULL);
    double p = up + down > 0 ? 100 * (down - up) / (up + down) : 0;
    *probability = (int32_t)lround(p);
    *diagnostic = fabs(p) < 10;
}

int32_t IXMEZA_GetMissingDeltaNumber(int32_t index, int32_t *number, uint32_t *mask)
{
    if (!number || !mask)
        return ERROR_PARAMETER;
    *number = 0;
    *mask = 0;
    if (!last.valid || index < 0 || (uint32_t)index >= last.count)
        return ERROR_PARAMETER;
    /* in a four-finger slap the outer fingers lack the delta on their outer side */
    int slap4 = last.type == TYPE_LEFT_HAND_4 || last.type == TYPE_RIGHT_HAND_4;
    if (slap4 && last.count > 1 && (index == 0 || (uint32_t)index == last.count - 1))
    {
        *number = 1;
        *mask = index == 0 ? 0x01 : 0x02;
    }
    else
        *mask = 0x04;
    return NO_ERROR;
}

int32_t IXMEZA_GetRolledFingerprintTopCornerFillingPercent(int32_t *left, int32_t *right)
{
    if (!left || !right)
        return ERROR_PARAMETER;
    *left = *right = 0;
    if (!last.valid || !last.count)
        return ERROR_PARAMETER;
    Box b = last.boxes[0];
    int w = (b.r - b.l + 1) / 4, h = (b.b - b.t + 1) / 4;
    Box l = { b.l, b.l + w - 1, b.t, b.t + h - 1 }, r = { b.r - w + 1, b.r, b.t, b.t + h - 1 };
    *left = (int32_t)percent(boxShare(l, NULL, NULL));
    *right = (int32_t)percent(boxShare(r, NULL, NULL));
    return NO_ERROR;
}

/* A band of a box, from fraction `from` to `to` of its height. */
static Box band(Box b, double from, double to)
{
    int h = b.b - b.t + 1;
    Box r = { b.l, b.r, b.t + (int)(h * from), b.t + (int)(h * to) - 1 };
    return r;
}

static void setBox(Box b, int32_t *l, int32_t *r, int32_t *t, int32_t *bottom)
{
    *l = b.l;
    *r = b.r;
    *t = b.t;
    *bottom = b.b;
}

int32_t IXMEZA_GetFullFingerMedialProximalJointBoundingBox(int32_t index, int32_t *mL, int32_t *mR, int32_t *mT,
    int32_t *mB, int32_t *mCompleteness, int32_t *pL, int32_t *pR, int32_t *pT, int32_t *pB, int32_t *pCompleteness)
{
    if (!mL || !mR || !mT || !mB || !mCompleteness || !pL || !pR || !pT || !pB || !pCompleteness)
        return ERROR_PARAMETER;
    *mL = *mR = *mT = *mB = *mCompleteness = *pL = *pR = *pT = *pB = *pCompleteness = 0;
    if (!last.valid || last.type < TYPE_JOINT_FV1 || last.type > TYPE_JOINT_FV4 || index < 0 || (uint32_t)index >= last.count)
        return ERROR_PARAMETER;
    /* a whole finger: tip, medial and proximal phalanx, top to bottom */
    Box medial = band(last.boxes[index], 1 / 3.0, 2 / 3.0), proximal = band(last.boxes[index], 2 / 3.0, 1);
    setBox(medial, mL, mR, mT, mB);
    setBox(proximal, pL, pR, pT, pB);
    *mCompleteness = (int32_t)percent(boxShare(medial, NULL, NULL));
    *pCompleteness = (int32_t)percent(boxShare(proximal, NULL, NULL));
    return NO_ERROR;
}

/* A band at the top of the palm, with its completeness and quality: the mean over its blocks with
 * ridges of their contrast (full from 50), weighed by how clearly their ridges flow. */
static int32_t palmBand(double height, int32_t *l, int32_t *r, int32_t *t, int32_t *b, int32_t *completeness, int32_t *quality)
{
    if (!l || !r || !t || !b || !completeness || !quality)
        return ERROR_PARAMETER;
    *l = *r = *t = *b = *completeness = *quality = 0;
    if (!last.valid || !last.count || !isPalm(last.type))
        return ERROR_PARAMETER;
    Box area = band(last.boxes[0], 0, height);
    double sum = 0;
    int fg = 0;
    setBox(area, l, r, t, b);
    *completeness = (int32_t)percent(boxShare(area, NULL, NULL));
    for (int by = area.t / last.block; by <= area.b / last.block && by < last.bh; by++)
        for (int bx = area.l / last.block; bx <= area.r / last.block && bx < last.bw; bx++)
        {
            int i = by * last.bw + bx;
            if (last.fg[i])
            {
                sum += fmin(last.sd[i] / 50, 1) * last.coherence[i];
                fg++;
            }
        }
    *quality = (int32_t)percent(fg ? sum / fg : 0);
    return NO_ERROR;
}

int32_t IXMEZA_GetPalmPrintInterdigitalAreaBoundingBox(int32_t *l, int32_t *r, int32_t *t, int32_t *b,
                                                       int32_t *completeness, int32_t *quality)
{
    /* the interdigital area lies under the fingers, in the top quarter of the palm */
    return palmBand(0.25, l, r, t, b, completeness, quality);
}

int32_t IXMEZA_GetUpperPalmFingerPhalangesBoundingBox(int32_t *l, int32_t *r, int32_t *t, int32_t *b,
                                                      int32_t *completeness, int32_t *quality)
{
    /* the finger phalanges of an upper palm print take its top 15% */
    if (last.valid && last.type != TYPE_LEFT_HALF_PALM_UPPER && last.type != TYPE_RIGHT_HALF_PALM_UPPER)
    {
        if (l && r && t && b && completeness && quality)
            *l = *r = *t = *b = *completeness = *quality = 0;
        return ERROR_PARAMETER;
    }
    return palmBand(0.15, l, r, t, b, completeness, quality);
}
