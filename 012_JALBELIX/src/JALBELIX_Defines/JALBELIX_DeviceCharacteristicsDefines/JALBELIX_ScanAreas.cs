/*
 * Scan-area bits: 1 to 16 cover the full frame and the roll areas, and PHOTO sits at 268435456,
 * bit 28, far above the rest.
 */
namespace JALBELIX.JALBELIX_Defines.JALBELIX_DeviceCharacteristicsDefines {
    public class JALBELIX_ScanAreas {
        public const uint JALBELIX_SA_FULL_FRAME = 1;
        public const uint JALBELIX_SA_ROLL_IQS = 2;
        public const uint JALBELIX_SA_ROLL_GA = 4;
        public const uint JALBELIX_SA_ROLL_THENAR = 8;
        public const uint JALBELIX_SA_ROLL_JOINT = 16;
        public const uint JALBELIX_SA_PHOTO = 268435456;
    }
}
