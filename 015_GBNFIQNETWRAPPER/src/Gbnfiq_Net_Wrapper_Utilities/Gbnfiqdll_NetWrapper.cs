using System;
using System.Runtime.InteropServices;

namespace Gbnfiq_Net_Wrapper_Utilities
{
    /// <summary>
    /// Pack = 1 removes padding, so each entry is 4 ints followed by a double, 24 bytes, and must
    /// match the native layout field for field.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GBNFIQ_MINUTIA_DESCRIPTOR
    {
        public int x;
        public int y;
        public int direction;
        public int type;
        public Double reliability;
    }

    /// <summary>
    /// The list is marshalled inline as a fixed block of GBNFIQ_MAX_MINUTIAE entries followed by
    /// the count, so the array must hold exactly that many elements when passed.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GBNFIQ_MINUTIAE_INFO
    {
        /// <summary>
        /// SizeConst must equal GBNFIQ_MAX_MINUTIAE; a shorter managed array fails marshalling
        /// instead of being padded.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GBNFIQ_Constants.GBNFIQ_MAX_MINUTIAE)]
        public GBNFIQ_MINUTIA_DESCRIPTOR[] MinutiaeList;
        /// <summary>
        /// Only the first MinutiaeNumber entries carry data; the rest of the list is left as passed
        /// in.
        /// </summary>
        public int MinutiaeNumber;
    }

    /// <summary>
    /// Return codes of GBNFIQ_GetImageQuality; any other value is treated as a failure by the
    /// caller.
    /// </summary>
    public class GBNFIQ_Constants
    {
        public const int GBNFIQ_MAX_MINUTIAE = 1000;
        public const int GBNFIQ_NO_ERROR = 0;
        public const int GBNFIQ_EMPTY_IMG = 1;
        /// <summary>
        /// Still comes with a quality value and minutiae, and the caller accepts it like success.
        /// </summary>
        public const int GBNFIQ_TOO_FEW_MINUTIAE = 2;
    }

    public class Gbnfiqdll_NetWrapper
    {
        /// <summary>
        /// Computes the fingerprint image quality.
        /// </summary>
        /// <param name="ImagePtr">
        /// Pointer to the fingerprint image data (fp image is 8bit greyscale in row major order, starting from 
        /// the top-left corner).
        /// </param>
        /// <param name="ImageWidth">
        /// Fingerprint image width  (in pixels)
        /// </param>
        /// <param name="ImageHeight">
        /// Fingerprint image height (in pixels)
        /// </param>
        /// <param name="ImageQuality">
        /// Output value (from 1 is worst to 5 is best quality)
        /// </param>
        /// <returns>
        /// 0 - no error, 
        /// "ImageQuality" contains the computed quality value,
        /// other contents of the variable are undefined
        /// 
        /// 1 -  image empty
        /// 
        /// 2 -  too few minutiae detected
        /// </returns>
        [DllImport("GBNFIQ.dll", EntryPoint = "GBNFIQ_GetImageQuality")]
        public static extern int GBNFIQ_GetImageQuality(
            IntPtr ImagePtr,
            int ImageWidth,
            int ImageHeight,
            out int ImageQuality,
            ref GBNFIQ_MINUTIAE_INFO MinutiaeInfo);

        /// <summary>
        /// Each out byte receives one part of the version, in order from the most significant.
        /// </summary>
        [DllImport("GBNFIQ.dll", EntryPoint = "GBNFIQ_GetVersion")]
        public static extern void GBNFIQ_GetVersion(
            out byte VersionField1, 
            out byte VersionField2,
            out byte VersionField3,
            out byte VersionField4);
    }
}
