/*
 * Calls the native LANBEVO library and turns every failure into a status code from
 * Lanbevo_Net_ReturnCodes, so no exception escapes to the caller. When a native call itself
 * returns ERROR_EXCEPTION, the method throws, so that case and a real .NET exception both end in
 * the same catch. That catch sets the shared static ExceptionText and returns ERROR_EXCEPTION. The
 * quality check copies the managed pixel array into unmanaged memory, passes that pointer to the
 * native side, and then frees it. ExceptionText is only ever written, never cleared, so it holds
 * the last failure message even after later calls succeed.
 */
using System;
using System.Runtime.InteropServices;

namespace QUATEDOR
{
    public class Lanbevo_Net
    {
        public static string ExceptionText;

        public static int LANBEVO_NET_Load()
        {
            int retVal = Lanbevo_Net_ReturnCodes.ERROR_EXCEPTION;
            try
            {
                retVal = Lanbevo_Net_DllWrapper.LANBEVO_Load();

                if (retVal == Lanbevo_Net_ReturnCodes.ERROR_EXCEPTION)
                {
                    throw new Exception("Low level exception"); 
                }
            }
            catch (Exception ex)
            {
                ExceptionText = "Exception in LANBEVO_NET_Load: " + ex.Message;
                retVal = Lanbevo_Net_ReturnCodes.ERROR_EXCEPTION;
            }

            return retVal;
        }

        public static int LANBEVO_NET_GetImageQuality(
           byte[] Img, 
           int ImageWidth, 
           int ImageHeight, 
           out int ImageQuality)
        {
            // Img.Length alone sets how many bytes are copied. ImageWidth and ImageHeight go to
            // the native call without being checked against it.
            IntPtr imgPtr = Marshal.AllocHGlobal(Img.Length);

            // Set to 255 first, so the early return after a failed allocation still gives an out
            // value outside the 0..100 range.
            ImageQuality = Lanbevo_Net_ImageQualityValues.Range_CannotBeCalculated;

            if (imgPtr == IntPtr.Zero)
            {
                ExceptionText = "Exception in LANBEVO_NET_GetImageQuality: cannot alloc memory for imgPtr";
                return Lanbevo_Net_ReturnCodes.ERROR_EXCEPTION;
            }

            int retVal = Lanbevo_Net_ReturnCodes.ERROR_EXCEPTION;

            try
            {
                Marshal.Copy(Img, 0, imgPtr, Img.Length);

                retVal = Lanbevo_Net_DllWrapper.LANBEVO_GetImageQuality(
                    imgPtr, 
                    ImageWidth, 
                    ImageHeight, 
                    out ImageQuality);

                if (retVal == Lanbevo_Net_ReturnCodes.ERROR_EXCEPTION)
                {
                    throw new Exception("Low level exception");
                }
            }
            catch (Exception ex)
            {
                ExceptionText = "Exception in LANBEVO_NET_GetImageQuality: " + ex.Message;
                retVal = Lanbevo_Net_ReturnCodes.ERROR_EXCEPTION;
            }

            // This runs after the catch, so the buffer is also released when the native call
            // reports ERROR_EXCEPTION.
            Marshal.FreeHGlobal(imgPtr);

            return retVal;
        }

        public static int LANBEVO_NET_Unload()
        {
            int retVal = Lanbevo_Net_ReturnCodes.ERROR_EXCEPTION;
            try
            {
                retVal = Lanbevo_Net_DllWrapper.LANBEVO_Unload();
                if (retVal == Lanbevo_Net_ReturnCodes.ERROR_EXCEPTION)
                {
                    throw new Exception("Low level exception");
                }
            }
            catch (Exception ex)
            {
                ExceptionText = "Exception in LANBEVO_Unload: " + ex.Message;
                retVal = Lanbevo_Net_ReturnCodes.ERROR_EXCEPTION;
            }

            return retVal;
        }
    }
}
