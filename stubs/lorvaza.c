/*
 * lorvaza.c - plain stand-in for LORVAZA.dll, the driver of a fingerprint scanner that 012
 * (JALBELIX) wraps. Built as libLORVAZA.so. A device is not rebuilt: this library simulates one
 * attached scanner and keeps its state here (current device, features and scan areas, settings
 * and thresholds, frame rates, user data, calibration images, heater, LCD and LEDs, frame
 * statistics). Acquisition runs on a worker thread that delivers the driver's events through the
 * callback: scanner started (1), valid frames (2) carrying synthetic images and diagnostics,
 * preview end (4) and acquisition end (8) carrying the final frame, a ridge pattern computed for
 * the object. The image functions compute their results from their input. Return codes are 012's
 * (JALBELIX_ErrorCodes.cs).
 */
#include <math.h>
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#define OK 0
#define ERR_DEVICE_NOT_FOUND 2
#define ERR_PARAMETER 4
#define ERR_UNAVAILABLE_OPTION 8
#define ERR_OBJECT_TYPE_NOT_SUPPORTED 32
#define ERR_SCAN_AREA_NOT_SUPPORTED 33
#define ERR_ACQUISITION_ALREADY_STARTED 35
#define ERR_FEATURE_NOT_SUPPORTED 36
#define ERR_CURRENT_DEV_NOT_SET 37
#define ERR_MEMORY_ALLOCATION 38
#define ERR_OUTSIDE_ACQUISITION 40

/* events, event info, diagnostics and auto-capture phases (JALBELIX_AcquisitionProcessDefines.cs) */
#define AE_SCANNER_STARTED 1
#define AE_VALID_FRAME_ACQUIRED 2
#define AE_PREVIEW_PHASE_END 4
#define AE_ACQUISITION_END 8
#define AE_ACQUISITION_ERROR 16
#define EI_ACQUISITION_PHASE 1
#define EI_STOP_TYPE 2
#define EI_PREVIEW_RES 4
#define EI_ACQUISITION_TIMEOUT 8
#define DM_SCANNER_SURFACE_NOT_NORMA 1u
#define DM_ROLL_DIRECTION_RIGHT 0x40000000u
#define DM_ROLL_DIRECTION_LEFT 0x80000000u
#define ACP_OFF 0
#define ACP_WAIT_FINGER 1
#define ACP_SELECT_IMAGE 2
#define ACP_BEST_IMAGE_STOP 3

/* acquisition options (JALBELIX_AcquisitionOptions.cs) */
#define AO_AUTOCAPTURE 0x1
#define AO_NO_ROLL_PREVIEW 0x2
#define AO_MANUAL_ROLL_PREVIEW_STOP 0x4
#define AO_FULL_RES_PREVIEW 0x10
#define AO_FLAT_SINGLE_FINGER_ON_ROLL_AREA 0x20
#define AO_FORCE_ROLL_TO_LEFT 0x100
#define AO_FORCE_ROLL_TO_RIGHT 0x200
#define AO_ALL 0x7FF

/* scannable types (JALBELIX_ScannableBiometricTypes.cs); the simulated scanner takes all but PHOTO */
#define SBT_ROLL_SINGLE_FINGER 1u
#define SBT_FLAT_SINGLE_FINGER 2u
#define SBT_FLAT_SLAP_4 4u
#define SBT_FLAT_SLAP_2 8u
#define SBT_FLAT_THUMBS_2 16u
#define SBT_FLAT_LOWER_HALF_PALM 32u
#define SBT_FLAT_UPPER_HALF_PALM 64u
#define SBT_FLAT_WRITER_PALM 128u
#define SBT_FLAT_INDEXES_2 256u
#define SBT_ROLLED_THENAR 512u
#define SBT_ROLLED_JOINT 1024u
#define SBT_PLAIN_JOINT_LEFT_SIDE 2048u
#define SBT_PLAIN_JOINT_RIGHT_SIDE 4096u
#define SBT_ROLLED_JOINT_CENTER 8192u
#define SBT_ROLLED_TIP 16384u
#define SBT_ROLLED_UP 32768u
#define SBT_ROLLED_DOWN 65536u
#define SBT_ROLLED_HYPOTHENAR 131072u
#define SBT_PHOTO 0x80000000u
#define SCANNABLE_TYPES 0x3FFFFu
#define ROLLED_TYPES (SBT_ROLL_SINGLE_FINGER | SBT_ROLLED_THENAR | SBT_ROLLED_JOINT | SBT_ROLLED_JOINT_CENTER | \
                      SBT_ROLLED_TIP | SBT_ROLLED_UP | SBT_ROLLED_DOWN | SBT_ROLLED_HYPOTHENAR)
#define PALM_TYPES (SBT_FLAT_LOWER_HALF_PALM | SBT_FLAT_UPPER_HALF_PALM | SBT_FLAT_WRITER_PALM)

/* scan areas (JALBELIX_ScanAreas.cs), features, equipment and image info */
#define SA_FULL_FRAME 1u
#define SA_ROLL_IQS 2u
#define SA_ROLL_GA 4u
#define SA_ROLL_THENAR 8u
#define SA_ROLL_JOINT 16u
#define SUPPORTED_AREAS 0x1Fu
#define DF_FRAME_RATE_SETTING 32u
#define DF_IMAGE_ROTATION 8u
#define DF_PERMANENT_USER_DATA_STORAGE 16u
#define DF_DRY_SKIN_IMG_ENHANCE 512u
#define DF_ROLL_OBJECT_STRIPE 1024u
#define DF_UPDATE_BACKGROUND_IMAGE 2048u
#define DF_ENABLE_BLOCK_ROLL_COMPOSITION 4096u
#define DF_USB_3_0_SUPPORT 8192u
#define DF_HW_ANTIFAKE 16384u
#define DF_SW_ANTIFAKE 32768u
#define DF_HEATER 65536u
#define DEVICE_FEATURES 0x1FFFFu
#define OED_PEDAL 1u
#define OED_SOUND 2u
#define OED_VUI_LED 4u
#define OED_VUI_LCD 8u
#define EXTERNAL_EQUIPMENT 0xFu
#define AII_FINGERPRINT_SIZE 1u
#define AII_FINGERPRINT_CONTRAST 2u
#define AII_LOWER_HALF_PALM_COMPLETENESS 4u
#define FRO_ROLL_AREA 1u
#define FRO_FULL_RESOLUTION_MODE 2u
#define FRO_FLAT_OBJECT_ON_ROLL_AREA 4u
#define FRO_ADAPT_ROLL_AREA_POSITION 8u
#define FRO_HIGH_RES_IN_PREVIEW 16u

/* the one simulated scanner */
#define DEVICE_ID 16 /* JALBELIX_DN_DS84t */
#define DEVICE_SERIAL "SIM0000016"
#define DEVICE_NAME "DS84t simulated scanner, firmware 1.0 (libLORVAZA.so stand-in)"
#define FULL_FRAME_X 1600
#define FULL_FRAME_Y 1500
#define USER_DATA_SIZE 4096
#define AREAS 5
#define SERIAL_MAX 20

typedef int32_t (*AcquisitionCallback)(uint32_t event, int32_t frameError, uint32_t eventInfo,
                                       const uint8_t *frame, int32_t sizeX, int32_t sizeY,
                                       double currentFrameRate, double nominalFrameRate,
                                       uint32_t diagnostic, void *user);

typedef struct
{
    uint8_t DeviceID;
    char DeviceSerialNumber[SERIAL_MAX];
} DeviceInfo;

typedef enum { IDLE, RUNNING, ENDING } Phase;

/* What a frame shows: computed from the frame itself after each delivery. */
typedef struct
{
    uint8_t contrast, dry, wet, completeness;
    uint32_t size;
    int32_t centreX, centreY;
} FrameMeasures;

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static struct
{
    int deviceSet;
    uint32_t rollStandard;
    int rotation;
    uint8_t autoCaptureBlockFakes, lowerPalmThreshold, dryEnhance, artefactDepth;
    int32_t hwFakeThreshold, swFakeThreshold, manualLed, ledColorDuringAcquisition;
    int32_t stripeEnabled[AREAS], blockComposition, blinkDuringAcquisition;
    uint32_t lcdDiagnosticFilter, selectImageTimeout, rollPreviewTimeout;
    double frameRate[AREAS][32];
    int32_t sensitivity[AREAS + 1][32];
    uint8_t userData[USER_DATA_SIZE];
    uint8_t *calibration[AREAS];
    float heaterTemp;
    uint32_t ledColor[12], ledBlink;
    char lcdLanguage[8], lcdCustomMessage[16];
    uint8_t lcdValues[16], lcdSegments[4], lcdScreen, lcdOkButton, lcdStartButton;
    int32_t lcdArtefact[3];
    uint32_t lcdObject, counter;
    /* acquisition */
    Phase phase;
    pthread_t worker;
    int workerJoinable;
    uint32_t object, type, options, area;
    AcquisitionCallback callback;
    void *user;
    int stopRequested, stopPreviewRequested, autoCaptureBlocked, acpPhase;
    uint32_t clipX, clipY;
    int32_t stripeLeft, stripeRight;
    uint8_t *frame; /* the frame delivered last */
    int32_t frameX, frameY;
    FrameMeasures measures;
    /* the last completed acquisition */
    uint8_t *finalFrame, *markerFrame, *artefactFrame;
    int32_t finalX, finalY;
    uint32_t finalType, flatSize, acquiredFrames, lostFrames;
    FrameMeasures finalMeasures;
} S = { .rollStandard = SA_ROLL_IQS, .hwFakeThreshold = 90, .swFakeThreshold = 90,
        .lowerPalmThreshold = 80, .selectImageTimeout = 3000, .heaterTemp = 30.0f };

/* ---------- objects, sizes and frame rates ---------- */

