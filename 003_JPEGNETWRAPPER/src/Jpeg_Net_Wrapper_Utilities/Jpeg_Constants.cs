/*
 * Integer constants shared with the native library: status codes from 0 to 14, the two supported
 * pixel depths and the lowest compression rate. Because they are const, their values are compiled
 * into the wrapper classes that copy them into static fields.
 */
namespace Jpeg_Net_Wrapper_Utilities
{
    public class Jpeg_Constants
    {
        /// <summary>
        /// Status codes returned by the native SOLRIRIA functions; zero means success and every
        /// other value is a failure reason.
        /// </summary>
        public const int SOLRIRIA_OK = 0;
        public const int SOLRIRIA_ERROR_INVALID_PARAMETERS = 1 ;
        public const int SOLRIRIA_ERROR_CREATE_JPEG_STREAM = 2 ;
        public const int SOLRIRIA_ERROR_UNSUPPORTED_BITSPERPIXEL = 3 ;
        public const int SOLRIRIA_ERROR_UNABLE_TO_CREATE_IMAGE = 4 ;
        public const int SOLRIRIA_ERROR_UNABLE_TO_CREATE_IMAGE_COMPONENT = 5 ;
        public const int SOLRIRIA_ERROR_MATRIX_MEMORY_ALLOCATION = 6 ;
        public const int SOLRIRIA_ERROR_UNABLE_TO_ENCODE_IMAGE = 7 ;
        public const int SOLRIRIA_ERROR_INITIALIZATION = 8 ;
        public const int SOLRIRIA_ERROR_UNABLE_TO_DECODE_IMAGE = 9 ;
        public const int SOLRIRIA_ERROR_MISSING_IMAGE_CHANNEL = 10 ;
        public const int SOLRIRIA_ERROR_COLOR_SPACE_MODEL_UNSUPPORTED = 11 ;
        public const int SOLRIRIA_ERROR_IRREGULAR_CHANNEL_GEOMETRY = 12 ;
        public const int SOLRIRIA_ERROR_MEMORY_ALLOCATION = 13 ;
        public const int SOLRIRIA_ERROR_UNKNOWN_FORMAT = 14 ;
        /// <summary>
        /// Bits per pixel: 8 means one byte per pixel and 24 means three bytes per pixel, which
        /// matches the bpp / 8 sizing used when decoding.
        /// </summary>
        public const int SOLRIRIA_8_BITS_PER_PIXEL = 8;
        public const int SOLRIRIA_24_BITS_PER_PIXEL = 24;
        /// <summary>
        /// This is the lowest rate the encoder's CompressionRate setter accepts, and the encoder's
        /// constructor uses it as the default.
        /// </summary>
        public const int SOLRIRIA_RATE_LOSSLESS = 1;
    }
}
