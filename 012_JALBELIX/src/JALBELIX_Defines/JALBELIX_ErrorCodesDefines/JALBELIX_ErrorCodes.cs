/*
 * Result codes are sequential int values, not bits. Zero means no error, 1 to 10 and 30 to 40 name
 * specific failures, and 255 is the exception code.
 */
namespace JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines {
    public class JALBELIX_ErrorCodes {
        public const int JALBELIX_ERROR_CODE_NO_ERROR = 0;
        public const int JALBELIX_ERROR_CODE_USB_DRIVER = 1;
        public const int JALBELIX_ERROR_CODE_DEVICE_NOT_FOUND = 2;
        public const int JALBELIX_ERROR_CODE_USB_THREAD = 3;
        public const int JALBELIX_ERROR_CODE_PARAMETER = 4;
        public const int JALBELIX_ERROR_CODE_SCANNER_NOT_CONFIGURED = 5;
        public const int JALBELIX_ERROR_CODE_DEVICE_NOT_RESPONDING = 6;
        public const int JALBELIX_ERROR_CODE_SCANNER_COMMUNICATION = 7;
        public const int JALBELIX_ERROR_CODE_UNAVAILABLE_OPTION = 8;
        public const int JALBELIX_ERROR_CODE_INTERNAL = 9;
        public const int JALBELIX_ERROR_CODE_USB_FULLSPEED_NOT_SUPPORTED = 10;
        /// <summary>
        /// Numbering jumps from 10 to 30 here; no name in this class uses 11 to 29.
        /// </summary>
        public const int JALBELIX_ERROR_CODE_SPECIFIC_DLL_NOT_LOADED = 30;
        public const int JALBELIX_ERROR_CODE_METHOD_NOT_SUPPORTED = 31;
        public const int JALBELIX_ERROR_CODE_OBJECT_TYPE_NOT_SUPPORTED = 32;
        public const int JALBELIX_ERROR_CODE_SCAN_AREA_NOT_SUPPORTED = 33;
        public const int JALBELIX_ERROR_CODE_ACQUISITION_THREAD = 34;
        public const int JALBELIX_ERROR_CODE_ACQUISITION_ALREADY_STARTED = 35;
        public const int JALBELIX_ERROR_CODE_FEATURE_NOT_SUPPORTED = 36;
        public const int JALBELIX_ERROR_CODE_CURRENT_DEV_NOT_SET = 37;
        public const int JALBELIX_ERROR_CODE_MEMORY_ALLOCATION = 38;
        public const int JALBELIX_ERROR_CODE_GENERIC = 39;
        /// <summary>
        /// A catch-all code whose text is carried separately in
        /// JALBELIX_ERROR_CODE_EXCEPTION_STRING.
        /// </summary>
        public const int JALBELIX_ERROR_CODE_EXCEPTION = 255;
        /// <summary>
        /// Unlike the other codes, this one is static rather than const. Its value 40, the next
        /// after GENERIC at 39, can therefore be reassigned at run time and cannot be used as a
        /// case label in a switch.
        /// </summary>
        public static int JALBELIX_ERROR_CODE_OUTSIDE_ACQUISITION = 40;

        /// <summary>
        /// Holds the message that goes with JALBELIX_ERROR_CODE_EXCEPTION; it is null until
        /// something assigns it.
        /// </summary>
        public static string JALBELIX_ERROR_CODE_EXCEPTION_STRING;
    }
}