/* The type bit of an object code, as 012's JALBELIX_GetTypeFromObject maps it. */
static uint32_t typeOfObject(uint32_t o)
{
    if (o >= 1 && o <= 10) return SBT_FLAT_SINGLE_FINGER;
    if (o >= 11 && o <= 20) return SBT_ROLL_SINGLE_FINGER;
    switch (o)
    {
    case 21: return SBT_FLAT_THUMBS_2;
    case 22: case 23: return SBT_FLAT_SLAP_4;
    case 24: case 25: return SBT_FLAT_SLAP_2;
    case 26: case 27: return SBT_FLAT_UPPER_HALF_PALM;
    case 28: case 29: return SBT_FLAT_LOWER_HALF_PALM;
    case 30: case 31: return SBT_FLAT_WRITER_PALM;
    case 32: return SBT_PHOTO;
    case 33: return SBT_FLAT_INDEXES_2;
    case 34: case 85: return SBT_ROLLED_THENAR;
    case 106: case 107: return SBT_ROLLED_HYPOTHENAR;
    }
    if (o >= 35 && o <= 44) return SBT_ROLLED_JOINT;
    if (o >= 45 && o <= 54) return SBT_PLAIN_JOINT_LEFT_SIDE;
    if (o >= 55 && o <= 64) return SBT_PLAIN_JOINT_RIGHT_SIDE;
    if (o >= 65 && o <= 74) return SBT_ROLLED_JOINT_CENTER;
    if (o >= 75 && o <= 84) return SBT_ROLLED_TIP;
    if (o >= 86 && o <= 95) return SBT_ROLLED_UP;
    if (o >= 96 && o <= 105) return SBT_ROLLED_DOWN;
    return 0;
}

static int areaIndex(uint32_t area)
{
    switch (area)
    {
    case SA_FULL_FRAME: return 0;
    case SA_ROLL_IQS: return 1;
    case SA_ROLL_GA: return 2;
    case SA_ROLL_THENAR: return 3;
    case SA_ROLL_JOINT: return 4;
    }
    return -1;
}

/* Width and height of an area, as captured (before rotation). */
static void areaSize(uint32_t area, uint32_t *x, uint32_t *y)
{
    static const uint32_t sizes[AREAS][2] = { { FULL_FRAME_X, FULL_FRAME_Y }, { 800, 750 }, { 800, 800 },
                                              { 1000, 1200 }, { 800, 1000 } };
    int i = areaIndex(area);
    *x = sizes[i < 0 ? 0 : i][0];
    *y = sizes[i < 0 ? 0 : i][1];
}

/* The area an object is scanned on when none is named. */
static uint32_t defaultArea(uint32_t type, uint32_t options)
{
    if (type & (SBT_ROLLED_THENAR | SBT_ROLLED_HYPOTHENAR))
        return SA_ROLL_THENAR;
    if (type & (SBT_ROLLED_JOINT | SBT_ROLLED_JOINT_CENTER))
        return SA_ROLL_JOINT;
    if ((type & ROLLED_TYPES) || (type == SBT_FLAT_SINGLE_FINGER && (options & AO_FLAT_SINGLE_FINGER_ON_ROLL_AREA)))
        return S.rollStandard;
    return SA_FULL_FRAME;
}

static int areaFitsType(uint32_t area, uint32_t type)
{
    if (area == SA_FULL_FRAME)
        return !(type & ROLLED_TYPES);
    return (type & ROLLED_TYPES) || type == SBT_FLAT_SINGLE_FINGER;
}

/* Full-resolution size of an object: a multiple of 4 wide, inside its area. */
static void objectSize(uint32_t type, uint32_t area, uint32_t *x, uint32_t *y)
{
    uint32_t ax, ay;
    areaSize(area, &ax, &ay);
    switch (type)
    {
    case SBT_FLAT_SINGLE_FINGER: *x = 400; *y = 500; break;
    case SBT_FLAT_SLAP_4: case SBT_FLAT_LOWER_HALF_PALM: case SBT_FLAT_UPPER_HALF_PALM:
        *x = FULL_FRAME_X; *y = FULL_FRAME_Y; break;
    case SBT_FLAT_WRITER_PALM: *x = 800; *y = FULL_FRAME_Y; break;
    case SBT_FLAT_SLAP_2: case SBT_FLAT_THUMBS_2: case SBT_FLAT_INDEXES_2: *x = 800; *y = 750; break;
    case SBT_PLAIN_JOINT_LEFT_SIDE: case SBT_PLAIN_JOINT_RIGHT_SIDE: *x = 400; *y = 1000; break;
    case SBT_ROLLED_TIP: *x = 800; *y = 500; break;
    default: *x = ax; *y = ay; break; /* rolled objects fill their area */
    }
    if (*x > ax) *x = ax;
    if (*y > ay) *y = ay;
}

/* The size a caller sees: rotated by 90 degrees when the rotation asks for it, preview halved. */
static void reportedSize(uint32_t type, uint32_t area, int preview, uint32_t *x, uint32_t *y)
{
    objectSize(type, area, x, y);
    if (preview)
    {
        *x = *x / 2 / 4 * 4;
        *y /= 2;
    }
    if (S.rotation == 1 || S.rotation == 2)
    {
        uint32_t t = *x;
        *x = *y;
        *y = t;
    }
}

static void frameRateRange(uint32_t options, uint32_t area, double *max, double *min, double *def)
{
    int roll = area != SA_FULL_FRAME || (options & (FRO_ROLL_AREA | FRO_FLAT_OBJECT_ON_ROLL_AREA));
    *max = roll ? 40 : 30;
    *min = roll ? 5 : 2;
    *def = roll ? 30 : 20;
    if (options & FRO_FULL_RESOLUTION_MODE)
    {
        *max /= 2;
        *def /= 2;
    }
    if (options & FRO_HIGH_RES_IN_PREVIEW)
        *max *= 0.75;
    if (options & FRO_ADAPT_ROLL_AREA_POSITION)
        *max -= 5;
    if (*def > *max)
        *def = *max;
}

static double frameRateOf(uint32_t options, uint32_t area)
{
    double max, min, def, set = S.frameRate[areaIndex(area)][options & 31];
    frameRateRange(options, area, &max, &min, &def);
    return set > 0 ? set : def;
}

static int setFrameRate(uint32_t area, uint32_t options, double rate)
{
    double max, min, def;
    if (areaIndex(area) < 0 || !(SUPPORTED_AREAS & area))
        return ERR_SCAN_AREA_NOT_SUPPORTED;
    if (options > 31)
        return ERR_PARAMETER;
    frameRateRange(options, area, &max, &min, &def);
    if (rate < min || rate > max)
        return ERR_PARAMETER;
    pthread_mutex_lock(&lock);
    S.frameRate[areaIndex(area)][options] = rate;
    pthread_mutex_unlock(&lock);
    return OK;
}

/* ---------- images ---------- */

/* A small deterministic generator, so that an object is drawn the same way each time. */
static double nextRandom(uint32_t *seed)
{
    *seed = *seed * 1103515245u + 12345u;
    return (*seed >> 8) / 16777216.0;
}

#define VORTICES 40
#define ROLL_SLIP 3 /* pixels a rolled finger slides down from the start to the end of the roll */

/* Draws one finger (or palm) of ridges in the ellipse (cx, cy, a, b), turned clockwise by turn
 * degrees, dark ridges on white. The ridges circle a core; each vortex, a point where the ridge
 * phase turns once around, makes a ridge ending or a bifurcation, as minutiae do. */
static void drawRidges(uint8_t *img, int w, int h, double cx, double cy, double a, double b,
                       double turn, double period, uint32_t seed)
{
    double c = cos(turn * M_PI / 180), s = sin(turn * M_PI / 180);
    double hx = sqrt(a * a * c * c + b * b * s * s), hy = sqrt(a * a * s * s + b * b * c * c);
    double kx = cx + (nextRandom(&seed) - 0.5) * 0.2 * a, ky = cy - 0.15 * b;
    double vx[VORTICES], vy[VORTICES], vs[VORTICES];
    int n = 0;
    for (int tries = 0; n < VORTICES && tries < 2000; tries++)
    {
        double x = cx + (nextRandom(&seed) - 0.5) * 1.4 * a, y = cy + (nextRandom(&seed) - 0.5) * 1.4 * b;
        double ex = (x - cx) / a, ey = (y - cy) / b;
        int apart = ex * ex + ey * ey < 0.6 && hypot(x - kx, y - ky) > 30;
        for (int i = 0; i < n && apart; i++)
            apart = hypot(x - vx[i], y - vy[i]) > 28;
        if (!apart)
            continue;
        vx[n] = x;
        vy[n] = y;
        vs[n++] = nextRandom(&seed) < 0.5 ? -1 : 1;
    }
    for (int y = (int)(cy - hy) < 0 ? 0 : (int)(cy - hy); y < h && y <= cy + hy; y++)
        for (int x = (int)(cx - hx) < 0 ? 0 : (int)(cx - hx); x < w && x <= cx + hx; x++)
        {
            double ex = ((x - cx) * c + (y - cy) * s) / a, ey = ((y - cy) * c - (x - cx) * s) / b;
            double e = ex * ex + ey * ey;
            if (e >= 1)
                continue;
            double phase = 2 * M_PI * hypot(x - kx, (y - ky) * 1.25) / period;
            for (int i = 0; i < n; i++)
                phase += vs[i] * atan2(y - vy[i], x - vx[i]);
            double v = 128 - 110 * cos(phase);
            double edge = e > 0.85 ? (1 - e) / 0.15 : 1; /* the pressure fades at the border */
            img[(size_t)y * w + x] = (uint8_t)(255 - (255 - v) * edge);
        }
}

/* The final frame of an object: one ridge area per finger, or one for a palm or joint. A palm is
 * taller than wide and lies a little turned, a left one clockwise and a right one the other way. */
