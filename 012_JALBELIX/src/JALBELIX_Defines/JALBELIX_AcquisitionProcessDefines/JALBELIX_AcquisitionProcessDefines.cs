/*
 * Constants for the acquisition process: event codes, event-info flags and diagnostic flags as
 * uint values, plus auto-capture phase numbers as int. Every uint value in this file is a single
 * power of two, so several can be joined with bitwise OR and each one tested with (value & flag)
 * != 0. The phase values are a plain sequence from 0 to 3, so they are compared for equality and
 * not combined.
 */
namespace JALBELIX.JALBELIX_Defines.JALBELIX_AcquisitionProcessDefines
{
    /// <summary>
    /// The five event codes take bits 0 to 4, so one uint can carry more than one event at once.
    /// </summary>
    public class JALBELIX_AcquisitionEvents
    {
        public const uint JALBELIX_AE_SCANNER_STARTED = 1;
        public const uint JALBELIX_AE_VALID_FRAME_ACQUIRED = 2;
        public const uint JALBELIX_AE_PREVIEW_PHASE_END = 4;
        public const uint JALBELIX_AE_ACQUISITION_END = 8;
        public const uint JALBELIX_AE_ACQUISITION_ERROR = 16;
    }

    /// <summary>
    /// These info flags reuse the values 1 to 8, so they overlap the event codes numerically and
    /// must only be read from an event-info value.
    /// </summary>
    public class JALBELIX_EventInfo
    {
        public const uint JALBELIX_EI_ACQUISITION_PHASE = 1;
        public const uint JALBELIX_EI_STOP_TYPE = 2;
        public const uint JALBELIX_EI_PREVIEW_RES = 4;
        public const uint JALBELIX_EI_ACQUISITION_TIMEOUT = 8;
    }

    /// <summary>
    /// Diagnostic bits 0 to 9 and 17 to 31 are defined here, with bits 10 to 16 and 26 left
    /// unassigned. The values are listed out of bit order, so check for a clash before adding a new
    /// one.
    /// </summary>
    public class JALBELIX_DiagnosticMessages
    {
        public const uint JALBELIX_DM_SCANNER_SURFACE_NOT_NORMA = 1;
        public const uint JALBELIX_DM_SCANNER_FAILURE = 2;
        public const uint JALBELIX_DM_COMPOSITION_SLOW = 4;
        public const uint JALBELIX_DM_FLAT_FINGER_SLIDING = 8;
        public const uint JALBELIX_DM_EXT_LIGHT_TOO_STRONG = 16;
        public const uint JALBELIX_DM_FLAT_FINGER_OUT_OF_REGION_LEFT = 32;
        public const uint JALBELIX_DM_FLAT_FINGER_OUT_OF_REGION_RIGHT = 64;
        public const uint JALBELIX_DM_FLAT_FINGER_OUT_OF_REGION_TOP = 128;
        public const uint JALBELIX_DM_FLAT_FINGER_DISPLACED_DOWN = 256;
        public const uint JALBELIX_DM_FAKE_FINGER_DETECTED_AUTO_CAPTURE_BLOCKED = 512;
        public const uint JALBELIX_DM_VSROLL_IMPROPER_ROLL = 131072;
        public const uint JALBELIX_DM_VSROLL_TOO_FAST_ROLL = 262144;
        public const uint JALBELIX_DM_VSROLL_TOO_NARROW_ROLL = 524288;
        public const uint JALBELIX_DM_VSROLL_OUTSIDE_BORDER_LEFT = 1048576;
        public const uint JALBELIX_DM_VSROLL_OUTSIDE_BORDER_RIGHT = 2097152;
        public const uint JALBELIX_DM_VSROLL_OUTSIDE_BORDER_TOP = 4194304;
        public const uint JALBELIX_DM_VSROLL_DISPLACED_DOWN = 8388608;
        public const uint JALBELIX_DM_VSROLL_ROLL_DIRECTION_RIGHT = 1073741824;
        /// <summary>
        /// 2147483648 is bit 31, one more than int.MaxValue, so this group must stay uint.
        /// </summary>
        public const uint JALBELIX_DM_VSROLL_ROLL_DIRECTION_LEFT = 2147483648;
        public const uint JALBELIX_DM_DRY_FINGER = 16777216;
        public const uint JALBELIX_DM_WET_FINGER = 33554432;
        public const uint JALBELIX_DM_TOO_SHORT_VERTICAL_ROLL = 536870912;
        public const uint JALBELIX_DM_VSROLL_ROLL_DIRECTION_DOWN = 134217728;
        public const uint JALBELIX_DM_VSROLL_ROLL_DIRECTION_UP = 268435456;
    }

    /// <summary>
    /// These are int, unlike the uint groups above, and each value names one phase rather than a
    /// bit.
    /// </summary>
    public class JALBELIX_AutoCapturePhase
    {
        public const int JALBELIX_ACP_OFF = 0;
        public const int JALBELIX_ACP_WAIT_FINGER = 1;
        public const int JALBELIX_ACP_SELECT_IMAGE = 2;
        public const int JALBELIX_ACP_BEST_IMAGE_STOP = 3;
    }
}
