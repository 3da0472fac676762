/*
 * Threshold presets are high 100, medium 90 and low 70, so a stricter preset has a larger number;
 * 150 is the named maximum.
 */
namespace JALBELIX.JALBELIX_Defines.JALBELIX_DeviceCharacteristicsDefines {
    public class JALBELIX_HwAntifakeStrictnessThresholds {
        public const int JALBELIX_HW_ANTIFAKE_THRESHOLD_HIGH_STRICTNESS = 100;
        public const int JALBELIX_HW_ANTIFAKE_THRESHOLD_MEDIUM_STRICTNESS = 90;
        public const int JALBELIX_HW_ANTIFAKE_THRESHOLD_LOW_STRICTNESS = 70;
        public const int JALBELIX_HW_ANTIFAKE_THRESHOLD_MAX = 150;
    }
}