static void renderObject(uint8_t *img, int w, int h, uint32_t object, uint32_t type)
{
    memset(img, 255, (size_t)w * h);
    int fingers = type == SBT_FLAT_SLAP_4 ? 4 : (type & (SBT_FLAT_SLAP_2 | SBT_FLAT_THUMBS_2 | SBT_FLAT_INDEXES_2)) ? 2 : 1;
    for (int i = 0; i < fingers; i++)
    {
        double slot = (double)w / fingers;
        int palm = (type & PALM_TYPES) != 0;
        double a = slot * (palm ? 0.38 : 0.36), b = h * (palm ? 0.46 : 0.4);
        if (b > a * 1.6 && !palm)
            b = a * 1.6;
        /* the middle fingers of a slap stand higher than the outer ones */
        double cy = h * 0.5 - (fingers == 4 && (i == 1 || i == 2) ? h * 0.08 : 0);
        double period = palm ? 11 : 8.5 + ((object * 7 + i * 3) % 5) * 0.5;
        double turn = palm ? (object % 2 == 0 ? 10 : -10) : 0;
        drawRidges(img, w, h, slot * (i + 0.5), cy, a, b, turn, period, object * 16 + i + 1);
    }
}

/* Turns img (w x h) by a JALBELIX_ImageRotationValues rotation into out; out is h x w for the
 * 90-degree turns. */
static void rotate(const uint8_t *img, int w, int h, uint8_t *out, int rotation)
{
    for (int y = 0; y < h; y++)
        for (int x = 0; x < w; x++)
        {
            uint8_t v = img[(size_t)y * w + x];
            switch (rotation)
            {
            case 1: out[(size_t)x * h + (h - 1 - y)] = v; break;             /* 90 clockwise */
            case 2: out[(size_t)(w - 1 - x) * h + y] = v; break;             /* 90 counter-clockwise */
            case 3: out[(size_t)(h - 1 - y) * w + (w - 1 - x)] = v; break;   /* 180 */
            default: out[(size_t)y * w + x] = v; break;
            }
        }
}

/* Contrast, size, dryness and completeness of a frame, from its 16x16 blocks: a block whose
 * pixels vary belongs to the fingerprint. */
static FrameMeasures measure(const uint8_t *img, int w, int h, uint32_t type)
{
    FrameMeasures m = { 0, 0, 0, 0, 0, w / 2, h / 2 };
    double contrast = 0, sx = 0, sy = 0;
    uint64_t fgPixels = 0, dry = 0, wet = 0;
    int blocks = 0;
    for (int by = 0; by + 16 <= h; by += 16)
        for (int bx = 0; bx + 16 <= w; bx += 16)
        {
            double sum = 0, sq = 0;
            for (int y = by; y < by + 16; y++)
                for (int x = bx; x < bx + 16; x++)
                {
                    double v = img[(size_t)y * w + x];
                    sum += v;
                    sq += v * v;
                }
            double mean = sum / 256, sd = sqrt(sq / 256 - mean * mean);
            if (sd < 12)
                continue;
            blocks++;
            contrast += sd;
            sx += bx + 8;
            sy += by + 8;
            for (int y = by; y < by + 16; y++)
                for (int x = bx; x < bx + 16; x++)
                {
                    uint8_t v = img[(size_t)y * w + x];
                    dry += v > 235;
                    wet += v < 20;
                }
        }
    if (blocks == 0)
        return m;
    fgPixels = (uint64_t)blocks * 256;
    double c = contrast / blocks * 3;
    m.contrast = (uint8_t)(c > 255 ? 255 : c);
    m.size = (uint32_t)fgPixels;
    m.dry = (uint8_t)(100 * dry / fgPixels);
    m.wet = (uint8_t)(100 * wet / fgPixels);
    m.centreX = (int32_t)(sx / blocks);
    m.centreY = (int32_t)(sy / blocks);
    /* a lower half palm is complete when its print covers 60% of the frame */
    double completeness = type == SBT_FLAT_LOWER_HALF_PALM ? 100.0 * fgPixels / (0.6 * w * h) : 100;
    m.completeness = (uint8_t)(completeness > 100 ? 100 : completeness);
    return m;
}

/* A liveness score from 0 to 150: how strongly the ridges vary inside the print. */
static int livenessScore(const uint8_t *img, int w, int h)
{
    FrameMeasures m = measure(img, w, h, 0);
    int score = m.contrast * 150 / 255;
    return (uint64_t)m.size * 10 < (uint64_t)w * h ? 0 : score; /* under a tenth of the frame is no finger */
}

/* ---------- acquisition ---------- */

static double now(void)
{
    struct timespec t;
    clock_gettime(CLOCK_MONOTONIC, &t);
    return t.tv_sec + t.tv_nsec / 1e9;
}

static void sleepUntil(double when)
{
    double wait = when - now();
    if (wait <= 0)
        return;
    struct timespec t = { (time_t)wait, (long)((wait - (time_t)wait) * 1e9) };
    nanosleep(&t, NULL);
}

/* Hands one event to the application, with no lock held: the callback may call back in. */
static void deliver(uint32_t event, int32_t error, uint32_t info, uint8_t *frame, int32_t x, int32_t y,
                    double current, double nominal, uint32_t diagnostic)
{
    pthread_mutex_lock(&lock);
    AcquisitionCallback cb = S.callback;
    void *user = S.user;
    if (frame)
    {
        S.frame = frame;
        S.frameX = x;
        S.frameY = y;
        S.measures = measure(frame, x, y, S.type);
    }
    pthread_mutex_unlock(&lock);
    cb(event, error, info, frame, x, y, current, nominal, diagnostic, user);
}

/* Preview frame number k of n: the print at the preview size, pressed harder frame by frame. */
static void previewFrame(const uint8_t *final, int fx, int fy, uint8_t *out, int px, int py, int k, int n)
{
    double pressure = k >= n ? 1 : 0.25 + 0.75 * k / n;
    for (int y = 0; y < py; y++)
        for (int x = 0; x < px; x++)
        {
            uint8_t v = final[(size_t)(y * fy / py) * fx + (size_t)(x * fx / px)];
            out[(size_t)y * px + x] = (uint8_t)(255 - (255 - v) * pressure);
        }
}

