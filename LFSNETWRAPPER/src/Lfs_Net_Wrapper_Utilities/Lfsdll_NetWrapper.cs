using System;
using System.Runtime.InteropServices;

namespace Lfs_Net_Wrapper_Utilities
{
    /// <summary>
    /// One minutia as the native extractor and matcher hold it. Sequential layout, so the fields
    /// sit in the order of the native struct.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MINUTIA
    {
        public int x;
        public int y;
        /// <summary>
        /// In 11.25-degree units, 0 to 31.
        /// </summary>
        public int direction;
        public double reliability;
        public int type;
    }

    /// <summary>
    /// A list of minutiae: list points at num pointers, each to one MINUTIA.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MINUTIAE
    {
        public int num;
        public IntPtr list;
    }

    /// <summary>
    /// Return codes of LFS_GetMinutiae.
    /// </summary>
    public class Lfs_Constants
    {
        public const int LFS_OK = 0;
        public const int LFS_BAD_PARAMETER = 1;
        public const int LFS_MEMORY = 2;
    }

    public class Lfsdll_NetWrapper
    {
        /// <summary>
        /// Extracts the minutiae of an 8-bit greyscale image in row major order, starting from the
        /// top-left corner. The library allocates the list; LFS_FreeMinutiae releases it.
        /// </summary>
        [DllImport("Lfs.dll", EntryPoint = "LFS_GetMinutiae")]
        public static extern int LFS_GetMinutiae(IntPtr Image, int Width, int Height, int BitsPerPixel,
            double PixelPermm, ref MINUTIAE Minutiae);

        [DllImport("Lfs.dll", EntryPoint = "LFS_FreeMinutiae")]
        public static extern void LFS_FreeMinutiae(ref MINUTIAE Minutiae);
    }
}
