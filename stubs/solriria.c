/*
 * solriria.c - stand-in for SOLRIRIA.dll, the JPEG 2000 / JPEG codec that 003 (JPEG_NET_WRAPPER)
 * wraps. Built as libSOLRIRIA.so. It does real JPEG 2000 through Debian's libopenjp2 and real JPEG
 * through libjpeg:
 *   JP2 encode: rate 1 is lossless (reversible 5/3 wavelet, bit-exact), rate N > 1 is N:1 with the
 *               irreversible 9/7 wavelet; 8 bpp is one grey component, 24 bpp is RGB.
 *   JPG encode: the given quality, and the DPI in the JFIF density.
 *   Decoders:   a JP2 file or a raw J2K codestream, and JPEG; anything else is UNKNOWN_FORMAT.
 * Output buffers are allocated here, their address written into the caller's slot, and released
 * with SOLRIRIA_Free. Return codes are 003's (Jpeg_Constants.cs).
 */
#include <openjpeg.h>
#include <jpeglib.h>
#include <setjmp.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define SOLRIRIA_OK 0
#define SOLRIRIA_ERROR_INVALID_PARAMETERS 1
#define SOLRIRIA_ERROR_CREATE_JPEG_STREAM 2
#define SOLRIRIA_ERROR_UNSUPPORTED_BITSPERPIXEL 3
#define SOLRIRIA_ERROR_UNABLE_TO_CREATE_IMAGE 4
#define SOLRIRIA_ERROR_UNABLE_TO_ENCODE_IMAGE 7
#define SOLRIRIA_ERROR_INITIALIZATION 8
#define SOLRIRIA_ERROR_UNABLE_TO_DECODE_IMAGE 9
#define SOLRIRIA_ERROR_MISSING_IMAGE_CHANNEL 10
#define SOLRIRIA_ERROR_COLOR_SPACE_MODEL_UNSUPPORTED 11
#define SOLRIRIA_ERROR_IRREGULAR_CHANNEL_GEOMETRY 12
#define SOLRIRIA_ERROR_MEMORY_ALLOCATION 13
#define SOLRIRIA_ERROR_UNKNOWN_FORMAT 14

static const uint8_t JP2_SIGNATURE[12] = { 0, 0, 0, 0x0C, 'j', 'P', ' ', ' ', 0x0D, 0x0A, 0x87, 0x0A };
static const uint8_t J2K_SIGNATURE[4] = { 0xFF, 0x4F, 0xFF, 0x51 };

/* ---------- JPEG 2000 ---------- */

/* A growable memory buffer that openjpeg reads from or writes to. */
typedef struct
{
    uint8_t *data;
    size_t len, cap, pos;
} Memory;

static OPJ_SIZE_T memoryRead(void *buffer, OPJ_SIZE_T n, void *user)
{
    Memory *m = user;
    if (m->pos >= m->len)
        return (OPJ_SIZE_T)-1;
    if (n > m->len - m->pos)
        n = m->len - m->pos;
    memcpy(buffer, m->data + m->pos, n);
    m->pos += n;
    return n;
}

static OPJ_SIZE_T memoryWrite(void *buffer, OPJ_SIZE_T n, void *user)
{
    Memory *m = user;
    if (m->pos + n > m->cap)
    {
        size_t cap = (m->pos + n) * 2;
        uint8_t *grown = realloc(m->data, cap);
        if (!grown)
            return (OPJ_SIZE_T)-1;
        m->data = grown;
        m->cap = cap;
    }
    memcpy(m->data + m->pos, buffer, n);
    m->pos += n;
    if (m->pos > m->len)
        m->len = m->pos;
    return n;
}

static OPJ_OFF_T memorySkip(OPJ_OFF_T n, void *user)
{
    Memory *m = user;
    if ((OPJ_OFF_T)m->pos + n < 0)
        return -1;
    m->pos += n;
    return n;
}

static OPJ_BOOL memorySeek(OPJ_OFF_T n, void *user)
{
    Memory *m = user;
    if (n < 0)
        return OPJ_FALSE;
    m->pos = (size_t)n;
    return OPJ_TRUE;
}

