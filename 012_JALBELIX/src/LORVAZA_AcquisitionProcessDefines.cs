/*
 * Declares two acquisition-event callback signatures with identical parameters and an int result;
 * they differ only in how the frame is passed and in visibility.
 */
using System;

namespace JALBELIX
{
    namespace JALBELIX_Defines
    {
        namespace JALBELIX_AcquisitionProcessDefines
        {
            /// <summary>
            /// Public form, receiving the frame as a managed byte array.
            /// </summary>
            public delegate int JALBELIX_AcquisitionEventsManagerCallback(UInt32 OccurredEventCode, int GetFrameErrorCode, UInt32 EventInfo, byte[] FramePtr, int FrameSizeX, int FrameSizeY, double CurrentFrameRate, double NominalFrameRate, UInt32 GB_Diagnostic, IntPtr UserDefinedParameters);
        }
    }
    namespace JALBELIX_LibraryFunctions
    {
        /// <summary>
        /// Internal form (it has no access modifier), receiving the frame as a raw IntPtr instead
        /// of a byte array.
        /// </summary>
        delegate int JALBELIX_AcquisitionEventsManagerCallbackInterface(UInt32 OccurredEventCode, int GetFrameErrorCode, UInt32 Eventinfo, IntPtr FramePtr, int FrameSizeX, int FrameSizeY, double CurrentFrameRate, double NominalFrameRate, UInt32 GB_Diagnostic, IntPtr UserDefinedParameters);
    }
}
