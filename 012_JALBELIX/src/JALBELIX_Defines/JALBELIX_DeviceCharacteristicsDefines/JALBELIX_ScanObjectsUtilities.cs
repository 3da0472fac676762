/*
 * Maps a scannable-object code, which names one finger, slap, palm, joint or photo placement, to
 * the biometric type bit it belongs to. The mapping is many-to-one: hand and finger drop out, so
 * the ten rolled-tip codes 75 to 84 all give 16384. Every code from 1 to 107 in
 * JALBELIX_ScannableObjects has its own case, and every nonzero type in
 * JALBELIX_ScannableBiometricTypes is produced by at least one code. The method keeps no state, so
 * calls can come in any order and the same code always gives the same type.
 */
namespace JALBELIX.JALBELIX_Defines.JALBELIX_DeviceCharacteristicsDefines {
    /// <summary>
    /// Holds one static method and no fields, so nothing carries over between calls. The result is
    /// always a single bit or zero, because every value returned is a power of two or 0. A caller
    /// can therefore test it against a mask of supported types with a bitwise AND, or OR several
    /// results together without one hiding another.
    /// </summary>
    public class JALBELIX_ScanObjectsUtilities {
        /// <summary>
        /// Objects not matched by any case, including zero and unknown codes, fall through to
        /// JALBELIX_SBT_NO_OBJECT_TYPE. Example: 13, rolled right middle, gives 1
        /// (ROLL_SINGLE_FINGER), and 22, four-finger left slap, gives 4 (FLAT_SLAP_4).
        /// </summary>
        public static uint JALBELIX_GetTypeFromObject(uint ObjToScan) {
            // The case labels are const uint values, so C# rejects the build if two of them are
            // equal. That check matters here because the object codes are not declared in numeric
            // order: 33 sits among the slaps, and 85 pairs with 34. Each case ends in its own
            // return, so no break is needed, and reordering the cases does not change any result.
            switch (ObjToScan) {
                // Flat single fingers, codes 1 to 10 (right hand then left), all give 2. For
                // example, 7, the flat left index, returns 2 just as 1, the flat right thumb,
                // does, so the result no longer says which finger was placed.
                case JALBELIX_ScannableObjects.JALBELIX_SO_FLAT_RIGHT_THUMB:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_FLAT_SINGLE_FINGER;

                case JALBELIX_ScannableObjects.JALBELIX_SO_FLAT_RIGHT_INDEX:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_FLAT_SINGLE_FINGER;

                case JALBELIX_ScannableObjects.JALBELIX_SO_FLAT_RIGHT_MIDDLE:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_FLAT_SINGLE_FINGER;

                case JALBELIX_ScannableObjects.JALBELIX_SO_FLAT_RIGHT_RING:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_FLAT_SINGLE_FINGER;

                case JALBELIX_ScannableObjects.JALBELIX_SO_FLAT_RIGHT_LITTLE:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_FLAT_SINGLE_FINGER;

                case JALBELIX_ScannableObjects.JALBELIX_SO_FLAT_LEFT_THUMB:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_FLAT_SINGLE_FINGER;

                case JALBELIX_ScannableObjects.JALBELIX_SO_FLAT_LEFT_INDEX:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_FLAT_SINGLE_FINGER;

                case JALBELIX_ScannableObjects.JALBELIX_SO_FLAT_LEFT_MIDDLE:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_FLAT_SINGLE_FINGER;

                case JALBELIX_ScannableObjects.JALBELIX_SO_FLAT_LEFT_RING:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_FLAT_SINGLE_FINGER;

                case JALBELIX_ScannableObjects.JALBELIX_SO_FLAT_LEFT_LITTLE:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_FLAT_SINGLE_FINGER;

                // Rolled fingers, codes 11 to 20, all give 1. Each code is its flat twin plus 10,
                // for example 16 rolled left thumb against 6 flat left thumb, yet the two groups
                // map to different types, 1 and 2.
                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLL_RIGHT_THUMB:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLL_SINGLE_FINGER;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLL_RIGHT_INDEX:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLL_SINGLE_FINGER;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLL_RIGHT_MIDDLE:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLL_SINGLE_FINGER;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLL_RIGHT_RING:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLL_SINGLE_FINGER;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLL_RIGHT_LITTLE:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLL_SINGLE_FINGER;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLL_LEFT_THUMB:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLL_SINGLE_FINGER;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLL_LEFT_INDEX:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLL_SINGLE_FINGER;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLL_LEFT_MIDDLE:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLL_SINGLE_FINGER;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLL_LEFT_RING:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLL_SINGLE_FINGER;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLL_LEFT_LITTLE:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLL_SINGLE_FINGER;

                // Slaps are split by finger count, not by hand. Code 21, two thumbs, gives 16 and
                // 33, two indexes, gives 256; the left and right pairs 22/23 and 24/25 each share
                // one result. Code 33 is matched here with the other slaps although its number
                // comes after the palm and photo codes.
                case JALBELIX_ScannableObjects.JALBELIX_SO_SLAP_2_THUMBS:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_FLAT_THUMBS_2;

                case JALBELIX_ScannableObjects.JALBELIX_SO_SLAP_2_INDEXES:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_FLAT_INDEXES_2;

                case JALBELIX_ScannableObjects.JALBELIX_SO_SLAP_4_LEFT:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_FLAT_SLAP_4;

                case JALBELIX_ScannableObjects.JALBELIX_SO_SLAP_4_RIGHT:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_FLAT_SLAP_4;

                case JALBELIX_ScannableObjects.JALBELIX_SO_SLAP_2_LEFT:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_FLAT_SLAP_2;

                case JALBELIX_ScannableObjects.JALBELIX_SO_SLAP_2_RIGHT:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_FLAT_SLAP_2;

                // Palms come in left/right pairs, 26/27, 28/29 and 30/31, each pair sharing one
                // type. Upper half palm gives 64 and lower half gives 32, so the type values run
                // the other way from the object codes, where upper comes first.
                case JALBELIX_ScannableObjects.JALBELIX_SO_UPPER_HALF_PALM_LEFT:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_FLAT_UPPER_HALF_PALM;

                case JALBELIX_ScannableObjects.JALBELIX_SO_UPPER_HALF_PALM_RIGHT:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_FLAT_UPPER_HALF_PALM;

                case JALBELIX_ScannableObjects.JALBELIX_SO_LOWER_HALF_PALM_LEFT:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_FLAT_LOWER_HALF_PALM;

                case JALBELIX_ScannableObjects.JALBELIX_SO_LOWER_HALF_PALM_RIGHT:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_FLAT_LOWER_HALF_PALM;

                case JALBELIX_ScannableObjects.JALBELIX_SO_WRITER_PALM_LEFT:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_FLAT_WRITER_PALM;

                case JALBELIX_ScannableObjects.JALBELIX_SO_WRITER_PALM_RIGHT:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_FLAT_WRITER_PALM;

                // Photo is code 32 but returns 2147483648, bit 31, which is why the return type is
                // uint; that value would not fit in an int.
                case JALBELIX_ScannableObjects.JALBELIX_SO_PHOTO:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_PHOTO;

                // Hypothenar codes 106 and 107 give 131072, and thenar codes 34 (right) and 85
                // (left) give 512. The left thenar code sits alone between the rolled-tip block
                // ending at 84 and the rolled-up block starting at 86. It is matched by its own
                // constant here, so no range test is involved.
                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_HYPOTHENAR_LEFT:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_HYPOTHENAR;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_HYPOTHENAR_RIGHT:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_HYPOTHENAR;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_THENAR_RIGHT:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_THENAR;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_THENAR_LEFT:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_THENAR;

                // Rolled joints, codes 35 to 44, give 1024. Within this ten-code block the first
                // five are the right hand, thumb to little, and the last five the left; for
                // example, 42 is the left middle.
                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_JOINT_RIGHT_THUMB:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_JOINT;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_JOINT_RIGHT_INDEX:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_JOINT;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_JOINT_RIGHT_MIDDLE:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_JOINT;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_JOINT_RIGHT_RING:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_JOINT;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_JOINT_RIGHT_LITTLE:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_JOINT;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_JOINT_LEFT_THUMB:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_JOINT;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_JOINT_LEFT_INDEX:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_JOINT;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_JOINT_LEFT_MIDDLE:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_JOINT;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_JOINT_LEFT_RING:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_JOINT;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_JOINT_LEFT_LITTLE:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_JOINT;

                // Plain joints are grouped by the side in the name, not by the hand: codes 45 to
                // 54 give 2048 and 55 to 64 give 4096. For example, 60, the plain joint right side
                // of the left thumb, falls in the second block and returns 4096 even though the
                // finger is on the left hand.
                case JALBELIX_ScannableObjects.JALBELIX_SO_PLAIN_JOINT_LEFT_SIDE_RIGHT_THUMB:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_PLAIN_JOINT_LEFT_SIDE;

                case JALBELIX_ScannableObjects.JALBELIX_SO_PLAIN_JOINT_LEFT_SIDE_RIGHT_INDEX:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_PLAIN_JOINT_LEFT_SIDE;

                case JALBELIX_ScannableObjects.JALBELIX_SO_PLAIN_JOINT_LEFT_SIDE_RIGHT_MIDDLE:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_PLAIN_JOINT_LEFT_SIDE;

                case JALBELIX_ScannableObjects.JALBELIX_SO_PLAIN_JOINT_LEFT_SIDE_RIGHT_RING:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_PLAIN_JOINT_LEFT_SIDE;

                case JALBELIX_ScannableObjects.JALBELIX_SO_PLAIN_JOINT_LEFT_SIDE_RIGHT_LITTLE:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_PLAIN_JOINT_LEFT_SIDE;

                case JALBELIX_ScannableObjects.JALBELIX_SO_PLAIN_JOINT_LEFT_SIDE_LEFT_THUMB:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_PLAIN_JOINT_LEFT_SIDE;

                case JALBELIX_ScannableObjects.JALBELIX_SO_PLAIN_JOINT_LEFT_SIDE_LEFT_INDEX:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_PLAIN_JOINT_LEFT_SIDE;

                case JALBELIX_ScannableObjects.JALBELIX_SO_PLAIN_JOINT_LEFT_SIDE_LEFT_MIDDLE:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_PLAIN_JOINT_LEFT_SIDE;

                case JALBELIX_ScannableObjects.JALBELIX_SO_PLAIN_JOINT_LEFT_SIDE_LEFT_RING:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_PLAIN_JOINT_LEFT_SIDE;

                case JALBELIX_ScannableObjects.JALBELIX_SO_PLAIN_JOINT_LEFT_SIDE_LEFT_LITTLE:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_PLAIN_JOINT_LEFT_SIDE;

                // The right-side block mirrors the left-side block above: ten codes, 55 to 64, in
                // the same hand and finger order, all returning 4096.
                case JALBELIX_ScannableObjects.JALBELIX_SO_PLAIN_JOINT_RIGHT_SIDE_RIGHT_THUMB:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_PLAIN_JOINT_RIGHT_SIDE;

                case JALBELIX_ScannableObjects.JALBELIX_SO_PLAIN_JOINT_RIGHT_SIDE_RIGHT_INDEX:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_PLAIN_JOINT_RIGHT_SIDE;

                case JALBELIX_ScannableObjects.JALBELIX_SO_PLAIN_JOINT_RIGHT_SIDE_RIGHT_MIDDLE:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_PLAIN_JOINT_RIGHT_SIDE;

                case JALBELIX_ScannableObjects.JALBELIX_SO_PLAIN_JOINT_RIGHT_SIDE_RIGHT_RING:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_PLAIN_JOINT_RIGHT_SIDE;

                case JALBELIX_ScannableObjects.JALBELIX_SO_PLAIN_JOINT_RIGHT_SIDE_RIGHT_LITTLE:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_PLAIN_JOINT_RIGHT_SIDE;

                case JALBELIX_ScannableObjects.JALBELIX_SO_PLAIN_JOINT_RIGHT_SIDE_LEFT_THUMB:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_PLAIN_JOINT_RIGHT_SIDE;

                case JALBELIX_ScannableObjects.JALBELIX_SO_PLAIN_JOINT_RIGHT_SIDE_LEFT_INDEX:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_PLAIN_JOINT_RIGHT_SIDE;

                case JALBELIX_ScannableObjects.JALBELIX_SO_PLAIN_JOINT_RIGHT_SIDE_LEFT_MIDDLE:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_PLAIN_JOINT_RIGHT_SIDE;

                case JALBELIX_ScannableObjects.JALBELIX_SO_PLAIN_JOINT_RIGHT_SIDE_LEFT_RING:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_PLAIN_JOINT_RIGHT_SIDE;

                case JALBELIX_ScannableObjects.JALBELIX_SO_PLAIN_JOINT_RIGHT_SIDE_LEFT_LITTLE:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_PLAIN_JOINT_RIGHT_SIDE;

                // Joint centers, codes 65 to 74, give 8192; as with the other joint kinds,
                // right-hand and left-hand codes share one result.
                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_JOINT_CENTER_RIGHT_THUMB:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_JOINT_CENTER;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_JOINT_CENTER_RIGHT_INDEX:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_JOINT_CENTER;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_JOINT_CENTER_RIGHT_MIDDLE:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_JOINT_CENTER;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_JOINT_CENTER_RIGHT_RING:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_JOINT_CENTER;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_JOINT_CENTER_RIGHT_LITTLE:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_JOINT_CENTER;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_JOINT_CENTER_LEFT_THUMB:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_JOINT_CENTER;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_JOINT_CENTER_LEFT_INDEX:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_JOINT_CENTER;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_JOINT_CENTER_LEFT_MIDDLE:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_JOINT_CENTER;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_JOINT_CENTER_LEFT_RING:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_JOINT_CENTER;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_JOINT_CENTER_LEFT_LITTLE:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_JOINT_CENTER;

                // Rolled tips, codes 75 to 84, give 16384. Code 85, the next number, is the left
                // thenar handled earlier, not part of this block.
                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_TIP_RIGHT_THUMB:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_TIP;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_TIP_RIGHT_INDEX:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_TIP;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_TIP_RIGHT_MIDDLE:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_TIP;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_TIP_RIGHT_RING:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_TIP;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_TIP_RIGHT_LITTLE:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_TIP;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_TIP_LEFT_THUMB:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_TIP;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_TIP_LEFT_INDEX:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_TIP;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_TIP_LEFT_MIDDLE:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_TIP;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_TIP_LEFT_RING:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_TIP;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_TIP_LEFT_LITTLE:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_TIP;

                // Rolled up, codes 86 to 95, give 32768. The block starts at 86 because 85 is
                // taken by the left thenar, so every finger offset here is one higher than in the
                // rolled-tip block.
                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_UP_RIGHT_THUMB:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_UP;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_UP_RIGHT_INDEX:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_UP;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_UP_RIGHT_MIDDLE:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_UP;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_UP_RIGHT_RING:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_UP;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_UP_RIGHT_LITTLE:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_UP;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_UP_LEFT_THUMB:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_UP;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_UP_LEFT_INDEX:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_UP;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_UP_LEFT_MIDDLE:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_UP;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_UP_LEFT_RING:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_UP;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_UP_LEFT_LITTLE:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_UP;

                // Rolled down, codes 96 to 105, give 65536. Code 105, the left little finger, is
                // the last case, and 106 and 107 are covered by the hypothenar cases above.
                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_DOWN_RIGHT_THUMB:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_DOWN;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_DOWN_RIGHT_INDEX:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_DOWN;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_DOWN_RIGHT_MIDDLE:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_DOWN;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_DOWN_RIGHT_RING:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_DOWN;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_DOWN_RIGHT_LITTLE:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_DOWN;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_DOWN_LEFT_THUMB:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_DOWN;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_DOWN_LEFT_INDEX:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_DOWN;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_DOWN_LEFT_MIDDLE:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_DOWN;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_DOWN_LEFT_RING:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_DOWN;

                case JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_DOWN_LEFT_LITTLE:
                    return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_DOWN;
            }

            // Reached only by codes that no case matches, which means 0 and anything above 107.
            // The value 0 has no bits set, so a bitwise AND against any type mask gives 0 for such
            // input.
            return JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_NO_OBJECT_TYPE;
        }
    }
}
