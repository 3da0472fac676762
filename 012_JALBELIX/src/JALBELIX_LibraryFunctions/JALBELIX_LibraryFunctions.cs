/*
 * Wraps the LORVAZA_ native entry points in JALBELIX_DLL_WRAPPER as static methods in three
 * classes: selecting and identifying a device, querying device capabilities and image sizes, and
 * applying scan settings. Each method forwards its arguments, turning bool flags into 1 or 0 and
 * StringBuilder buffers into strings, and in most cases returns the native result code unchanged.
 * Any managed exception is caught. Its message, prefixed with a method name, goes into the shared
 * static JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING, and the exception code is
 * returned. Each later failure overwrites that string, so read it straight after the call that
 * failed.
 */
using System;
using System.Text;
using JALBELIX.JALBELIX_Defines;
using JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines;
using JALBELIX.JALBELIX_Defines.JALBELIX_DeviceCharacteristicsDefines;

namespace JALBELIX.JALBELIX_LibraryFunctions
{
	/// <summary>
	/// Thin wrappers for choosing and identifying the scanner. Each one returns the native result
	/// code unchanged. The value 255 means a managed exception happened, and its message is stored
	/// in JALBELIX_ERROR_CODE_EXCEPTION_STRING.
	/// </summary>
	public class JALBELIX_DeviceSettingRoutines
	{
        /// <summary>
        /// Fills the caller's array with the devices reported by the native layer. The array must
        /// hold at least JALBELIX_MAX_PLUGGED_DEVICE_NUM entries. A null or shorter array returns
        /// JALBELIX_ERROR_CODE_PARAMETER with both out values zeroed, and the native call is never
        /// made. Only the first AttachedDeviceNumber entries are written, so entries past that
        /// count keep whatever the caller had in them.
        /// </summary>
        public static int JALBELIX_GetAttachedDeviceList(JALBELIX_DeviceInfoStruct[] AttachedDeviceList, out int AttachedDeviceNumber, out uint USBErrorCode)
        {
            int result;

            // This check sits outside the try block and reads only the array reference and its
            // length. It returns before any native work starts, so the exception text is left
            // untouched on this path.
            if (AttachedDeviceList == null || AttachedDeviceList.Length < JALBELIX_DeviceInfoConstants.JALBELIX_MAX_PLUGGED_DEVICE_NUM)
            {
                // Out parameters must be assigned on every return path, so both are set to 0
                // before leaving early.
                USBErrorCode = 0;
                AttachedDeviceNumber = 0;
                return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_PARAMETER;
            }

            try
            {
                // The native call fills its own struct type. Results land in this temporary array
                // of the full maximum size and are then copied field by field into the caller's
                // type below.
                JALBELIX_DLL_WRAPPER.LORVAZA_DEVICE_INFO_STRUCT[] tmpAttachedDeviceList = new JALBELIX_DLL_WRAPPER.LORVAZA_DEVICE_INFO_STRUCT[JALBELIX_DeviceInfoConstants.JALBELIX_MAX_PLUGGED_DEVICE_NUM];
                result = JALBELIX_DLL_WRAPPER.LORVAZA_GetAttachedDeviceList(tmpAttachedDeviceList, out AttachedDeviceNumber, out USBErrorCode);
                // The copy runs for the count the native call returned and does not look at
                // result. For example, if three devices are reported, indices 0, 1 and 2 are
                // copied and the rest of the caller's array is untouched.
                for (int nDevice = 0; nDevice < AttachedDeviceNumber; nDevice++)
                {
                    AttachedDeviceList[nDevice].DeviceID = tmpAttachedDeviceList[nDevice].DeviceID;
                    // A null serial from the native struct becomes an empty string, so each copied
                    // entry has a non-null serial number.
                    AttachedDeviceList[nDevice].DeviceSerialNumber = (tmpAttachedDeviceList[nDevice].DeviceSerialNumber != null)? tmpAttachedDeviceList[nDevice].DeviceSerialNumber : "";
                }
            }
            catch (Exception ex)
            {
                // The compiler requires both out values to be assigned before returning, so the
                // catch zeroes them. Entries already copied into the caller's array before the
                // exception remain there.
                USBErrorCode = 0;
                AttachedDeviceNumber = 0;
                JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_GetAttachedDeviceList: " + ex.Message;
                result = JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }

            return result;
        }