static void *acquire(void *unused)
{
    (void)unused;
    pthread_mutex_lock(&lock);
    uint32_t object = S.object, type = S.type, options = S.options, area = S.area;
    uint32_t selectTimeout = S.selectImageTimeout, previewTimeout = S.rollPreviewTimeout;
    int roll = (type & ROLLED_TYPES) != 0, rotation = S.rotation;
    uint32_t rateOptions = (area != SA_FULL_FRAME ? FRO_ROLL_AREA : 0) | (options & AO_FULL_RES_PREVIEW ? FRO_FULL_RESOLUTION_MODE : 0);
    double nominal = frameRateOf(rateOptions, area);
    pthread_mutex_unlock(&lock);

    uint32_t ox, oy, fx, fy, px, py;
    objectSize(type, area, &ox, &oy);
    reportedSize(type, area, 0, &fx, &fy);
    if (options & AO_FULL_RES_PREVIEW)
        px = fx, py = fy;
    else
        reportedSize(type, area, 1, &px, &py);
    uint8_t *drawn = malloc((size_t)ox * oy), *final = malloc((size_t)fx * fy);
    uint8_t *frames[2] = { malloc((size_t)fx * fy), malloc((size_t)fx * fy) };
    uint8_t *marker = calloc((size_t)fx * fy, 1), *artefact = calloc((size_t)fx * fy, 1);
    uint32_t acquired = 0, lost = 0, endInfo = 0, diagnostic = 0;
    FrameMeasures flat = { 0 };
    if (!drawn || !final || !frames[0] || !frames[1] || !marker || !artefact)
    {
        deliver(AE_ACQUISITION_ERROR, ERR_MEMORY_ALLOCATION, 0, NULL, 0, 0, 0, nominal, 0);
        free(final);
        free(marker);
        free(artefact);
        goto done;
    }
    renderObject(drawn, ox, oy, object, type);
    rotate(drawn, ox, oy, final, rotation);

    deliver(AE_SCANNER_STARTED, OK, 0, NULL, 0, 0, 0, nominal, 0);
    double start = now(), next = start, period = 1 / nominal;
    int k = 0, pressFrames = 3, selectFrames = 4, rollPreviewFrames = 6, rollFrames = 10;
    int previewInfo = (options & AO_FULL_RES_PREVIEW) ? 0 : EI_PREVIEW_RES;
    /* preview: the finger lands and is pressed; auto-capture waits for it, then selects */
    int previewing = !(roll && (options & AO_NO_ROLL_PREVIEW)), selecting = 0;
    double selectStart = 0, last = 0;
    while (previewing)
    {
        uint8_t *f = frames[k & 1];
        previewFrame(final, fx, fy, f, px, py, k, pressFrames);
        acquired++;
        /* frames the application was too slow to take count as lost */
        double t = now();
        if (t > next + period)
            lost += (uint32_t)((t - next) / period);
        next = (t > next + period ? t : next) + period;
        deliver(AE_VALID_FRAME_ACQUIRED, OK, previewInfo, f, px, py, last ? 1 / (t - last) : 0, nominal, 0);
        last = t;
        k++;
        pthread_mutex_lock(&lock);
        int stop = S.stopRequested, stopPreview = S.stopPreviewRequested, blocked = S.autoCaptureBlocked;
        /* a lower half palm is taken only once it is complete enough */
        blocked |= type == SBT_FLAT_LOWER_HALF_PALM && S.measures.completeness < S.lowerPalmThreshold;
        if ((options & AO_AUTOCAPTURE) && !roll)
        {
            if (k < pressFrames)
                S.acpPhase = ACP_WAIT_FINGER;
            else if (!selecting)
            {
                selecting = 1;
                selectStart = now();
                S.acpPhase = ACP_SELECT_IMAGE;
            }
        }
        pthread_mutex_unlock(&lock);
        if (stop)
        {
            endInfo = EI_STOP_TYPE;
            break;
        }
        if (roll)
        {
            int manual = options & AO_MANUAL_ROLL_PREVIEW_STOP;
            int timedOut = previewTimeout && (now() - start) * 1000 >= previewTimeout;
            if (manual ? stopPreview || timedOut : k >= rollPreviewFrames)
                break;
        }
        else if (selecting && !blocked)
        {
            if (k >= pressFrames + selectFrames)
                break;
            if (selectTimeout && (now() - selectStart) * 1000 >= selectTimeout)
            {
                endInfo = EI_ACQUISITION_TIMEOUT;
                break;
            }
        }
        sleepUntil(next);
    }
    pthread_mutex_lock(&lock);
    if (options & AO_AUTOCAPTURE)
        S.acpPhase = ACP_BEST_IMAGE_STOP;
    flat = S.measures;
    pthread_mutex_unlock(&lock);
    deliver(AE_PREVIEW_PHASE_END, OK, 0, NULL, 0, 0, 1 / period, nominal, 0);

    /* a roll: the print is composed stripe by stripe in the rolling direction, into `final`. The
     * finger slides down a pixel every few frames: where a new stripe shows the ridges already
     * composed at other places, the composition marks an artefact it has not wiped. */
    if (roll && !(endInfo & EI_STOP_TYPE))
    {
        int left = (options & AO_FORCE_ROLL_TO_LEFT) != 0;
        diagnostic = left ? DM_ROLL_DIRECTION_LEFT : DM_ROLL_DIRECTION_RIGHT;
        memcpy(drawn, final, (size_t)fx * fy); /* the turned print, which the stripes show */
        memset(final, 255, (size_t)fx * fy);
        for (int r = 1; r <= rollFrames; r++)
        {
            uint8_t *f = frames[r & 1];
            int32_t edge = (int32_t)(fx * r / rollFrames), before = (int32_t)(fx * (r - 1) / rollFrames);
            int32_t from = left ? (int32_t)fx - edge : 0, to = left ? (int32_t)fx : edge;
            uint32_t slip = (uint32_t)(ROLL_SLIP * r / rollFrames);
            for (uint32_t y = 0; y < fy; y++)
                for (int32_t x = before - 40 < 0 ? 0 : before - 40; x < edge; x++)
                {
                    size_t at = (size_t)y * fx + (left ? fx - 1 - x : x);
                    uint8_t seen = y < slip ? 255 : drawn[at - (size_t)slip * fx];
                    if (x >= before)
                        final[at] = seen;
                    else if (abs(seen - final[at]) > 48)
                        artefact[at] = 128; /* JALBELIX_ARTEFACT_REGION_MARKED */
                }
            memcpy(f, final, (size_t)fx * fy);
            pthread_mutex_lock(&lock);
            S.stripeLeft = left ? from : (edge > 40 ? edge - 40 : 0);
            S.stripeRight = left ? (from + 40 < (int32_t)fx ? from + 40 : (int32_t)fx) : to;
            int stop = S.stopRequested;
            pthread_mutex_unlock(&lock);
            acquired++;
            deliver(AE_VALID_FRAME_ACQUIRED, OK, EI_ACQUISITION_PHASE, f, fx, fy, 1 / period, nominal, diagnostic);
            if (stop)
            {
                endInfo = EI_STOP_TYPE;
                break;
            }
            next += period;
            sleepUntil(next);
        }
        /* the marker frame shows where composition joined the stripes */
        for (uint32_t y = 0; y < fy; y++)
            for (int r = 1; r < rollFrames; r++)
                marker[(size_t)y * fx + fx * r / rollFrames] = 32; /* JALBELIX_ARTEFACT_REGION_MARKED_BORDER */
    }

    pthread_mutex_lock(&lock);
    free(S.finalFrame);
    free(S.markerFrame);
    free(S.artefactFrame);
    S.finalFrame = final;
    S.markerFrame = marker;
    S.artefactFrame = artefact;
    S.finalX = fx;
    S.finalY = fy;
    S.finalType = type;
    S.finalMeasures = measure(final, fx, fy, type);
    S.flatSize = flat.size;
    S.acquiredFrames = acquired;
    S.lostFrames = lost;
    S.counter++;
    S.phase = ENDING;
    pthread_mutex_unlock(&lock);
    /* a copy, so that the application's finalization of it leaves the stored frame as it was */
    memcpy(frames[0], final, (size_t)fx * fy);
    deliver(AE_ACQUISITION_END, OK, endInfo, frames[0], fx, fy, 1 / period, nominal, diagnostic);

done:
    pthread_mutex_lock(&lock);
    S.frame = NULL;
    S.phase = IDLE;
    pthread_mutex_unlock(&lock);
    free(drawn);
    free(frames[0]);
    free(frames[1]);
    return NULL;
}

static int startAcquisition(uint32_t object, uint32_t options, uint32_t area, int areaGiven,
                            AcquisitionCallback cb, void *user)
{
    uint32_t type = typeOfObject(object);
    if (!cb || object == 0)
        return ERR_PARAMETER;
    if (!(type & SCANNABLE_TYPES))
        return ERR_OBJECT_TYPE_NOT_SUPPORTED;
    if (options & ~AO_ALL)
        return ERR_UNAVAILABLE_OPTION;
    if ((options & AO_FORCE_ROLL_TO_LEFT) && (options & AO_FORCE_ROLL_TO_RIGHT))
        return ERR_PARAMETER;
    if (!areaGiven)
        area = defaultArea(type, options);
    else if (areaIndex(area) < 0 || !areaFitsType(area, type))
        return ERR_SCAN_AREA_NOT_SUPPORTED;
    pthread_mutex_lock(&lock);
    if (!S.deviceSet)
    {
        pthread_mutex_unlock(&lock);
        return ERR_CURRENT_DEV_NOT_SET;
    }
    /* the last acquisition may still be delivering its end: wait for it, unless called from it */
    if (S.workerJoinable && S.phase != RUNNING && !pthread_equal(S.worker, pthread_self()))
    {
        pthread_t previous = S.worker;
        S.workerJoinable = 0;
        pthread_mutex_unlock(&lock);
        pthread_join(previous, NULL);
        pthread_mutex_lock(&lock);
    }
    if (S.phase != IDLE)
    {
        pthread_mutex_unlock(&lock);
        return ERR_ACQUISITION_ALREADY_STARTED;
    }
    S.object = object;
    S.type = type;
    S.options = options;
    S.area = area;
    S.callback = cb;
    S.user = user;
    S.stopRequested = S.stopPreviewRequested = S.autoCaptureBlocked = 0;
    S.acpPhase = (options & AO_AUTOCAPTURE) ? ACP_WAIT_FINGER : ACP_OFF;
    S.clipX = S.clipY = 0;
    S.stripeLeft = S.stripeRight = -1;
    S.phase = RUNNING;
    int ret = pthread_create(&S.worker, NULL, acquire, NULL);
    S.workerJoinable = ret == 0;
    if (ret != 0)
        S.phase = IDLE;
    pthread_mutex_unlock(&lock);
    return ret == 0 ? OK : ERR_MEMORY_ALLOCATION;
}

/* 0 when an acquisition is running (or delivering its end); the frame queries need one. */
static int duringAcquisition(void)
{
    return S.phase == IDLE ? ERR_OUTSIDE_ACQUISITION : OK;
}

/* 0 when the device is chosen and has the feature (or external equipment) asked for. */
static int needs(uint32_t feature, uint32_t equipment)
{
    if (!S.deviceSet)
        return ERR_CURRENT_DEV_NOT_SET;
    if ((feature & ~DEVICE_FEATURES) || (equipment & ~EXTERNAL_EQUIPMENT))
        return ERR_FEATURE_NOT_SUPPORTED;
    return OK;
}

#define NEEDS(feature, equipment) do { int r_ = needs(feature, equipment); if (r_ != OK) return r_; } while (0)
#define CHECK(condition) do { if (!(condition)) return ERR_PARAMETER; } while (0)
#define SET(field, value) do { pthread_mutex_lock(&lock); S.field = (value); pthread_mutex_unlock(&lock); } while (0)

/* ---------- device list and selection ---------- */

int LORVAZA_GetAttachedDeviceList(DeviceInfo *list, int32_t *count, uint32_t *usbError)
{
    CHECK(list && count && usbError);
    memset(&list[0], 0, sizeof list[0]);
    list[0].DeviceID = DEVICE_ID;
    strcpy(list[0].DeviceSerialNumber, DEVICE_SERIAL);
    *count = 1;
    *usbError = 0;
    return OK;
}

int LORVAZA_SetCurrentDevice(uint8_t id, const char *serial)
{
    CHECK(serial);
    if (id != DEVICE_ID || strcmp(serial, DEVICE_SERIAL) != 0)
        return ERR_DEVICE_NOT_FOUND;
    if (S.phase != IDLE)
        return ERR_ACQUISITION_ALREADY_STARTED;
    SET(deviceSet, 1);
    return OK;
}

int LORVAZA_GetCurrentDevice(uint8_t *id, char *serial)
{
    CHECK(id && serial);
    NEEDS(0, 0);
    *id = DEVICE_ID;
    strcpy(serial, DEVICE_SERIAL);
    return OK;
}

int LORVAZA_GetDeviceNameAndVersion(uint16_t *text)
{
    CHECK(text);
    NEEDS(0, 0);
    const char *name = DEVICE_NAME;
    size_t i = 0;
    for (; name[i]; i++)
        text[i] = (uint16_t)(unsigned char)name[i];
    text[i] = 0;
    return OK;
}

