/*
 * LED mask bits, one per finger: the right hand uses bits 0 to 4 and the left hand bits 5 to 9,
 * then roll takes bit 10 and status bit 11. Masks are combined with OR to address several LEDs at
 * once. Colours are int values from 0 to 3, each used on its own rather than combined.
 */
namespace JALBELIX.JALBELIX_Defines.JALBELIX_VisualInterfaceLEDsDefines
{
    public class JALBELIX_LEDMaskValues
    {
        public const uint JALBELIX_VIL_THUMB_RIGHT = 1;
        public const uint JALBELIX_VIL_INDEX_RIGHT = 2;
        public const uint JALBELIX_VIL_MIDDLE_RIGHT = 4;
        public const uint JALBELIX_VIL_RING_RIGHT = 8;
        public const uint JALBELIX_VIL_LITTLE_RIGHT = 16;
        public const uint JALBELIX_VIL_THUMB_LEFT = 32;
        public const uint JALBELIX_VIL_INDEX_LEFT = 64;
        public const uint JALBELIX_VIL_MIDDLE_LEFT = 128;
        public const uint JALBELIX_VIL_RING_LEFT = 256;
        public const uint JALBELIX_VIL_LITTLE_LEFT = 512;
        public const uint JALBELIX_VIL_ROLL = 1024;
        public const uint JALBELIX_VIL_STATUS = 2048;
    }

    public class JALBELIX_LEDColors
    {
        public const int JALBELIX_COLOR_OFF = 0;
        public const int JALBELIX_COLOR_GREEN = 1;
        public const int JALBELIX_COLOR_RED = 2;
        public const int JALBELIX_COLOR_YELLOW = 3;
    }
}
