using System;
using System.Runtime.InteropServices;

namespace GBFIR_NET_WRAPPER
{
    /// <summary>
    /// Return codes of function calls.
    /// </summary>
    public class GBFIR_ReturnCodes
    {
        /// <summary>The operation was successfully performed.</summary>
        public const int GBFIR_RET_SUCCESS = 0;
        /// <summary>One of the functions was called with one or more missing or  erroneous parameters. </summary>
        public const int GBFIR_RET_ERROR_PARAMETER = 1;
        /// <summary>This function can only be called if a FIR is defined. </summary>
        public const int GBFIR_RET_ERROR_FIR_UNDEFINED = 2;
        /// <summary>No memory could be allocated by the GBFIR library. </summary>
        public const int GBFIR_RET_ERROR_MEMORY = 3;
        /// <summary>The parser could not parse the supplied FIR correctly. </summary>
        public const int GBFIR_RET_ERROR_PARSING = 4;
    }

    /// <summary>
    /// Value Formats for Types parameter.
    /// </summary>
    public class GBFIR_Formats
    {
        /// <summary>Data must comply with ISO/IEC 19794-4:2005 standard. </summary>
        public const int GBFIR_FORMAT_ISO = 1;
        /// <summary>Data must comply with ANSI/INCITS 381-2004 standard. </summary>
        public const int GBFIR_FORMAT_ANSI = 2;
    }

    /// <summary>
    /// Miscellaneous constants.
    /// </summary>
    public class GBFIR_Constants
    {
        /// <summary>Length of CBEFF Product Identifier. </summary>
        public const int CBEFF_PRODUCT_ID_LEN = 4;
    }

    /// <summary>
    /// Scale unit codes.
    /// </summary>
    public class GBFIR_ScaleUnits
    {
       /// <summary>Pixel per inch. </summary>
      public const byte GBFIR_SU_PIXEL_PER_INCH = 0x01;
       /// <summary>Pixel per cm. </summary>
      public const byte GBFIR_SU_PIXEL_PER_CM = 0x02;
    }

    ///<summary>
    /// Compression algorithm codes.
    /// </summary>
    public class GBFIR_CompressionAlgorithms
    {
      /// <summary>No compression algorithm; image buffer begins with 0 pixel. </summary>
      public const byte GBFIR_CA_UNCOMPRESSED_NO_BIT_PACKING = 0x00;
      /// <summary>No compression; image buffer begins with a bit pad block. </summary>
      public const byte GBFIR_CA_UNCOMPRESSED_BIT_PACKED = 0x01;
      /// <summary>Wavelet Scalar Quantization Image Compression Algorithm. </summary>
      public const byte GBFIR_CA_COMPRESSED_WSQ = 0x02;
      /// <summary>JPEG Compression Algorithm. </summary>
      public const byte GBFIR_CA_COMPRESSED_JPEG = 0x03;
      /// <summary>JPEG 2000 Compression Algorithm. </summary>
      public const byte GBFIR_CA_COMPRESSED_JPEG2000 = 0x04;
      /// <summary>Portable Network Graphics Compression Algorithm. </summary>
      public const byte GBFIR_CA_PNG = 0x05;
    }

    /// <summary>
    /// Finger position codes.
    /// </summary>
    public class GBFIR_FingerPositions
    {
       /// <summary>Finger unknown. </summary>
       public const int GBFIR_FP_UNKNOWN = 0;
       /// <summary>Right thumb. </summary>
       public const int GBFIR_FP_RIGHT_THUMB = 1;
       /// <summary>Right index. </summary>
       public const int GBFIR_FP_RIGHT_INDEX = 2;
       /// <summary>Right middle finger. </summary>
       public const int GBFIR_FP_RIGHT_MIDDLE = 3;
       /// <summary>Right ring finger. </summary>
       public const int GBFIR_FP_RIGHT_RING = 4;
       /// <summary>Right little finger. </summary>
       public const int GBFIR_FP_RIGHT_LITTLE = 5;
       /// <summary>Left thumb. </summary>
       public const int GBFIR_FP_LEFT_THUMB = 6;
       /// <summary>Left index. </summary>
       public const int GBFIR_FP_LEFT_INDEX = 7;
       /// <summary>Left middle finger. </summary>
       public const int GBFIR_FP_LEFT_MIDDLE = 8;
       /// <summary>Left ring finger. </summary>
       public const int GBFIR_FP_LEFT_RING = 9;
       /// <summary>Left little finger. </summary>
       public const int GBFIR_FP_LEFT_LITTLE = 10;
       /// <summary> Right four fingers. </summary>
       public const int GBFIR_FP_RIGHT_FOUR_FINGERS = 13;
       /// <summary>Left four fingers. </summary>
       public const int GBFIR_FP_LEFT_FOUR_FINGERS = 14;
       /// <summary>Two thumbs. </summary>
       public const int GBFIR_FP_TWO_THUMBS = 15;
    }

