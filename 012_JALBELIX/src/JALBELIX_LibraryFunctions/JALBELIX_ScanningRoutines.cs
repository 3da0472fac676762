/*
 * Starts and stops fingerprint captures on the native driver and registers an event callback with
 * it. Before the driver call, a start builds an adapter delegate around
 * LORVAZA_AcquisitionCallbackInterface.MyAcquisitionEventsManagerCallbackInterface and keeps it in
 * the static Callback field. It also stores the caller's delegate in
 * LORVAZA_AcquisitionCallbackInterface.FunctionToBeCalled, and only then hands the adapter to the
 * driver. The stop calls only forward to the driver and leave both static references as they are.
 * Because the references are static, one start at a time is tracked: a new start replaces whatever
 * the previous one stored.
 */
using System;

namespace JALBELIX.JALBELIX_LibraryFunctions
{
    /// <summary>
    /// Static wrappers that start and stop captures; each returns the driver status, or 255 with
    /// the exception text stored in JALBELIX_ERROR_CODE_EXCEPTION_STRING.
    /// </summary>
    public class JALBELIX_ScanningRoutines
    {        
        /// <summary>
        /// Holds the delegate given to native code. A delegate passed through P/Invoke is not kept
        /// alive by the native side, so without this static reference the garbage collector could
        /// reclaim it while the driver still calls it.
        /// </summary>
        internal static JALBELIX_AcquisitionEventsManagerCallbackInterface Callback;

        public static int JALBELIX_StartAcquisition(UInt32 ObjectToScan, UInt32 OptionMask, JALBELIX.JALBELIX_Defines.JALBELIX_AcquisitionProcessDefines.JALBELIX_AcquisitionEventsManagerCallback AcquisitionEventsManagerCallbackPtr, IntPtr AcquisitionEventsManagerParameters, UInt32 DisplayOptionMask, byte ContrastLimitToDisplayOnLCD, byte CompletenessLimitToDisplayOnLCD)
        {
            try
            {
                Callback = new JALBELIX_AcquisitionEventsManagerCallbackInterface(LORVAZA_AcquisitionCallbackInterface.MyAcquisitionEventsManagerCallbackInterface);
                // Both assignments come before the driver call, so they are in place by the time
                // the driver holds the adapter and can call it.
                LORVAZA_AcquisitionCallbackInterface.FunctionToBeCalled = AcquisitionEventsManagerCallbackPtr;
                return JALBELIX_DLL_WRAPPER.LORVAZA_StartAcquisition(ObjectToScan, OptionMask, Callback, AcquisitionEventsManagerParameters, DisplayOptionMask, ContrastLimitToDisplayOnLCD, CompletenessLimitToDisplayOnLCD);
            }
            catch (Exception e)
            {
                JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_StartAcquisition: " + e.Message;
                return JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }

        public static int JALBELIX_StartAcquisition2(UInt32 ObjectToScan, UInt32 OptionMask, UInt32 ScanArea, JALBELIX.JALBELIX_Defines.JALBELIX_AcquisitionProcessDefines.JALBELIX_AcquisitionEventsManagerCallback AcquisitionEventsManagerCallbackPtr, IntPtr AcquisitionEventsManagerParameters, UInt32 DisplayOptionMask, byte ContrastLimitToDisplayOnLCD, byte CompletenessLimitToDisplayOnLCD)
        {
            try
            {
                // Same rooting as in JALBELIX_StartAcquisition; starting either variant replaces
                // the delegate and target held by the other.
                Callback = new JALBELIX_AcquisitionEventsManagerCallbackInterface(LORVAZA_AcquisitionCallbackInterface.MyAcquisitionEventsManagerCallbackInterface);
                LORVAZA_AcquisitionCallbackInterface.FunctionToBeCalled = AcquisitionEventsManagerCallbackPtr;
                // Same as JALBELIX_StartAcquisition, plus the extra ScanArea argument.
                return JALBELIX_DLL_WRAPPER.LORVAZA_StartAcquisition2(ObjectToScan, OptionMask, ScanArea, Callback, AcquisitionEventsManagerParameters, DisplayOptionMask, ContrastLimitToDisplayOnLCD, CompletenessLimitToDisplayOnLCD);
            }
            catch (Exception e)
            {
                JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_StartAcquisition2: " + e.Message;
                return JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }

        public static int JALBELIX_ROLL_StopPreview()
        {
            try
            {
                // Pass-through to the driver; unlike StopAcquisition it does not touch the
                // registered callback either.
                return JALBELIX_DLL_WRAPPER.LORVAZA_ROLL_StopPreview();
            }
            catch (Exception e)
            {
                JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_ROLL_StopPreview: " + e.Message;
                return JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }

        /// <summary>
        /// Callback and FunctionToBeCalled are not cleared here, so the last delegates stay
        /// referenced until the next start replaces them.
        /// </summary>
        public static int JALBELIX_StopAcquisition()
        {
            try
            {
                return JALBELIX_DLL_WRAPPER.LORVAZA_StopAcquisition();
            }
            catch (Exception e)
            {
                JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_StopAcquisition: " + e.Message;
                return JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }
     }
}