        /// <summary>
        /// Passes the ID and serial number through unchanged. No check is made here, so any
        /// validation of the pair happens inside the native call, and its code comes back as the
        /// result.
        /// </summary>
        public static int JALBELIX_SetCurrentDevice(byte DeviceID, string DeviceSerialNumber)
        {
            try
            {
                return JALBELIX_DLL_WRAPPER.LORVAZA_SetCurrentDevice(DeviceID, DeviceSerialNumber);
            }
            catch (Exception ex)
            {
                JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_SetCurrentDevice: " + ex.Message;
                return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
            
        }
        /// <summary>
        /// Reads back the device currently selected in the native layer. The serial number is
        /// converted to a string only when the result is 0. On any non-zero result or exception,
        /// DeviceID becomes 0 and the serial becomes null, so a non-null serial means the call
        /// succeeded.
        /// </summary>
        public static int JALBELIX_GetCurrentDevice(out byte DeviceID, out string DeviceSerialNumber)
        {
            try
            {
                int nativeResult;
                StringBuilder SBDeviceSerialNumber;
                // The native call writes the serial number into this buffer, which starts with a
                // capacity of 21 characters.
                SBDeviceSerialNumber = new StringBuilder(21);
                if (SBDeviceSerialNumber == null)
                {
                    JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_GetCurrentDevice: cannot alloc memory";
                    DeviceID = 0;
                    DeviceSerialNumber = null;
                    return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
                }
                // DeviceID is an out parameter of the native call itself, so it already holds the
                // native value here. The failure branch below overwrites it with 0.
                nativeResult = JALBELIX_DLL_WRAPPER.LORVAZA_GetCurrentDevice(out DeviceID, SBDeviceSerialNumber);
                // Only a zero result counts as success. Any other code throws away whatever is in
                // the buffer.
                if (nativeResult == 0)
                {
                    DeviceSerialNumber = SBDeviceSerialNumber.ToString();
                }
                else
                {
                    DeviceID = 0;
                    DeviceSerialNumber = null;
                }
                return nativeResult;
            }
            catch (Exception ex)
            {
                JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_GetCurrentDevice: " + ex.Message;
                DeviceID = 0;
                DeviceSerialNumber = null;
                return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }

        }
        /// <summary>
        /// Gets the device name and version text the same way JALBELIX_GetCurrentDevice gets the
        /// serial. The text is returned only for result 0 and is null otherwise, so callers can
        /// test for null as well as for the code.
        /// </summary>
        public static int JALBELIX_GetDeviceNameAndVersion(out string NameAndVersion)
        {
            try
            {
                int nativeResult;
                StringBuilder SBNameAndVersion;
                // The native call writes the name and version text into this buffer.
                SBNameAndVersion = new StringBuilder(JALBELIX_DeviceInfoConstants.JALBELIX_MAX_CHARS_IN_DEVICE_NAME_AND_INFO);
                if (SBNameAndVersion == null)
                {
                    JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_GetDeviceNameAndVersion: cannot alloc memory";
                    NameAndVersion = null;
                    return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
                }
                nativeResult = JALBELIX_DLL_WRAPPER.LORVAZA_GetDeviceNameAndVersion(SBNameAndVersion);
                if (nativeResult == 0)
                {
                    NameAndVersion = SBNameAndVersion.ToString();
                }
                else
                {
                    NameAndVersion = null;
                }
                return nativeResult;
            }
            catch (Exception ex)
            {
                JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_GetDeviceNameAndVersion: " + ex.Message;
                NameAndVersion = null;
                return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }
    }

    /// <summary>
    /// Queries for device capabilities and image geometry, plus one setter for the roll area
    /// standard. Capabilities come back as uint masks and sizes as uint width and height pairs. On
    /// an exception the out values are zeroed, either in the catch or before the try.
    /// </summary>
    public class JALBELIX_DeviceCharacteristicsRoutines
    {
        /// <summary>
        /// Returns the scannable object types as a single uint mask, or 0 if an exception is
        /// caught.
        /// </summary>
        public static int JALBELIX_GetScannableTypes(out uint ScannableTypesMask)
        {
            try
            {
                return JALBELIX_DLL_WRAPPER.LORVAZA_GetScannableTypes(out ScannableTypesMask);
            }
            catch (Exception ex)
            {
                JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_GetScannableTypes: " + ex.Message;
                ScannableTypesMask = 0;
                return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }
        /// <summary>
        /// Returns the supported scan areas as a uint mask without naming a device. The next method
        /// takes a device ID instead.
        /// </summary>
        public static int JALBELIX_GetSupportedScanAreas(out uint SupportedScanAreas)
        {
            try
            {
                return JALBELIX_DLL_WRAPPER.LORVAZA_GetSupportedScanAreas(out SupportedScanAreas);
            }
            catch (Exception ex)
            {
                JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_GetSupportedScanAreas: " + ex.Message;
                SupportedScanAreas = 0;
                return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }
        /// <summary>
        /// Same query as JALBELIX_GetSupportedScanAreas, but for the device given by DeviceID.
        /// </summary>
        public static int JALBELIX_GetSupportedScanAreasByDevice(byte DeviceID, out uint SupportedScanAreas)
        {
            // Assigning the out value before the try satisfies the compiler for every path, so the
            // catch block needs no assignment of its own.
            SupportedScanAreas = 0;
            try
            {
                return JALBELIX_DLL_WRAPPER.LORVAZA_GetSupportedScanAreasByDevice(DeviceID, out SupportedScanAreas);
            }
            catch (Exception ex)
            {
                JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_GetSupportedScanAreasByDevice: " + ex.Message;
                return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }
        /// <summary>
        /// Returns the device features as a uint mask, or 0 if an exception is caught.
        /// </summary>
        public static int JALBELIX_GetDeviceFeatures(out uint DeviceFeatures)
        {
            try
            {
                return JALBELIX_DLL_WRAPPER.LORVAZA_GetDeviceFeatures(out DeviceFeatures);
            }
            catch (Exception ex)
            {
                JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_GetDeviceFeatures: " + ex.Message;
                DeviceFeatures = 0;
                return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }

        /// <summary>
        /// Sends the roll area standard value to the native layer as given, with no range check
        /// here. Only the returned code shows whether it was accepted.
        /// </summary>
        public static int JALBELIX_SetRollAreaStandard(uint RollAreaStandard)
        {
            try
            {
                return JALBELIX_DLL_WRAPPER.LORVAZA_SetRollAreaStandard(RollAreaStandard);
            }
            catch (Exception ex)
            {
                JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_SetRollAreaStandard: " + ex.Message;
                return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }

        /// <summary>
        /// Returns the supported scan options as a uint mask, or 0 if an exception is caught.
        /// </summary>
        public static int JALBELIX_GetSupportedScanOptions(out uint SupportedScanOptions)
        {
            try
            {
                return JALBELIX_DLL_WRAPPER.LORVAZA_GetSupportedScanOptions(out SupportedScanOptions);
            }
            catch (Exception ex)
            {
                JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_GetSupportedScanOptions: " + ex.Message;
                SupportedScanOptions = 0;
                return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }

        /// <summary>
        /// Returns the optional external equipment as a uint mask, or 0 if an exception is caught.
        /// </summary>
        public static int JALBELIX_GetOptionalExternalEquipment(out uint OptionalExternalEquipment)
        {
            try
            {
                return JALBELIX_DLL_WRAPPER.LORVAZA_GetOptionalExternalEquipment(out OptionalExternalEquipment);
            }
            catch (Exception ex)
            {
                JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_GetOptionalExternalEquipment: " + ex.Message;
                OptionalExternalEquipment = 0;
                return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }

        /// <summary>
        /// Asks which image information is available for the given object type. The answer comes
        /// back as a uint mask.
        /// </summary>
        public static int JALBELIX_GetAvailableImageInfo(uint ObjectTypeToScan, out uint AvailableImageInfo)
        {
            try
            {
                return JALBELIX_DLL_WRAPPER.LORVAZA_GetAvailableImageInfo(ObjectTypeToScan, out AvailableImageInfo);
            }
            catch (Exception ex)
            {
                JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_GetAvailableImageInfo: " + ex.Message;
                AvailableImageInfo = 0;
                return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }

        /// <summary>
        /// Reports the image width and height for an object type. One bool chooses the flat scan
        /// area or the other area, and Preview chooses between preview and full resolution. Both
        /// bools reach the native call as int 1 or 0, so true with false sends 1 and 0.
        /// </summary>
        public static int JALBELIX_GetImageSize(uint ObjectTypeToScan, bool FlatScanArea, bool Preview, out uint ImageSizeX, out uint ImageSizeY)
        {
            try
            {
                int nFlatScanArea;
                if (FlatScanArea)
                    nFlatScanArea = 1;
                else
                    nFlatScanArea = 0;
                int nPreview;
                if (Preview)
                    nPreview = 1;
                else
                    nPreview = 0;

                return JALBELIX_DLL_WRAPPER.LORVAZA_GetImageSize(ObjectTypeToScan, nFlatScanArea, nPreview, out ImageSizeX, out ImageSizeY);
            }
            catch (Exception ex)
            {
                JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_GetImageSize: " + ex.Message;
                ImageSizeX = 0;
                ImageSizeY = 0;
                return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }
        /// <summary>
        /// Same as JALBELIX_GetImageSize, except the scan area is a uint code instead of a flat or
        /// not-flat bool, so more than two areas can be named.
        /// </summary>
        public static int JALBELIX_GetImageSize2(uint ObjectTypeToScan, uint ScanArea, bool Preview, out uint ImageSizeX, out uint ImageSizeY)
        {
            try
            {
                int nPreview;
                if (Preview)
                    nPreview = 1;
                else
                    nPreview = 0;

                return JALBELIX_DLL_WRAPPER.LORVAZA_GetImageSize2(ObjectTypeToScan, ScanArea, nPreview, out ImageSizeX, out ImageSizeY);
            }
            catch (Exception ex)
            {
                JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_GetImageSize2: " + ex.Message;
                ImageSizeX = 0;
                ImageSizeY = 0;
                return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }
        /// <summary>
        /// Returns the full-resolution and preview sizes together for one object type, option mask
        /// and scan area, so it has no Preview flag like the other two variants.
        /// </summary>
        public static int JALBELIX_GetImageSize3(uint ObjectTypeToScan, uint OptionMask, uint ScanArea, out uint FullResImageSizeX, out uint FullResImageSizeY, out uint PreviewImageSizeX, out uint PreviewImageSizeY)
        {
            // All four outputs are zeroed up front, which covers the definite-assignment rule for
            // the catch path.
            FullResImageSizeX = 0; FullResImageSizeY = 0; PreviewImageSizeX = 0; PreviewImageSizeY = 0;
            try
            {
                return JALBELIX_DLL_WRAPPER.LORVAZA_GetImageSize3(ObjectTypeToScan, OptionMask, ScanArea, out FullResImageSizeX, out FullResImageSizeY, out PreviewImageSizeX, out PreviewImageSizeY);
            }
            catch (Exception ex)
            {
                JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_GetImageSize3: " + ex.Message;
                return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }

        /// <summary>
        /// Reports the calibration image width and height, choosing the scan area by bool (1 for
        /// flat, 0 otherwise).
        /// </summary>
        public static int JALBELIX_GetCalibrationImageSize(bool FlatScanArea, out uint ImageSizeX, out uint ImageSizeY)
        {
            try
            {
                int nFlatScanArea;
                if (FlatScanArea)
                    nFlatScanArea = 1;
                else
                    nFlatScanArea = 0;

                return JALBELIX_DLL_WRAPPER.LORVAZA_GetCalibrationImageSize(nFlatScanArea, out ImageSizeX, out ImageSizeY);
            }
            catch (Exception ex)
            {
                JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_GetCalibrationImageSize: " + ex.Message;
                ImageSizeX = 0;
                ImageSizeY = 0;
                return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }
        /// <summary>
        /// Calibration image size for a scan area given as a uint code rather than a bool.
        /// </summary>
        public static int JALBELIX_GetCalibrationImageSize2(uint ScanArea, out uint ImageSizeX, out uint ImageSizeY)
        {
            try
            {
                return JALBELIX_DLL_WRAPPER.LORVAZA_GetCalibrationImageSize2(ScanArea, out ImageSizeX, out ImageSizeY);
            }
            catch (Exception ex)
            {
                JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_GetCalibrationImageSize2: " + ex.Message;
                ImageSizeX = 0;
                ImageSizeY = 0;
                return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }
       
        /// <summary>
        /// Returns the maximum width and height reported by the native layer, or both 0 if an
        /// exception is caught.
        /// </summary>
        public static int JALBELIX_GetMaxImageSize(out uint ImageMaxSizeX, out uint ImageMaxSizeY)
        {
            try
            {
                return JALBELIX_DLL_WRAPPER.LORVAZA_GetMaxImageSize(out ImageMaxSizeX, out ImageMaxSizeY);
            }
            catch (Exception ex)
            {
                JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_GetMaxImageSize: " + ex.Message;
                ImageMaxSizeX = 0;
                ImageMaxSizeY = 0;
                return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }
    }

    /// <summary>
    /// Setters for acquisition behaviour plus three queries for frame-rate ranges. Each passes its
    /// arguments on unchanged apart from the bool conversion. Each returns the native code, except
    /// JALBELIX_SetDiagnosticFilterForLCD.
    /// </summary>
    public class JALBELIX_ScanSettingsRoutines
    {
        /// <summary>
        /// Flag is a raw byte rather than a bool, so any value from 0 to 255 reaches the native
        /// call as given.
        /// </summary>
        public static int JALBELIX_EnableAutoCaptureBlockForDetectedFakes(byte Flag)
        {
            try
            {
                return JALBELIX_DLL_WRAPPER.LORVAZA_EnableAutoCaptureBlockForDetectedFakes(Flag);
            }
            catch (Exception ex)
            {
                JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_EnableAutoCaptureBlockForDetectedFakes: " + ex.Message;
                return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }
        /// <summary>
        /// Nothing is taken from the native call. The method returns 0 whenever no managed
        /// exception is thrown, so 0 here means only that the call completed.
        /// </summary>
        public static int JALBELIX_SetDiagnosticFilterForLCD(uint DiagnosticToBeFiltered)
        {
            try
            {
                JALBELIX_DLL_WRAPPER.LORVAZA_SetDiagnosticFilterForLCD(DiagnosticToBeFiltered);
                return 0;
            }
            catch (Exception ex)
            {
                JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_SetDiagnosticFilterForLCD: " + ex.Message;
                return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }
        /// <summary>
        /// The signed threshold goes to the native call as given, with no range check in this
        /// method.
        /// </summary>
        public static int JALBELIX_SetHardwareFakeFingerDetectionThreshold(int FFDThreshold)
        {
            try
            {
                return JALBELIX_DLL_WRAPPER.LORVAZA_SetHardwareFakeFingerDetectionThreshold(FFDThreshold);
            }
            catch (Exception ex)
            {
                JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_SetHardwareFakeFingerDetectionThreshold: " + ex.Message;
                return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }
        /// <summary>
        /// Same shape as the hardware threshold setter, but calls the software threshold entry
        /// point. The int is passed through unchecked.
        /// </summary>
        public static int JALBELIX_SetSoftwareFakeFingerDetectionThreshold(int FFDThreshold)
        {
            try
            {
                return JALBELIX_DLL_WRAPPER.LORVAZA_SetSoftwareFakeFingerDetectionThreshold(FFDThreshold);
            }
            catch (Exception ex)
            {
                JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_SetSoftwareFakeFingerDetectionThreshold: " + ex.Message;
                return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }
        
        /// <summary>
        /// The uint timeout is forwarded unchanged, with no conversion or bounds check here.
        /// </summary>
        public static int JALBELIX_SetSelectImageTimeout(uint SelectImageTimeout)
        {
            try
            {
                return JALBELIX_DLL_WRAPPER.LORVAZA_SetSelectImageTimeout(SelectImageTimeout);
            }
            catch (Exception ex)
            {
                JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_SetSelectImageTimeout: " + ex.Message;
                return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }

        /// <summary>
        /// Being a byte, the threshold can only be 0 to 255 by the time it reaches the native call.
        /// </summary>
        public static int JALBELIX_SetLowerHalfPalmCompletenessThreshold(byte CompletenessThreshold)
        {
            try
            {
                return JALBELIX_DLL_WRAPPER.LORVAZA_SetLowerHalfPalmCompletenessThreshold(CompletenessThreshold);
            }
            catch (Exception ex)
            {
                JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_SetLowerHalfPalmCompletenessThreshold: " + ex.Message;
                return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }

        /// <summary>
        /// Sets the frame rate for the flat scan area (1) or the other area (0). The double rate is
        /// passed as given.
        /// </summary>
        public static int JALBELIX_SetFrameRate(bool FlatScanArea, double FrameRate)
        {
            try
            {
                int nFlatScanArea;
                if (FlatScanArea)
                    nFlatScanArea = 1;
                else
                    nFlatScanArea = 0;

                return JALBELIX_DLL_WRAPPER.LORVAZA_SetFrameRate(nFlatScanArea, FrameRate);
            }
            catch (Exception ex)
            {
                JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_SetFrameRate: " + ex.Message;
                return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }
        /// <summary>
        /// Sets the frame rate using an option mask instead of a scan-area flag. Both values are
        /// forwarded unchanged.
        /// </summary>
        public static int JALBELIX_SetFrameRateComplete(uint FrameRateOptions, double FrameRate)
        {
            try
            {
                return JALBELIX_DLL_WRAPPER.LORVAZA_SetFrameRateComplete(FrameRateOptions, FrameRate);
            }
            catch (Exception ex)
            {
                JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_SetFrameRateComplete: " + ex.Message;
                return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }
        /// <summary>
        /// Combines a scan area code and an option mask with the rate. All three are forwarded
        /// unchanged.
        /// </summary>
        public static int JALBELIX_SetFrameRate2(uint ScanArea, uint FrameRateOptions, double FrameRate)
        {
            try
            {
                return JALBELIX_DLL_WRAPPER.LORVAZA_SetFrameRate2(ScanArea, FrameRateOptions, FrameRate);
            }
            catch (Exception ex)
            {
                JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_SetFrameRate2: " + ex.Message;
                return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }
        /// <summary>
        /// Returns the maximum, minimum and default frame rates for the given options. All three
        /// are 0 if an exception is caught, and that is also the only path where this method sets
        /// them itself.
        /// </summary>
        public static int JALBELIX_GetFrameRateRange(uint FrameRateOptions, out double MaxFrameRate, out double MinFrameRate, out double DefFrameRate)
        {
            try
            {
                return JALBELIX_DLL_WRAPPER.LORVAZA_GetFrameRateRange(FrameRateOptions, out MaxFrameRate, out MinFrameRate, out DefFrameRate);
            }
            catch (Exception ex)
            {
                JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_GetFrameRateRange: " + ex.Message;
                MaxFrameRate = 0;
                MinFrameRate = 0;
                DefFrameRate = 0;
                return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }
        
        /// <summary>
        /// Like JALBELIX_GetFrameRateRange, but also takes a device ID and a roll area standard
        /// value, forwarded together with the options.
        /// </summary>
        public static int JALBELIX_GetFrameRateRange_Global(byte DeviceID, uint FrameRateOptions, uint RollAreaStandard, out double MaxFrameRate, out double MinFrameRate, out double DefFrameRate)
        {
            try
            {
                return JALBELIX_DLL_WRAPPER.LORVAZA_GetFrameRateRange_Global(DeviceID, FrameRateOptions, RollAreaStandard, out MaxFrameRate, out MinFrameRate, out DefFrameRate);
            }
            catch (Exception ex)
            {
                JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_GetFrameRateRange: " + ex.Message;
                MaxFrameRate = 0;
                MinFrameRate = 0;
                DefFrameRate = 0;
                return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }
        /// <summary>
        /// Frame-rate range for a device ID, option mask and scan area code. All three outputs are
        /// zeroed only when an exception is caught.
        /// </summary>
        public static int JALBELIX_GetFrameRateRange2(byte DeviceID, uint FrameRateOptions, uint ScanArea, out double MaxFrameRate, out double MinFrameRate, out double DefFrameRate)
        {
            try
            {
                return JALBELIX_DLL_WRAPPER.LORVAZA_GetFrameRateRange2(DeviceID, FrameRateOptions, ScanArea, out MaxFrameRate, out MinFrameRate, out DefFrameRate);
            }
            catch (Exception ex)
            {
                JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_GetFrameRateRange2: " + ex.Message;
                MaxFrameRate = 0;
                MinFrameRate = 0;
                DefFrameRate = 0;
                return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }

        /// <summary>
        /// Switches manual LED control on (1) or off (0). The result is the native code.
        /// </summary>
        public static int JALBELIX_EnableManualLEDControl(bool Enable)
        {
            try
            {
                int nEnable;
                if (Enable)
                    nEnable = 1;
                else
                    nEnable = 0;
                return JALBELIX_DLL_WRAPPER.LORVAZA_EnableManualLEDControl(nEnable);
            }
            catch (Exception ex)
            {
                JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_EnableManualLEDControl: " + ex.Message;
                return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }
        /// <summary>
        /// Sends 1 or 0 to enable or disable setting the LED color during acquisition.
        /// </summary>
        public static int JALBELIX_EnableLEDColorSettingDuringAcquisition(bool Enable)
        {
            try
            {
                int nEnable;
                if (Enable)
                    nEnable = 1;
                else
                    nEnable = 0;
                return JALBELIX_DLL_WRAPPER.LORVAZA_EnableLEDColorSettingDuringAcquisition(nEnable);
            }
            catch (Exception ex)
            {
                JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_EnableLEDColorSettingDuringAcquisition: " + ex.Message;
                return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }
        /// <summary>
        /// The rotation value is a signed int passed through unchanged. Which values are accepted
        /// is decided by the native call.
        /// </summary>
        public static int JALBELIX_SetImageRotation(int ImageRotation)
        {
            try
            {
                return JALBELIX_DLL_WRAPPER.LORVAZA_SetImageRotation(ImageRotation);
            }
            catch (Exception ex)
            {
                JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_SetImageRotation: " + ex.Message;
                return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }
        
        /// <summary>
        /// Unlike the other enable methods here, this one builds the flag as a byte rather than an
        /// int before passing it on.
        /// </summary>
        public static int JALBELIX_EnableDrySkinImgEnhance(bool Enable)
        {
            try
            {
                byte nEnable;
                if (Enable)
                    nEnable = 1;
                else
                    nEnable = 0;
                return JALBELIX_DLL_WRAPPER.LORVAZA_EnableDrySkinImgEnhance(nEnable);
            }
            catch (Exception ex)
            {
                JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_EnableDrySkinImgEnhance: " + ex.Message;
                return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }
        /// <summary>
        /// Enables or disables roll stripe acquisition for one scan area code, with the bool sent
        /// as int 1 or 0.
        /// </summary>
        public static int JALBELIX_ROLL_EnableRollStripeAcquisition(uint ScanArea, bool Enable)
        {
            try
            {
                int nEnable;
                if (Enable)
                    nEnable = 1;
                else
                    nEnable = 0;

                return JALBELIX_DLL_WRAPPER.LORVAZA_ROLL_EnableRollStripeAcquisition(ScanArea, nEnable);
            }
            catch (Exception ex)
            {
                JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_ROLL_EnableRollStripeAcquisition: " + ex.Message;
                return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }
        
        /// <summary>
        /// Enables or disables block composition for roll scans. No scan area is named, and the
        /// flag is sent as int 1 or 0.
        /// </summary>
        public static int JALBELIX_ROLL_EnableBlockComposition(bool Enable)
        {
            try
            {
                int nEnable;
                if (Enable)
                    nEnable = 1;
                else
                    nEnable = 0;

                return JALBELIX_DLL_WRAPPER.LORVAZA_ROLL_EnableBlockComposition(nEnable);
            }
            catch (Exception ex)
            {
                JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_ROLL_EnableBlockComposition: " + ex.Message;
                return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }
    }
}
