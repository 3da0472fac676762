/*
 * Declares the managed entry points into the native LORVAZA.dll scanner library, covering device
 * discovery and selection, capability and image-size queries, acquisition settings, acquisition
 * start and stop with a callback, frame measurements, calibration, image processing, hardware
 * extras such as heater, pedal and user memory, and LCD screen control. No managed logic sits
 * between caller and native code: each method binds by name to an export, scalars and out values
 * are marshalled by value or by address, and image data travels as raw IntPtr buffers that the
 * caller allocates and frees. The selected device is held on the native side, set with
 * LORVAZA_SetCurrentDevice and read back with LORVAZA_GetCurrentDevice, and only a few imports
 * take a DeviceID directly. Numbered variants mostly swap the int FlatScanArea argument for a uint
 * ScanArea or add extra outputs.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace JALBELIX.JALBELIX_LibraryFunctions
{
    /// <summary>
    /// Thin P/Invoke layer over LORVAZA.dll. Every call passes the native status code back
    /// unchanged, and this class never checks it. Strings use ANSI marshalling by default; only
    /// LORVAZA_GetDeviceNameAndVersion uses Unicode.
    /// </summary>
    internal class JALBELIX_DLL_WRAPPER
    {
        /// <summary>
        /// Sequential layout keeps DeviceID first and the serial-number characters immediately
        /// after it, so the managed struct matches the native record field for field, and an array
        /// of it is a run of back-to-back records.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct LORVAZA_DEVICE_INFO_STRUCT
        {
            public byte DeviceID;
            /// <summary>
            /// ByValTStr embeds a fixed array of JALBELIX_MAX_SN_LENGTH characters inside the
            /// struct instead of a pointer. Under the struct's default ANSI character set each
            /// character is one byte, and when copied to native memory the string is truncated so
            /// that the last slot holds the terminating null.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = JALBELIX.JALBELIX_Defines.JALBELIX_DeviceCharacteristicsDefines.JALBELIX_DeviceInfoConstants.JALBELIX_MAX_SN_LENGTH)]
            public string DeviceSerialNumber;
        };

        /// <summary>
        /// The embedded string makes the struct non-blittable, so the marshaller copies the array
        /// into native memory and copies the records back only because of [Out]; without it the
        /// caller would still see its original entries. Only the array's address crosses the
        /// boundary, not its length, so the array must be allocated large enough before the call.
        /// </summary>
        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_GetAttachedDeviceList([In, Out] LORVAZA_DEVICE_INFO_STRUCT[] AttachedDeviceList, out int AttachedDeviceNumber, out uint USBErrorCode);

        /// <summary>
        /// The serial number is copied into a temporary null-terminated ANSI buffer for this call
        /// only. Characters outside the system ANSI code page are best-fit mapped or replaced with
        /// '?', so the string reaching native code may differ from the managed one.
        /// </summary>
        [DllImport("LORVAZA.dll", CharSet = CharSet.Ansi)]
        public static extern int LORVAZA_SetCurrentDevice(byte DeviceID, string DeviceSerialNumber);

        /// <summary>
        /// The marshaller sizes the native buffer from the StringBuilder's Capacity and passes no
        /// length, so Capacity must be set large enough before the call. ToString afterwards stops
        /// at the first null.
        /// </summary>
        [DllImport("LORVAZA.dll", CharSet = CharSet.Ansi)]
        public static extern int LORVAZA_GetCurrentDevice(out byte DeviceID, StringBuilder DeviceSerialNumber);

        /// <summary>
        /// Same Capacity rule, but characters are two-byte UTF-16. With ExactSpelling left false,
        /// the runtime first looks for a W-suffixed export of this name and then falls back to the
        /// plain name.
        /// </summary>
        [DllImport("LORVAZA.dll", CharSet = CharSet.Unicode)]
        public static extern int LORVAZA_GetDeviceNameAndVersion(StringBuilder NameAndVersion);

        /// <summary>
        /// The result arrives as a 32-bit value through out; this class attaches no meaning to its
        /// bits, and the same holds for the other mask queries below.
        /// </summary>
        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_GetScannableTypes(out uint ScannableTypesMask);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_GetDeviceFeatures(out uint DeviceFeatures);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_GetSupportedScanAreas(out uint SupportedScanAreas);

        /// <summary>
        /// Unlike LORVAZA_GetSupportedScanAreas, this form names the device explicitly by DeviceID
        /// instead of relying on the natively selected one.
        /// </summary>
        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_GetSupportedScanAreasByDevice(byte DeviceID, out uint SupportedScanAreas);

        /// <summary>
        /// EntryPoint equals the method name, so binding is the same as it would be without it.
        /// </summary>
        [DllImport("LORVAZA.dll", EntryPoint = "LORVAZA_SetRollAreaStandard")]
        public static extern int LORVAZA_SetRollAreaStandard(uint RollAreaStandard);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_GetSupportedScanOptions(out uint SupportedScanOptions);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_GetOptionalExternalEquipment(out uint OptionalExternalEquipment);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_GetAvailableImageInfo(uint ObjectTypeToScan, out uint AvailableImageInfo);

        /// <summary>
        /// Preview travels as a 32-bit int, so whatever nonzero value the caller passes reaches
        /// native code unchanged.
        /// </summary>
        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_GetImageSize(uint ObjectTypeToScan, int FlatScanArea, int Preview, out uint ImageSizeX, out uint ImageSizeY);

        /// <summary>
        /// Same outputs as LORVAZA_GetImageSize, with the area given as a uint ScanArea instead of
        /// an int FlatScanArea.
        /// </summary>
        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_GetImageSize2(uint ObjectTypeToScan, uint ScanArea, int Preview, out uint ImageSizeX, out uint ImageSizeY);

        /// <summary>
        /// Returns full-resolution and preview dimensions together and adds OptionMask, so one call
        /// replaces two LORVAZA_GetImageSize2 calls that differ only in Preview.
        /// </summary>
        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_GetImageSize3(uint ObjectTypeToScan, uint OptionMask, uint ScanArea, out uint FullResImageSizeX, out uint FullResImageSizeY, out uint PreviewImageSizeX, out uint PreviewImageSizeY);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_GetCalibrationImageSize(int FlatScanArea, out uint ImageSizeX, out uint ImageSizeY);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_GetCalibrationImageSize2(uint ScanArea, out uint ImageSizeX, out uint ImageSizeY);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_GetMaxImageSize(out uint ImageMaxSizeX, out uint ImageMaxSizeY);

        /// <summary>
        /// Flag is a single byte here, while several other enable switches take a 32-bit int. C#
        /// bool does not convert implicitly to either, so callers pass 0 or 1 of the exact declared
        /// type.
        /// </summary>
        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_EnableAutoCaptureBlockForDetectedFakes(byte Flag);

        /// <summary>
        /// This is the only import that returns void, so nothing reports whether the filter took
        /// effect.
        /// </summary>
        [DllImport("LORVAZA.dll")]
        public static extern void LORVAZA_SetDiagnosticFilterForLCD(uint DiagnosticToBeFiltered);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_SetHardwareFakeFingerDetectionThreshold(int FFDThreshold);

        /// <summary>
        /// The status return and FFDFlag are separate values, both filled by this one call, and
        /// they must be read independently.
        /// </summary>
        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_HardwareFakeFingerDetection(out int FFDFlag, out uint FFDDiagnostic);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_SetSoftwareFakeFingerDetectionThreshold(int FFDThreshold);

        /// <summary>
        /// img is a caller-owned raw buffer passed by address; nothing here checks that it really
        /// covers sizeX by sizeY. The sizes are int, while the size queries return uint, so values
        /// from LORVAZA_GetImageSize need a cast.
        /// </summary>
        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_SoftwareFakeFingerDetection(IntPtr img, int sizeX, int sizeY, out int FFDFlag);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_SetSelectImageTimeout(uint SelectImageTimeout);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_SetLowerHalfPalmCompletenessThreshold(byte CompletenessThreshold);

        /// <summary>
        /// FrameRate is passed as an 8-byte double. The three setters choose the target
        /// differently: an int FlatScanArea, a uint option mask alone, or a uint ScanArea plus
        /// options.
        /// </summary>
        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_SetFrameRate(int FlatScanArea, double FrameRate);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_SetFrameRateComplete(uint FrameRateOptions, double FrameRate);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_SetFrameRate2(uint ScanArea, uint FrameRateOptions, double FrameRate);

        /// <summary>
        /// The outputs come back in the order Max, Min, Def, which differs from the heater range
        /// (Max, Default, Min). Because out arguments bind by position, swapping two of them
        /// compiles without complaint.
        /// </summary>
        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_GetFrameRateRange(uint FrameRateOptions, out double MaxFrameRate, out double MinFrameRate, out double DefFrameRate);

        /// <summary>
        /// Adds an explicit DeviceID and selects the area through RollAreaStandard, while
        /// LORVAZA_GetFrameRateRange2 takes a ScanArea instead.
        /// </summary>
        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_GetFrameRateRange_Global(byte DeviceID, uint FrameRateOptions, uint RollAreaStandard, out double MaxFrameRate, out double MinFrameRate, out double DefFrameRate);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_GetFrameRateRange2(byte DeviceID, uint FrameRateOptions, uint ScanArea, out double MaxFrameRate, out double MinFrameRate, out double DefFrameRate);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_EnableManualLEDControl(int Enable);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_EnableLEDColorSettingDuringAcquisition(int Enable);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_SetImageRotation(int ImageRotation);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_EnableDrySkinImgEnhance(byte Enable);

        /// <summary>
        /// ScanArea is a uint mask value while Enable is a 32-bit int.
        /// </summary>
        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_ROLL_EnableRollStripeAcquisition(uint ScanArea, int Enable);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_ROLL_EnableBlockComposition(int Enable);

        /// <summary>
        /// Native code keeps the callback for the whole acquisition. The caller must hold a managed
        /// reference to the delegate until LORVAZA_StopAcquisition returns. Otherwise the GC can
        /// collect it and a later native callback would jump into freed code. The callback type is
        /// internal, so this import is internal too.
        /// </summary>
        [DllImport("LORVAZA.dll")]
        internal static extern int LORVAZA_StartAcquisition(uint ObjectToScan, uint OptionMask, JALBELIX_AcquisitionEventsManagerCallbackInterface AcquisitionEventsManagerCallbackPtr, IntPtr AcquisitionEventsManagerParameters, uint DisplayOptionMask, byte ContrastLimitToDisplayOnLCD, byte CompletenessLimitToDisplayOnLCD);

        /// <summary>
        /// This has the same callback lifetime rule as LORVAZA_StartAcquisition, with an explicit
        /// ScanArea added.
        /// </summary>
        [DllImport("LORVAZA.dll")]
        internal static extern int LORVAZA_StartAcquisition2(uint ObjectToScan, uint OptionMask, uint ScanArea, JALBELIX_AcquisitionEventsManagerCallbackInterface AcquisitionEventsManagerCallbackPtr, IntPtr AcquisitionEventsManagerParameters, uint DisplayOptionMask, byte ContrastLimitToDisplayOnLCD, byte CompletenessLimitToDisplayOnLCD);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_ROLL_StopPreview();

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_StopAcquisition();

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_SetClippingRegionSize(uint ClippingRegionWidth, uint ClippingRegionHeight);

        /// <summary>
        /// ParameterValuePtr is an untyped address passed through unchanged, so it must point at
        /// memory that stays valid for the whole call, such as a pinned handle or a
        /// Marshal.AllocHGlobal block. The type it must hold is not expressed in this signature.
        /// </summary>
        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_SetDiagnosticSensitivity(int FlatScanArea, int ParameterType, IntPtr ParameterValuePtr);

        /// <summary>
        /// Despite keeping the name FlatScanArea, the area here is a uint, unlike the int in
        /// LORVAZA_SetDiagnosticSensitivity.
        /// </summary>
        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_SetDiagnosticSensitivity2(uint FlatScanArea, int ParameterType, IntPtr ParameterValuePtr);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_ROLL_SetDiagnosticSensitivity(int ParameterType, IntPtr ParameterValuePtr);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_VUI_LED_BlinkDuringAcquisition(int Blink);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_ROLL_SetPreviewTimeout(uint Timeout);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_ROLL_SetArtefactCleaningDepth(byte ArtefactCleaningDepth);

        /// <summary>
        /// Dry and Wet each come back as a single byte, so neither can exceed 255.
        /// </summary>
        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_GetDryWetFingerAreaPercent(out byte Dry, out byte Wet);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_GetAutoCapturePhase(out int AcquisitionPhase);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_SetAutoCaptureBlocking(int Blocking);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_GetFingerprintContrast(out byte Contrast);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_GetFingerprintSize(out uint FingerprintSize);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_GetLowerHalfPalmCompleteness(out byte LowerHalfPalmCompleteness);

        /// <summary>
        /// The position is signed and the size unsigned, so by type the region's corner can lie at
        /// negative coordinates.
        /// </summary>
        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_GetClippingRegionPosition(out int ClippingRegionPosX, out int ClippingRegionPosY, out uint ClippingRegionSizeX, out uint ClippingRegionSizeY);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_ROLL_GetCurrentStripeCoord(out int LeftX, out int RightX);

        /// <summary>
        /// FramePtr is only an address; Diagnostic is a separate out value filled alongside the
        /// status.
        /// </summary>
        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_UpdateBackgroundImage(IntPtr FramePtr, out uint Diagnostic);

        /// <summary>
        /// Only the address is passed, so any change the native code makes lands directly in the
        /// caller's buffer rather than in a copy.
        /// </summary>
        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_ImageFinalization(IntPtr FrameToFinalize);

        /// <summary>
        /// MonochromeImage and ColorImage are both caller-owned raw buffers. The three coefficients
        /// are 8-byte doubles passed by value, one per colour channel.
        /// </summary>
        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_ColorReconstructionInByteArray(IntPtr MonochromeImage, int SizeX, int SizeY, IntPtr ColorImage, double RedKoef, double GreenKoef, double BlueKoef);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_GetFrameStatistic(out uint AcquiredFrames, out uint LostFrames);

        /// <summary>
        /// ref IntPtr passes the address of each pointer variable, so the caller's value goes in
        /// and whatever native code leaves there comes back. Using out would discard the incoming
        /// value instead.
        /// </summary>
        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_ROLL_GetCompositeImageInfo(out uint RolledArtefactSize, ref IntPtr MarkerFrame, ref IntPtr NotWipedArtefactFrame, out uint CompositeFingerprintSize, out byte CompositeFingerprintContrast, out uint FlatFingerprintSize);

        /// <summary>
        /// This takes the same by-ref pointer parameters as LORVAZA_ROLL_GetCompositeImageInfo and
        /// also reports the composite image dimensions.
        /// </summary>
        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_ROLL_GetCompositeImageInfo2(out uint RolledArtefactSize, ref IntPtr MarkerFrame, ref IntPtr NotWipedArtefactFrame, out uint CompositeFingerprintSize, out byte CompositeFingerprintContrast, out uint FlatFingerprintSize, out uint ImageSizeX, out uint ImageSizeY);

        /// <summary>
        /// CalibrationImage must be sized from LORVAZA_GetCalibrationImageSize for the same
        /// FlatScanArea.
        /// </summary>
        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_SetCalibrationImage(int FlatScanArea, IntPtr CalibrationImage);

        /// <summary>
        /// Counterpart of LORVAZA_SetCalibrationImage that selects the area with a uint ScanArea.
        /// </summary>
        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_SetCalibrationImage2(uint ScanArea, IntPtr CalibrationImage);

        /// <summary>
        /// CalibrationImage is a caller buffer passed by address; CalibrationDiagnostic is returned
        /// separately from the status.
        /// </summary>
        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_GetCalibrationImage(int FlatScanArea, IntPtr CalibrationImage, out uint CalibrationDiagnostic);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_GetCalibrationImage2(uint ScanArea, IntPtr CalibrationImage, out uint CalibrationDiagnostic);

        /// <summary>
        /// Each version field is one byte (0..255). LowLevelDllName follows the same Capacity rule
        /// as other StringBuilder outputs, with ANSI characters.
        /// </summary>
        [DllImport("LORVAZA.dll", CharSet = CharSet.Ansi)]
        public static extern int LORVAZA_GetUnderlyingLibraryDllVersion(out byte VersionField1, out byte VersionField2, out byte VersionField3, out byte VersionField4, StringBuilder LowLevelDllName);

        /// <summary>
        /// The same kind of value is also returned by LORVAZA_GetAttachedDeviceList through its
        /// USBErrorCode output.
        /// </summary>
        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_GetUSBErrorCode(out uint USBErrorCode);

        /// <summary>
        /// ProductionDate comes back as a raw 32-bit value with no conversion here.
        /// </summary>
        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_GetScannerStatistics(out uint Counter, out uint ProductionDate);

        /// <summary>
        /// All three arguments are bytes, so an int must be cast. An unchecked cast wraps: 300
        /// becomes 44.
        /// </summary>
        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_Sound(byte Tone, byte Duration, byte Iterations);

        /// <summary>
        /// The size is a signed int, while LORVAZA_ReadUserData and LORVAZA_WriteUserData take
        /// uint. An unchecked cast of -1 would become 4294967295.
        /// </summary>
        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_GetUserDataSize(out int UserDataSize);

        /// <summary>
        /// Data is a raw address; the marshaller does not compare the buffer's real length with
        /// Size.
        /// </summary>
        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_ReadUserData(uint Address, uint Size, IntPtr Data);

        /// <summary>
        /// Native code reads Size bytes starting at Data from the caller's memory, which must stay
        /// valid until the call returns.
        /// </summary>
        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_WriteUserData(uint Address, uint Size, IntPtr Data);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_SetFingerIndicatorVUIState(uint IndicatorMask, int Color, int Blink);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_CheckPedalState(out byte PedalState);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_GetUsbLinkSpeed(out byte UsbLinkSpeed);

        /// <summary>
        /// Outputs are ordered Max, Default, Min. The lowercase "heater" is part of the exported
        /// name, and export lookup by name is case-sensitive, so renaming this method without
        /// setting EntryPoint would stop it binding.
        /// </summary>
        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_GetheaterMeanTempRange(out float Max, out float Default, out float Min);

        /// <summary>
        /// Temperatures cross as 4-byte floats in both directions.
        /// </summary>
        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_GetHeaterMeanTemp(out float TempC);

        /// <summary>
        /// The value should lie within the range from LORVAZA_GetheaterMeanTempRange.
        /// </summary>
        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_SetHeaterMeanTemp(float TempC);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_CheckHeater(out int Result);

        /// <summary>
        /// The code is sent as a temporary null-terminated ANSI copy; plain ASCII letters pass
        /// unchanged.
        /// </summary>
        [DllImport("LORVAZA.dll", CharSet = CharSet.Ansi)]
        public static extern int LORVAZA_VUI_LCD_SetLanguage(string ISO639Lang);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_VUI_LCD_GetLcdFeatures(out uint CompletenessIntermediateLimit);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_VUI_LCD_SetLogoScreen();

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_VUI_LCD_SetScannedObject(uint ObjToScan);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_VUI_LCD_SetPreloadedMessageOnStopScreen(byte MessageToSet, byte MessageArea);

        /// <summary>
        /// The message follows the same ANSI conversion as other string inputs, so characters
        /// outside the system code page arrive best-fit mapped or as '?'.
        /// </summary>
        [DllImport("LORVAZA.dll", CharSet = CharSet.Ansi)]
        public static extern int LORVAZA_VUI_LCD_SetCustomerMessageOnStopScreen(string MessageToSet, byte MessageToSetType);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_VUI_LCD_EnableOKButtonOnStopScreen();

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_VUI_LCD_SetQualityOnStopScreen(byte Quality);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_VUI_LCD_SetArtefactOnStopScreen(int Artefact);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_VUI_LCD_SetQualityLimitOnStopScreen(byte QualityLimit, byte Direction);

        /// <summary>
        /// The artefact limit is a 32-bit int, unlike the byte quality limit, while Direction is a
        /// byte in both.
        /// </summary>
        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_VUI_LCD_SetArtefactLimitOnStopScreen(int ArtefactLimit, byte Direction);

        /// <summary>
        /// The four segment values are separate single bytes passed by value.
        /// </summary>
        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_VUI_LCD_SetSegmentationOnStopScreen(byte Seg1, byte Seg2, byte Seg3, byte Seg4);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_VUI_LCD_EnableStartButtonOnLogoScreen();

        /// <summary>
        /// The pressed button comes back as one byte through out.
        /// </summary>
        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_VUI_LCD_GetPressedButton(out byte PressedButton);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_VUI_LCD_SetCompletenessIntermediateLimit(byte CompletenessIntermediateLimit);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_VUI_LCD_SetContrastIntermediateLimit(byte ContrastIntermediateLimit);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_VUI_LCD_SetContrastValueOnAcquisitionScreen(byte ContrastValue);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_VUI_LCD_SetCompletenessValueOnAcquisitionScreen(byte CompletenessValue);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_VUI_LCD_SetContrastValueOnStopScreen(byte ContrastValue);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_VUI_LCD_SetCompletenessValueOnStopScreen(byte CompletenessValue);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_VUI_LCD_SetContrastLimitOnStopScreen(byte ContrastLimit);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_VUI_LCD_SetCompletenessLimitOnStopScreen(byte CompletenessLimit);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_VUI_LCD_SetQualityIntermediateLimitOnStopScreen(byte QualityIntermediateLimit);

        /// <summary>
        /// Artefact values stay int here too, while the quality, contrast and completeness
        /// counterparts take bytes capped at 255.
        /// </summary>
        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_VUI_LCD_SetArtefactIntermediateLimitOnStopScreen(int ArtefactIntermediateLimit);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_VUI_LCD_SetContrastIntermediateLimitOnStopScreen(byte ContrastIntermediateLimit);

        /// <summary>
        /// As with LORVAZA_SetRollAreaStandard, EntryPoint repeats the method name and changes
        /// nothing.
        /// </summary>
        [DllImport("LORVAZA.dll", EntryPoint = "LORVAZA_VUI_LCD_SetCompletenessIntermediateLimitOnStopScreen")]
        public static extern int LORVAZA_VUI_LCD_SetCompletenessIntermediateLimitOnStopScreen(byte CompletenessIntermediateLimit);

        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_VUI_LCD_SetWetDryFingerDiagnosticIconOnStopScreen(byte DiagMessageToVisualize);

        /// <summary>
        /// The sizes are uint here but int in LORVAZA_ColorReconstructionInByteArray and
        /// LORVAZA_SoftwareFakeFingerDetection. Both frames are caller-owned raw buffers, and only
        /// the input's dimensions are passed.
        /// </summary>
        [DllImport("LORVAZA.dll")]
        public static extern int LORVAZA_ConvertImageFrom1000to500DPI(IntPtr Input1000DPIFrame, IntPtr Output500DPIFrame, uint InputSizeX, uint InputSizeY);
    }
}
