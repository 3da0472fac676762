/*
 * Pixel depths that the encoder's BitPerPixel setter accepts, narrowed from the integer constants
 * 8 and 24 to bytes.
 */
using Jpeg_Net_Wrapper_Utilities;

namespace JPEG_NET_WRAPPER
{
    public class NW_SOLRIRIA_PIXEL_DEPTH_DEFINITIONS
    {
        public static byte NW_SOLRIRIA_8_BITS_PER_PIXEL = Jpeg_Constants.SOLRIRIA_8_BITS_PER_PIXEL;
        public static byte NW_SOLRIRIA_24_BITS_PER_PIXEL = Jpeg_Constants.SOLRIRIA_24_BITS_PER_PIXEL;
    }
}
