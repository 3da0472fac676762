/*
 * Runs the LFS minutiae extraction on one image. The constructor copies the caller's pixels into
 * unmanaged memory, calls LFS_GetMinutiae and frees that buffer whatever the call does. It then
 * copies each minutia found into a managed NW_LFS_MINUTIA and releases the native list with
 * LFS_FreeMinutiae. The results are in the public minutiae list once construction returns.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Lfs_Net_Wrapper_Utilities;

namespace LFS_NET_WRAPPER
{
    public class NW_LFS_get_minutiae_InputData
    {
        /// <summary>
        /// Fingerprint image, in row major order starting from the top-left corner, Width times
        /// Height pixels.
        /// </summary>
        public byte[] Frame;
        public int Width;
        public int Height;
        /// <summary>
        /// Image resolution in pixels per millimetre; 19.69 is 500 dpi.
        /// </summary>
        public double PixelPermm;
        public int BitsPerPixel;
    }

    /// <summary>
    /// Extracts the minutiae of an image when it is constructed; a failure throws.
    /// </summary>
    public class NW_LFS_get_minutiae
    {
        public List<NW_LFS_MINUTIA> minutiae;

        public NW_LFS_get_minutiae(NW_LFS_get_minutiae_InputData InputData)
        {
            if (InputData == null || InputData.Frame == null)
            {
                throw new Exception("NW_LFS_get_minutiae constructor: input data cannot be null");
            }
            // The product is taken as long so that a large Width times Height cannot overflow int.
            // A frame longer than Width times Height is accepted and copied whole.
            if (InputData.Width <= 0 || InputData.Height <= 0 || (long)InputData.Width * InputData.Height > InputData.Frame.LongLength)
            {
                throw new Exception("NW_LFS_get_minutiae constructor: image size does not match the frame data");
            }
            IntPtr Buffer = Marshal.AllocHGlobal(InputData.Frame.Length);
            MINUTIAE Found = default(MINUTIAE);
            int ErrorCode;
            try
            {
                Marshal.Copy(InputData.Frame, 0, Buffer, InputData.Frame.Length);
                ErrorCode = Lfsdll_NetWrapper.LFS_GetMinutiae(Buffer, InputData.Width, InputData.Height,
                    InputData.BitsPerPixel, InputData.PixelPermm, ref Found);
            }
            finally
            {
                // The finally block frees the unmanaged copy even when the native call throws.
                Marshal.FreeHGlobal(Buffer);
            }
            if (ErrorCode != Lfs_Constants.LFS_OK)
            {
                throw new Exception("NW_LFS_get_minutiae constructor: low level function error " + ErrorCode);
            }
            minutiae = new List<NW_LFS_MINUTIA>(Found.num);
            for (int i = 0; i < Found.num; i++)
            {
                // Found.list is read as an array of pointers, one per minutia, each pointing to a
                // MINUTIA struct. Entry i lies at byte offset i × IntPtr.Size, which is 8 in a
                // 64-bit process.
                MINUTIA m = (MINUTIA)Marshal.PtrToStructure(Marshal.ReadIntPtr(Found.list, i * IntPtr.Size), typeof(MINUTIA));
                minutiae.Add(new NW_LFS_MINUTIA(m.x, m.y, m.direction, m.reliability, m.type));
            }
            // The native list is released only after every entry has been copied into managed
            // objects.
            Lfsdll_NetWrapper.LFS_FreeMinutiae(ref Found);
        }
    }
}
