/*
 * Forwards acquisition settings to the native driver through JALBELIX_DLL_WRAPPER: clipping region
 * size, diagnostic sensitivity for flat and rolled scans, the rolled preview timeout and the
 * artefact cleaning depth. Each method passes its arguments unchanged and returns the driver
 * status. On any exception a method returns JALBELIX_ERROR_CODE_EXCEPTION after storing its name
 * and the message in JALBELIX_ERROR_CODE_EXCEPTION_STRING. The class keeps no state of its own;
 * the error string is the only shared value, and each failure overwrites it.
 */
using System;

namespace JALBELIX.JALBELIX_LibraryFunctions
{
    public class JALBELIX_ScannerStartedRoutines
    {        
        /// <summary>
        /// Width and height are unsigned, so no negative size can be passed; zero and other values
        /// go to the driver unchecked.
        /// </summary>
        public static int JALBELIX_SetClippingRegionSize(UInt32 ClippingRegionWidth, UInt32 ClippingRegionHeight)
        {
            try
            {
                return JALBELIX_DLL_WRAPPER.LORVAZA_SetClippingRegionSize(ClippingRegionWidth, ClippingRegionHeight);
            }
            catch (Exception e)
            {
                JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_SetClippingRegionSize: " + e.Message;
                return JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }

        /// <summary>
        /// ParameterValuePtr is handed to the driver as given. The code here neither allocates,
        /// copies nor frees it, so the caller owns that memory and must keep it valid for the whole
        /// call. A zero pointer is passed through as well.
        /// </summary>
        public static int JALBELIX_SetDiagnosticSensitivity(int FlatScanArea, int ParameterType, IntPtr ParameterValuePtr)
        {
            try
            {
                return JALBELIX_DLL_WRAPPER.LORVAZA_SetDiagnosticSensitivity(FlatScanArea, ParameterType, ParameterValuePtr);
            }
            catch (Exception e)
            {
                JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_SetDiagnosticSensitivity: " + e.Message;
                return JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }

        /// <summary>
        /// Takes an unsigned ScanArea where JALBELIX_SetDiagnosticSensitivity takes an int
        /// FlatScanArea; otherwise the same pass-through.
        /// </summary>
        public static int JALBELIX_SetDiagnosticSensitivity2(UInt32 ScanArea, int ParameterType, IntPtr ParameterValuePtr)
        {
            try
            {
                return JALBELIX_DLL_WRAPPER.LORVAZA_SetDiagnosticSensitivity2(ScanArea, ParameterType, ParameterValuePtr);
            }
            catch (Exception e)
            {
                JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_SetDiagnosticSensitivity2: " + e.Message;
                return JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }

        /// <summary>
        /// Same pointer ownership as JALBELIX_SetDiagnosticSensitivity, with no scan-area argument.
        /// </summary>
        public static int JALBELIX_ROLL_SetDiagnosticSensitivity(int ParameterType, IntPtr ParameterValuePtr)
        {
            try
            {
                return JALBELIX_DLL_WRAPPER.LORVAZA_ROLL_SetDiagnosticSensitivity(ParameterType, ParameterValuePtr);
            }
            catch (Exception e)
            {
                JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_ROLL_SetDiagnosticSensitivity: " + e.Message;
                return JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }

        /// <summary>
        /// Timeout is passed as given, with no range check, in whatever unit the driver reads it.
        /// </summary>
        public static int JALBELIX_ROLL_SetPreviewTimeout(UInt32 Timeout)
        {
            try
            {
                return JALBELIX_DLL_WRAPPER.LORVAZA_ROLL_SetPreviewTimeout(Timeout);
            }
            catch (Exception e)
            {
                JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_ROLL_SetPreviewTimeout: " + e.Message;
                return JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }

        /// <summary>
        /// The depth is a byte, so only 0 to 255 can be sent; there is no further range check here.
        /// </summary>
        public static int JALBELIX_ROLL_SetArtefactCleaningDepth(byte ArtefactCleaningDepth)
        {
            try
            {
                return JALBELIX_DLL_WRAPPER.LORVAZA_ROLL_SetArtefactCleaningDepth(ArtefactCleaningDepth);
            }
            catch (Exception e)
            {
                JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_ROLL_SetArtefactCleaningDepth: " + e.Message;
                return JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }

    }
}
