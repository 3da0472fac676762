/*
 * Queries and settings used while an acquisition is running: LED blinking, dry and wet area, the
 * auto-capture phase and blocking mode, contrast, size, lower half palm completeness, the clipping
 * region, rolled stripe coordinates and the background image. Most methods forward their arguments
 * to JALBELIX_DLL_WRAPPER and return its status unchanged. On an exception each method stores its
 * name and the message in JALBELIX_ERROR_CODE_EXCEPTION_STRING and returns
 * JALBELIX_ERROR_CODE_EXCEPTION. Out parameters get fixed fallback values on that path: 0 in most
 * methods and -1 for the stripe coordinates. A caller can therefore tell a caught failure from a
 * real reading only by the returned code.
 */
using System;
using System.Runtime.InteropServices;

namespace JALBELIX.JALBELIX_LibraryFunctions
{
    public class JALBELIX_ValidFrameAcquiredRoutines
    {        
        /// <summary>
        /// Blink is passed to the driver as an int with no conversion or range check.
        /// </summary>
        public static int JALBELIX_VUI_LED_BlinkDuringAcquisition(int Blink)
        {
            try
            {
                return JALBELIX_DLL_WRAPPER.LORVAZA_VUI_LED_BlinkDuringAcquisition(Blink);
            }
            catch (Exception e)
            {
                JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_VUI_LED_BlinkDuringAcquisition: " + e.Message;
                return JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }

        /// <summary>
        /// Both percentages come straight from the driver as bytes. Only the catch path sets them
        /// itself, to 0, which looks the same as a real 0 percent unless the returned code is
        /// checked.
        /// </summary>
        public static int JALBELIX_GetDryWetFingerAreaPercent(out byte Dry, out byte Wet)
        {
            try
            {
                return JALBELIX_DLL_WRAPPER.LORVAZA_GetDryWetFingerAreaPercent(out Dry, out Wet);
            }
            catch (Exception e)
            {
                JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_GetDryWetFingerAreaPercent: " + e.Message;
                Dry = 0; Wet = 0;
                return JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }

        /// <summary>
        /// AcquisitionPhase is the driver's int as is; 0 is also what a caught exception leaves.
        /// </summary>
        public static int JALBELIX_GetAutoCapturePhase(out int AcquisitionPhase)
        {
            try
            {
                return JALBELIX_DLL_WRAPPER.LORVAZA_GetAutoCapturePhase(out AcquisitionPhase);
            }
            catch (Exception e)
            {
                JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_GetAutoCapturePhase: " + e.Message;
                AcquisitionPhase = 0;
                return JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }

        public static int JALBELIX_SetAutoCaptureBlocking(bool Blocking)
        {
            try
            {
                // The bool becomes the int the driver takes: true sends 1 and false sends 0.
                int IntBlocking = Blocking == true ? 1 : 0;
                return JALBELIX_DLL_WRAPPER.LORVAZA_SetAutoCaptureBlocking(IntBlocking);
            }
            catch (Exception e)
            {
                JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_SetAutoCaptureBlocking: " + e.Message;
                return JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }

        /// <summary>
        /// Contrast is a byte from the driver, so it lies in 0 to 255; 0 also marks a caught
        /// exception.
        /// </summary>
        public static int JALBELIX_GetFingerprintContrast(out byte Contrast)
        {
            try
            {
                return JALBELIX_DLL_WRAPPER.LORVAZA_GetFingerprintContrast(out Contrast);
            }
            catch (Exception e)
            {
                JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_GetFingerprintContrast: " + e.Message;
                Contrast = 0;
                return JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }

        /// <summary>
        /// The size is the driver's UInt32 unchanged, 0 after a caught exception.
        /// </summary>
        public static int JALBELIX_GetFingerprintSize(out UInt32 FingerprintSize)
        {
            try
            {
                return JALBELIX_DLL_WRAPPER.LORVAZA_GetFingerprintSize(out FingerprintSize);
            }
            catch (Exception e)
            {
                JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_GetFingerprintSize: " + e.Message;
                FingerprintSize = 0;
                return JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }

        /// <summary>
        /// Passed through from the driver as a byte; the catch sets it to 0.
        /// </summary>
        public static int JALBELIX_GetLowerHalfPalmCompleteness(out byte LowerHalfPalmCompleteness)
        {
            try
            {
                return JALBELIX_DLL_WRAPPER.LORVAZA_GetLowerHalfPalmCompleteness(out LowerHalfPalmCompleteness);
            }
            catch (Exception e)
            {
                JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_GetLowerHalfPalmCompleteness: " + e.Message;
                LowerHalfPalmCompleteness = 0;
                return JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }

        /// <summary>
        /// Position is signed and size unsigned, following the driver's out types. After a caught
        /// exception all four are 0, which reads like an empty region at the origin.
        /// </summary>
        public static int JALBELIX_GetClippingRegionPosition(out int ClippingRegionPosX, out int ClippingRegionPosY, out UInt32 ClippingRegionSizeX, out UInt32 ClippingRegionSizeY)
        {
            try
            {
                return JALBELIX_DLL_WRAPPER.LORVAZA_GetClippingRegionPosition(out ClippingRegionPosX, out ClippingRegionPosY, out ClippingRegionSizeX, out ClippingRegionSizeY);
            }
            catch (Exception e)
            {
                JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_GetClippingRegionPosition: " + e.Message;
                ClippingRegionPosX = 0; ClippingRegionPosY = 0; ClippingRegionSizeX = 0; ClippingRegionSizeY = 0;
                return JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }

        public static int JALBELIX_ROLL_GetCurrentStripeCoord(out int LeftX, out int RightX)
        {
            // Both coordinates are set before the try rather than in the catch. A caught exception
            // therefore leaves -1 for each, unlike the 0 the other getters here fall back to.
            LeftX = -1; RightX = -1;
            try
            {
                return JALBELIX_DLL_WRAPPER.LORVAZA_ROLL_GetCurrentStripeCoord(out LeftX, out RightX);
            }
            catch (Exception e)
            {
                JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_ROLL_GetCurrentStripeCoord: " + e.Message;
                return JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }

        /// <summary>
        /// Copies the whole BackgroundImage array, whatever its length, into an unmanaged buffer
        /// and gives only its address to the driver, which writes Diagnostic. No size is sent, so
        /// the array length must be what the driver reads. A null array throws on .Length before
        /// any allocation and comes back as the exception code.
        /// </summary>
        public static int JALBELIX_UpdateBackgroundImage(byte[] BackgroundImage, out UInt32 Diagnostic)
        {
            // Preset so Diagnostic is 0 on the exception path, because the catch block does not
            // assign it.
            Diagnostic = 0;
            try
            {
                IntPtr ImgPtr = System.Runtime.InteropServices.Marshal.AllocHGlobal(BackgroundImage.Length);
                // Throwing here sends a zero pointer through the same catch as other failures, so
                // it gets the exception code and a prefixed message.
                if (ImgPtr == IntPtr.Zero) { throw new Exception("Cannot alloc space for FramePtr"); }
                System.Runtime.InteropServices.Marshal.Copy(BackgroundImage, 0, ImgPtr, BackgroundImage.Length);

                int Ret;
                try
                {
                    Ret = JALBELIX_DLL_WRAPPER.LORVAZA_UpdateBackgroundImage(ImgPtr, out Diagnostic);
                }
                finally
                {
                    // Freed in finally so the buffer is released even when the driver call throws.
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(ImgPtr);
                }
                return Ret;
            }

            catch (Exception e)
            {
                JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_UpdateBackgroundImage: " + e.Message;
                return JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }

    }
}
