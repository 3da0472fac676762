/*
 * fingerprint.c - the minutiae extractor shared by the plain Lfs, GBNFIQ and LANBEVO stand-ins.
 * It is written for them, not taken from any product: the image is cut into 16x16 blocks (a block
 * whose pixels vary holds ridges), binarised against the local mean, thinned, and the crossing
 * number of the skeleton marks ridge endings (1) and bifurcations (3). Each minutia gets a
 * direction from tracing its ridge, and a reliability from its block. Minutiae at the image border
 * or the foreground border, short spurs and pairs that lie too close together are dropped.
 */
#include "fingerprint.h"

#include <math.h>
#include <stdlib.h>
#include <string.h>

#define BLOCK 16
#define LOCAL_MEAN_RADIUS 7
#define TRACE_STEPS 10
#define MIN_RIDGE 6
#define MIN_DISTANCE 10

typedef struct
{
    int bw, bh;
    uint8_t *fg, *inner;
    double *sd, *coherence;
} Blocks;

/* 8-neighbours in clockwise order, starting above the pixel */
static const int DX[8] = { 0, 1, 1, 1, 0, -1, -1, -1 };
static const int DY[8] = { -1, -1, 0, 1, 1, 1, 0, -1 };

void fp_block_measures(const uint8_t *img, int w, int h, int block, double *sd, double *coherence)
{
    int bw = w / block, bh = h / block;
    for (int by = 0; by < bh; by++)
        for (int bx = 0; bx < bw; bx++)
        {
            double sum = 0, sq = 0, gxx = 0, gyy = 0, gxy = 0;
            for (int y = by * block; y < (by + 1) * block; y++)
                for (int x = bx * block; x < (bx + 1) * block; x++)
                {
                    double v = img[(size_t)y * w + x];
                    sum += v;
                    sq += v * v;
                    if (x > 0 && y > 0 && x < w - 1 && y < h - 1)
                    {
                        double gx = img[(size_t)y * w + x + 1] - img[(size_t)y * w + x - 1];
                        double gy = img[(size_t)(y + 1) * w + x] - img[(size_t)(y - 1) * w + x];
                        gxx += gx * gx;
                        gyy += gy * gy;
                        gxy += gx * gy;
                    }
                }
            int i = by * bw + bx, pixels = block * block;
            double mean = sum / pixels, var = sq / pixels - mean * mean;
            sd[i] = var > 0 ? sqrt(var) : 0;
            coherence[i] = gxx + gyy > 0 ? sqrt((gxx - gyy) * (gxx - gyy) + 4 * gxy * gxy) / (gxx + gyy) : 0;
        }
}

static int analyseBlocks(const uint8_t *img, int w, int h, Blocks *b, FpMeasures *m)
{
    b->bw = w / BLOCK;
    b->bh = h / BLOCK;
    int n = b->bw * b->bh;
    b->fg = calloc(n + 1, 1);
    b->inner = calloc(n + 1, 1);
    b->sd = calloc(n + 1, sizeof(double));
    b->coherence = calloc(n + 1, sizeof(double));
    if (!b->fg || !b->inner || !b->sd || !b->coherence)
        return -1;
    fp_block_measures(img, w, h, BLOCK, b->sd, b->coherence);
    int fgBlocks = 0;
    double contrast = 0, coherence = 0;
    for (int i = 0; i < n; i++)
    {
        b->fg[i] = b->sd[i] > FP_FOREGROUND_SD;
        if (b->fg[i])
        {
            fgBlocks++;
            contrast += b->sd[i];
            coherence += b->coherence[i];
        }
    }
    /* a block is inner when every block within two of it holds ridges too */
    for (int by = 2; by < b->bh - 2; by++)
        for (int bx = 2; bx < b->bw - 2; bx++)
        {
            int all = 1;
            for (int dy = -2; dy <= 2 && all; dy++)
                for (int dx = -2; dx <= 2 && all; dx++)
                    all = b->fg[(by + dy) * b->bw + bx + dx];
            b->inner[by * b->bw + bx] = (uint8_t)all;
        }
    m->foreground = n ? (double)fgBlocks / n : 0;
    m->contrast = fgBlocks ? fmin(1, contrast / fgBlocks / 64) : 0;
    m->coherence = fgBlocks ? coherence / fgBlocks : 0;
    return fgBlocks;
}

