/*
 * fingerprint.h - the minutiae extractor and image measures shared by the Lfs, GBNFIQ and LANBEVO
 * stand-ins (see fingerprint.c), with the block measures IXMEZA's uses too, and the MINUTIA / MINUTIAE layout that LFS_NET_WRAPPER's
 * Lfs_Net_Wrapper_Utilities mirrors and that the Bozorth stand-in reads.
 */
#ifndef FINGERPRINT_H
#define FINGERPRINT_H

#include <stdint.h>

/* ridge ending and bifurcation, as the type of a minutia */
#define FP_RIDGE_ENDING 1
#define FP_BIFURCATION 0

typedef struct
{
    int x, y;         /* pixels from the top-left corner */
    int direction;    /* 11.25-degree units, 0..31, counter-clockwise from the positive x axis */
    double reliability; /* 0..1 */
    int type;         /* FP_RIDGE_ENDING or FP_BIFURCATION */
} MINUTIA;

typedef struct
{
    int num;
    MINUTIA **list;
} MINUTIAE;

/* What the 16x16 blocks of an image say about it. */
typedef struct
{
    double foreground; /* share of the blocks that hold ridges, 0..1 */
    double contrast;   /* ridge contrast in those blocks, 0..1 */
    double coherence;  /* how consistently the ridges flow there, 0..1 */
} FpMeasures;

/* The spread of grey levels above which a block holds ridges. */
#define FP_FOREGROUND_SD 12.0

/* The grey-level spread and the ridge-flow coherence (0..1) of each block x block square of an
 * image, row by row; sd and coherence hold (w / block) * (h / block) values. */
void fp_block_measures(const uint8_t *img, int w, int h, int block, double *sd, double *coherence);

/* Finds the minutiae of an 8-bit grey image (dark ridges), at most max of them, and measures the
 * image. Returns the number found, or -1 when memory runs out. */
int fp_extract(const uint8_t *img, int width, int height, MINUTIA *out, int max, FpMeasures *measures);

#endif
