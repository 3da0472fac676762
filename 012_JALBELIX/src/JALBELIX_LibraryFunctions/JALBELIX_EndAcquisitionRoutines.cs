/*
 * Wraps the native driver calls used once an acquisition has ended: fake-finger checks, in-place
 * finalization of a frame, color reconstruction, frame counters and the composite-image data of a
 * rolled capture. Each method returns the driver status, a code of its own, or
 * JALBELIX_ERROR_CODE_EXCEPTION. When it returns that exception code, it first writes its name and
 * the message into the shared JALBELIX_ERROR_CODE_EXCEPTION_STRING, so a caller must read that
 * string before another failure overwrites it. Managed images go to the driver through buffers
 * made with Marshal.AllocHGlobal: bytes are copied in, the driver reads or fills the buffer,
 * results are copied back into managed arrays and the buffer is freed. The composite-image methods
 * do the reverse: the driver hands back pointers to its own frames, which are copied from and
 * never freed here.
 */
using System;
using System.Runtime.InteropServices;

namespace JALBELIX.JALBELIX_LibraryFunctions
{
    public class JALBELIX_EndAcquisitionRoutines
    {
        /// <summary>
        /// Both outs are preset before the try so they hold false and 0 if the call throws, since
        /// C# needs every out assigned on the catch path too. FfdFlag is derived from the driver's
        /// int: any nonzero FFD, such as 1 or -1, gives true, and 0 gives false. The flag is set
        /// from FFD whatever Ret is, so Ret decides whether the flag means anything.
        /// </summary>
        public static int JALBELIX_HardwareFakeFingerDetection(out bool FfdFlag, out UInt32 FFDDiagnostic)
        {
            FfdFlag = false;
            FFDDiagnostic = 0;

            try
            {
                int FFD;
                int Ret = JALBELIX_DLL_WRAPPER.LORVAZA_HardwareFakeFingerDetection(out FFD, out FFDDiagnostic);
                if (FFD != 0) { FfdFlag = true; }
                return Ret;
            }
            catch (Exception e)
            {
                JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_HardwareFakeFingerDetection: " + e.Message;
                return JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }

        /// <summary>
        /// Sends a sizeX by sizeY image to the driver and turns its int verdict into FfdFlag the
        /// same way as the hardware check, with nonzero meaning true. Only the first sizeX * sizeY
        /// bytes of img are used: for a 400 x 500 frame that is 200000 bytes. A shorter img makes
        /// Marshal.Copy throw, which returns the exception code with FfdFlag still false.
        /// </summary>
        public static int JALBELIX_SoftwareFakeFingerDetection(byte[] img, int sizeX, int sizeY, out bool FfdFlag)
        {
            FfdFlag = false;
            try
            {
                int FFD;
                // The buffer is sized from the pixel count, not from img.Length, so trailing bytes
                // beyond sizeX * sizeY are never copied.
                IntPtr imgPtr = System.Runtime.InteropServices.Marshal.AllocHGlobal((sizeX * sizeY));
                if (imgPtr == IntPtr.Zero) { throw new Exception("Not enough memory to alloc imgPtr"); }
                int Ret;
                try
                {
                    System.Runtime.InteropServices.Marshal.Copy(img, 0, imgPtr, (sizeX * sizeY));

                    Ret = JALBELIX_DLL_WRAPPER.LORVAZA_SoftwareFakeFingerDetection(imgPtr, sizeX, sizeY, out FFD);
                }
                finally
                {
                    // Freed only once the driver has returned, because it reads the image from this
                    // buffer during the call; freed too when a short array or the call throws.
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(imgPtr);
                }
                // FFD is surely assigned here, because any throw from the copy or the driver call
                // jumps to the catch once the finally has run.
                if (FFD != 0) { FfdFlag = true; }
                return Ret;
            }
            catch (Exception e)
            {
                JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_SoftwareFakeFingerDetection: " + e.Message;
                return JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }

        /// <summary>
        /// Finalizes a frame in place. The caller's array is copied to an unmanaged buffer of the
        /// same length, the driver works on that buffer, and the result is copied back over
        /// FrameToFinalize. The driver receives only a pointer and no length, so the array must
        /// already be the full frame size the driver works on. A null array throws on .Length and
        /// comes back as the exception code.
        /// </summary>
        public static int JALBELIX_ImageFinalization(byte[] FrameToFinalize)
        {
            try
            {
                IntPtr FramePtr = System.Runtime.InteropServices.Marshal.AllocHGlobal(FrameToFinalize.Length);
                // A zero pointer gets its own message and returns before the caller's array is
                // touched.
                if (FramePtr == IntPtr.Zero) { JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_ImageFinalization: Cannot alloc memory"; return JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION; }

                System.Runtime.InteropServices.Marshal.Copy(FrameToFinalize, 0, FramePtr, FrameToFinalize.Length);

                int Ret = JALBELIX_DLL_WRAPPER.LORVAZA_ImageFinalization(FramePtr);

                // The copy back runs whatever Ret is, so on a nonzero status the caller's array
                // holds whatever the buffer holds after the call.
                System.Runtime.InteropServices.Marshal.Copy(FramePtr, FrameToFinalize, 0, FrameToFinalize.Length);
                System.Runtime.InteropServices.Marshal.FreeHGlobal(FramePtr);

                return Ret;
            }
            catch (Exception e)
            {
                JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_ImageFinalization: " + e.Message;
                return JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }

        /// <summary>
        /// Builds a color image of 3 bytes per pixel from a monochrome one, passing the three
        /// coefficients straight to the driver. A null image or a size of zero or less returns 4 at
        /// once, with ColorImage null, before any memory is taken. For SizeX = 100 and SizeY = 80,
        /// the color buffer and the returned array are 3 * 100 * 80 = 24000 bytes. The monochrome
        /// buffer is sized from MonochromeImage.Length instead, so the array length and the sizes
        /// are not checked against each other.
        /// </summary>
        public static int JALBELIX_ColorReconstruction(byte[] MonochromeImage, int SizeX, int SizeY, out byte[] ColorImage, double RedKoef, double GreenKoef, double BlueKoef)
        {
            try
            {
                if (MonochromeImage == null || SizeX <= 0 || SizeY <= 0) { ColorImage = null; return 4; }

                IntPtr ColorImagePtr = System.Runtime.InteropServices.Marshal.AllocHGlobal(3 * SizeX * SizeY);
                IntPtr MonochromeImagePtr = System.Runtime.InteropServices.Marshal.AllocHGlobal(MonochromeImage.Length);

                if (MonochromeImagePtr == IntPtr.Zero || ColorImagePtr == IntPtr.Zero) { JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_ColorReconstruction: Cannot alloc memory"; ColorImage = null; return JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION; }

                Marshal.Copy(MonochromeImage, 0, MonochromeImagePtr, MonochromeImage.Length);

                // The driver reads the monochrome buffer and writes the color buffer, so both must
                // stay allocated until it returns.
                int Ret = JALBELIX_DLL_WRAPPER.LORVAZA_ColorReconstructionInByteArray(MonochromeImagePtr, SizeX, SizeY, ColorImagePtr, RedKoef, GreenKoef, BlueKoef);

                // ColorImage is filled only on a 0 status; any other status is returned as is with
                // ColorImage null.
                if (Ret == 0)
                {
                    // The array matches the color buffer's size, so the whole buffer is copied out
                    // in one call.
                    ColorImage = new byte[(3 * SizeX * SizeY)];
                    if (ColorImage == null) { JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_ColorReconstruction: Cannot alloc memory"; ColorImage = null; return JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION; }

                    Marshal.Copy(ColorImagePtr, ColorImage, 0, ColorImage.Length);
                }
                else
                {
                    ColorImage = null;
                }

                // Both buffers are freed on the success and the failure status alike, after the
                // copy out.
                Marshal.FreeHGlobal(MonochromeImagePtr);
                Marshal.FreeHGlobal(ColorImagePtr);

                return Ret;
            }
            catch (Exception e)
            {
                JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_ColorReconstruction: " + e.Message;
                ColorImage = null;
                return JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }

        /// <summary>
        /// Passes the driver's acquired and lost frame counters straight through; after a caught
        /// exception both are 0, because C# requires every out to be assigned before returning.
        /// </summary>
        public static int JALBELIX_GetFrameStatistic(out UInt32 AcquiredFrames, out UInt32 LostFrames)
        {
            try
            {
                return JALBELIX_DLL_WRAPPER.LORVAZA_GetFrameStatistic(out AcquiredFrames, out LostFrames);
            }
            catch (Exception e)
            {
                JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_GetFrameStatistic: " + e.Message;
                AcquiredFrames = 0;
                LostFrames = 0;
                return JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }

        /// <summary>
        /// The copy size comes from JALBELIX_GetImageSize(1, false, false) and not from the
        /// driver's answer, so both native frames must be at least ImageSizeX * ImageSizeY bytes.
        /// </summary>
        public static int JALBELIX_ROLL_GetCompositeImageInfo(out UInt32 RolledArtefactSize, out byte[] MarkerFrame, out byte[] NotWipedArtefactFrame, out UInt32 CompositeFingerprintSize, out byte CompositeFingerprintContrast, out UInt32 FlatFingerprintSize)
        {
            try
            {
                UInt32 ImageSizeX; UInt32 ImageSizeY;
                JALBELIX_DeviceCharacteristicsRoutines.JALBELIX_GetImageSize(1, false, false, out ImageSizeX, out ImageSizeY);

                // The driver writes the addresses of its two frames into these through ref; the
                // code here only copies from those addresses and never frees them.
                IntPtr MarkerFrm; MarkerFrm = new IntPtr();
                IntPtr NotWipedArtefactFrm; NotWipedArtefactFrm = new IntPtr();

                int Ret = JALBELIX_DLL_WRAPPER.LORVAZA_ROLL_GetCompositeImageInfo(out RolledArtefactSize, ref MarkerFrm, ref NotWipedArtefactFrm, out CompositeFingerprintSize, out CompositeFingerprintContrast, out FlatFingerprintSize);
                // Both arrays are built and filled only on a 0 status; they stay null otherwise.
                if (Ret == 0)
                {                    
                    // For an 800 x 750 frame each array is 600000 bytes. The UInt32 product sizes
                    // the array directly and is cast to int only for the copy length.
                    MarkerFrame = new byte[ImageSizeX * ImageSizeY];
                    NotWipedArtefactFrame = new byte[ImageSizeX * ImageSizeY];

                    if (MarkerFrame == null || NotWipedArtefactFrame == null) { JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_ROLL_GetCompositeImageInfo: Cannot alloc memory"; RolledArtefactSize = 0; MarkerFrame = null; NotWipedArtefactFrame = null; CompositeFingerprintSize = 0; CompositeFingerprintContrast = 0; FlatFingerprintSize = 0; return JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION; }

                    System.Runtime.InteropServices.Marshal.Copy(MarkerFrm, MarkerFrame, 0, (int)(ImageSizeY * ImageSizeX));
                    System.Runtime.InteropServices.Marshal.Copy(NotWipedArtefactFrm, NotWipedArtefactFrame, 0, (int)(ImageSizeY * ImageSizeX)); 
                }
                else
                {
                    // On a nonzero status every out is cleared, so the caller gets null frames and
                    // zero sizes rather than partial data.
                    RolledArtefactSize = 0; MarkerFrame = null; NotWipedArtefactFrame = null; CompositeFingerprintSize = 0; CompositeFingerprintContrast = 0; FlatFingerprintSize = 0;
                }

                return Ret;
            }
            catch (Exception e)
            {
                JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_ROLL_GetCompositeImageInfo: " + e.Message;
                RolledArtefactSize = 0; MarkerFrame = null; NotWipedArtefactFrame = null; CompositeFingerprintSize = 0; CompositeFingerprintContrast = 0; FlatFingerprintSize = 0;
                return JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }

        /// <summary>
        /// Like JALBELIX_ROLL_GetCompositeImageInfo, but the driver reports the frame size itself,
        /// so both frames are copied at the size the driver gives.
        /// </summary>
        public static int JALBELIX_ROLL_GetCompositeImageInfo2(out UInt32 RolledArtefactSize, out byte[] MarkerFrame, out byte[] NotWipedArtefactFrame, out UInt32 CompositeFingerprintSize, out byte CompositeFingerprintContrast, out UInt32 FlatFingerprintSize, out UInt32 ImageSizeX, out UInt32 ImageSizeY)
        {
            try
            {
                // Filled by the driver through ref with the addresses of its frames; as in the
                // first variant, they are copied from and not freed.
                IntPtr MarkerFrm; MarkerFrm = new IntPtr();
                IntPtr NotWipedArtefactFrm; NotWipedArtefactFrm = new IntPtr();

                int Ret = JALBELIX_DLL_WRAPPER.LORVAZA_ROLL_GetCompositeImageInfo2(out RolledArtefactSize, ref MarkerFrm, ref NotWipedArtefactFrm, out CompositeFingerprintSize, out CompositeFingerprintContrast, out FlatFingerprintSize, out ImageSizeX, out ImageSizeY);
                if (Ret == 0)
                {
                    // The sizes here are the ones the driver just returned, so each array is
                    // exactly ImageSizeX * ImageSizeY bytes of the reported frame.
                    MarkerFrame = new byte[ImageSizeX * ImageSizeY];
                    NotWipedArtefactFrame = new byte[ImageSizeX * ImageSizeY];

                    if (MarkerFrame == null || NotWipedArtefactFrame == null) { JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_ROLL_GetCompositeImageInfo: Cannot alloc memory"; RolledArtefactSize = 0; MarkerFrame = null; NotWipedArtefactFrame = null; CompositeFingerprintSize = 0; CompositeFingerprintContrast = 0; FlatFingerprintSize = 0; return JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION; }

                    System.Runtime.InteropServices.Marshal.Copy(MarkerFrm, MarkerFrame, 0, (int)(ImageSizeX * ImageSizeY));
                    System.Runtime.InteropServices.Marshal.Copy(NotWipedArtefactFrm, NotWipedArtefactFrame, 0, (int)(ImageSizeX * ImageSizeY));
                }
                else
                {
                    // This failure path also zeroes ImageSizeX and ImageSizeY, since here they are
                    // outs the caller receives.
                    RolledArtefactSize = 0; MarkerFrame = null; NotWipedArtefactFrame = null; CompositeFingerprintSize = 0; CompositeFingerprintContrast = 0; FlatFingerprintSize = 0; ImageSizeX = 0; ImageSizeY = 0;
                }

                return Ret;
            }
            catch (Exception e)
            {
                // This message uses the name without the 2, the same text as
                // JALBELIX_ROLL_GetCompositeImageInfo.
                JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_ROLL_GetCompositeImageInfo: " + e.Message;
                RolledArtefactSize = 0; MarkerFrame = null; NotWipedArtefactFrame = null; CompositeFingerprintSize = 0; CompositeFingerprintContrast = 0; FlatFingerprintSize = 0; ImageSizeX = 0; ImageSizeY = 0;
                return JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }
    }
}