/* ---------- characteristics and image sizes ---------- */

int LORVAZA_GetScannableTypes(uint32_t *mask) { CHECK(mask); NEEDS(0, 0); *mask = SCANNABLE_TYPES; return OK; }
int LORVAZA_GetDeviceFeatures(uint32_t *mask) { CHECK(mask); NEEDS(0, 0); *mask = DEVICE_FEATURES; return OK; }
int LORVAZA_GetSupportedScanAreas(uint32_t *mask) { CHECK(mask); NEEDS(0, 0); *mask = SUPPORTED_AREAS; return OK; }
int LORVAZA_GetSupportedScanOptions(uint32_t *mask) { CHECK(mask); NEEDS(0, 0); *mask = AO_ALL; return OK; }
int LORVAZA_GetOptionalExternalEquipment(uint32_t *mask) { CHECK(mask); NEEDS(0, 0); *mask = EXTERNAL_EQUIPMENT; return OK; }

int LORVAZA_GetSupportedScanAreasByDevice(uint8_t id, uint32_t *mask)
{
    CHECK(mask);
    if (id != DEVICE_ID)
        return ERR_DEVICE_NOT_FOUND;
    *mask = SUPPORTED_AREAS;
    return OK;
}

int LORVAZA_SetRollAreaStandard(uint32_t standard)
{
    NEEDS(0, 0);
    CHECK(standard == SA_ROLL_IQS || standard == SA_ROLL_GA);
    SET(rollStandard, standard);
    return OK;
}

int LORVAZA_GetAvailableImageInfo(uint32_t object, uint32_t *info)
{
    CHECK(info);
    NEEDS(0, 0);
    uint32_t type = typeOfObject(object);
    if (!(type & SCANNABLE_TYPES))
        return ERR_OBJECT_TYPE_NOT_SUPPORTED;
    *info = AII_FINGERPRINT_SIZE | AII_FINGERPRINT_CONTRAST |
            (type == SBT_FLAT_LOWER_HALF_PALM ? AII_LOWER_HALF_PALM_COMPLETENESS : 0);
    return OK;
}

static int imageSize(uint32_t object, uint32_t area, int areaGiven, uint32_t options, int preview,
                     uint32_t *x, uint32_t *y)
{
    CHECK(x && y);
    NEEDS(0, 0);
    uint32_t type = typeOfObject(object);
    if (!(type & SCANNABLE_TYPES))
        return ERR_OBJECT_TYPE_NOT_SUPPORTED;
    if (!areaGiven)
        area = defaultArea(type, options);
    else if (areaIndex(area) < 0 || !areaFitsType(area, type))
        return ERR_SCAN_AREA_NOT_SUPPORTED;
    reportedSize(type, area, preview, x, y);
    return OK;
}

int LORVAZA_GetImageSize(uint32_t object, int32_t flatArea, int32_t preview, uint32_t *x, uint32_t *y)
{
    uint32_t type = typeOfObject(object);
    if (flatArea && (type & ROLLED_TYPES))
        return ERR_SCAN_AREA_NOT_SUPPORTED;
    uint32_t options = !flatArea && type == SBT_FLAT_SINGLE_FINGER ? AO_FLAT_SINGLE_FINGER_ON_ROLL_AREA : 0;
    return imageSize(object, 0, 0, options, preview != 0, x, y);
}

int LORVAZA_GetImageSize2(uint32_t object, uint32_t area, int32_t preview, uint32_t *x, uint32_t *y)
{
    return imageSize(object, area, 1, 0, preview != 0, x, y);
}

int LORVAZA_GetImageSize3(uint32_t object, uint32_t options, uint32_t area, uint32_t *fullX,
                          uint32_t *fullY, uint32_t *previewX, uint32_t *previewY)
{
    if (options & ~AO_ALL)
        return ERR_UNAVAILABLE_OPTION;
    int ret = imageSize(object, area, 1, options, 0, fullX, fullY);
    if (ret == OK)
        ret = imageSize(object, area, 1, options, !(options & AO_FULL_RES_PREVIEW), previewX, previewY);
    return ret;
}

int LORVAZA_GetCalibrationImageSize2(uint32_t area, uint32_t *x, uint32_t *y)
{
    CHECK(x && y);
    NEEDS(0, 0);
    if (areaIndex(area) < 0)
        return ERR_SCAN_AREA_NOT_SUPPORTED;
    areaSize(area, x, y);
    return OK;
}

int LORVAZA_GetCalibrationImageSize(int32_t flatArea, uint32_t *x, uint32_t *y)
{
    return LORVAZA_GetCalibrationImageSize2(flatArea ? SA_FULL_FRAME : S.rollStandard, x, y);
}

int LORVAZA_GetMaxImageSize(uint32_t *x, uint32_t *y)
{
    CHECK(x && y);
    NEEDS(0, 0);
    int turned = S.rotation == 1 || S.rotation == 2;
    *x = turned ? FULL_FRAME_Y : FULL_FRAME_X;
    *y = turned ? FULL_FRAME_X : FULL_FRAME_Y;
    return OK;
}

/* ---------- scan settings and frame rates ---------- */

int LORVAZA_EnableAutoCaptureBlockForDetectedFakes(uint8_t enable) { NEEDS(DF_HW_ANTIFAKE, 0); SET(autoCaptureBlockFakes, enable != 0); return OK; }
void LORVAZA_SetDiagnosticFilterForLCD(uint32_t mask) { SET(lcdDiagnosticFilter, mask); }
int LORVAZA_SetSelectImageTimeout(uint32_t ms) { NEEDS(0, 0); SET(selectImageTimeout, ms); return OK; }
int LORVAZA_EnableManualLEDControl(int32_t enable) { NEEDS(0, OED_VUI_LED); SET(manualLed, enable != 0); return OK; }
int LORVAZA_EnableLEDColorSettingDuringAcquisition(int32_t enable) { NEEDS(0, OED_VUI_LED); SET(ledColorDuringAcquisition, enable != 0); return OK; }
int LORVAZA_EnableDrySkinImgEnhance(uint8_t enable) { NEEDS(DF_DRY_SKIN_IMG_ENHANCE, 0); SET(dryEnhance, enable != 0); return OK; }
int LORVAZA_ROLL_EnableBlockComposition(int32_t enable) { NEEDS(DF_ENABLE_BLOCK_ROLL_COMPOSITION, 0); SET(blockComposition, enable != 0); return OK; }

int LORVAZA_SetHardwareFakeFingerDetectionThreshold(int32_t threshold)
{
    NEEDS(DF_HW_ANTIFAKE, 0);
    CHECK(threshold >= 0 && threshold <= 150);
    SET(hwFakeThreshold, threshold);
    return OK;
}

int LORVAZA_SetSoftwareFakeFingerDetectionThreshold(int32_t threshold)
{
    NEEDS(DF_SW_ANTIFAKE, 0);
    CHECK(threshold >= 0 && threshold <= 150);
    SET(swFakeThreshold, threshold);
    return OK;
}

int LORVAZA_SetLowerHalfPalmCompletenessThreshold(uint8_t threshold)
{
    NEEDS(0, 0);
    CHECK(threshold <= 100);
    SET(lowerPalmThreshold, threshold);
    return OK;
}

int LORVAZA_SetFrameRate2(uint32_t area, uint32_t options, double rate)
{
    NEEDS(DF_FRAME_RATE_SETTING, 0);
    return setFrameRate(area, options, rate);
}

int LORVAZA_SetFrameRateComplete(uint32_t options, double rate)
{
    return LORVAZA_SetFrameRate2(options & (FRO_ROLL_AREA | FRO_FLAT_OBJECT_ON_ROLL_AREA) ? S.rollStandard : SA_FULL_FRAME, options, rate);
}

int LORVAZA_SetFrameRate(int32_t flatArea, double rate)
{
    return LORVAZA_SetFrameRateComplete(flatArea ? 0 : FRO_ROLL_AREA, rate);
}

static int getFrameRateRange(uint32_t area, uint32_t options, double *max, double *min, double *def)
{
    CHECK(max && min && def && options <= 31);
    if (areaIndex(area) < 0)
        return ERR_SCAN_AREA_NOT_SUPPORTED;
    frameRateRange(options, area, max, min, def);
    return OK;
}

int LORVAZA_GetFrameRateRange(uint32_t options, double *max, double *min, double *def)
{
    NEEDS(0, 0);
    return getFrameRateRange(options & (FRO_ROLL_AREA | FRO_FLAT_OBJECT_ON_ROLL_AREA) ? S.rollStandard : SA_FULL_FRAME, options, max, min, def);
}

int LORVAZA_GetFrameRateRange_Global(uint8_t id, uint32_t options, uint32_t rollStandard, double *max,
                                     double *min, double *def)
{
    if (id != DEVICE_ID)
        return ERR_DEVICE_NOT_FOUND;
    CHECK(rollStandard == SA_ROLL_IQS || rollStandard == SA_ROLL_GA);
    return getFrameRateRange(options & (FRO_ROLL_AREA | FRO_FLAT_OBJECT_ON_ROLL_AREA) ? rollStandard : SA_FULL_FRAME, options, max, min, def);
}

int LORVAZA_GetFrameRateRange2(uint8_t id, uint32_t options, uint32_t area, double *max, double *min, double *def)
{
    if (id != DEVICE_ID)
        return ERR_DEVICE_NOT_FOUND;
    return getFrameRateRange(area, options, max, min, def);
}

int LORVAZA_SetImageRotation(int32_t rotation)
{
    NEEDS(DF_IMAGE_ROTATION, 0);
    CHECK(rotation >= 0 && rotation <= 3);
    if (S.phase != IDLE)
        return ERR_ACQUISITION_ALREADY_STARTED;
    SET(rotation, rotation);
    return OK;
}

