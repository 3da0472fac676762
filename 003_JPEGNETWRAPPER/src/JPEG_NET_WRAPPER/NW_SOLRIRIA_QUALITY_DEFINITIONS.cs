/*
 * Inclusive bounds that the encoder's CompressionQuality setter checks JPEG quality against.
 */
namespace JPEG_NET_WRAPPER
{
    public class NW_SOLRIRIA_QUALITY_DEFINITIONS
    {
        public static ushort NW_SOLRIRIA_MIN_QUAL = 0;
        public static ushort NW_SOLRIRIA_MAX_QUAL = 100;
    }
}