static opj_stream_t *memoryStream(Memory *m, OPJ_BOOL input)
{
    opj_stream_t *s = opj_stream_default_create(input);
    if (!s)
        return NULL;
    opj_stream_set_user_data(s, m, NULL);
    opj_stream_set_read_function(s, memoryRead);
    opj_stream_set_write_function(s, memoryWrite);
    opj_stream_set_skip_function(s, memorySkip);
    opj_stream_set_seek_function(s, memorySeek);
    if (input)
        opj_stream_set_user_data_length(s, m->len);
    return s;
}

int SOLRIRIA_JP2_Encode(uint8_t **out, uint32_t *outLen, const uint8_t *raw, uint32_t width,
                        uint32_t height, uint8_t bpp, uint16_t rate)
{
    if (!out || !outLen || !raw || width == 0 || height == 0 || rate < 1)
        return SOLRIRIA_ERROR_INVALID_PARAMETERS;
    if (bpp != 8 && bpp != 24)
        return SOLRIRIA_ERROR_UNSUPPORTED_BITSPERPIXEL;
    int components = bpp / 8;

    opj_cparameters_t parameters;
    opj_set_default_encoder_parameters(&parameters);
    parameters.tcp_numlayers = 1;
    parameters.cp_disto_alloc = 1;
    parameters.irreversible = rate > 1;
    parameters.tcp_rates[0] = rate > 1 ? rate : 0;
    parameters.tcp_mct = components == 3;
    /* every resolution level halves the image, so small images take fewer of them */
    int levels = 1;
    for (uint32_t side = width < height ? width : height; side > 1; side /= 2)
        levels++;
    if (parameters.numresolution > levels)
        parameters.numresolution = levels;

    opj_image_cmptparm_t comp[3];
    memset(comp, 0, sizeof comp);
    for (int c = 0; c < components; c++)
    {
        comp[c].dx = comp[c].dy = 1;
        comp[c].w = width;
        comp[c].h = height;
        comp[c].prec = 8;
        comp[c].sgnd = 0;
    }
    opj_image_t *image = opj_image_create(components, comp, components == 3 ? OPJ_CLRSPC_SRGB : OPJ_CLRSPC_GRAY);
    if (!image)
        return SOLRIRIA_ERROR_UNABLE_TO_CREATE_IMAGE;
    image->x1 = width;
    image->y1 = height;
    size_t pixels = (size_t)width * height;
    for (int c = 0; c < components; c++)
        for (size_t i = 0; i < pixels; i++)
            image->comps[c].data[i] = raw[i * components + c];

    int ret = SOLRIRIA_ERROR_INITIALIZATION;
    Memory m = { NULL, 0, 0, 0 };
    opj_codec_t *codec = opj_create_compress(OPJ_CODEC_JP2);
    opj_stream_t *stream = memoryStream(&m, OPJ_FALSE);
    if (!stream)
        ret = SOLRIRIA_ERROR_CREATE_JPEG_STREAM;
    else if (codec && opj_setup_encoder(codec, &parameters, image))
    {
        ret = opj_start_compress(codec, image, stream) && opj_encode(codec, stream) &&
              opj_end_compress(codec, stream) ? SOLRIRIA_OK : SOLRIRIA_ERROR_UNABLE_TO_ENCODE_IMAGE;
    }
    if (stream)
        opj_stream_destroy(stream);
    if (codec)
        opj_destroy_codec(codec);
    opj_image_destroy(image);
    if (ret != SOLRIRIA_OK)
    {
        free(m.data);
        return ret;
    }
    *out = m.data;
    *outLen = (uint32_t)m.len;
    return SOLRIRIA_OK;
}