int LORVAZA_ROLL_EnableRollStripeAcquisition(uint32_t area, int32_t enable)
{
    NEEDS(DF_ROLL_OBJECT_STRIPE, 0);
    if (areaIndex(area) <= 0)
        return ERR_SCAN_AREA_NOT_SUPPORTED;
    SET(stripeEnabled[areaIndex(area)], enable != 0);
    return OK;
}

/* ---------- acquisition ---------- */

int LORVAZA_StartAcquisition(uint32_t object, uint32_t options, AcquisitionCallback cb, void *user,
                             uint32_t displayOptions, uint8_t contrastLimit, uint8_t completenessLimit)
{
    (void)displayOptions, (void)contrastLimit, (void)completenessLimit; /* shown on the device's LCD */
    return startAcquisition(object, options, 0, 0, cb, user);
}

int LORVAZA_StartAcquisition2(uint32_t object, uint32_t options, uint32_t area, AcquisitionCallback cb,
                              void *user, uint32_t displayOptions, uint8_t contrastLimit, uint8_t completenessLimit)
{
    (void)displayOptions, (void)contrastLimit, (void)completenessLimit;
    return startAcquisition(object, options, area, 1, cb, user);
}

int LORVAZA_StopAcquisition(void)
{
    pthread_mutex_lock(&lock);
    int ret = duringAcquisition();
    S.stopRequested = 1;
    pthread_mutex_unlock(&lock);
    return ret;
}

int LORVAZA_ROLL_StopPreview(void)
{
    pthread_mutex_lock(&lock);
    int ret = duringAcquisition();
    if (ret == OK && !(S.type & ROLLED_TYPES))
        ret = ERR_OBJECT_TYPE_NOT_SUPPORTED;
    if (ret == OK)
        S.stopPreviewRequested = 1;
    pthread_mutex_unlock(&lock);
    return ret;
}

/* ---------- settings once the scanner has started ---------- */

int LORVAZA_SetClippingRegionSize(uint32_t width, uint32_t height)
{
    pthread_mutex_lock(&lock);
    int ret = duringAcquisition();
    uint32_t fx, fy;
    if (ret == OK)
    {
        reportedSize(S.type, S.area, 0, &fx, &fy);
        if (width > fx || height > fy)
            ret = ERR_PARAMETER;
    }
    if (ret == OK)
    {
        S.clipX = width;
        S.clipY = height;
    }
    pthread_mutex_unlock(&lock);
    return ret;
}

static int setSensitivity(int area, int32_t type, const void *value)
{
    CHECK(value && type >= 0 && type < 32);
    NEEDS(0, 0);
    SET(sensitivity[area][type], *(const int32_t *)value);
    return OK;
}

int LORVAZA_SetDiagnosticSensitivity(int32_t flatArea, int32_t type, void *value)
{
    return setSensitivity(areaIndex(flatArea ? SA_FULL_FRAME : S.rollStandard), type, value);
}

int LORVAZA_SetDiagnosticSensitivity2(uint32_t area, int32_t type, void *value)
{
    if (areaIndex(area) < 0)
        return ERR_SCAN_AREA_NOT_SUPPORTED;
    return setSensitivity(areaIndex(area), type, value);
}

int LORVAZA_ROLL_SetDiagnosticSensitivity(int32_t type, void *value)
{
    return setSensitivity(AREAS, type, value);
}

int LORVAZA_ROLL_SetPreviewTimeout(uint32_t ms) { NEEDS(0, 0); SET(rollPreviewTimeout, ms); return OK; }

int LORVAZA_ROLL_SetArtefactCleaningDepth(uint8_t depth)
{
    NEEDS(0, 0);
    CHECK(depth <= 3 || depth == 255);
    SET(artefactDepth, depth);
    return OK;
}

/* ---------- queries during acquisition (on the frame delivered last) ---------- */

/* Takes the lock and says whether an acquisition is running; the caller releases the lock. */
static int beginQuery(void)
{
    pthread_mutex_lock(&lock);
    return duringAcquisition();
}

static int endQuery(int ret)
{
    pthread_mutex_unlock(&lock);
    return ret;
}

/* Runs the statement under the lock when an acquisition is running; gives 0, or the reason not. */
#define DURING_ACQUISITION(statement) \
    do { int ret = beginQuery(); if (ret == OK) { statement; } return endQuery(ret); } while (0)

int LORVAZA_VUI_LED_BlinkDuringAcquisition(int32_t blink)
{
    NEEDS(0, OED_VUI_LED);
    DURING_ACQUISITION(S.blinkDuringAcquisition = blink != 0);
}

int LORVAZA_GetDryWetFingerAreaPercent(uint8_t *dry, uint8_t *wet)
{
    CHECK(dry && wet);
    DURING_ACQUISITION(*dry = S.measures.dry; *wet = S.measures.wet);
}

int LORVAZA_GetAutoCapturePhase(int32_t *phase)
{
    CHECK(phase);
    DURING_ACQUISITION(*phase = S.acpPhase);
}

int LORVAZA_SetAutoCaptureBlocking(int32_t blocking)
{
    DURING_ACQUISITION(S.autoCaptureBlocked = blocking != 0);
}

int LORVAZA_GetFingerprintContrast(uint8_t *contrast)
{
    CHECK(contrast);
    DURING_ACQUISITION(*contrast = S.measures.contrast);
}

int LORVAZA_GetFingerprintSize(uint32_t *size)
{
    CHECK(size);
    DURING_ACQUISITION(*size = S.measures.size);
}

int LORVAZA_GetLowerHalfPalmCompleteness(uint8_t *completeness)
{
    CHECK(completeness);
    int ret = beginQuery();
    if (ret == OK)
    {
        if (S.type != SBT_FLAT_LOWER_HALF_PALM)
            ret = ERR_OBJECT_TYPE_NOT_SUPPORTED;
        else
            *completeness = S.measures.completeness;
    }
    return endQuery(ret);
}

int LORVAZA_GetClippingRegionPosition(int32_t *posX, int32_t *posY, uint32_t *sizeX, uint32_t *sizeY)
{
    CHECK(posX && posY && sizeX && sizeY);
    int ret = beginQuery();
    if (ret == OK)
    {
        /* the region is centred on the print of the frame delivered last, at full resolution */
        uint32_t fx, fy;
        reportedSize(S.type, S.area, 0, &fx, &fy);
        uint32_t w = S.clipX ? S.clipX : fx, h = S.clipY ? S.clipY : fy;
        int32_t cx = S.frameX ? (int32_t)((int64_t)S.measures.centreX * fx / S.frameX) : (int32_t)fx / 2;
        int32_t cy = S.frameY ? (int32_t)((int64_t)S.measures.centreY * fy / S.frameY) : (int32_t)fy / 2;
        int32_t x = cx - (int32_t)w / 2, y = cy - (int32_t)h / 2;
        *posX = x < 0 ? 0 : x + w > fx ? (int32_t)(fx - w) : x;
        *posY = y < 0 ? 0 : y + h > fy ? (int32_t)(fy - h) : y;
        *sizeX = w;
        *sizeY = h;
    }
    return endQuery(ret);
}

int LORVAZA_ROLL_GetCurrentStripeCoord(int32_t *left, int32_t *right)
{
    CHECK(left && right);
    int ret = beginQuery();
    if (ret == OK)
    {
        if (!(S.type & ROLLED_TYPES))
            ret = ERR_OBJECT_TYPE_NOT_SUPPORTED;
        *left = S.stripeLeft;
        *right = S.stripeRight;
    }
    return endQuery(ret);
}

int LORVAZA_UpdateBackgroundImage(void *frame, uint32_t *diagnostic)
{
    CHECK(frame && diagnostic);
    NEEDS(DF_UPDATE_BACKGROUND_IMAGE, 0);
    int ret = beginQuery();
    if (ret == OK)
    {
        /* a background should be even: a print or dirt on it shows as a surface that is not normal */
        uint32_t fx, fy;
        reportedSize(S.type, S.area, 0, &fx, &fy);
        FrameMeasures m = measure(frame, fx, fy, 0);
        *diagnostic = m.size ? DM_SCANNER_SURFACE_NOT_NORMA : 0;
    }
    return endQuery(ret);
}

/* ---------- end of acquisition ---------- */

int LORVAZA_ImageFinalization(void *frame)
{
    CHECK(frame);
    pthread_mutex_lock(&lock);
    int32_t x = S.finalX, y = S.finalY;
    pthread_mutex_unlock(&lock);
    if (!x)
        return ERR_OUTSIDE_ACQUISITION;
    /* stretches the grey levels of the final frame over the whole range, in place */
    uint8_t *p = frame, lo = 255, hi = 0;
    size_t n = (size_t)x * y;
    for (size_t i = 0; i < n; i++)
    {
        if (p[i] < lo) lo = p[i];
        if (p[i] > hi) hi = p[i];
    }
    if (hi > lo)
        for (size_t i = 0; i < n; i++)
            p[i] = (uint8_t)((p[i] - lo) * 255 / (hi - lo));
    return OK;
}

int LORVAZA_HardwareFakeFingerDetection(int32_t *fake, uint32_t *diagnostic)
{
    CHECK(fake && diagnostic);
    NEEDS(DF_HW_ANTIFAKE, 0);
    pthread_mutex_lock(&lock);
    int ret = S.finalFrame ? OK : ERR_OUTSIDE_ACQUISITION;
    if (ret == OK)
    {
        *fake = livenessScore(S.finalFrame, S.finalX, S.finalY) < S.hwFakeThreshold;
        /* JALBELIX_HW_ANTIFAKE_DIAGNOSTIC_FINGER_AREA_SMALL under a fifth of the frame */
        *diagnostic = (uint64_t)S.finalMeasures.size * 5 < (uint64_t)S.finalX * S.finalY ? 1 : 0;
    }
    pthread_mutex_unlock(&lock);
    return ret;
}

