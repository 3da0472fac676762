/*
 * Biometric type bits: each is a power of two except NO_OBJECT_TYPE at 0, so types can be ORed
 * into one uint mask, and JALBELIX_GetTypeFromObject returns exactly one of them. The values are
 * not listed in numeric order; for example, INDEXES_2 is 256 while LOWER_HALF_PALM is 32.
 */
namespace JALBELIX.JALBELIX_Defines.JALBELIX_DeviceCharacteristicsDefines {
    public class JALBELIX_ScannableBiometricTypes {
        public const uint JALBELIX_SBT_NO_OBJECT_TYPE = 0;
        public const uint JALBELIX_SBT_ROLL_SINGLE_FINGER = 1;
        public const uint JALBELIX_SBT_FLAT_SINGLE_FINGER = 2;
        public const uint JALBELIX_SBT_FLAT_SLAP_4 = 4;
        public const uint JALBELIX_SBT_FLAT_SLAP_2 = 8;
        public const uint JALBELIX_SBT_FLAT_THUMBS_2 = 16;
        public const uint JALBELIX_SBT_FLAT_INDEXES_2 = 256;
        public const uint JALBELIX_SBT_FLAT_LOWER_HALF_PALM = 32;
        public const uint JALBELIX_SBT_FLAT_UPPER_HALF_PALM = 64;
        public const uint JALBELIX_SBT_FLAT_WRITER_PALM = 128;
        public const uint JALBELIX_SBT_ROLLED_THENAR = 512;
        public const uint JALBELIX_SBT_ROLLED_JOINT = 1024;
        public const uint JALBELIX_SBT_PLAIN_JOINT_LEFT_SIDE = 2048;
        public const uint JALBELIX_SBT_PLAIN_JOINT_RIGHT_SIDE = 4096;
        public const uint JALBELIX_SBT_ROLLED_JOINT_CENTER = 8192;
        public const uint JALBELIX_SBT_ROLLED_TIP = 16384;
        public const uint JALBELIX_SBT_ROLLED_UP = 32768;
        public const uint JALBELIX_SBT_ROLLED_DOWN = 65536;
        public const uint JALBELIX_SBT_ROLLED_HYPOTHENAR = 131072;
        /// <summary>
        /// PHOTO is 2147483648, bit 31, the top bit of a uint; it would not fit in an int.
        /// </summary>
        public const uint JALBELIX_SBT_PHOTO = 2147483648;
    }
}
