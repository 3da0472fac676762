using System;

using System.Drawing;
using System.Windows.Forms;

using JALBELIX;
using JALBELIX.JALBELIX_Defines;
using JALBELIX.JALBELIX_Defines.JALBELIX_AcquisitionProcessDefines;
using JALBELIX.JALBELIX_Defines.JALBELIX_DeviceCharacteristicsDefines;

namespace LORVAZA_GettingStarted_CS_Example
{
    /// <summary>
    /// These are process-wide statics that the acquisition callback writes and the main thread
    /// polls. Only one acquisition at a time is supported.
    /// </summary>
    public class CaptureGlobals
    {
        /// <summary>
        /// This value is only passed to DSInit, which ignores it.
        /// </summary>
        public const uint COINIT_APARTMENTTHREADED = 2;

        //Preview image container
        public static byte[] PreviewImage;

        //Acquired image container
        public static byte[] FullResolutionImage;

        //Image container size
        public static uint MaxImageSizeX;
        public static uint MaxImageSizeY;

        //Additional information in case of capture object
        public static uint FullResolutionSizeX;
        public static uint FullResolutionSizeY;
        /// <summary>
        /// This is set by the callback on a final frame or an error, and cleared by
        /// ResetCaptureGlobals. It is the only exit condition of the wait loop.
        /// </summary>
        public static bool AcquisitionEnded;
        public static uint LastDiagnosticValue;
        public static uint ImageSize;
        public static byte ImageContrast;
        public static int FrameNumber;
        public static int LastErrorCode;
        /// <summary>
        /// This is a bit mask filled from GetOptionalExternalEquipment. The callback tests bit 2 to
        /// choose the device sound.
        /// </summary>
        public static uint ExternalEquipment;
        public static bool FirstFrameAcquired;

        /// <summary>
        /// Function to initialize the audio device: here it does nothing and always succeeds
        /// </summary>
        public static bool DSInit(uint x, bool y)
        {
            return true;
        }

        /// <summary>
        /// Function to play a sound: here it plays nothing and always succeeds
        /// </summary>
        public static bool DSBeep(Int32 Frequency, Int32 Duration)
        {
            return true;
        }
    }
}
