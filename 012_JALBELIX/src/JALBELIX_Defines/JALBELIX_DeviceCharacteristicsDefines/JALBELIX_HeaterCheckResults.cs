/*
 * Heater check results are plain int codes, 0 for OK and 1 for fail, not bit flags.
 */
namespace JALBELIX.JALBELIX_Defines.JALBELIX_DeviceCharacteristicsDefines {
    public class JALBELIX_HeaterCheckResults {
        public const int JALBELIX_HEATER_CHECK_RESULT_OK = 0;
        public const int JALBELIX_HEATER_CHECK_RESULT_FAIL = 1;
    }
}
