/*
 * Algorithm codes that the encoder and decoder CompressionAlgorithm setters accept.
 */
namespace JPEG_NET_WRAPPER
{
    public class NW_SOLRIRIA_ALGORITHMS_DEFINITIONS
    {
        public static int NW_SOLRIRIA_COMP_ALG_JPEG2000 = 1;
        public static int NW_SOLRIRIA_COMP_ALG_JPG = 2;
    }
}