int SOLRIRIA_JP2_Decode(const uint8_t *in, uint32_t inLen, uint8_t **raw, uint32_t *width,
                        uint32_t *height, uint8_t *bpp)
{
    if (!in || inLen == 0 || !raw || !width || !height || !bpp)
        return SOLRIRIA_ERROR_INVALID_PARAMETERS;
    OPJ_CODEC_FORMAT format;
    if (inLen >= sizeof JP2_SIGNATURE && memcmp(in, JP2_SIGNATURE, sizeof JP2_SIGNATURE) == 0)
        format = OPJ_CODEC_JP2;
    else if (inLen >= sizeof J2K_SIGNATURE && memcmp(in, J2K_SIGNATURE, sizeof J2K_SIGNATURE) == 0)
        format = OPJ_CODEC_J2K;
    else
        return SOLRIRIA_ERROR_UNKNOWN_FORMAT;

    opj_dparameters_t parameters;
    opj_set_default_decoder_parameters(&parameters);
    Memory m = { (uint8_t *)in, inLen, inLen, 0 };
    opj_codec_t *codec = opj_create_decompress(format);
    opj_stream_t *stream = memoryStream(&m, OPJ_TRUE);
    opj_image_t *image = NULL;
    int ret = SOLRIRIA_ERROR_INITIALIZATION;
    if (!stream)
        ret = SOLRIRIA_ERROR_CREATE_JPEG_STREAM;
    else if (codec && opj_setup_decoder(codec, &parameters))
        ret = opj_read_header(stream, codec, &image) && opj_decode(codec, stream, image) &&
              opj_end_decompress(codec, stream) ? SOLRIRIA_OK : SOLRIRIA_ERROR_UNABLE_TO_DECODE_IMAGE;
    if (stream)
        opj_stream_destroy(stream);
    if (codec)
        opj_destroy_codec(codec);

    if (ret == SOLRIRIA_OK)
    {
        /* one grey component, or the first three as RGB */
        int components = image->numcomps >= 3 ? 3 : image->numcomps == 1 ? 1 : 0;
        uint32_t w = image->comps[0].w, h = image->comps[0].h;
        if (components == 0)
            ret = image->numcomps == 0 ? SOLRIRIA_ERROR_MISSING_IMAGE_CHANNEL : SOLRIRIA_ERROR_COLOR_SPACE_MODEL_UNSUPPORTED;
        for (int c = 0; c < components && ret == SOLRIRIA_OK; c++)
            if (image->comps[c].w != w || image->comps[c].h != h || !image->comps[c].data)
                ret = SOLRIRIA_ERROR_IRREGULAR_CHANNEL_GEOMETRY;
        uint8_t *pixels = ret == SOLRIRIA_OK ? malloc((size_t)w * h * components) : NULL;
        if (ret == SOLRIRIA_OK && !pixels)
            ret = SOLRIRIA_ERROR_MEMORY_ALLOCATION;
        for (int c = 0; c < components && ret == SOLRIRIA_OK; c++)
        {
            const opj_image_comp_t *comp = &image->comps[c];
            int offset = comp->sgnd ? 1 << (comp->prec - 1) : 0;
            int shift = comp->prec > 8 ? comp->prec - 8 : 0;
            for (size_t i = 0; i < (size_t)w * h; i++)
            {
                int v = (comp->data[i] + offset) >> shift;
                pixels[i * components + c] = (uint8_t)(v < 0 ? 0 : v > 255 ? 255 : v);
            }
        }
        if (ret == SOLRIRIA_OK)
        {
            *raw = pixels;
            *width = w;
            *height = h;
            *bpp = (uint8_t)(components * 8);
        }
    }
    if (image)
        opj_image_destroy(image);
    return ret;
}

/* ---------- JPEG ---------- */

typedef struct
{
    struct jpeg_error_mgr manager;
    jmp_buf jump;
} JpegError;

static void jpegErrorExit(j_common_ptr info)
{
    longjmp(((JpegError *)info->err)->jump, 1);
}