/* Ridge pixels (1) are darker than the mean of the window around them, inside the foreground. */
static void binarise(const uint8_t *img, int w, int h, const Blocks *b, uint8_t *ridge, uint32_t *integral)
{
    for (int y = 0; y <= h; y++)
        for (int x = 0; x <= w; x++)
            integral[(size_t)y * (w + 1) + x] = y == 0 || x == 0 ? 0 :
                img[(size_t)(y - 1) * w + x - 1] + integral[(size_t)(y - 1) * (w + 1) + x] +
                integral[(size_t)y * (w + 1) + x - 1] - integral[(size_t)(y - 1) * (w + 1) + x - 1];
    for (int y = 0; y < h; y++)
        for (int x = 0; x < w; x++)
        {
            int bx = x / BLOCK, by = y / BLOCK;
            if (bx >= b->bw || by >= b->bh || !b->fg[by * b->bw + bx])
            {
                ridge[(size_t)y * w + x] = 0;
                continue;
            }
            int x0 = x - LOCAL_MEAN_RADIUS < 0 ? 0 : x - LOCAL_MEAN_RADIUS, x1 = x + LOCAL_MEAN_RADIUS + 1 > w ? w : x + LOCAL_MEAN_RADIUS + 1;
            int y0 = y - LOCAL_MEAN_RADIUS < 0 ? 0 : y - LOCAL_MEAN_RADIUS, y1 = y + LOCAL_MEAN_RADIUS + 1 > h ? h : y + LOCAL_MEAN_RADIUS + 1;
            uint32_t sum = integral[(size_t)y1 * (w + 1) + x1] - integral[(size_t)y0 * (w + 1) + x1] -
                           integral[(size_t)y1 * (w + 1) + x0] + integral[(size_t)y0 * (w + 1) + x0];
            ridge[(size_t)y * w + x] = img[(size_t)y * w + x] * (x1 - x0) * (y1 - y0) < sum;
        }
}

static int at(const uint8_t *p, int w, int h, int x, int y)
{
    return x >= 0 && y >= 0 && x < w && y < h && p[(size_t)y * w + x];
}

/* Zhang-Suen thinning, in place, down to one-pixel-wide ridges. */
static void thin(uint8_t *p, int w, int h, uint8_t *marks)
{
    for (int changed = 1; changed;)
    {
        changed = 0;
        for (int pass = 0; pass < 2; pass++)
        {
            memset(marks, 0, (size_t)w * h);
            for (int y = 1; y < h - 1; y++)
                for (int x = 1; x < w - 1; x++)
                {
                    if (!p[(size_t)y * w + x])
                        continue;
                    int n[8], count = 0, transitions = 0;
                    for (int i = 0; i < 8; i++)
                        count += n[i] = at(p, w, h, x + DX[i], y + DY[i]);
                    for (int i = 0; i < 8; i++)
                        transitions += !n[i] && n[(i + 1) % 8];
                    /* n[0] above, n[2] right, n[4] below, n[6] left */
                    int a = pass == 0 ? n[0] * n[2] * n[4] : n[0] * n[2] * n[6];
                    int c = pass == 0 ? n[2] * n[4] * n[6] : n[0] * n[4] * n[6];
                    if (count >= 2 && count <= 6 && transitions == 1 && !a && !c)
                        marks[(size_t)y * w + x] = 1;
                }
            for (size_t i = 0; i < (size_t)w * h; i++)
                if (marks[i])
                {
                    p[i] = 0;
                    changed = 1;
                }
        }
    }
}

/* Follows the skeleton from (x, y) through the neighbour (nx, ny) for at most TRACE_STEPS pixels.
 * Returns the steps taken, and the last pixel reached; it stops at an end or a branch. */
static int trace(const uint8_t *s, int w, int h, int x, int y, int nx, int ny, int *ex, int *ey)
{
    int px = x, py = y, steps = 1;
    x = nx;
    y = ny;
    for (; steps < TRACE_STEPS; steps++)
    {
        int next = -1, count = 0;
        for (int i = 0; i < 8; i++)
        {
            int qx = x + DX[i], qy = y + DY[i];
            if (at(s, w, h, qx, qy) && !(qx == px && qy == py) && abs(qx - px) + abs(qy - py) > 1)
            {
                count++;
                next = i;
            }
        }
        if (count != 1)
            break;
        px = x;
        py = y;
        x += DX[next];
        y += DY[next];
    }
    *ex = x;
    *ey = y;
    return steps;
}

