/*
 * Rotation choices are int codes 0 to 3, read as one choice rather than a mask, since 3 equals 1 |
 * 2.
 */
namespace JALBELIX.JALBELIX_Defines.JALBELIX_DeviceCharacteristicsDefines {
    public class JALBELIX_ImageRotationValues {
        public const int JALBELIX_IMG_ROTATE_NO = 0;
        public const int JALBELIX_IMG_ROTATE_90_CW = 1;
        public const int JALBELIX_IMG_ROTATE_90_CCW = 2;
        public const int JALBELIX_IMG_ROTATE_180 = 3;
    }
}
