/*
 * Diagnostic values are eight bits from 0x1 to 0x80, so all of them fit in one byte and several
 * can be set together. For example, 0x82 holds DISPLACED_UP and PRESS_FINGER_HARDER.
 */
namespace JALBELIX.JALBELIX_Defines.JALBELIX_DeviceCharacteristicsDefines {
    public class JALBELIX_HwAntifakeDiagnosticValues {
        public const uint JALBELIX_HW_ANTIFAKE_DIAGNOSTIC_FINGER_AREA_SMALL = 0x1;
        public const uint JALBELIX_HW_ANTIFAKE_DIAGNOSTIC_FINGER_DISPLACED_UP = 0x2;
        public const uint JALBELIX_HW_ANTIFAKE_DIAGNOSTIC_FINGER_DISPLACED_DOWN = 0x4;
        public const uint JALBELIX_HW_ANTIFAKE_DIAGNOSTIC_FINGER_DISPLACED_LEFT = 0x8;
        public const uint JALBELIX_HW_ANTIFAKE_DIAGNOSTIC_FINGER_DISPLACED_RIGHT = 0x10;
        /// <summary>
        /// Shift detected, 0x20, is its own bit, apart from the four direction bits 0x2 to 0x10.
        /// </summary>
        public const uint JALBELIX_HW_ANTIFAKE_DIAGNOSTIC_FINGER_SHIFT_DETECTED = 0x20;
        public const uint JALBELIX_HW_ANTIFAKE_DIAGNOSTIC_FINGER_REMOVED_TOO_EARLY = 0x40;
        public const uint JALBELIX_HW_ANTIFAKE_DIAGNOSTIC_PRESS_FINGER_HARDER = 0x80;
    }
}
