/*
 * Holds a static, writable factor named for the rotation buffer.
 */
namespace RENMEVIO
{
    public class NW_IXMEZA_ROTATION_FACTOR
    {
        public static double NW_IXMEZA_ROTATION_BUFFER_FACTOR = 3.3;
    }
}
