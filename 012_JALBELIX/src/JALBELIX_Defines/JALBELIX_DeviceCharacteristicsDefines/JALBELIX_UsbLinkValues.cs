/*
 * USB link speeds are int codes: 0 for high speed and 1 for super speed.
 */
namespace JALBELIX.JALBELIX_Defines.JALBELIX_DeviceCharacteristicsDefines {
    public class JALBELIX_UsbLinkValues {
        public const int JALBELIX_USB_LINK_HIGH_SPEED = 0;
        public const int JALBELIX_USB_LINK_SUPER_SPEED = 1;
    }
}
