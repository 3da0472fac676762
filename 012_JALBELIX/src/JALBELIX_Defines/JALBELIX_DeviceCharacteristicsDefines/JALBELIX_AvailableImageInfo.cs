/*
 * Three image-detail bits, 1, 2 and 4, which can be ORed together; a mask of 7 names all three.
 */
namespace JALBELIX.JALBELIX_Defines.JALBELIX_DeviceCharacteristicsDefines {
    public class JALBELIX_AvailableImageInfo {
        public const uint JALBELIX_AII_FINGERPRINT_SIZE = 1;
        public const uint JALBELIX_AII_FINGERPRINT_CONTRAST = 2;
        public const uint JALBELIX_AII_LOWER_HALF_PALM_COMPLETENESS = 4;
    }
}
