/*
 * Byte and uint codes for the LCD visual interface: display feature flags, IDs of preloaded
 * diagnostic and general messages, message-area selectors, custom-message limits, limit
 * directions, segmentation results and touchscreen button IDs. Preloaded message IDs share one
 * numbering without overlap: diagnostics use 5 to 16, and general messages use 17 to 31, 64 to 74,
 * 78 and 79. A single byte therefore identifies any preloaded message.
 */
namespace JALBELIX.JALBELIX_Defines.JALBELIX_VisualInterfaceLCDDefines
{
    /// <summary>
    /// Two single-bit feature flags, 1 and 2, which can be combined with OR.
    /// </summary>
    public class JALBELIX_DisplayFeatures
    {
        public const uint JALBELIX_VILCD_LF_INTERMEDIATE_LIMIT = 1;
        public const uint JALBELIX_VILCD_LF_LANGUAGE_SETTING = 2;
    }

    /// <summary>
    /// These IDs match diagnostic flags by name, but no single offset links the two sets. For
    /// example, flag 1 (bit 0) pairs with 5, while flag 131072 (bit 17) pairs with 14. Any
    /// translation between them needs an explicit table. Only twelve of the diagnostic flags have
    /// an LCD entry here.
    /// </summary>
    public class JALBELIX_PreloadedDiagnosticMessages
    {
        public const byte JALBELIX_VILCD_DIAGNOSTIC_SCANNER_SURFACE_NOT_NORMA = 5;
        public const byte JALBELIX_VILCD_DIAGNOSTIC_SCANNER_FAILURE = 6;
        public const byte JALBELIX_VILCD_DIAGNOSTIC_COMPOSITION_SLOW = 7;
        public const byte JALBELIX_VILCD_DIAGNOSTIC_FLAT_FINGER_SLIDING = 8;
        public const byte JALBELIX_VILCD_DIAGNOSTIC_EXT_LIGHT_TOO_STRONG = 9;
        public const byte JALBELIX_VILCD_DIAGNOSTIC_FINGER_OUT_OF_REGION_LEFT = 10;
        public const byte JALBELIX_VILCD_DIAGNOSTIC_FINGER_OUT_OF_REGION_RIGHT = 11;
        public const byte JALBELIX_VILCD_DIAGNOSTIC_FINGER_OUT_OF_REGION_TOP = 12;
        public const byte JALBELIX_VILCD_DIAGNOSTIC_FINGER_DISPLACED_DOWN = 13;
        public const byte JALBELIX_VILCD_DIAGNOSTIC_VSROLL_IMPROPER_ROLL = 14;
        public const byte JALBELIX_VILCD_DIAGNOSTIC_VSROLL_TOO_FAST_ROLL = 15;
        public const byte JALBELIX_VILCD_DIAGNOSTIC_VSROLL_TOO_NARROW_ROLL = 16;
    }

