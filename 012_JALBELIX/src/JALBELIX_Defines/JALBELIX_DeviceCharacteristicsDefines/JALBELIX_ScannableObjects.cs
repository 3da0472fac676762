/*
 * Object codes name one placement each (a finger, slap, palm, joint, tip or photo) as plain
 * sequential numbers rather than bits. The 108 constants use every value from 0 to 107 exactly
 * once, though not in declared order: 33 follows 25, and 85 sits beside 34.
 * JALBELIX_GetTypeFromObject turns each code into a JALBELIX_ScannableBiometricTypes bit, many
 * codes to one type.
 */
namespace JALBELIX.JALBELIX_Defines.JALBELIX_DeviceCharacteristicsDefines {
    /// <summary>
    /// Finger groups follow one pattern. Each block of ten lists the right hand, thumb to little,
    /// first and then the left, so code = block start + (0 for right, 5 for left) + finger (thumb 0
    /// to little 4). For example, rolled joint left middle is 35 + 5 + 2 = 42.
    /// </summary>
    public class JALBELIX_ScannableObjects {
        /// <summary>
        /// Uses the SBT prefix although it is an object code; it shares the value zero with
        /// JALBELIX_SBT_NO_OBJECT_TYPE.
        /// </summary>
        public const uint JALBELIX_SBT_NO_OBJECT = 0;
        /// <summary>
        /// Flat fingers take 1 to 10; for example, flat left middle is 1 + 5 + 2 = 8.
        /// </summary>
        public const uint JALBELIX_SO_FLAT_RIGHT_THUMB = 1;
        public const uint JALBELIX_SO_FLAT_RIGHT_INDEX = 2;
        public const uint JALBELIX_SO_FLAT_RIGHT_MIDDLE = 3;
        public const uint JALBELIX_SO_FLAT_RIGHT_RING = 4;
        public const uint JALBELIX_SO_FLAT_RIGHT_LITTLE = 5;
        public const uint JALBELIX_SO_FLAT_LEFT_THUMB = 6;
        public const uint JALBELIX_SO_FLAT_LEFT_INDEX = 7;
        public const uint JALBELIX_SO_FLAT_LEFT_MIDDLE = 8;
        public const uint JALBELIX_SO_FLAT_LEFT_RING = 9;
        public const uint JALBELIX_SO_FLAT_LEFT_LITTLE = 10;
        /// <summary>
        /// Rolled fingers take 11 to 20, each one its flat twin plus 10; rolled left ring is 19,
        /// against 9 for flat left ring.
        /// </summary>
        public const uint JALBELIX_SO_ROLL_RIGHT_THUMB = 11;
        public const uint JALBELIX_SO_ROLL_RIGHT_INDEX = 12;
        public const uint JALBELIX_SO_ROLL_RIGHT_MIDDLE = 13;
        public const uint JALBELIX_SO_ROLL_RIGHT_RING = 14;
        public const uint JALBELIX_SO_ROLL_RIGHT_LITTLE = 15;
        public const uint JALBELIX_SO_ROLL_LEFT_THUMB = 16;
        public const uint JALBELIX_SO_ROLL_LEFT_INDEX = 17;
        public const uint JALBELIX_SO_ROLL_LEFT_MIDDLE = 18;
        public const uint JALBELIX_SO_ROLL_LEFT_RING = 19;
        public const uint JALBELIX_SO_ROLL_LEFT_LITTLE = 20;
        /// <summary>
        /// Slaps take 21 to 25; the two-index slap is declared with them but has the value 33,
        /// after photo at 32.
        /// </summary>
        public const uint JALBELIX_SO_SLAP_2_THUMBS = 21;
        public const uint JALBELIX_SO_SLAP_4_LEFT = 22;
        public const uint JALBELIX_SO_SLAP_4_RIGHT = 23;
        public const uint JALBELIX_SO_SLAP_2_LEFT = 24;
        public const uint JALBELIX_SO_SLAP_2_RIGHT = 25;
        public const uint JALBELIX_SO_SLAP_2_INDEXES = 33;
        /// <summary>
        /// Palms take 26 to 31 in left/right pairs: upper half, then lower half, then writer palm.
        /// </summary>
        public const uint JALBELIX_SO_UPPER_HALF_PALM_LEFT = 26;
        public const uint JALBELIX_SO_UPPER_HALF_PALM_RIGHT = 27;
        public const uint JALBELIX_SO_LOWER_HALF_PALM_LEFT = 28;
        public const uint JALBELIX_SO_LOWER_HALF_PALM_RIGHT = 29;
        public const uint JALBELIX_SO_WRITER_PALM_LEFT = 30;
        public const uint JALBELIX_SO_WRITER_PALM_RIGHT = 31;
        /// <summary>
        /// Photo is 32, while its type value is bit 31, so the two numbers are unrelated.
        /// </summary>
        public const uint JALBELIX_SO_PHOTO = 32;
        /// <summary>
        /// The thenar pair is split: left is 85, between the rolled-tip and rolled-up blocks, while
        /// right is 34, just before the rolled joints.
        /// </summary>
        public const uint JALBELIX_SO_ROLLED_THENAR_LEFT = 85;
        public const uint JALBELIX_SO_ROLLED_THENAR_RIGHT = 34;
        /// <summary>
        /// Rolled joints take 35 to 44.
        /// </summary>
        public const uint JALBELIX_SO_ROLLED_JOINT_RIGHT_THUMB = 35;
        public const uint JALBELIX_SO_ROLLED_JOINT_RIGHT_INDEX = 36;
        public const uint JALBELIX_SO_ROLLED_JOINT_RIGHT_MIDDLE = 37;
        public const uint JALBELIX_SO_ROLLED_JOINT_RIGHT_RING = 38;
        public const uint JALBELIX_SO_ROLLED_JOINT_RIGHT_LITTLE = 39;
        public const uint JALBELIX_SO_ROLLED_JOINT_LEFT_THUMB = 40;
        public const uint JALBELIX_SO_ROLLED_JOINT_LEFT_INDEX = 41;
        public const uint JALBELIX_SO_ROLLED_JOINT_LEFT_MIDDLE = 42;
        public const uint JALBELIX_SO_ROLLED_JOINT_LEFT_RING = 43;
        public const uint JALBELIX_SO_ROLLED_JOINT_LEFT_LITTLE = 44;
        /// <summary>
        /// Plain joints take two blocks, left side 45 to 54 and right side 55 to 64. The side in
        /// the name is independent of the hand, so 60 is the right side of the left thumb.
        /// </summary>
        public const uint JALBELIX_SO_PLAIN_JOINT_LEFT_SIDE_RIGHT_THUMB = 45;
        public const uint JALBELIX_SO_PLAIN_JOINT_LEFT_SIDE_RIGHT_INDEX = 46;
        public const uint JALBELIX_SO_PLAIN_JOINT_LEFT_SIDE_RIGHT_MIDDLE = 47;
        public const uint JALBELIX_SO_PLAIN_JOINT_LEFT_SIDE_RIGHT_RING = 48;
        public const uint JALBELIX_SO_PLAIN_JOINT_LEFT_SIDE_RIGHT_LITTLE = 49;
        public const uint JALBELIX_SO_PLAIN_JOINT_LEFT_SIDE_LEFT_THUMB = 50;
        public const uint JALBELIX_SO_PLAIN_JOINT_LEFT_SIDE_LEFT_INDEX = 51;
        public const uint JALBELIX_SO_PLAIN_JOINT_LEFT_SIDE_LEFT_MIDDLE = 52;
        public const uint JALBELIX_SO_PLAIN_JOINT_LEFT_SIDE_LEFT_RING = 53;
        public const uint JALBELIX_SO_PLAIN_JOINT_LEFT_SIDE_LEFT_LITTLE = 54;
        public const uint JALBELIX_SO_PLAIN_JOINT_RIGHT_SIDE_RIGHT_THUMB = 55;
        public const uint JALBELIX_SO_PLAIN_JOINT_RIGHT_SIDE_RIGHT_INDEX = 56;
        public const uint JALBELIX_SO_PLAIN_JOINT_RIGHT_SIDE_RIGHT_MIDDLE = 57;
        public const uint JALBELIX_SO_PLAIN_JOINT_RIGHT_SIDE_RIGHT_RING = 58;
        public const uint JALBELIX_SO_PLAIN_JOINT_RIGHT_SIDE_RIGHT_LITTLE = 59;
        public const uint JALBELIX_SO_PLAIN_JOINT_RIGHT_SIDE_LEFT_THUMB = 60;
        public const uint JALBELIX_SO_PLAIN_JOINT_RIGHT_SIDE_LEFT_INDEX = 61;
        public const uint JALBELIX_SO_PLAIN_JOINT_RIGHT_SIDE_LEFT_MIDDLE = 62;
        public const uint JALBELIX_SO_PLAIN_JOINT_RIGHT_SIDE_LEFT_RING = 63;
        public const uint JALBELIX_SO_PLAIN_JOINT_RIGHT_SIDE_LEFT_LITTLE = 64;
        /// <summary>
        /// Joint centers take 65 to 74.
        /// </summary>
        public const uint JALBELIX_SO_ROLLED_JOINT_CENTER_RIGHT_THUMB = 65;
        public const uint JALBELIX_SO_ROLLED_JOINT_CENTER_RIGHT_INDEX = 66;
        public const uint JALBELIX_SO_ROLLED_JOINT_CENTER_RIGHT_MIDDLE = 67;
        public const uint JALBELIX_SO_ROLLED_JOINT_CENTER_RIGHT_RING = 68;
        public const uint JALBELIX_SO_ROLLED_JOINT_CENTER_RIGHT_LITTLE = 69;
        public const uint JALBELIX_SO_ROLLED_JOINT_CENTER_LEFT_THUMB = 70;
        public const uint JALBELIX_SO_ROLLED_JOINT_CENTER_LEFT_INDEX = 71;
        public const uint JALBELIX_SO_ROLLED_JOINT_CENTER_LEFT_MIDDLE = 72;
        public const uint JALBELIX_SO_ROLLED_JOINT_CENTER_LEFT_RING = 73;
        public const uint JALBELIX_SO_ROLLED_JOINT_CENTER_LEFT_LITTLE = 74;
        /// <summary>
        /// Rolled tips take 75 to 84; the next value, 85, is the left thenar above.
        /// </summary>
        public const uint JALBELIX_SO_ROLLED_TIP_RIGHT_THUMB = 75;
        public const uint JALBELIX_SO_ROLLED_TIP_RIGHT_INDEX = 76;
        public const uint JALBELIX_SO_ROLLED_TIP_RIGHT_MIDDLE = 77;
        public const uint JALBELIX_SO_ROLLED_TIP_RIGHT_RING = 78;
        public const uint JALBELIX_SO_ROLLED_TIP_RIGHT_LITTLE = 79;
        public const uint JALBELIX_SO_ROLLED_TIP_LEFT_THUMB = 80;
        public const uint JALBELIX_SO_ROLLED_TIP_LEFT_INDEX = 81;
        public const uint JALBELIX_SO_ROLLED_TIP_LEFT_MIDDLE = 82;
        public const uint JALBELIX_SO_ROLLED_TIP_LEFT_RING = 83;
        public const uint JALBELIX_SO_ROLLED_TIP_LEFT_LITTLE = 84;
        /// <summary>
        /// Rolled up takes 86 to 95, one place later than a plain ten-block sequence would give
        /// because the left thenar holds 85.
        /// </summary>
        public const uint JALBELIX_SO_ROLLED_UP_RIGHT_THUMB = 86;
        public const uint JALBELIX_SO_ROLLED_UP_RIGHT_INDEX = 87;
        public const uint JALBELIX_SO_ROLLED_UP_RIGHT_MIDDLE = 88;
        public const uint JALBELIX_SO_ROLLED_UP_RIGHT_RING = 89;
        public const uint JALBELIX_SO_ROLLED_UP_RIGHT_LITTLE = 90;
        public const uint JALBELIX_SO_ROLLED_UP_LEFT_THUMB = 91;
        public const uint JALBELIX_SO_ROLLED_UP_LEFT_INDEX = 92;
        public const uint JALBELIX_SO_ROLLED_UP_LEFT_MIDDLE = 93;
        public const uint JALBELIX_SO_ROLLED_UP_LEFT_RING = 94;
        public const uint JALBELIX_SO_ROLLED_UP_LEFT_LITTLE = 95;
        /// <summary>
        /// Rolled down takes 96 to 105.
        /// </summary>
        public const uint JALBELIX_SO_ROLLED_DOWN_RIGHT_THUMB = 96;
        public const uint JALBELIX_SO_ROLLED_DOWN_RIGHT_INDEX = 97;
        public const uint JALBELIX_SO_ROLLED_DOWN_RIGHT_MIDDLE = 98;
        public const uint JALBELIX_SO_ROLLED_DOWN_RIGHT_RING = 99;
        public const uint JALBELIX_SO_ROLLED_DOWN_RIGHT_LITTLE = 100;
        public const uint JALBELIX_SO_ROLLED_DOWN_LEFT_THUMB = 101;
        public const uint JALBELIX_SO_ROLLED_DOWN_LEFT_INDEX = 102;
        public const uint JALBELIX_SO_ROLLED_DOWN_LEFT_MIDDLE = 103;
        public const uint JALBELIX_SO_ROLLED_DOWN_LEFT_RING = 104;
        public const uint JALBELIX_SO_ROLLED_DOWN_LEFT_LITTLE = 105;
        /// <summary>
        /// The hypothenar pair ends the list at 106 and 107 with left first, the reverse of the
        /// thenar pair, where right has the lower code.
        /// </summary>
        public const uint JALBELIX_SO_ROLLED_HYPOTHENAR_LEFT = 106;
        public const uint JALBELIX_SO_ROLLED_HYPOTHENAR_RIGHT = 107;
    }
}