    /// <summary>
    /// Palm Position Codes.
    /// </summary>
    public class GBFIR_Palmpositions
    {
       /// <summary>Unknown Palm. </summary>
       public const int GBFIR_PP_UNKNOWN_PALM = 20;
       /// <summary>Right Full Palm. </summary>
       public const int GBFIR_PP_RIGHT_FULL_PALM = 21;
       /// <summary>Right Writer's Palm. </summary>
       public const int GBFIR_PP_RIGHT_WRITERS_PALM = 22;
       /// <summary>Left Full Palm. </summary>
       public const int GBFIR_PP_LEFT_FULL_PALM = 23;
       /// <summary>Left Writer's Palm. </summary>
       public const int GBFIR_PP_LEFT_WRITERS_PALM = 24;
       /// <summary>Right Lower Palm. </summary>
       public const int GBFIR_PP_RIGHT_LOWER_PALM = 25;
       /// <summary>Right Upper Palm. </summary>
       public const int GBFIR_PP_RIGHT_UPPER_PALM = 26;
       /// <summary>Left Lower Palm. </summary>
       public const int GBFIR_PP_LEFT_LOWER_PALM = 27;
       /// <summary>Left Upper Palm. </summary>
       public const int GBFIR_PP_LEFT_UPPER_PALM = 28;
       /// <summary>Right Other Palm. </summary>
       public const int GBFIR_PP_RIGHT_OTHER = 29;
       /// <summary>Left Other Palm. </summary>
       public const int GBFIR_PP_LEFT_OTHER = 30;
       ///<summary>Right Interdigital Palm</summary>
       public const int GBFIR_PP_RIGHT_INTERDIGITAL = 31;
       ///<summary>Right Thenar Palm</summary>
       public const int GBFIR_PP_RIGHT_THENAR = 32;
       ///<summary>Right Hypothenar Palm</summary>
       public const int GBFIR_PP_RIGHT_HYPOTHENAR = 33;
       ///<summary>Left Interdigital Palm</summary>
       public const int GBFIR_PP_LEFT_INTERDIGITAL = 34;
       ///<summary>Left Thenar Palm</summary>
       public const int GBFIR_PP_LEFT_THENAR = 35;
       ///<summary>Left Hypothenar Palm</summary>
       public const int GBFIR_PP_LEFT_HYPOTHENAR = 36;
    }

    ///<summary>
    /// Impression type codes.
    /// </summary>
    public class GBFIR_ImpressionTypes
    {
       /// <summary>Live scan plain. </summary>
       public const int GBFIR_IT_LIVE_SCAN_PLAIN = 0;
       /// <summary>Live scan rolled. </summary>
       public const int GBFIR_IT_LIVE_SCAN_ROLLED = 1;
       /// <summary>Nonlive scan plain. </summary>
       public const int GBFIR_IT_NONLIVE_SCAN_PLAIN = 2;
       /// <summary>Nonlive scan rolled. </summary>
       public const int GBFIR_IT_NONLIVE_SCAN_ROLLED = 3;
       /// <summary>Latent palm impression. </summary>
       public const int GBFIR_IT_LATENT = 7;
       /// <summary>Swipe. </summary>
       public const int GBFIR_IT_SWIPE = 8;
       /// <summary>Live Scan Contactless. </summary>
       public const int GBFIR_IT_LIVE_SCAN_CONTACTLESS = 9;
    }
 
    /// <summary>
    /// Every import below is static and none takes or returns a handle, so all calls act on the one
    /// record the native library currently holds. Build, read and free steps must not interleave
    /// across threads or across two records at once.
    /// </summary>
    public class GBFIR_DllWrapper
    {
       /// <summary>
       /// Starts a new record from header fields. Type takes a GBFIR_Formats value. CBEFFProductId
       /// points at unmanaged memory of GBFIR_Constants.CBEFF_PRODUCT_ID_LEN bytes, which the
       /// caller allocates and releases. No calling convention is given, so the platform default
       /// for DllImport applies; the native exports must match it.
       /// </summary>
       [DllImport("GBFIR.dll", EntryPoint = "GBFIR_CreateFIR")]
        public static extern int GBFIR_CreateFIR(int Type, UInt16 ImageAcquisitionLevel, 
            IntPtr CBEFFProductId, UInt16 CaptureDeviceID, Byte ScaleUnits,
            UInt16 ScanResolutionH, UInt16 ScanResolutionV, UInt16 ImageResolutionH, 
            UInt16 ImageResolutionV, Byte PixelDepth, Byte ImageCompressionAlgorithm );


