/*
 * Size limits as int: at most 127 plugged devices, 20 serial-number characters, and 512 characters
 * of device name and info.
 */
namespace JALBELIX.JALBELIX_Defines.JALBELIX_DeviceCharacteristicsDefines {
    public class JALBELIX_DeviceInfoConstants {
        public const int JALBELIX_MAX_PLUGGED_DEVICE_NUM = 127;
        public const int JALBELIX_MAX_SN_LENGTH = 20;
        public const int JALBELIX_MAX_CHARS_IN_DEVICE_NAME_AND_INFO = 512;
    }
}
