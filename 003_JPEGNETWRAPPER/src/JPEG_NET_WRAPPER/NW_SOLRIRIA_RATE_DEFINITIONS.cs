using Jpeg_Net_Wrapper_Utilities;

namespace JPEG_NET_WRAPPER
{
    public class NW_SOLRIRIA_RATE_DEFINITIONS
    {
        /// <summary>
        /// Valid CompressionRate values run from this value up to NW_SOLRIRIA_MAX_RATE inclusive.
        /// </summary>
        public static ushort NW_SOLRIRIA_RATE_LOSSLESS = Jpeg_Constants.SOLRIRIA_RATE_LOSSLESS;
        public static ushort NW_SOLRIRIA_MAX_RATE = 100;
    }
}
