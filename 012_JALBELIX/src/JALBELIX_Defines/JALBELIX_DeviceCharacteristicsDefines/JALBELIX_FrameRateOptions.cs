/*
 * Frame-rate option bits 1 to 16, each a power of two and ORed into a uint mask.
 * ADAPT_ROLL_AREA_POSITION is 8 here, not the 0x80 used by the acquisition options.
 */
namespace JALBELIX.JALBELIX_Defines.JALBELIX_DeviceCharacteristicsDefines {
    public class JALBELIX_FrameRateOptions {
        public const uint JALBELIX_FRO_ROLL_AREA = 1;
        public const uint JALBELIX_FRO_FULL_RESOLUTION_MODE = 2;
        public const uint JALBELIX_FRO_FLAT_OBJECT_ON_ROLL_AREA = 4;
        public const uint JALBELIX_FRO_ADAPT_ROLL_AREA_POSITION = 8;
        public const uint JALBELIX_FRO_HIGH_RES_IN_PREVIEW = 16;
    }
}