    /// <summary>
    /// General message IDs form two runs, 17 to 31 and 64 to 79. Within the second run, 75 to 77
    /// are not defined.
    /// </summary>
    public class JALBELIX_PreloadedGeneralMessages
    {
        public const byte JALBELIX_VILCD_MSG_ACQUISITION_PROGRESS = 17;
        public const byte JALBELIX_VILCD_MSG_ACQUISITION_STOPPED = 18;
        public const byte JALBELIX_VILCD_MSG_ACQUISITION_SUCCESSFUL = 19;
        public const byte JALBELIX_VILCD_MSG_AUTOACEPT_CONDITION_NO_SATISFIED = 20;
        public const byte JALBELIX_VILCD_MSG_AND_DIAG_EMPTY = 21;
        public const byte JALBELIX_VILCD_MSG_DIAG_PROGRESS_DONT_PUT_FINGER = 22;
        public const byte JALBELIX_VILCD_MSG_FINGER_INCLINATION_DETECTED = 23;
        public const byte JALBELIX_VILCD_MSG_INCOMPLETE_PATTERN_DETECTED = 24;
        public const byte JALBELIX_VILCD_MSG_INVALID_PATTERN_DETECTED = 25;
        public const byte JALBELIX_VILCD_MSG_NO_FINGERPRINT_DETECTED = 26;
        public const byte JALBELIX_VILCD_MSG_RELEASE_PEDAL = 27;
        public const byte JALBELIX_VILCD_MSG_ROTATION_NO_COMPLETED = 28;
        public const byte JALBELIX_VILCD_MSG_SEGMENTATION_FAILED = 29;
        public const byte JALBELIX_VILCD_MSG_SEGMENT_BOUNDING_PROBLEM = 30;
        public const byte JALBELIX_VILCD_MSG_SEQUENCE_CHECK_FAILED = 31;
        public const byte JALBELIX_VILCD_MSG_PREVIEW = 64;
        public const byte JALBELIX_VILCD_MSG_PROCESSING = 65;
        public const byte JALBELIX_VILCD_MSG_LEFT_RIGHT_MIXUP = 66;
        public const byte JALBELIX_VILCD_MSG_POSSIBLE_LEFT_RIGHT_MIXUP = 67;
        public const byte JALBELIX_VILCD_MSG_EVALUATE_THE_RESULT = 68;
        public const byte JALBELIX_VILCD_MSG_REPEATING = 69;
        public const byte JALBELIX_VILCD_MSG_SAVING_IMAGE = 70;
        public const byte JALBELIX_VILCD_MSG_AMBIGUOUS_SLAP = 71;
        public const byte JALBELIX_VILCD_MSG_INCOMPLETE_SLAP = 72;
        public const byte JALBELIX_VILCD_MSG_POSSIBLE_INCOMPLETE_SLAP = 73;
        public const byte JALBELIX_VILCD_MSG_ACQUISITION_TIME_OUT = 74;
        /// <summary>
        /// Dry and wet finger appear here as general messages, although their flags (16777216 and
        /// 33554432) sit among the diagnostic messages.
        /// </summary>
        public const byte JALBELIX_VILCD_MSG_DRY_FINGER = 78;
        public const byte JALBELIX_VILCD_MSG_WET_FINGER = 79;
    }

    /// <summary>
    /// Selects which area a preloaded message goes to: 0 for messages, 1 for diagnostics.
    /// </summary>
    public class JALBELIX_PreloadedMessagesArea
    {
        public const byte JALBELIX_VILCD_MSG_AREA = 0;
        public const byte JALBELIX_VILCD_DIAG_AREA = 1;
    }

    public class JALBELIX_CustomMessagesDefines
    {
        /// <summary>
        /// The length limit is a byte value of 15; the two type values, 0 and 1, pick an info or an
        /// error message.
        /// </summary>
        public const byte JALBELIX_VILCD_MAX_CUSTOM_MSG_LEN = 15;
        public const byte JALBELIX_VILCD_CUSTOM_MSG_TYPE_INFO_MSG = 0;
        public const byte JALBELIX_VILCD_CUSTOM_MSG_TYPE_ERROR_MSG = 1;
    }

    public class JALBELIX_LimitsDirection
    {
        /// <summary>
        /// The two directions are numbered 2 and 3, not 0 and 1, so a zero value matches neither of
        /// them.
        /// </summary>
        public const byte JALBELIX_VILCD_GREATER_THAN_LIMIT_DIRECTION = 2;
        public const byte JALBELIX_VILCD_SMALLER_THAN_LIMIT_DIRECTION = 3;
    }

    public class JALBELIX_SegmentationResultsValues
    {
        /// <summary>
        /// Four sequential states, not flags: 3 means unavailable, not OK combined with not OK.
        /// </summary>
        public const byte JALBELIX_VILCD_SEG_EMPTY = 0;
        public const byte JALBELIX_VILCD_SEG_OK = 1;
        public const byte JALBELIX_VILCD_SEG_NOT_OK = 2;
        public const byte JALBELIX_VILCD_SEG_UNAVAILABLE = 3;
    }

    public class JALBELIX_PressedButtonIDs
    {
        /// <summary>
        /// The button IDs are not sequential (24, 32, 7), so each must be compared exactly.
        /// </summary>
        public const byte JALBELIX_VILCD_TOUCHSCREEN_OK_BUTTON = 24;
        public const byte JALBELIX_VILCD_TOUCHSCREEN_REPEAT_BUTTON = 32;
        public const byte JALBELIX_VILCD_TOUCHSCREEN_START_BUTTON = 7;
    }
}
