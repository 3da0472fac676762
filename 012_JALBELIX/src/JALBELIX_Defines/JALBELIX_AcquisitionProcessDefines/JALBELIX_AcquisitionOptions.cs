/*
 * Acquisition options as bit flags, each a distinct power of two from 0x1 to 0x400, so any set of
 * them can be ORed into one uint mask and tested with a bitwise AND.
 */
namespace JALBELIX.JALBELIX_Defines.JALBELIX_AcquisitionProcessDefines {
    public class JALBELIX_AcquisitionOptions {
        public const uint JALBELIX_AO_AUTOCAPTURE = 0x1;
        public const uint JALBELIX_AO_NO_ROLL_PREVIEW = 0x2;
        public const uint JALBELIX_AO_MANUAL_ROLL_PREVIEW_STOP = 0x4;
        public const uint JALBELIX_AO_ROLL_PREVIEW_TYPE = 0x8;
        public const uint JALBELIX_AO_FULL_RES_PREVIEW = 0x10;
        public const uint JALBELIX_AO_FLAT_SINGLE_FINGER_ON_ROLL_AREA = 0x20;
        public const uint JALBELIX_AO_HIGH_SPEED_PREVIEW = 0x40;
        public const uint JALBELIX_AO_ADAPT_ROLL_AREA_POSITION = 0x80;
        /// <summary>
        /// Forcing the roll left or right uses two separate bits, 0x100 and 0x200, so one mask can
        /// hold either, both or neither.
        /// </summary>
        public const uint JALBELIX_AO_FORCE_ROLL_TO_LEFT = 0x100;
        public const uint JALBELIX_AO_FORCE_ROLL_TO_RIGHT = 0x200;
        public const uint JALBELIX_AO_EXTERNAL_ROLL_COMPOSITION = 0x400;
    }
}