int SOLRIRIA_JPG_Encode(uint8_t **out, uint32_t *outLen, const uint8_t *raw, uint32_t width,
                        uint32_t height, uint8_t bpp, uint16_t dpi, uint16_t quality)
{
    if (!out || !outLen || !raw || width == 0 || height == 0 || width > JPEG_MAX_DIMENSION ||
        height > JPEG_MAX_DIMENSION || quality > 100)
        return SOLRIRIA_ERROR_INVALID_PARAMETERS;
    if (bpp != 8 && bpp != 24)
        return SOLRIRIA_ERROR_UNSUPPORTED_BITSPERPIXEL;

    struct jpeg_compress_struct info;
    JpegError error;
    unsigned char *buffer = NULL;
    unsigned long length = 0;
    info.err = jpeg_std_error(&error.manager);
    error.manager.error_exit = jpegErrorExit;
    if (setjmp(error.jump))
    {
        jpeg_destroy_compress(&info);
        free(buffer);
        return SOLRIRIA_ERROR_UNABLE_TO_ENCODE_IMAGE;
    }
    jpeg_create_compress(&info);
    jpeg_mem_dest(&info, &buffer, &length);
    info.image_width = width;
    info.image_height = height;
    info.input_components = bpp / 8;
    info.in_color_space = bpp == 8 ? JCS_GRAYSCALE : JCS_RGB;
    jpeg_set_defaults(&info);
    jpeg_set_quality(&info, quality, TRUE);
    info.write_JFIF_header = TRUE;
    info.density_unit = 1; /* dots per inch */
    info.X_density = info.Y_density = dpi;
    jpeg_start_compress(&info, TRUE);
    size_t stride = (size_t)width * info.input_components;
    while (info.next_scanline < info.image_height)
    {
        JSAMPROW row = (JSAMPROW)(raw + info.next_scanline * stride);
        jpeg_write_scanlines(&info, &row, 1);
    }
    jpeg_finish_compress(&info);
    jpeg_destroy_compress(&info);
    *out = buffer;
    *outLen = (uint32_t)length;
    return SOLRIRIA_OK;
}

int SOLRIRIA_JPG_Decode(const uint8_t *in, uint32_t inLen, uint8_t **raw, uint32_t *width,
                        uint32_t *height, uint8_t *bpp)
{
    if (!in || inLen == 0 || !raw || !width || !height || !bpp)
        return SOLRIRIA_ERROR_INVALID_PARAMETERS;
    if (inLen < 3 || in[0] != 0xFF || in[1] != 0xD8 || in[2] != 0xFF)
        return SOLRIRIA_ERROR_UNKNOWN_FORMAT;

    struct jpeg_decompress_struct info;
    JpegError error;
    uint8_t *volatile pixels = NULL;
    info.err = jpeg_std_error(&error.manager);
    error.manager.error_exit = jpegErrorExit;
    if (setjmp(error.jump))
    {
        jpeg_destroy_decompress(&info);
        free(pixels);
        return SOLRIRIA_ERROR_UNABLE_TO_DECODE_IMAGE;
    }
    jpeg_create_decompress(&info);
    jpeg_mem_src(&info, in, inLen);
    jpeg_read_header(&info, TRUE);
    if (info.num_components == 1)
        info.out_color_space = JCS_GRAYSCALE;
    else if (info.num_components == 3)
        info.out_color_space = JCS_RGB;
    else
    {
        jpeg_destroy_decompress(&info);
        return SOLRIRIA_ERROR_COLOR_SPACE_MODEL_UNSUPPORTED;
    }
    jpeg_start_decompress(&info);
    size_t stride = (size_t)info.output_width * info.output_components;
    pixels = malloc(stride * info.output_height);
    if (!pixels)
    {
        jpeg_destroy_decompress(&info);
        return SOLRIRIA_ERROR_MEMORY_ALLOCATION;
    }
    while (info.output_scanline < info.output_height)
    {
        JSAMPROW row = pixels + info.output_scanline * stride;
        jpeg_read_scanlines(&info, &row, 1);
    }
    jpeg_finish_decompress(&info);
    *raw = pixels;
    *width = info.output_width;
    *height = info.output_height;
    *bpp = (uint8_t)(info.output_components * 8);
    jpeg_destroy_decompress(&info);
    return SOLRIRIA_OK;
}

void SOLRIRIA_Free(void *p)
{
    free(p);
}
