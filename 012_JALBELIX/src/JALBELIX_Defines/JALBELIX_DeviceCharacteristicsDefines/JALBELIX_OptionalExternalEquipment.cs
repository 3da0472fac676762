/*
 * External equipment bits 1 to 8, ORed into a uint; for example, 5 means pedal plus VUI LED.
 */
namespace JALBELIX.JALBELIX_Defines.JALBELIX_DeviceCharacteristicsDefines {
    public class JALBELIX_OptionalExternalEquipment {
        public const uint JALBELIX_OED_PEDAL = 1;
        public const uint JALBELIX_OED_SOUND = 2;
        public const uint JALBELIX_OED_VUI_LED = 4;
        public const uint JALBELIX_OED_VUI_LCD = 8;
    }
}