        /// <summary>
        /// Call after GBFIR_CreateFIR, once per image or view. ImageBuffer must stay fixed in
        /// memory for the whole call, either pinned or allocated with Marshal. BufferLen is its
        /// byte count. FingerPosition and ImpressionType take GBFIR_FingerPositions and
        /// GBFIR_ImpressionTypes codes. The compression, scale-unit and format codes are bytes,
        /// while these two codes are passed as int.
        /// </summary>
        [DllImport("GBFIR.dll", EntryPoint = "GBFIR_AddImageToFIR")]
        public static extern int GBFIR_AddImageToFIR(IntPtr ImageBuffer,
            int BufferLen, int ImageWidth, int ImageHeight, Byte CountView,
            Byte ViewNumber, int ImageQuality, int FingerPosition, int ImpressionType);

        /// <summary>
        /// Gives the byte size of the record as it stands now, so call it after the last
        /// GBFIR_AddImageToFIR. Adding an image afterwards makes an earlier size too small for the
        /// buffer.
        /// </summary>
        [DllImport("GBFIR.dll", EntryPoint = "GBFIR_GetFIRLen")]
        public static extern int GBFIR_GetFIRLen();

        /// <summary>
        /// No length is passed, so FIRBuffer must hold at least the count just returned by
        /// GBFIR_GetFIRLen. The native side cannot detect a smaller buffer.
        /// </summary>
        [DllImport("GBFIR.dll", EntryPoint = "GBFIR_WriteFIRToBuffer")]
        public static extern int GBFIR_WriteFIRToBuffer(IntPtr FIRBuffer);

        /// <summary>
        /// Loads an existing record into the library's single slot, so the getters below read from
        /// it. Type must name the format the bytes were written in, using a GBFIR_Formats value.
        /// </summary>
        [DllImport("GBFIR.dll", EntryPoint = "GBFIR_ReadFIRFromBuffer")]
        public static extern int GBFIR_ReadFIRFromBuffer(IntPtr FIRBuffer, int BufferLen, int Type);

        /// <summary>
        /// Fills the header of the record read last. CBEFFProductId again needs a caller-owned
        /// block of CBEFF_PRODUCT_ID_LEN bytes. The other fields come back through out parameters.
        /// </summary>
        [DllImport("GBFIR.dll", EntryPoint = "GBFIR_GetFIRHeaderFields")]
        public static extern int GBFIR_GetFIRHeaderFields(out UInt16 ImageAcquisitionLevel,
            IntPtr CBEFFProductId, out UInt16 CaptureDeviceID, out Byte ScaleUnits,
            out UInt16 ScanResolutionH, out UInt16 ScanResolutionV, out UInt16 ImageResolutionH,
            out UInt16 ImageResolutionV, out Byte PixelDepth, out Byte ImageCompressionAlgorithm);

        /// <summary>
        /// The count returned here bounds the Index argument of the three per-finger getters that
        /// follow.
        /// </summary>
        [DllImport("GBFIR.dll", EntryPoint = "GBFIR_GetNumberOfFingers")]
        public static extern int GBFIR_GetNumberOfFingers();

        /// <summary>
        /// Reads view and position data for one finger record, selected by Index. The out codes use
        /// the same tables that GBFIR_AddImageToFIR takes.
        /// </summary>
        [DllImport("GBFIR.dll", EntryPoint = "GBFIR_GetFingerRecordHeaderFields")]
        public static extern int GBFIR_GetFingerRecordHeaderFields(int Index, 
            out Byte CountView, out Byte ViewNumber, out int ImageQuality,
            out int FingerPosition, out int ImpressionType);

        /// <summary>
        /// Call this before GBFIR_GetFingerImage to learn how many bytes to allocate for that
        /// finger's image.
        /// </summary>
        [DllImport("GBFIR.dll", EntryPoint = "GBFIR_GetFingerImageSize")]
        public static extern int GBFIR_GetFingerImageSize(int Index,
            out int ImageBufferSize);

        /// <summary>
        /// ImageBuffer has no length argument. It must be at least the size reported by
        /// GBFIR_GetFingerImageSize for the same Index and must stay fixed in memory during the
        /// call. Width and height come back through the out parameters.
        /// </summary>
        [DllImport("GBFIR.dll", EntryPoint = "GBFIR_GetFingerImage")]
        public static extern int GBFIR_GetFingerImage(int Index, IntPtr ImageBuffer, 
            out int ImageWidth, out int ImageHeight);

        /// <summary>
        /// Releases the library's current record. Call it after writing or reading is done and
        /// before creating or reading another. Buffers the caller allocated are not covered by this
        /// call and must still be released separately.
        /// </summary>
        [DllImport("GBFIR.dll", EntryPoint = "GBFIR_FreeFIR")]
        public static extern void GBFIR_FreeFIR();
    }
}
