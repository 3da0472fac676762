namespace RENMEVIO
{
    /// <summary>
    /// Values of the USB driver error code detail reported by the license USB scanner check.
    /// </summary>
    public class NW_IXMEZA_UsbDriverErrorCodeValues
    {
        /// <summary>
        /// Codes for UsbDriverErrorCodeDetail; they only matter when the license Result is 0.
        /// </summary>
        public const uint NoError = 0;
        public const uint UsbDriver = 1;
        public const uint UsbDeviceNotFound = 2;
    }
}