int LORVAZA_SoftwareFakeFingerDetection(void *img, int32_t x, int32_t y, int32_t *fake)
{
    CHECK(img && fake && x > 0 && y > 0);
    NEEDS(DF_SW_ANTIFAKE, 0);
    *fake = livenessScore(img, x, y) < S.swFakeThreshold;
    return OK;
}

int LORVAZA_ColorReconstructionInByteArray(void *mono, int32_t x, int32_t y, void *color,
                                           double red, double green, double blue)
{
    CHECK(mono && color && x > 0 && y > 0 && red >= 0 && green >= 0 && blue >= 0);
    const uint8_t *in = mono;
    uint8_t *out = color;
    double k[3] = { red, green, blue };
    for (size_t i = 0; i < (size_t)x * y; i++)
        for (int c = 0; c < 3; c++)
        {
            double v = in[i] * k[c];
            out[i * 3 + c] = (uint8_t)(v > 255 ? 255 : v);
        }
    return OK;
}

int LORVAZA_GetFrameStatistic(uint32_t *acquired, uint32_t *lost)
{
    CHECK(acquired && lost);
    NEEDS(0, 0);
    pthread_mutex_lock(&lock);
    *acquired = S.acquiredFrames;
    *lost = S.lostFrames;
    pthread_mutex_unlock(&lock);
    return OK;
}

int LORVAZA_ROLL_GetCompositeImageInfo2(uint32_t *artefactSize, void **marker, void **notWiped,
                                        uint32_t *compositeSize, uint8_t *compositeContrast,
                                        uint32_t *flatSize, uint32_t *x, uint32_t *y)
{
    CHECK(artefactSize && marker && notWiped && compositeSize && compositeContrast && flatSize && x && y);
    pthread_mutex_lock(&lock);
    int ret = !S.finalFrame ? ERR_OUTSIDE_ACQUISITION : !(S.finalType & ROLLED_TYPES) ? ERR_OBJECT_TYPE_NOT_SUPPORTED : OK;
    if (ret == OK)
    {
        uint32_t wiped = 0;
        for (size_t i = 0; i < (size_t)S.finalX * S.finalY; i++)
            wiped += S.artefactFrame[i] != 0;
        *artefactSize = wiped;
        *marker = S.markerFrame;
        *notWiped = S.artefactFrame;
        *compositeSize = S.finalMeasures.size;
        *compositeContrast = S.finalMeasures.contrast;
        *flatSize = S.flatSize;
        *x = S.finalX;
        *y = S.finalY;
    }
    pthread_mutex_unlock(&lock);
    return ret;
}

int LORVAZA_ROLL_GetCompositeImageInfo(uint32_t *artefactSize, void **marker, void **notWiped,
                                       uint32_t *compositeSize, uint8_t *compositeContrast, uint32_t *flatSize)
{
    uint32_t x, y;
    return LORVAZA_ROLL_GetCompositeImageInfo2(artefactSize, marker, notWiped, compositeSize, compositeContrast, flatSize, &x, &y);
}

/* ---------- user data, calibration, versions, statistics ---------- */

int LORVAZA_GetUserDataSize(int32_t *size)
{
    CHECK(size);
    NEEDS(DF_PERMANENT_USER_DATA_STORAGE, 0);
    *size = USER_DATA_SIZE;
    return OK;
}

int LORVAZA_ReadUserData(uint32_t address, uint32_t size, void *data)
{
    CHECK(data && address <= USER_DATA_SIZE && size <= USER_DATA_SIZE - address);
    NEEDS(DF_PERMANENT_USER_DATA_STORAGE, 0);
    pthread_mutex_lock(&lock);
    memcpy(data, S.userData + address, size);
    pthread_mutex_unlock(&lock);
    return OK;
}

int LORVAZA_WriteUserData(uint32_t address, uint32_t size, void *data)
{
    CHECK(data && address <= USER_DATA_SIZE && size <= USER_DATA_SIZE - address);
    NEEDS(DF_PERMANENT_USER_DATA_STORAGE, 0);
    pthread_mutex_lock(&lock);
    memcpy(S.userData + address, data, size);
    pthread_mutex_unlock(&lock);
    return OK;
}

/* The calibration image of an area; the factory one is an even white field with a soft vignette. */
static uint8_t *calibrationOf(int i, uint32_t area)
{
    uint32_t x, y;
    areaSize(area, &x, &y);
    if (!S.calibration[i] && (S.calibration[i] = malloc((size_t)x * y)))
        for (uint32_t r = 0; r < y; r++)
            for (uint32_t c = 0; c < x; c++)
            {
                double dx = (c - x / 2.0) / x, dy = (r - y / 2.0) / y;
                S.calibration[i][(size_t)r * x + c] = (uint8_t)(240 - 20 * (dx * dx + dy * dy));
            }
    return S.calibration[i];
}

int LORVAZA_SetCalibrationImage2(uint32_t area, void *image)
{
    NEEDS(0, 0);
    int i = areaIndex(area);
    if (i < 0)
        return ERR_SCAN_AREA_NOT_SUPPORTED;
    uint32_t x, y;
    areaSize(area, &x, &y);
    pthread_mutex_lock(&lock);
    int ret = OK;
    if (!image)
    {
        free(S.calibration[i]); /* back to the factory calibration */
        S.calibration[i] = NULL;
    }
    else if (calibrationOf(i, area))
        memcpy(S.calibration[i], image, (size_t)x * y);
    else
        ret = ERR_MEMORY_ALLOCATION;
    pthread_mutex_unlock(&lock);
    return ret;
}

int LORVAZA_SetCalibrationImage(int32_t flatArea, void *image)
{
    return LORVAZA_SetCalibrationImage2(flatArea ? SA_FULL_FRAME : S.rollStandard, image);
}

int LORVAZA_GetCalibrationImage2(uint32_t area, void *image, uint32_t *diagnostic)
{
    CHECK(image && diagnostic);
    NEEDS(0, 0);
    int i = areaIndex(area);
    if (i < 0)
        return ERR_SCAN_AREA_NOT_SUPPORTED;
    uint32_t x, y;
    areaSize(area, &x, &y);
    pthread_mutex_lock(&lock);
    uint8_t *c = calibrationOf(i, area);
    if (c)
    {
        memcpy(image, c, (size_t)x * y);
        /* a print or dirt on the calibration field shows as a surface that is not normal */
        *diagnostic = measure(c, x, y, 0).size ? DM_SCANNER_SURFACE_NOT_NORMA : 0;
    }
    pthread_mutex_unlock(&lock);
    return c ? OK : ERR_MEMORY_ALLOCATION;
}

int LORVAZA_GetCalibrationImage(int32_t flatArea, void *image, uint32_t *diagnostic)
{
    return LORVAZA_GetCalibrationImage2(flatArea ? SA_FULL_FRAME : S.rollStandard, image, diagnostic);
}

int LORVAZA_GetUnderlyingLibraryDllVersion(uint8_t *v1, uint8_t *v2, uint8_t *v3, uint8_t *v4, char *name)
{
    CHECK(v1 && v2 && v3 && v4 && name);
    *v1 = 1;
    *v2 = *v3 = *v4 = 0;
    strcpy(name, "libLORVAZA.so");
    return OK;
}

int LORVAZA_GetUSBErrorCode(uint32_t *usbError) { CHECK(usbError); *usbError = 0; return OK; }

int LORVAZA_GetScannerStatistics(uint32_t *counter, uint32_t *productionDate)
{
    CHECK(counter && productionDate);
    NEEDS(0, 0);
    pthread_mutex_lock(&lock);
    *counter = S.counter;
    pthread_mutex_unlock(&lock);
    *productionDate = 20260101;
    return OK;
}

/* ---------- sound, LEDs, pedal, heater ---------- */

int LORVAZA_Sound(uint8_t tone, uint8_t duration, uint8_t iterations)
{
    (void)tone; /* the simulated scanner has no speaker to play it on */
    NEEDS(0, OED_SOUND);
    CHECK(duration >= 20 && iterations >= 1);
    return OK;
}

int LORVAZA_SetFingerIndicatorVUIState(uint32_t mask, int32_t color, int32_t blink)
{
    NEEDS(0, OED_VUI_LED);
    CHECK(mask <= 0xFFF && color >= 0 && color <= 3);
    pthread_mutex_lock(&lock);
    for (int i = 0; i < 12; i++)
        if (mask & (1u << i))
        {
            S.ledColor[i] = (uint32_t)color;
            S.ledBlink = blink ? S.ledBlink | (1u << i) : S.ledBlink & ~(1u << i);
        }
    pthread_mutex_unlock(&lock);
    return OK;
}

/* Not one of the driver's entry points: the colour of one indicator light, where a test looks
 * for what the lights of a real scanner show. */
int LORVAZA_GetFingerIndicatorVUIState(uint32_t index, int32_t *color)
{
    CHECK(index < 12 && color);
    pthread_mutex_lock(&lock);
    *color = (int32_t)S.ledColor[index];
    pthread_mutex_unlock(&lock);
    return OK;
}

int LORVAZA_CheckPedalState(uint8_t *pressed)
{
    CHECK(pressed);
    NEEDS(0, OED_PEDAL);
    *pressed = 0; /* nobody stands on the simulated pedal */
    return OK;
}

int LORVAZA_GetUsbLinkSpeed(uint8_t *speed)
{
    CHECK(speed);
    NEEDS(0, 0);
    *speed = (DEVICE_FEATURES & DF_USB_3_0_SUPPORT) ? 1 : 0;
    return OK;
}

int LORVAZA_GetheaterMeanTempRange(float *max, float *def, float *min)
{
    CHECK(max && def && min);
    NEEDS(DF_HEATER, 0);
    *max = 40.0f;
    *def = 30.0f;
    *min = 20.0f;
    return OK;
}

