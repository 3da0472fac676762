/*
 * Computes a fingerprint quality score through a native library and converts its results into
 * managed objects. The instance holds one input image, set by the constructor or replaced by
 * SetInput, so it can be reused for several images. NW_GBNFIQ_GetImageQuality checks the input,
 * copies the frame into unmanaged memory, calls the native routine and frees the buffer. It then
 * turns the fixed-size native minutiae array into a list. NW_GBNFIQ_GetVersion needs no input and
 * joins four native version bytes into a dotted string.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Gbnfiq_Net_Wrapper_Utilities;
using LFS_NET_WRAPPER;

namespace GBNFIQ_NET_WRAPPER
{
    public class NW_GBNFIQ_ImageQuality_Info
    {
        /// <summary>
        /// The constructor and SetInput both reject null, so this is never null once constructed,
        /// but its Frame still may be.
        /// </summary>
        private NW_GBNFIQ_ImageQuality_Info_InputData Inp;

        /// <summary>
        /// Class constructor.
        /// </summary>
        /// <param name="InputData">Image with information about the (size and content of the) image.</param>
        public NW_GBNFIQ_ImageQuality_Info(
            NW_GBNFIQ_ImageQuality_Info_InputData InputData)
        {
            if (InputData == null)
            {
                throw new Exception("NW_GBNFIQ_ImageQuality_Info constructor: parameter InputData cannot be null");
            }
            Inp = InputData;
        }

        /// <summary>
        /// Set new input image to a given instance of NW_GBNFIQ_ImageQuality_Info class
        /// </summary>
        /// <param name="InputData">New input image with information about the (size and content of the) image.</param>
        public void SetInput(
            NW_GBNFIQ_ImageQuality_Info_InputData InputData)
        {
            if (InputData == null)
            {
                throw new Exception("NW_GBNFIQ_ImageQuality_Info constructor: parameter InputData cannot be null");
            }
            Inp = InputData;
        }

        /// <summary>
        /// Returns the GBNFIQ implementation's specific version number MajorVersion.MinorVersion.VersionField1.VersionField2.
        /// </summary>
        /// <returns>
        /// Version number string.
        /// </returns>
        public String NW_GBNFIQ_GetVersion()
        {
            Byte MajorVersion, MinorVersion, VersionField1, VersionField2;
            // The four out bytes are filled by position, whatever the native parameters are named.
            Gbnfiqdll_NetWrapper.GBNFIQ_GetVersion(out MajorVersion, out MinorVersion, out VersionField1, out VersionField2);
            return MajorVersion + "." + MinorVersion + "." + VersionField1 + "." + VersionField2;
        }

        /// <summary>
        /// Computes the fingerprint image quality.
        /// </summary>
        /// <returns>
        /// Class containing the NFIQ_Quality (values are from 1 is worst to 5 is best quality) and the MinInfo minutiae list.
        /// </returns>
        public NW_GBNFIQ_ImageQuality_Info_OutputData NW_GBNFIQ_GetImageQuality()
        {
            if (Inp == null || Inp.Frame == null)
            {
                throw new Exception("NW_GBNFIQ_ImageQuality_Info NW_GBNFIQ_GetImageQuality(): input data is null, try setting it again");
            }
            // The casts to long keep the product from overflowing int, since 50000 × 50000 exceeds
            // int.MaxValue. A frame longer than Width × Height passes the check, and the whole
            // frame is copied.
            if (Inp.Width < 0 || Inp.Height < 0 || (long)Inp.Width * (long)Inp.Height > Inp.Frame.LongLength)
            {
                throw new Exception("NW_GBNFIQ_ImageQuality_Info NW_GBNFIQ_GetImageQuality(): image size does not match the frame data");
            }
            // The native routine takes a raw pointer, so the managed array is copied into
            // unmanaged memory that the garbage collector cannot move.
            IntPtr Buffer = Marshal.AllocHGlobal(Inp.Frame.Length);
            if (Buffer == IntPtr.Zero)
            {
                throw new Exception("NW_GBNFIQ_ImageQuality_Info NW_GBNFIQ_GetImageQuality(): not enough memory");
            }
            Marshal.Copy(Inp.Frame, 0, Buffer, Inp.Frame.Length);
            int ImageQuality;
            GBNFIQ_MINUTIAE_INFO MinutiaeInfo = new GBNFIQ_MINUTIAE_INFO();
            // The array length must match the SizeConst of the ByValArray field, so the marshaled
            // struct has the layout the native side expects.
            MinutiaeInfo.MinutiaeList = new GBNFIQ_MINUTIA_DESCRIPTOR[Gbnfiq_Net_Wrapper_Utilities.GBNFIQ_Constants.GBNFIQ_MAX_MINUTIAE];
            int j;
            for (j = 0; j < Gbnfiq_Net_Wrapper_Utilities.GBNFIQ_Constants.GBNFIQ_MAX_MINUTIAE; j++)
            {
                MinutiaeInfo.MinutiaeList[j] = new GBNFIQ_MINUTIA_DESCRIPTOR();
            }

            int ErrorCode;
            try
            {
                ErrorCode = Gbnfiq_Net_Wrapper_Utilities.Gbnfiqdll_NetWrapper.GBNFIQ_GetImageQuality(Buffer, Inp.Width, Inp.Height, out ImageQuality, ref MinutiaeInfo);
            }
            finally
            {
                // The buffer is released here even if the native call throws, so it does not leak
                // before the error code is examined.
                Marshal.FreeHGlobal(Buffer);
            }
            switch (ErrorCode)
            {
                case Gbnfiq_Net_Wrapper_Utilities.GBNFIQ_Constants.GBNFIQ_NO_ERROR:
                // Too few minutiae still counts as a result: the quality value and the minutiae
                // that were found are returned. An empty image (code 1) and any other code fall to
                // the default branch and throw.
                case Gbnfiq_Net_Wrapper_Utilities.GBNFIQ_Constants.GBNFIQ_TOO_FEW_MINUTIAE:
                    {
                        NW_GBNFIQ_ImageQuality_Info_OutputData Result = new NW_GBNFIQ_ImageQuality_Info_OutputData();
                        Result.NFIQ_Quality = ImageQuality;
                        Result.MinInfo = new List<NW_LFS_MINUTIA>();
                        // Only the first MinutiaeNumber entries come from the native side. The
                        // rest of the 1000-slot list is ignored.
                        for (int i = 0; i < MinutiaeInfo.MinutiaeNumber; i++)
                        {
                            // The constructor receives reliability before type, which is not the
                            // order of the descriptor's fields.
                            NW_LFS_MINUTIA m = new NW_LFS_MINUTIA(MinutiaeInfo.MinutiaeList[i].x, MinutiaeInfo.MinutiaeList[i].y, MinutiaeInfo.MinutiaeList[i].direction, MinutiaeInfo.MinutiaeList[i].reliability, MinutiaeInfo.MinutiaeList[i].type);
                            if (m == null)
                            {
                                throw new Exception("NW_GBNFIQ_ImageQuality_Info NW_GBNFIQ_GetImageQuality(): not enough memory");
                            }
                            Result.MinInfo.Add(m);
                        }
                        return Result;
                    }
                default:
                    {
                        throw new Exception("NW_GBNFIQ_ImageQuality_Info NW_GBNFIQ_GetImageQuality(): low level function error " + ErrorCode);
                    }
            }
        }
    }
}
