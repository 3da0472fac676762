/*
 * Exposes the native library's status codes under wrapper names, copying each one from
 * Jpeg_Constants when the class is first used. It adds one code, 255, together with a string field
 * for exception text. In these files the encoder and decoder read only NW_SOLRIRIA_OK. On any
 * other native result they throw an exception that carries the raw native code.
 */
using Jpeg_Net_Wrapper_Utilities;

namespace JPEG_NET_WRAPPER
{
    public class NW_SOLRIRIA_ERRORS
    {
        /// <summary>
        /// These are static fields rather than constants, so any caller can reassign them, and the
        /// encoder and decoder compare native results against the current value of NW_SOLRIRIA_OK.
        /// </summary>
        public static int NW_SOLRIRIA_OK = Jpeg_Constants.SOLRIRIA_OK;
        /// <summary>
        /// Values 1 to 14 mirror the native failure codes one for one, so a code taken from a
        /// thrown message can be matched against these fields.
        /// </summary>
        public static int NW_SOLRIRIA_ERROR_INVALID_PARAMETERS = Jpeg_Constants.SOLRIRIA_ERROR_INVALID_PARAMETERS;
        public static int NW_SOLRIRIA_ERROR_CREATE_JPEG_STREAM = Jpeg_Constants.SOLRIRIA_ERROR_CREATE_JPEG_STREAM;
        public static int NW_SOLRIRIA_ERROR_UNSUPPORTED_BITSPERPIXEL = Jpeg_Constants.SOLRIRIA_ERROR_UNSUPPORTED_BITSPERPIXEL;
        public static int NW_SOLRIRIA_ERROR_UNABLE_TO_CREATE_IMAGE = Jpeg_Constants.SOLRIRIA_ERROR_UNABLE_TO_CREATE_IMAGE;
        public static int NW_SOLRIRIA_ERROR_UNABLE_TO_CREATE_IMAGE_COMPONENT = Jpeg_Constants.SOLRIRIA_ERROR_UNABLE_TO_CREATE_IMAGE_COMPONENT;
        public static int NW_SOLRIRIA_ERROR_MATRIX_MEMORY_ALLOCATION = Jpeg_Constants.SOLRIRIA_ERROR_MATRIX_MEMORY_ALLOCATION;
        public static int NW_SOLRIRIA_ERROR_UNABLE_TO_ENCODE_IMAGE = Jpeg_Constants.SOLRIRIA_ERROR_UNABLE_TO_ENCODE_IMAGE;
        public static int NW_SOLRIRIA_ERROR_INITIALIZATION = Jpeg_Constants.SOLRIRIA_ERROR_INITIALIZATION;
        public static int NW_SOLRIRIA_ERROR_UNABLE_TO_DECODE_IMAGE = Jpeg_Constants.SOLRIRIA_ERROR_UNABLE_TO_DECODE_IMAGE;
        public static int NW_SOLRIRIA_ERROR_MISSING_IMAGE_CHANNEL = Jpeg_Constants.SOLRIRIA_ERROR_MISSING_IMAGE_CHANNEL;
        public static int NW_SOLRIRIA_ERROR_COLOR_SPACE_MODEL_UNSUPPORTED = Jpeg_Constants.SOLRIRIA_ERROR_COLOR_SPACE_MODEL_UNSUPPORTED;
        public static int NW_SOLRIRIA_ERROR_IRREGULAR_CHANNEL_GEOMETRY = Jpeg_Constants.SOLRIRIA_ERROR_IRREGULAR_CHANNEL_GEOMETRY;
        public static int NW_SOLRIRIA_ERROR_MEMORY_ALLOCATION = Jpeg_Constants.SOLRIRIA_ERROR_MEMORY_ALLOCATION;
        public static int NW_SOLRIRIA_ERROR_UNKNOWN_FORMAT = Jpeg_Constants.SOLRIRIA_ERROR_UNKNOWN_FORMAT;
        /// <summary>
        /// 255 lies outside the range 0 to 14 listed in Jpeg_Constants, so it cannot be confused
        /// with a status that is listed there.
        /// </summary>
        public static int NW_SOLRIRIA_ERROR_EXCEPTION = 255;
        /// <summary>
        /// Starts as null and holds text only once some caller assigns it.
        /// </summary>
        public static string NW_SOLRIRIA_ERROR_EXCEPTION_STRING;
    }
}