int LORVAZA_GetHeaterMeanTemp(float *temp)
{
    CHECK(temp);
    NEEDS(DF_HEATER, 0);
    pthread_mutex_lock(&lock);
    *temp = S.heaterTemp;
    pthread_mutex_unlock(&lock);
    return OK;
}

int LORVAZA_SetHeaterMeanTemp(float temp)
{
    NEEDS(DF_HEATER, 0);
    CHECK(temp >= 20.0f && temp <= 40.0f);
    SET(heaterTemp, temp);
    return OK;
}

int LORVAZA_CheckHeater(int32_t *mounted)
{
    CHECK(mounted);
    NEEDS(DF_HEATER, 0);
    *mounted = 1;
    return OK;
}

/* ---------- LCD ---------- */

enum { LCD_LOGO = 1, LCD_ACQUISITION, LCD_STOP };
enum { QUALITY, QUALITY_INTERMEDIATE, QUALITY_LIMIT, QUALITY_DIRECTION, ARTEFACT_DIRECTION,
       CONTRAST_INTERMEDIATE_STOP, CONTRAST_INTERMEDIATE, CONTRAST_LIMIT, CONTRAST_VALUE_ACQ, CONTRAST_VALUE_STOP, COMPLETENESS_INTERMEDIATE,
       COMPLETENESS_LIMIT, COMPLETENESS_VALUE_ACQ, COMPLETENESS_VALUE_STOP, COMPLETENESS_INTERMEDIATE_STOP, WET_DRY };

static int lcdValue(int which, uint8_t value, uint8_t max)
{
    NEEDS(0, OED_VUI_LCD);
    CHECK(value <= max);
    SET(lcdValues[which], value);
    return OK;
}

int LORVAZA_VUI_LCD_SetLanguage(const char *language)
{
    NEEDS(0, OED_VUI_LCD);
    CHECK(language && strlen(language) == 2 && language[0] > ' ' && language[1] > ' ');
    pthread_mutex_lock(&lock);
    strcpy(S.lcdLanguage, language);
    pthread_mutex_unlock(&lock);
    return OK;
}

int LORVAZA_VUI_LCD_GetLcdFeatures(uint32_t *features)
{
    CHECK(features);
    NEEDS(0, OED_VUI_LCD);
    *features = 3; /* JALBELIX_VILCD_LF_INTERMEDIATE_LIMIT | JALBELIX_VILCD_LF_LANGUAGE_SETTING */
    return OK;
}

int LORVAZA_VUI_LCD_SetLogoScreen(void) { NEEDS(0, OED_VUI_LCD); SET(lcdScreen, LCD_LOGO); return OK; }

int LORVAZA_VUI_LCD_SetScannedObject(uint32_t object)
{
    NEEDS(0, OED_VUI_LCD);
    if (!(typeOfObject(object) & SCANNABLE_TYPES))
        return ERR_OBJECT_TYPE_NOT_SUPPORTED;
    pthread_mutex_lock(&lock);
    S.lcdObject = object;
    S.lcdScreen = LCD_ACQUISITION;
    pthread_mutex_unlock(&lock);
    return OK;
}

int LORVAZA_VUI_LCD_SetPreloadedMessageOnStopScreen(uint8_t message, uint8_t area)
{
    NEEDS(0, OED_VUI_LCD);
    int known = (message >= 5 && message <= 31) || (message >= 64 && message <= 74) || message == 78 || message == 79;
    CHECK(known && area <= 1);
    SET(lcdScreen, LCD_STOP);
    return OK;
}

int LORVAZA_VUI_LCD_SetCustomerMessageOnStopScreen(const char *message, uint8_t type)
{
    NEEDS(0, OED_VUI_LCD);
    CHECK(message && type <= 1);
    pthread_mutex_lock(&lock);
    /* the screen cuts a message to its 15 characters */
    strncpy(S.lcdCustomMessage, message, 15);
    S.lcdCustomMessage[15] = 0;
    S.lcdScreen = LCD_STOP;
    pthread_mutex_unlock(&lock);
    return OK;
}

int LORVAZA_VUI_LCD_EnableOKButtonOnStopScreen(void) { NEEDS(0, OED_VUI_LCD); SET(lcdOkButton, 1); return OK; }
int LORVAZA_VUI_LCD_EnableStartButtonOnLogoScreen(void) { NEEDS(0, OED_VUI_LCD); SET(lcdStartButton, 1); return OK; }

int LORVAZA_VUI_LCD_GetPressedButton(uint8_t *button)
{
    CHECK(button);
    NEEDS(0, OED_VUI_LCD);
    /* the simulated user presses the button that is shown, once */
    pthread_mutex_lock(&lock);
    *button = 0;
    if (S.lcdOkButton)
    {
        *button = 24;
        S.lcdOkButton = 0;
    }
    else if (S.lcdStartButton)
    {
        *button = 7;
        S.lcdStartButton = 0;
    }
    pthread_mutex_unlock(&lock);
    return OK;
}

int LORVAZA_VUI_LCD_SetQualityOnStopScreen(uint8_t v) { return lcdValue(QUALITY, v, 100); }
int LORVAZA_VUI_LCD_SetQualityIntermediateLimitOnStopScreen(uint8_t v) { return lcdValue(QUALITY_INTERMEDIATE, v, 100); }
int LORVAZA_VUI_LCD_SetContrastIntermediateLimit(uint8_t v) { return lcdValue(CONTRAST_INTERMEDIATE, v, 255); }
int LORVAZA_VUI_LCD_SetContrastValueOnAcquisitionScreen(uint8_t v) { return lcdValue(CONTRAST_VALUE_ACQ, v, 255); }
int LORVAZA_VUI_LCD_SetContrastValueOnStopScreen(uint8_t v) { return lcdValue(CONTRAST_VALUE_STOP, v, 255); }
int LORVAZA_VUI_LCD_SetContrastLimitOnStopScreen(uint8_t v) { return lcdValue(CONTRAST_LIMIT, v, 255); }
int LORVAZA_VUI_LCD_SetContrastIntermediateLimitOnStopScreen(uint8_t v) { return lcdValue(CONTRAST_INTERMEDIATE_STOP, v, 255); }
int LORVAZA_VUI_LCD_SetCompletenessIntermediateLimit(uint8_t v) { return lcdValue(COMPLETENESS_INTERMEDIATE, v, 100); }
int LORVAZA_VUI_LCD_SetCompletenessValueOnAcquisitionScreen(uint8_t v) { return lcdValue(COMPLETENESS_VALUE_ACQ, v, 100); }
int LORVAZA_VUI_LCD_SetCompletenessValueOnStopScreen(uint8_t v) { return lcdValue(COMPLETENESS_VALUE_STOP, v, 100); }
int LORVAZA_VUI_LCD_SetCompletenessLimitOnStopScreen(uint8_t v) { return lcdValue(COMPLETENESS_LIMIT, v, 100); }
int LORVAZA_VUI_LCD_SetCompletenessIntermediateLimitOnStopScreen(uint8_t v) { return lcdValue(COMPLETENESS_INTERMEDIATE_STOP, v, 100); }
int LORVAZA_VUI_LCD_SetWetDryFingerDiagnosticIconOnStopScreen(uint8_t v) { return lcdValue(WET_DRY, v, 3); }

int LORVAZA_VUI_LCD_SetQualityLimitOnStopScreen(uint8_t limit, uint8_t direction)
{
    CHECK(direction == 2 || direction == 3);
    int ret = lcdValue(QUALITY_LIMIT, limit, 100);
    return ret == OK ? lcdValue(QUALITY_DIRECTION, direction, 3) : ret;
}

static int lcdArtefact(int which, int32_t value)
{
    NEEDS(0, OED_VUI_LCD);
    CHECK(value >= 0);
    SET(lcdArtefact[which], value);
    return OK;
}

int LORVAZA_VUI_LCD_SetArtefactOnStopScreen(int32_t v) { return lcdArtefact(0, v); }
int LORVAZA_VUI_LCD_SetArtefactIntermediateLimitOnStopScreen(int32_t v) { return lcdArtefact(1, v); }

int LORVAZA_VUI_LCD_SetArtefactLimitOnStopScreen(int32_t limit, uint8_t direction)
{
    CHECK(direction == 2 || direction == 3);
    int ret = lcdArtefact(2, limit);
    return ret == OK ? lcdValue(ARTEFACT_DIRECTION, direction, 3) : ret;
}

int LORVAZA_VUI_LCD_SetSegmentationOnStopScreen(uint8_t s1, uint8_t s2, uint8_t s3, uint8_t s4)
{
    NEEDS(0, OED_VUI_LCD);
    CHECK(s1 <= 3 && s2 <= 3 && s3 <= 3 && s4 <= 3);
    pthread_mutex_lock(&lock);
    S.lcdSegments[0] = s1;
    S.lcdSegments[1] = s2;
    S.lcdSegments[2] = s3;
    S.lcdSegments[3] = s4;
    S.lcdScreen = LCD_STOP;
    pthread_mutex_unlock(&lock);
    return OK;
}

/* ---------- image processing ---------- */

int LORVAZA_ConvertImageFrom1000to500DPI(void *input, void *output, uint32_t x, uint32_t y)
{
    CHECK(input && output && x > 0 && y > 0 && x % 2 == 0 && y % 2 == 0);
    const uint8_t *in = input;
    uint8_t *out = output;
    for (uint32_t r = 0; r < y / 2; r++)
        for (uint32_t c = 0; c < x / 2; c++)
        {
            const uint8_t *p = in + (size_t)2 * r * x + 2 * c;
            out[(size_t)r * (x / 2) + c] = (uint8_t)((p[0] + p[1] + p[x] + p[x + 1] + 2) / 4);
        }
    return OK;
}
