/*
 * Bridges a native acquisition callback into managed code. It copies the frame from unmanaged
 * memory into a byte array, then forwards every argument, with the array in place of the pointer,
 * to the delegate in FunctionToBeCalled and returns that delegate's result.
 */
using System;
using System.Runtime.InteropServices;

using JALBELIX.JALBELIX_Defines.JALBELIX_AcquisitionProcessDefines;

namespace JALBELIX.JALBELIX_LibraryFunctions
{
    class LORVAZA_AcquisitionCallbackInterface
    {
        /// <summary>
        /// This static field is shared by all callbacks, so it holds the delegate that receives
        /// every event.
        /// </summary>
        public static JALBELIX_AcquisitionEventsManagerCallback FunctionToBeCalled;

        public static int MyAcquisitionEventsManagerCallbackInterface(
             uint OccurredEventCode,
             int GetFrameErrorCode,
             uint Eventinfo,
             IntPtr FramePtr,
             int FrameSizeX,
             int FrameSizeY,
             double CurrentFrameRate,
             double NominalFrameRate,
             uint GB_Diagnostic,
             IntPtr UserDefinedParameters){
            byte[] imageBuffer = null;

            //Extract the frame from the unamanaged memory block
            if (FramePtr != System.IntPtr.Zero && FrameSizeX > 0 && FrameSizeY > 0)
            {
                // The buffer holds one byte per pixel, so a 640 by 480 frame copies 307200 bytes.
                imageBuffer = new byte[FrameSizeX * FrameSizeY];
                System.Runtime.InteropServices.Marshal.Copy(FramePtr, imageBuffer, 0, FrameSizeX * FrameSizeY);
            }
            else
            {
                // When there is no pointer or a size is not positive, both sizes are reset to 0,
                // so the delegate receives a consistent empty frame with a null buffer.
                FrameSizeX = 0;
                FrameSizeY = 0;
                imageBuffer = null;
            }

            GC.KeepAlive(FunctionToBeCalled);
            if (FunctionToBeCalled != null)
                return FunctionToBeCalled(OccurredEventCode, GetFrameErrorCode, Eventinfo, imageBuffer, FrameSizeX, FrameSizeY, CurrentFrameRate, 
                                                NominalFrameRate, GB_Diagnostic, UserDefinedParameters);
            // With no delegate set, the frame is discarded and 1 is returned.
            return 1;
        }
    }
}