static int directionUnits(double vx, double vy)
{
    double degrees = atan2(-vy, vx) * 180 / M_PI; /* y grows downwards in the image */
    if (degrees < 0)
        degrees += 360;
    return (int)lround(degrees / 11.25) % 32;
}

/* Classifies the skeleton pixel (x, y) by its crossing number and gives its direction.
 * Returns 0 when it is no minutia, or a spur. */
static int minutiaAt(const uint8_t *s, int w, int h, int x, int y, MINUTIA *m)
{
    int n[8], starts[8], branches = 0;
    for (int i = 0; i < 8; i++)
        n[i] = at(s, w, h, x + DX[i], y + DY[i]);
    for (int i = 0; i < 8; i++)
        if (!n[i] && n[(i + 1) % 8])
            starts[branches++] = (i + 1) % 8;
    if (branches != 1 && branches != 3)
        return 0;
    double ux[3], uy[3];
    for (int k = 0; k < branches; k++)
    {
        int ex, ey, steps = trace(s, w, h, x, y, x + DX[starts[k]], y + DY[starts[k]], &ex, &ey);
        if (branches == 1 && steps < MIN_RIDGE)
            return 0; /* a spur or a speck, not a ridge */
        double len = hypot(ex - x, ey - y);
        ux[k] = len > 0 ? (ex - x) / len : 0;
        uy[k] = len > 0 ? (ey - y) / len : 0;
    }
    m->x = x;
    m->y = y;
    if (branches == 1)
    {
        /* an ending points out of its ridge */
        m->type = FP_RIDGE_ENDING;
        m->direction = directionUnits(-ux[0], -uy[0]);
        return 1;
    }
    /* a bifurcation points from its stem into its fork: the stem is the branch most opposite
     * to the other two */
    int stem = 0;
    double best = 2;
    for (int k = 0; k < 3; k++)
    {
        double ox = ux[(k + 1) % 3] + ux[(k + 2) % 3], oy = uy[(k + 1) % 3] + uy[(k + 2) % 3];
        double dot = ux[k] * ox + uy[k] * oy;
        if (dot < best)
        {
            best = dot;
            stem = k;
        }
    }
    m->type = FP_BIFURCATION;
    m->direction = directionUnits(-ux[stem], -uy[stem]);
    return 1;
}

int fp_extract(const uint8_t *img, int w, int h, MINUTIA *out, int max, FpMeasures *measures)
{
    Blocks b = { 0 };
    FpMeasures unused;
    measures = measures ? measures : &unused;
    memset(measures, 0, sizeof *measures);
    if (w < BLOCK || h < BLOCK)
        return 0;
    uint8_t *skeleton = malloc((size_t)w * h), *marks = malloc((size_t)w * h);
    uint32_t *integral = malloc((size_t)(w + 1) * (h + 1) * sizeof(uint32_t));
    MINUTIA *found = malloc(sizeof(MINUTIA) * 4096);
    int count = -1;
    if (!skeleton || !marks || !integral || !found || analyseBlocks(img, w, h, &b, measures) < 0)
        goto done;
    count = 0;
    binarise(img, w, h, &b, skeleton, integral);
    thin(skeleton, w, h, marks);

    int candidates = 0;
    for (int y = 1; y < h - 1 && candidates < 4096; y++)
        for (int x = 1; x < w - 1 && candidates < 4096; x++)
        {
            int bi = (y / BLOCK) * b.bw + x / BLOCK;
            if (skeleton[(size_t)y * w + x] && x / BLOCK < b.bw && y / BLOCK < b.bh && b.inner[bi] &&
                minutiaAt(skeleton, w, h, x, y, &found[candidates]))
            {
                found[candidates].reliability = fmin(1, b.sd[bi] / 50) * (0.5 + 0.5 * b.coherence[bi]);
                candidates++;
            }
        }
    /* two minutiae this close are the two ends of a broken ridge or a small hole: drop both */
    memset(marks, 0, candidates);
    for (int i = 0; i < candidates; i++)
        for (int j = i + 1; j < candidates; j++)
            if (abs(found[i].x - found[j].x) < MIN_DISTANCE && abs(found[i].y - found[j].y) < MIN_DISTANCE)
                marks[i] = marks[j] = 1;
    for (int i = 0; i < candidates && count < max; i++)
        if (!marks[i])
            out[count++] = found[i];
done:
    free(skeleton);
    free(marks);
    free(integral);
    free(found);
    free(b.fg);
    free(b.inner);
    free(b.sd);
    free(b.coherence);
    return count;
}
