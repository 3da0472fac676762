/*
 * Device feature bits: seventeen consecutive powers of two from 1 to 65536, so a feature mask fits
 * in the low 17 bits of a uint. A feature is present when mask & flag is nonzero. For example, a
 * mask of 2052 holds 2048 and 4, which are UPDATE_BACKGROUND_IMAGE and 1000DPI_RESOLUTION.
 */
namespace JALBELIX.JALBELIX_Defines.JALBELIX_DeviceCharacteristicsDefines {
    public class JALBELIX_DeviceFeatures {
        public const uint JALBELIX_DF_MULTIPLE_USB_CONNECTIONS_ALLOWED = 1;
        public const uint JALBELIX_DF_AUTO_CAPTURE_BLOCKING = 2;
        public const uint JALBELIX_DF_1000DPI_RESOLUTION = 4;
        public const uint JALBELIX_DF_IMAGE_ROTATION = 8;
        public const uint JALBELIX_DF_PERMANENT_USER_DATA_STORAGE = 16;
        public const uint JALBELIX_DF_FRAME_RATE_SETTING = 32;
        public const uint JALBELIX_DF_FW_INFO_RETRIEVE = 64;
        public const uint JALBELIX_DF_ROLL_AREA_IQS = 128;
        public const uint JALBELIX_DF_ROLL_AREA_GA = 256;
        public const uint JALBELIX_DF_DRY_SKIN_IMG_ENHANCE = 512;
        public const uint JALBELIX_DF_ROLL_OBJECT_STRIPE = 1024;
        public const uint JALBELIX_DF_UPDATE_BACKGROUND_IMAGE = 2048;
        public const uint JALBELIX_DF_ENABLE_BLOCK_ROLL_COMPOSITION = 4096;
        public const uint JALBELIX_DF_USB_3_0_SUPPORT = 8192;
        /// <summary>
        /// Hardware and software antifake are separate bits, 16384 and 32768, so a mask can report
        /// either one alone or both.
        /// </summary>
        public const uint JALBELIX_DF_HW_ANTIFAKE = 16384;
        public const uint JALBELIX_DF_SW_ANTIFAKE = 32768;
        public const uint JALBELIX_DF_HEATER = 65536;
    }
}
