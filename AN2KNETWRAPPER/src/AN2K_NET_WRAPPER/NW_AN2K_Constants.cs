namespace AN2K_NET_WRAPPER
{
    /// <summary>
    /// Return codes of the record functions. A caught exception gives NW_AN2K_DLL_EXCEPTION, with
    /// its message in NW_AN2K_DLL_EXCEPTION_STRING.
    /// </summary>
    public class NW_AN2K_ERRORS
    {
        public const int NW_AN2K_DLL_NO_ERROR = 0;
        public const int NW_AN2K_DLL_BAD_PARAMETER = 1;
        public const int NW_AN2K_DLL_MEMORY = 2;
        public const int NW_AN2K_DLL_EXCEPTION = 3;
        /// <summary>
        /// The message of the last exception caught; the next one overwrites it.
        /// </summary>
        public static string NW_AN2K_DLL_EXCEPTION_STRING;
    }

    /// <summary>
    /// Record types and field numbers.
    /// </summary>
    public class NW_AN2K_KEYWORDS
    {
        public const int RECORD_TYPE_ID_2 = 2;
        public const int RECORD_TYPE_ID_2_FIELD_IDC = 2;
    }

    /// <summary>
    /// Values of field 1.002 VER.
    /// </summary>
    public class NW_AN2K_VERSIONS
    {
        /// <summary>ANSI/NIST-ITL 1-2000.</summary>
        public const string NW_VERSION_0400 = "0400";
    }

    /// <summary>
    /// Finger position codes (FGP) of the ANSI/NIST finger position table.
    /// </summary>
    public class NW_AN2K_FINGER_POSITIONS
    {
        public const string NW_ETFS_14_FGP_UNKNOWN = "0";
        public const string NW_ETFS_14_FGP_RIGHT_THUMB = "1";
        public const string NW_ETFS_14_FGP_RIGHT_INDEX = "2";
        public const string NW_ETFS_14_FGP_RIGHT_MIDDLE = "3";
        public const string NW_ETFS_14_FGP_RIGHT_RING = "4";
        public const string NW_ETFS_14_FGP_RIGHT_LITTLE = "5";
        public const string NW_ETFS_14_FGP_LEFT_THUMB = "6";
        public const string NW_ETFS_14_FGP_LEFT_INDEX = "7";
        public const string NW_ETFS_14_FGP_LEFT_MIDDLE = "8";
        public const string NW_ETFS_14_FGP_LEFT_RING = "9";
        public const string NW_ETFS_14_FGP_LEFT_LITTLE = "10";
        public const string NW_ETFS_14_FGP_PLAIN_RIGHT_THUMB = "11";
        public const string NW_ETFS_14_FGP_PLAIN_LEFT_THUMB = "12";
        public const string NW_ETFS_14_FGP_RIGHT_4_FING = "13";
        public const string NW_ETFS_14_FGP_LEFT_4_FING = "14";
        public const string NW_ETFS_14_FGP_2_THUMBS = "15";
    }

    /// <summary>
    /// Amputation codes (ABC) of the AMP fields.
    /// </summary>
    public class NW_AN2K_AMPUTATION_CODES
    {
        public const string NW_UNABLE_TO_PRINT = "UP";
    }

    /// <summary>
    /// Impression types (IMP).
    /// </summary>
    public class NW_AN2K_IMPRESSION_CODES
    {
        public const int NW_ETFS_14_LIVE_SCAN_PLAN = 0;
        public const int NW_ETFS_14_LIVE_SCAN_ROLLED = 1;
    }

    /// <summary>
    /// Compression algorithms: the text of field 14.011 CGA, and the GCA byte of a Type-4 record.
    /// </summary>
    public class NW_AN2K_COMP_ALGORITHMS
    {
        public const string NW_COMP_WSQ = "WSQ20";
        /// <summary>Uncompressed pixels.</summary>
        public const string NW_COMP_NONE = "NONE";
        /// <summary>Lossless JPEG 2000.</summary>
        public const int NW_BIN_COMP_JPEG2KL = 5;
        /// <summary>Uncompressed pixels.</summary>
        public const int NW_BIN_COMP_NONE = 0;
    }

    /// <summary>
    /// Values of the ISR byte of a Type-4 record: 0 is the minimum scanning resolution, 1 the
    /// native one.
    /// </summary>
    public class NW_AN2K_TYPE_4_RESOLUTION_PARAMETERS
    {
        public const int NW_ETFS_TYPE4_MAX_RES_VAL = 1;
    }
}
