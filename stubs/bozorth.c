/*
 * bozorth.c - plain stand-in for Bozorth.dll, the minutiae matcher that 005 (BOZORTH_NET_WRAPPER)
 * wraps. Built as libBozorth.so. No served package matches minutiae, so it scores two sets by
 * pairing them under their best rigid alignment: every probe/gallery pair proposes a small rotation
 * (from their directions; the prints are taken as nearly upright) and a shift, the proposals vote, and the strongest ones are tried; the
 * score is the number of one-to-one pairs that then agree in position and direction. Two
 * impressions of one finger score in the tens, different fingers a few. The lists are read only:
 * 005 reads num and list back to free them.
 */
#include "fingerprint.h"

#include <math.h>
#include <stdlib.h>
#include <string.h>

#define MIN_COMPUTABLE 10
#define BIN 16
#define TRIED 16
#define POSITION_TOLERANCE 12
#define DIRECTION_TOLERANCE 2
#define MAX_ROTATION 2 /* the matcher assumes the prints are (nearly) not rotated */

typedef struct
{
    int rotation, bx, by;
    double dx, dy;
} Proposal;

static int compareProposals(const void *a, const void *b)
{
    const Proposal *p = a, *q = b;
    if (p->rotation != q->rotation)
        return p->rotation - q->rotation;
    return p->bx != q->bx ? p->bx - q->bx : p->by - q->by;
}

static int compareReliability(const void *a, const void *b)
{
    double ra = (*(MINUTIA *const *)a)->reliability, rb = (*(MINUTIA *const *)b)->reliability;
    return ra < rb ? 1 : ra > rb ? -1 : 0;
}

static int directionGap(int a, int b)
{
    int d = abs(((a % 32) + 32) % 32 - ((b % 32) + 32) % 32);
    return d > 16 ? 32 - d : d;
}

static void rotate(const MINUTIA *m, int rotation, double *x, double *y)
{
    /* directions turn counter-clockwise with y growing downwards */
    double a = rotation * 11.25 * M_PI / 180;
    *x = m->x * cos(a) + m->y * sin(a);
    *y = -m->x * sin(a) + m->y * cos(a);
}

/* Pairs under one alignment, each minutia used once. */
static int pairs(MINUTIA **p, int np, MINUTIA **g, int ng, int rotation, double dx, double dy, uint8_t *used)
{
    int score = 0;
    memset(used, 0, ng);
    for (int i = 0; i < np; i++)
    {
        double x, y;
        rotate(p[i], rotation, &x, &y);
        x += dx;
        y += dy;
        int best = -1;
        double bestDistance = POSITION_TOLERANCE;
        for (int j = 0; j < ng; j++)
        {
            double d = hypot(g[j]->x - x, g[j]->y - y);
            if (!used[j] && d <= bestDistance && directionGap(p[i]->direction + rotation, g[j]->direction) <= DIRECTION_TOLERANCE)
            {
                best = j;
                bestDistance = d;
            }
        }
        if (best >= 0)
        {
            used[best] = 1;
            score++;
        }
    }
    return score;
}

int boz_direct_call(int maxMinutiae, MINUTIAE *probe, MINUTIAE *gallery)
{
    if (!probe || !gallery || !probe->list || !gallery->list || maxMinutiae <= 0)
        return 0;
    /* the most reliable minutiae, in copies of the lists */
    int np = probe->num < maxMinutiae ? probe->num : maxMinutiae, ng = gallery->num < maxMinutiae ? gallery->num : maxMinutiae;
    MINUTIA **p = malloc(sizeof(MINUTIA *) * (probe->num + 1)), **g = malloc(sizeof(MINUTIA *) * (gallery->num + 1));
    Proposal *proposals = malloc(sizeof(Proposal) * ((size_t)np * ng + 1));
    uint8_t *used = malloc(ng + 1);
    int score = 0;
    if (!p || !g || !proposals || !used || np < MIN_COMPUTABLE || ng < MIN_COMPUTABLE)
        goto done;
    memcpy(p, probe->list, sizeof(MINUTIA *) * probe->num);
    memcpy(g, gallery->list, sizeof(MINUTIA *) * gallery->num);
    qsort(p, probe->num, sizeof(MINUTIA *), compareReliability);
    qsort(g, gallery->num, sizeof(MINUTIA *), compareReliability);

    size_t n = 0;
    for (int i = 0; i < np; i++)
        for (int j = 0; j < ng; j++)
        {
            int rotation = ((g[j]->direction - p[i]->direction) % 32 + 32) % 32;
            if (p[i]->type != g[j]->type || directionGap(rotation, 0) > MAX_ROTATION)
                continue;
            Proposal *q = &proposals[n++];
            q->rotation = rotation;
            double x, y;
            rotate(p[i], q->rotation, &x, &y);
            q->dx = g[j]->x - x;
            q->dy = g[j]->y - y;
            q->bx = (int)floor(q->dx / BIN);
            q->by = (int)floor(q->dy / BIN);
        }
    qsort(proposals, n, sizeof(Proposal), compareProposals);
    /* the alignments with the most votes, each at the mean shift of its voters */
    int tried[TRIED] = { 0 };
    Proposal best[TRIED];
    for (size_t start = 0, end; start < n; start = end)
    {
        double sx = 0, sy = 0;
        for (end = start; end < n && compareProposals(&proposals[start], &proposals[end]) == 0; end++)
        {
            sx += proposals[end].dx;
            sy += proposals[end].dy;
        }
        int votes = (int)(end - start), slot = 0;
        for (int k = 1; k < TRIED; k++)
            if (tried[k] < tried[slot])
                slot = k;
        if (votes > tried[slot])
        {
            tried[slot] = votes;
            best[slot] = proposals[start];
            best[slot].dx = sx / votes;
            best[slot].dy = sy / votes;
        }
    }
    for (int k = 0; k < TRIED; k++)
        if (tried[k])
        {
            int s = pairs(p, np, g, ng, best[k].rotation, best[k].dx, best[k].dy, used);
            score = s > score ? s : score;
        }
done:
    free(p);
    free(g);
    free(proposals);
    free(used);
    return score;
}
