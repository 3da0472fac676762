using System;
using System.Linq;
using JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines;
using System.Runtime.InteropServices;

namespace JALBELIX
{
    namespace JALBELIX_LibraryFunctions
    {
        /// <summary>
        /// Static pass-through wrappers over the native device library. No method throws: any
        /// managed exception is caught, its text stored in JALBELIX_ERROR_CODE_EXCEPTION_STRING,
        /// and JALBELIX_ERROR_CODE_EXCEPTION returned instead. Native error codes are returned
        /// unchanged, so callers must check every return value.
        /// </summary>
        public class JALBELIX_ExternalDevicesControlRoutines
        {
            /// <summary>
            /// Direct import of the native setter. It bypasses the try/catch wrapping used
            /// elsewhere, so a load or marshalling failure surfaces as an exception rather than an
            /// error code. Callers normally use JALBELIX_SetHeaterMeanTemp.
            /// </summary>
            [DllImport("LORVAZA.dll", EntryPoint = "LORVAZA_SetHeaterMeanTemp")]
            public static extern int LORVAZA_SetHeaterMeanTemp(float TempC);

            /// <summary>
            /// This function activates the sound specified
            /// </summary>
            /// <param name="Tone">Tone to be played. Only two tones are allowed from applications: JALBELIX_TONE_APP_INFO_PASSED and JALBELIX_TONE_APP_INFO_FAILED.
            /// Sound frequency is outsourced to JALBELIX_Tone.ini file.</param>
            /// <param name="Duration">Duration, in ms, of each tone this function emits. This parameter must be between 20 and 65535 milliseconds</param>
            /// <param name="Iterations">Number of iterations to perform for this function. This parameter must be between 1 and 255.</param>
            /// <exception cref="System.Exception">JALBELIX_Sound: Details on the error</exception>
            /// <remarks>Each tone duration can be overridden by defining a different value in [Tones] section of INI file, following the definition of the corresponding TONE.ID value. Please notice: values in the .INI must be 50ms minimum (a lower value will be clamped to 50ms). If set to 0, the specified duration in ms is used.</remarks>
            public static int JALBELIX_Sound(byte Tone, byte Duration, byte Iterations)
            {
                // Duration is a byte here, so only 0 to 255 ms can be passed, even though the
                // documented range goes up to 65535. Values below 20 are not rejected in managed
                // code and are passed straight to the native call.
                try
                {
                    return JALBELIX_DLL_WRAPPER.LORVAZA_Sound(Tone, Duration, Iterations);
                }
                catch (Exception exc)
                {
                    // The exception string is a single shared static. A later failing call in any
                    // wrapper overwrites it, so read it right after the failing call.
                    JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_Sound: " + exc.Message;
                    return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
                }
            }

            /// <summary>
            /// Routine that sets value of pixel in fingerindicator of FPC type
            /// </summary>
            /// <param name="IndicatorMask">Specifies what indicators are to be set. Do not use more than 4 bits for this identification. Specify the final value calculating a 
            /// mask. Suppose you need to set indicator 0 and indicator 2; this parameters should be 0x0005 / Suppose you need to turn off indicator 0, indicator 2 and indicator 3; this 
            /// parameters should be 0x000B</param>
            /// <param name="Color">Specifies the color to be used (when the specified IndicatorMask paramater has bit to 1) or to be cleared (when the specified DeviceMask paramater has bit to 0).</param>
            /// <param name="Blink">If 1 the LEDs will blink.</param>
            /// <exception cref="System.Exception">JALBELIX_SetFingerIndicatorVUIState: Details on the error</exception>
            public static int JALBELIX_SetFingerIndicatorVUIState(uint IndicatorMask, int Color, bool Blink)
            {
                try
                {
                    // The native side takes an int flag rather than a managed bool, so the bool is
                    // mapped explicitly to 0 or 1 before the call.
                    int BlinkInt = Blink ? 1 : 0;

                    // IndicatorMask is passed as is. Bits above the low four are not masked off in
                    // managed code. For example, indicators 0 and 2 give 0x5.
                    return JALBELIX_DLL_WRAPPER.LORVAZA_SetFingerIndicatorVUIState(IndicatorMask, Color, BlinkInt);
                }
                catch (Exception exc)
                {
                    JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_SetFingerIndicatorVUIState: " + exc.Message;
                    return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
                }
            }

            /// <summary>
            /// This Routine reads the USB link speed between PC host and the current device. This function must be called immediately after JALBELIX_EnumDevice()
            /// </summary>
            /// <param name="UsbLinkSpeed">0 for High, 1 for Full. A new value is prevented when JALBELIX_EnumDevice is called for the current device.</param>
            /// <returns>@see JALBELIX_ERRORCODE_SUCCESS @see JALBELIX_ERRORCODE_GENERIC_ERROR @see JALBELIX_ERRORCODE_EXCEPTION @see JALBELIX_ERRORCODE_WRONG_HANDLER @see JALBELIX_ERRORCODE_BUS_TRANSFER_FAILED @see JALBELIX_ERRORCODE_BUS_ERROR @see JALBELIX_ERRORCODE_TIMEOUT_ERROR @see JALBELIX_ERRORCODE_STATE_COMPROMISED</returns>
            /// <exception cref="System.Exception">JALBELIX_GetUsbLinkSpeed: Details on the error</exception>
            public static int JALBELIX_GetUsbLinkSpeed(out byte UsbLinkSpeed)
            {
                try
                {
                    // The value is meaningful only when this is called right after enumerating the
                    // device, as the summary requires. It stays set until the device is enumerated
                    // again.
                    return JALBELIX_DLL_WRAPPER.LORVAZA_GetUsbLinkSpeed(out UsbLinkSpeed);
                }
                catch (Exception exc)
                {
                    JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_GetUsbLinkSpeed: " + exc.Message;
                    // Out parameters must be assigned on every path. On an exception, 0 is
                    // returned, which reads as "High" speed, so check the return code before
                    // trusting it.
                    UsbLinkSpeed = 0;
                    return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
                }
            }
            
            /// <summary>
            /// This Routine reads the Value in degrees of the maximum value of heater mean temperature control
            /// </summary>
            /// <param name="Max">Specifies the "max" variable where the mean max temperature is stored</param>
            /// <param name="Default">Specifies the "default" variable where the mean default temperature is stored</param>
            /// <param name="Min">Specifies the "min" variable where the mean min temperature is stored</param>
            /// <exception cref="System.Exception">LORVAZA_GetheaterMeanTempRange: Details on the error</exception>
            public static int JALBELIX_GetheaterMeanTempRange(out float Max, out float Default, out float Min)
            {
                try
                {
                    return JALBELIX_DLL_WRAPPER.LORVAZA_GetheaterMeanTempRange(out Max, out Default, out Min);
                }
                catch (Exception exc)
                {
                    JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "LORVAZA_GetheaterMeanTempRange: " + exc.Message;
                    // All three outputs are zeroed on failure. A range of 0/0/0 means the call
                    // failed and is not a real heater range.
                    Max = Default = Min = 0;
                    return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
                }
            }
            /// <summary>
            /// This Routine get the Heater "mean" temperature
            /// </summary>
            /// <param name="TempC">Specifies the "output" variable where the mean temperature is stored</param>
            /// <returns>@see JALBELIX_ERRORCODE_SUCCESS @see JALBELIX_ERRORCODE_GENERIC_ERROR @see JALBELIX_ERRORCODE_EXCEPTION @see JALBELIX_ERRORCODE_WRONG_HANDLER @see JALBELIX_ERRORCODE_BUS_TRANSFER_FAILED @see JALBELIX_ERRORCODE_BUS_ERROR @see JALBELIX_ERRORCODE_TIMEOUT_ERROR @see JALBELIX_ERRORCODE_STATE_COMPROMISED</returns>
            /// <exception cref="System.Exception">LORVAZA_GetHeaterMeanTemp: Details on the error</exception>
            public static int JALBELIX_GetHeaterMeanTemp(out float TempC)
            {
                try
                {
                    return JALBELIX_DLL_WRAPPER.LORVAZA_GetHeaterMeanTemp(out TempC);
                }
                catch (Exception exc)
                {
                    JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "LORVAZA_GetHeaterMeanTemp: " + exc.Message;
                    // A 0 °C reading here means the call failed, not an actual temperature. Tell
                    // the two apart using the return code.
                    TempC = 0;
                    return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
                }
            }

            /// <summary>
            /// This Routine sets the Heater "mean" temperature
            /// </summary>
            /// <param name="TempC">Specifies the "input" variable where the mean temperature is stored</param>
            /// <returns>@see JALBELIX_ERRORCODE_SUCCESS @see JALBELIX_ERRORCODE_GENERIC_ERROR @see JALBELIX_ERRORCODE_EXCEPTION @see JALBELIX_ERRORCODE_WRONG_HANDLER @see JALBELIX_ERRORCODE_BUS_TRANSFER_FAILED @see JALBELIX_ERRORCODE_BUS_ERROR @see JALBELIX_ERRORCODE_TIMEOUT_ERROR @see JALBELIX_ERRORCODE_STATE_COMPROMISED</returns>
            /// <exception cref="System.Exception">LORVAZA_SetHeaterMeanTemp: Details on the error</exception>
            public static int JALBELIX_SetHeaterMeanTemp(float TempC)
            {
                try
                {
                    // TempC is not checked against the range reported by
                    // JALBELIX_GetheaterMeanTempRange. Any limit is enforced natively, if at
                    // all.
                    return JALBELIX_DLL_WRAPPER.LORVAZA_SetHeaterMeanTemp(TempC);
                }
                catch (Exception exc)
                {
                    JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "LORVAZA_SetHeaterMeanTemp: " + exc.Message;
                    return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
                }
            }
            /// <summary>
            /// This Routine checks if heater is mounted on the device.
            /// </summary>
            /// <param name="Result">0 if heater is not mounted, 1 in the other case.</param>
            /// <returns>@see JALBELIX_ERRORCODE_SUCCESS @see JALBELIX_ERRORCODE_GENERIC_ERROR @see JALBELIX_ERRORCODE_EXCEPTION @see JALBELIX_ERRORCODE_WRONG_HANDLER @see JALBELIX_ERRORCODE_BUS_TRANSFER_FAILED @see JALBELIX_ERRORCODE_BUS_ERROR @see JALBELIX_ERRORCODE_TIMEOUT_ERROR @see JALBELIX_ERRORCODE_STATE_COMPROMISED</returns>
            /// <exception cref="System.Exception">LORVAZA_CheckHeater: Details on the error</exception>
            public static int JALBELIX_CheckHeater(out int Result)
            {
                try
                {
                    return JALBELIX_DLL_WRAPPER.LORVAZA_CheckHeater(out Result);
                }
                catch (Exception exc)
                {
                    JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "LORVAZA_CheckHeater: " + exc.Message;
                    // A failed call reports "heater not mounted", the same value as a real
                    // absence, so the return code has to be checked.
                    Result = 0;
                    return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
                }
            }

            /// <summary>
            /// This Routine checks the PIEZO Trigger state of the current device (or trigger button if PIEZO trigger is not mounted)
            /// </summary>
            /// <param name="PedalState">@true if pedal is pressed, @false if released</param>
            /// <returns>@see JALBELIX_ERRORCODE_SUCCESS @see JALBELIX_ERRORCODE_GENERIC_ERROR @see JALBELIX_ERRORCODE_EXCEPTION</returns>
            /// <exception cref="System.Exception">JALBELIX_CheckPedalState: Details on the error</exception>
            public static int JALBELIX_CheckPedalState(out bool PedalState)
            {
                try
                {
                    // The native call reports the pedal state as a byte. Any nonzero byte counts
                    // as pressed, not just 1.
                    byte bPedalState;
                    int RetVal = JALBELIX_DLL_WRAPPER.LORVAZA_CheckPedalState(out bPedalState);
                    PedalState = bPedalState == 0 ? false : true;
                    return RetVal;
                }
                catch (Exception exc)
                {
                    JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_CheckPedalState: " + exc.Message;
                    // On an exception the pedal is reported as released.
                    PedalState = false;
                    return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
                }
            }

            /// <summary>
            /// This Routine selects different languages for showing user messages
            /// </summary>
            /// <param name="ISO639Lang">RFC 3066 language code as a string (ie "EN" for Enlish, "IT" for Italian)</param>
            /// <returns>@see JALBELIX_ERRORCODE_SUCCESS @see JALBELIX_ERRORCODE_GENERIC_ERROR @see JALBELIX_ERRORCODE_EXCEPTION @see JALBELIX_ERRORCODE_BUS_TRANSFER_FAILED @see JALBELIX_ERRORCODE_BUS_ERROR @see JALBELIX_ERRORCODE_TIMEOUT_ERROR @see JALBELIX_ERRORCODE_STATE_COMPROMISED </returns>
            /// <exception cref="System.Exception">JALBELIX_VUI_LCD_SetLanguage: Details on the error</exception>
            public static int JALBELIX_VUI_LCD_SetLanguage(string ISO639Lang)
            {
                try
                {
                    // The string is passed unvalidated, and its marshalling, including for null,
                    // depends on the DLL_WRAPPER declaration.
                    return JALBELIX_DLL_WRAPPER.LORVAZA_VUI_LCD_SetLanguage(ISO639Lang);
                }
                catch (Exception exc)
                {
                    JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_VUI_LCD_SetLanguage: " + exc.Message;
                    return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
                }
            }

            /// <summary>
            /// This Routine gets the LCD features available for the current device
            /// </summary>
            /// <param name="LcdFeatures">bit0 - all message defined in custom UI are CUT TO FIT BUT MUST BE SHORTER THAN SCREEN WIDTH (in case they exceed the screen width, the application MUST take this in account)</param>
            /// <returns>@see JALBELIX_ERRORCODE_SUCCESS @see JALBELIX_ERRORCODE_GENERIC_ERROR @see JALBELIX_ERRORCODE_EXCEPTION @see JALBELIX_ERRORCODE_BUS_TRANSFER_FAILED @see JALBELIX_ERRORCODE_BUS_ERROR @see JALBELIX_ERRORCODE_TIMEOUT_ERROR @see JALBELIX_ERRORCODE_STATE_COMPROMISED </returns>
            /// <exception cref="System.Exception">JALBELIX_VUI_LCD_GetLcdFeatures: Details on the error</exception>
            public static int JALBELIX_VUI_LCD_GetLcdFeatures(out UInt32 LcdFeatures)
            {
                try
                {
                    return JALBELIX_DLL_WRAPPER.LORVAZA_VUI_LCD_GetLcdFeatures(out LcdFeatures);
                }
                catch (Exception exc)
                {
                    // Zeroing the output on failure means no feature bits are set, so callers fall
                    // back to the most conservative LCD behaviour.
                    LcdFeatures = 0;
                    JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_VUI_LCD_GetLcdFeatures: " + exc.Message;
                    return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
                }
            }

            /// <summary>
            /// This Routine changes the current LCD screen to LOGO_SCREEN (valid for all LCD from version 4)
            /// </summary>
            /// <returns>@see JALBELIX_ERRORCODE_SUCCESS @see JALBELIX_ERRORCODE_GENERIC_ERROR @see JALBELIX_ERRORCODE_EXCEPTION @see JALBELIX_ERRORCODE_BUS_TRANSFER_FAILED @see JALBELIX_ERRORCODE_BUS_ERROR @see JALBELIX_ERRORCODE_TIMEOUT_ERROR @see JALBELIX_ERRORCODE_STATE_COMPROMISED</returns>
            /// <exception cref="System.Exception">JALBELIX_VUI_LCD_SetLogoScreen: Details on the error</exception>
            public static int JALBELIX_VUI_LCD_SetLogoScreen()
            {
                try
                {
                    return JALBELIX_DLL_WRAPPER.LORVAZA_VUI_LCD_SetLogoScreen();
                }
                catch (Exception exc)
                {
                    JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_VUI_LCD_SetLogoScreen: " + exc.Message;
                    return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
                }
            }

            /// <summary>
            /// This Routine selects an object to be showed on ACQUISITION_SCREEN
            /// </summary>
            /// <param name="ObjToScan">JALBELIX_LCD_ACTION_SCAN_AUTO: Automatic / JALBELIX_LCD_ACTION_SCAN_FINGER: Finger print</param>
            /// <returns>@see JALBELIX_ERRORCODE_SUCCESS @see JALBELIX_ERRORCODE_GENERIC_ERROR @see JALBELIX_ERRORCODE_EXCEPTION @see JALBELIX_ERRORCODE_BUS_TRANSFER_FAILED @see JALBELIX_ERRORCODE_BUS_ERROR @see JALBELIX_ERRORCODE_TIMEOUT_ERROR @see JALBELIX_ERRORCODE_STATE_COMPROMISED</returns>
            /// <exception cref="System.Exception">JALBELIX_VUI_LCD_SetScannedObject: Details on the error</exception>
            public static int JALBELIX_VUI_LCD_SetScannedObject(UInt32 ObjToScan)
            {
                try
                {
                    return JALBELIX_DLL_WRAPPER.LORVAZA_VUI_LCD_SetScannedObject(ObjToScan);
                }
                catch (Exception exc)
                {
                    JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_VUI_LCD_SetScannedObject: " + exc.Message;
                    return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
                }
            }

            /// <summary>
            /// This Routine changes the CENTRAL message area in ACQUISITION_SCREEN
            /// </summary>
            /// <param name="MessageToSet">Message to be set in topStopScreenMessageTable: @see JALBELIX_LCD_PROMPT_TOUCH_FINGER @see JALBELIX_LCD_PROMPT_TOUCH_PALM @see JALBELIX_LCD_PROMPT_FINGER_PLACED @see JALBELIX_LCD_PROMPT_PALM_PLACED @see JALBELIX_LCD_PROMPT_PLACE_FINGER @see JALBELIX_LCD_PROMPT_PLACE_PALM @see JALBELIX_LCD_PROMPT_KEEP_FINGER @see JALBELIX_LCD_PROMPT_KEEP_PALM @see JALBELIX_LCD_PROMPT_PEELING @see JALBELIX_LCD_PROMPT_PLACE_SAME_FINGER @see JALBELIX_LCD_PROMPT_PLACE_SAME_PALM @see JALBELIX_LCD_PROMPT_REMOVE_FINGER @see JALBELIX_LCD_PROMPT_REMOVE_PALM</param>
            /// <param name="MessageArea">Only one value allowed @see JALBELIX_LCD_ACQUISITION_AREA_CENTER</param>
            /// <returns>@see JALBELIX_ERRORCODE_SUCCESS @see JALBELIX_ERRORCODE_GENERIC_ERROR @see JALBELIX_ERRORCODE_EXCEPTION @see JALBELIX_ERRORCODE_BUS_TRANSFER_FAILED @see JALBELIX_ERRORCODE_BUS_ERROR @see JALBELIX_ERRORCODE_TIMEOUT_ERROR @see JALBELIX_ERRORCODE_STATE_COMPROMISED</returns>
            /// <exception cref="System.Exception">JALBELIX_VUI_LCD_SetPreloadedMessageOnStopScreen: Details on the error</exception>
            public static int JALBELIX_VUI_LCD_SetPreloadedMessageOnStopScreen(byte MessageToSet, byte MessageArea)
            {
                try
                {
                    // MessageArea is forwarded unchecked, although only
                    // JALBELIX_LCD_ACQUISITION_AREA_CENTER is documented as allowed.
                    return JALBELIX_DLL_WRAPPER.LORVAZA_VUI_LCD_SetPreloadedMessageOnStopScreen(MessageToSet, MessageArea);
                }
                catch (Exception exc)
                {
                    JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_VUI_LCD_SetPreloadedMessageOnStopScreen: " + exc.Message;
                    return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
                }
            }

            /// <summary>
            /// This Routine changes the CENTRAL message area in ACQUISITION_SCREEN
            /// </summary>
            /// <param name="MessageToSet">Controls the LCD message on topStopScreenMessageTable: @see PROMPT_TOUCH_FINGER @see PROMPT_TOUCH_PALM @see PROMPT_FINGER_PLACED @see PROMPT_PALM_PLACED @see PROMPT_PLACE_FINGER @see PROMPT_PLACE_PALM  @see PROMPT_KEEP_FINGER @see PROMPT_KEEP_PALM @see PROMPT_PEELING @see PROMPT_PLACE_SAME_FINGER@see PROMPT_PLACE_SAME_PALM @see PROMPT_REMOVE_FINGER @see PROMPT_REMOVE_PALM</param>
            /// <param name="MessageToSetType">@see JALBELIX_ACQ_COMMAND_SET_LCD_MESSAGE_PRELOADED  for preloaded messages / @see JALBELIX_ACQ_COMMAND_SET_LCD_MESSAGE_CUSTOM for  DLL-custom messages</param>
            /// <returns>@see JALBELIX_ERRORCODE_SUCCESS @see JALBELIX_ERRORCODE_GENERIC_ERROR @see JALBELIX_ERRORCODE_EXCEPTION @see JALBELIX_ERRORCODE_BUS_TRANSFER_FAILED @see JALBELIX_ERRORCODE_BUS_ERROR @see JALBELIX_ERRORCODE_TIMEOUT_ERROR @see JALBELIX_ERRORCODE_STATE_COMPROMISED</returns>
            /// <exception cref="System.Exception">JALBELIX_VUI_LCD_SetCustomerMessageOnStopScreen: Details on the error</exception>
            public static int JALBELIX_VUI_LCD_SetCustomerMessageOnStopScreen(string MessageToSet, byte MessageToSetType)
            {
                try
                {
                    // MessageToSetType decides whether MessageToSet is treated as preloaded or
                    // custom. The text is not truncated here, so if it is too long for the screen,
                    // that must be handled by the caller, according to the LCD feature bit.
                    return JALBELIX_DLL_WRAPPER.LORVAZA_VUI_LCD_SetCustomerMessageOnStopScreen(MessageToSet, MessageToSetType);
                }
                catch (Exception exc)
                {
                    JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_VUI_LCD_SetCustomerMessageOnStopScreen: " + exc.Message;
                    return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
                }
            }

            /// <summary>
            /// This Routine shows the "OK" button on ACQUISITION_SCREEN
            /// </summary>
            /// <returns>@see JALBELIX_ERRORCODE_SUCCESS @see JALBELIX_ERRORCODE_GENERIC_ERROR @see JALBELIX_ERRORCODE_EXCEPTION @see JALBELIX_ERRORCODE_BUS_TRANSFER_FAILED @see JALBELIX_ERRORCODE_BUS_ERROR @see JALBELIX_ERRORCODE_TIMEOUT_ERROR @see JALBELIX_ERRORCODE_STATE_COMPROMISED</returns>
            /// <exception cref="System.Exception">JALBELIX_VUI_LCD_EnableOKButtonOnStopScreen: Details on the error</exception>

            public static int JALBELIX_VUI_LCD_EnableOKButtonOnStopScreen()
            {
                try
                {
                    return JALBELIX_DLL_WRAPPER.LORVAZA_VUI_LCD_EnableOKButtonOnStopScreen();
                }
                catch (Exception exc)
                {
                    JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_VUI_LCD_EnableOKButtonOnStopScreen: " + exc.Message;
                    return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
                }
            }

            /// <summary>
            /// This Routine takes the pass/fail limit of a quality control
            /// </summary>
            /// <param name="QualityLimit">Value to assign @see JALBELIX_CONFIG_CREATE_ROW</param>
            /// <param name="Direction">
            /// @see JALBELIX_VALUE_CONTROL_ABOVE: fail if superior to limit
            /// @see JALBELIX_VALUE_CONTROL_BELOW: Control fail if value is below limit</param>
            /// <returns>@see JALBELIX_ERRORCODE_SUCCESS @see JALBELIX_ERRORCODE_GENERIC_ERROR @see JALBELIX_ERRORCODE_EXCEPTION @see JALBELIX_ERRORCODE_BUS_TRANSFER_FAILED @see JALBELIX_ERRORCODE_BUS_ERROR @see JALBELIX_ERRORCODE_TIMEOUT_ERROR @see JALBELIX_ERRORCODE_STATE_COMPROMISED</returns>
            /// <exception cref="System.Exception">JALBELIX_VUI_LCD_SetQualityLimitOnStopScreen: Details on the error</exception>

            public static int JALBELIX_VUI_LCD_SetQualityLimitOnStopScreen(byte QualityLimit, byte Direction)
            {
                try
                {
                    // The Direction value picks whether a value above or below QualityLimit counts
                    // as a failure. It is forwarded unchecked.
                    return JALBELIX_DLL_WRAPPER.LORVAZA_VUI_LCD_SetQualityLimitOnStopScreen(QualityLimit, Direction);
                }
                catch (Exception exc)
                {
                    JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_VUI_LCD_SetQualityLimitOnStopScreen: " + exc.Message;
                    return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
                }
            }

            /// <summary>
            /// This Routine sets the Quality limit (Intermediate level)
            /// </summary>
            /// <param name="Quality">Intermediate value to assign</param>
            /// <returns>@see JALBELIX_ERRORCODE_SUCCESS @see JALBELIX_ERRORCODE_GENERIC_ERROR @see JALBELIX_ERRORCODE_EXCEPTION @see JALBELIX_ERRORCODE_BUS_TRANSFER_FAILED @see JALBELIX_ERRORCODE_BUS_ERROR @see JALBELIX_ERRORCODE_TIMEOUT_ERROR @see JALBELIX_ERRORCODE_STATE_COMPROMISED</returns>
            /// <exception cref="System.Exception">JALBELIX_VUI_LCD_SetQualityIntermediateLimitOnStopScreen: Details on the error</exception>
            public static int JALBELIX_VUI_LCD_SetQualityIntermediateLimitOnStopScreen(byte Quality)
            {
                try
                {
                    return JALBELIX_DLL_WRAPPER.LORVAZA_VUI_LCD_SetQualityIntermediateLimitOnStopScreen(Quality);
                }
                catch (Exception exc)
                {
                    JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_VUI_LCD_SetQualityIntermediateLimitOnStopScreen: " + exc.Message;
                    return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
                }
            }
            /// <summary>
            /// This Routine sets accurate valued of fingerprint quality on the STOP screen
            /// </summary>
            /// <param name="Quality">Quality value to display</param>
            /// <returns>@see JALBELIX_ERRORCODE_SUCCESS @see JALBELIX_ERRORCODE_GENERIC_ERROR @see JALBELIX_ERRORCODE_EXCEPTION @see JALBELIX_ERRORCODE_BUS_TRANSFER_FAILED @see JALBELIX_ERRORCODE_BUS_ERROR @see JALBELIX_ERRORCODE_TIMEOUT_ERROR @see JALBELIX_ERRORCODE_STATE_COMPROMISED</returns>
            /// <exception cref="System.Exception">JALBELIX_VUI_LCD_SetQualityOnStopScreen: Details on the error</exception>
            public static int JALBELIX_VUI_LCD_SetQualityOnStopScreen(byte Quality)
            {
                try
                {
                    return JALBELIX_DLL_WRAPPER.LORVAZA_VUI_LCD_SetQualityOnStopScreen(Quality);
                }
                catch (Exception exc)
                {
                    JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_VUI_LCD_SetQualityOnStopScreen: " + exc.Message;
                    return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
                }
            }

            /// <summary>
            /// This Routine takes the pass/fail limit of an artefact control
            /// </summary>
            /// <param name="ArtefactLimit">Value to assign</param>
            /// <param name="Direction">
            /// @see JALBELIX_VALUE_CONTROL_ABOVE: fail if superior to limit
            /// @see JALBELIX_VALUE_CONTROL_BELOW: Control fail if value is below limit</param>
            /// <returns>@see JALBELIX_ERRORCODE_SUCCESS @see JALBELIX_ERRORCODE_GENERIC_ERROR @see JALBELIX_ERRORCODE_EXCEPTION @see JALBELIX_ERRORCODE_BUS_TRANSFER_FAILED @see JALBELIX_ERRORCODE_BUS_ERROR @see JALBELIX_ERRORCODE_TIMEOUT_ERROR @see JALBELIX_ERRORCODE_STATE_COMPROMISED</returns>
            /// <exception cref="System.Exception">JALBELIX_VUI_LCD_SetArtefactLimitOnStopScreen: Details on the error</exception>
            public static int JALBELIX_VUI_LCD_SetArtefactLimitOnStopScreen(int ArtefactLimit, byte Direction)
            {
                try
                {
                    // Artefact limits and values are ints, unlike the byte-sized quality, contrast
                    // and completeness values, so larger ranges pass through to the native side.
                    return JALBELIX_DLL_WRAPPER.LORVAZA_VUI_LCD_SetArtefactLimitOnStopScreen(ArtefactLimit, Direction);
                }
                catch (Exception exc)
                {
                    JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_VUI_LCD_SetArtefactLimitOnStopScreen: " + exc.Message;
                    return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
                }
            }

            /// <summary>
            /// This Routine sets the Artefact limit (Intermediate level)
            /// </summary>
            /// <param name="ArtefactLimit">Intermediate value to assign</param>
            /// <returns>@see JALBELIX_ERRORCODE_SUCCESS @see JALBELIX_ERRORCODE_GENERIC_ERROR @see JALBELIX_ERRORCODE_EXCEPTION @see JALBELIX_ERRORCODE_BUS_TRANSFER_FAILED @see JALBELIX_ERRORCODE_BUS_ERROR @see JALBELIX_ERRORCODE_TIMEOUT_ERROR @see JALBELIX_ERRORCODE_STATE_COMPROMISED</returns>
            /// <exception cref="System.Exception">JALBELIX_VUI_LCD_SetArtefactIntermediateLimitOnStopScreen: Details on the error</exception>
            public static int JALBELIX_VUI_LCD_SetArtefactIntermediateLimitOnStopScreen(int ArtefactLimit)
            {
                try
                {
                    return JALBELIX_DLL_WRAPPER.LORVAZA_VUI_LCD_SetArtefactIntermediateLimitOnStopScreen(ArtefactLimit);
                }
                catch (Exception exc)
                {
                    JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_VUI_LCD_SetArtefactIntermediateLimitOnStopScreen: " + exc.Message;
                    return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
                }
            }

            /// <summary>
            /// This Routine sets the artefact value on the STOP screen
            /// </summary>
            /// <param name="Artefact">Artefact value to display</param>
            /// <returns>@see JALBELIX_ERRORCODE_SUCCESS @see JALBELIX_ERRORCODE_GENERIC_ERROR @see JALBELIX_ERRORCODE_EXCEPTION @see JALBELIX_ERRORCODE_BUS_TRANSFER_FAILED @see JALBELIX_ERRORCODE_BUS_ERROR @see JALBELIX_ERRORCODE_TIMEOUT_ERROR @see JALBELIX_ERRORCODE_STATE_COMPROMISED</returns>
            /// <exception cref="System.Exception">JALBELIX_VUI_LCD_SetArtefactOnStopScreen: Details on the error</exception>
            public static int JALBELIX_VUI_LCD_SetArtefactOnStopScreen(int Artefact)
            {
                try
                {
                    return JALBELIX_DLL_WRAPPER.LORVAZA_VUI_LCD_SetArtefactOnStopScreen(Artefact);
                }
                catch (Exception exc)
                {
                    JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_VUI_LCD_SetArtefactOnStopScreen: " + exc.Message;
                    return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
                }
            }
            /// <summary>
            /// This Routine sets segmentation values on the STOP screen
            /// </summary>
            /// <param name="Seg1">100% has No Meaning</param>
            /// <param name="Seg2">100% has No Meaning</param>
            /// <param name="Seg3">100% has No Meaning</param>
            /// <param name="Seg4">100% has No Meaning</param>
            /// <returns>@see JALBELIX_ERRORCODE_SUCCESS @see JALBELIX_ERRORCODE_GENERIC_ERROR @see JALBELIX_ERRORCODE_EXCEPTION @see JALBELIX_ERRORCODE_BUS_TRANSFER_FAILED @see JALBELIX_ERRORCODE_BUS_ERROR @see JALBELIX_ERRORCODE_TIMEOUT_ERROR @see JALBELIX_ERRORCODE_STATE_COMPROMISED</returns>
            /// <exception cref="System.Exception">JALBELIX_VUI_LCD_SetSegmentationOnStopScreen: Details on the error</exception>
            public static int JALBELIX_VUI_LCD_SetSegmentationOnStopScreen(byte Seg1, byte Seg2, byte Seg3, byte Seg4)
            {
                try
                {
                    // Each segment is a byte forwarded unchanged, and no percentage range is
                    // enforced in managed code.
                    return JALBELIX_DLL_WRAPPER.LORVAZA_VUI_LCD_SetSegmentationOnStopScreen(Seg1, Seg2, Seg3, Seg4);
                }
                catch (Exception exc)
                {
                    JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_VUI_LCD_SetSegmentationOnStopScreen: " + exc.Message;
                    return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
                }
            }
            /// <summary>
            /// This Routine causes the LCD screen to change. User actions are locked until the screen changes as a consequence of card insertion request. The current display is the frame:resultLogoScreen
            /// </summary>
            /// <returns>@see JALBELIX_ERRORCODE_SUCCESS @see JALBELIX_ERRORCODE_GENERIC_ERROR @see JALBELIX_ERRORCODE_EXCEPTION @see JALBELIX_ERRORCODE_BUS_TRANSFER_FAILED @see JALBELIX_ERRORCODE_BUS_ERROR @see JALBELIX_ERRORCODE_TIMEOUT_ERROR @see JALBELIX_ERRORCODE_STATE_COMPROMISED</returns>
            /// <exception cref="System.Exception">JALBELIX_VUI_LCD_EnableStartButtonOnLogoScreen: Details on the error</exception>
            public static int JALBELIX_VUI_LCD_EnableStartButtonOnLogoScreen()
            {
                try
                {
                    return JALBELIX_DLL_WRAPPER.LORVAZA_VUI_LCD_EnableStartButtonOnLogoScreen();
                }
                catch (Exception exc)
                {
                    JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_VUI_LCD_EnableStartButtonOnLogoScreen: " + exc.Message;
                    return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
                }
            }

            /// <summary>
            /// This Routine returns the value of the pressed button since last call. Should be called after the JALBELIX_GetScannedData() indicates a button pressed on the current screen
            /// </summary>
            /// <param name="PressedButton">The function returns the last pressed button ID</param>
            /// <returns>@see JALBELIX_ERRORCODE_SUCCESS @see JALBELIX_ERRORCODE_GENERIC_ERROR @see JALBELIX_ERRORCODE_EXCEPTION @see JALBELIX_ERRORCODE_BUS_TRANSFER_FAILED @see JALBELIX_ERRORCODE_BUS_ERROR @see JALBELIX_ERRORCODE_TIMEOUT_ERROR @see JALBELIX_ERRORCODE_STATE_COMPROMISED</returns>
            /// <exception cref="System.Exception">JALBELIX_VUI_LCD_GetPressedButton: Details on the error</exception>
            public static int JALBELIX_VUI_LCD_GetPressedButton(out byte PressedButton)
            {
                try
                {
                    // This reports only the button pressed since the last call, so calling it
                    // twice in a row loses the first result. On an exception the output is 0.
                    return JALBELIX_DLL_WRAPPER.LORVAZA_VUI_LCD_GetPressedButton(out PressedButton);
                }
                catch (Exception exc)
                {
                    JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_VUI_LCD_GetPressedButton: " + exc.Message;
                    PressedButton = 0;
                    return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
                }
            }

            /// <summary>
            /// This Routine sets the value of Contrast limit (Intermediate level)
            /// </summary>
            /// <param name="ContrastValue">Intermediate value to assign</param>
            /// <returns>@see JALBELIX_ERRORCODE_SUCCESS @see JALBELIX_ERRORCODE_GENERIC_ERROR @see JALBELIX_ERRORCODE_EXCEPTION @see JALBELIX_ERRORCODE_BUS_TRANSFER_FAILED @see JALBELIX_ERRORCODE_BUS_ERROR @see JALBELIX_ERRORCODE_TIMEOUT_ERROR @see JALBELIX_ERRORCODE_STATE_COMPROMISED</returns>
            /// <exception cref="System.Exception">JALBELIX_VUI_LCD_SetContrastIntermediateLimit: Details on the error</exception>
            public static int JALBELIX_VUI_LCD_SetContrastIntermediateLimit(byte ContrastValue)
            {
                try
                {
                    return JALBELIX_DLL_WRAPPER.LORVAZA_VUI_LCD_SetContrastIntermediateLimit(ContrastValue);
                }
                catch (Exception exc)
                {
                    JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_VUI_LCD_SetContrastIntermediateLimit: " + exc.Message;
                    return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
                }
            }

            /// <summary>
            /// This Routine sets the contrast value on the ACQUISITION screen
            /// </summary>
            /// <param name="ContrastValue">Contrastvalue to be displayed</param>
            /// <returns>@see JALBELIX_ERRORCODE_SUCCESS @see JALBELIX_ERRORCODE_GENERIC_ERROR @see JALBELIX_ERRORCODE_EXCEPTION @see JALBELIX_ERRORCODE_BUS_TRANSFER_FAILED @see JALBELIX_ERRORCODE_BUS_ERROR @see JALBELIX_ERRORCODE_TIMEOUT_ERROR @see JALBELIX_ERRORCODE_STATE_COMPROMISED</returns>
            /// <exception cref="System.Exception">JALBELIX_VUI_LCD_SetContrastValueOnAcquisitionScreen: Details on the error</exception>
            public static int JALBELIX_VUI_LCD_SetContrastValueOnAcquisitionScreen(byte ContrastValue)
            {
                try
                {
                    return JALBELIX_DLL_WRAPPER.LORVAZA_VUI_LCD_SetContrastValueOnAcquisitionScreen(ContrastValue);
                }
                catch (Exception exc)
                {
                    JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_VUI_LCD_SetContrastValueOnAcquisitionScreen: " + exc.Message;
                    return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
                }
            }

            /// <summary>
            /// This Routine Intermediate completeness limit (in percentage)
            /// </summary>
            /// <param name="ContrastValue">Intermediate value to assign</param>
            /// <returns>@see JALBELIX_ERRORCODE_SUCCESS @see JALBELIX_ERRORCODE_GENERIC_ERROR @see JALBELIX_ERRORCODE_EXCEPTION @see JALBELIX_ERRORCODE_BUS_TRANSFER_FAILED @see JALBELIX_ERRORCODE_BUS_ERROR @see JALBELIX_ERRORCODE_TIMEOUT_ERROR @see JALBELIX_ERRORCODE_STATE_COMPROMISED</returns>
            /// <exception cref="System.Exception">JALBELIX_VUI_LCD_SetCompletenessIntermediateLimit: Details on the error</exception>
            public static int JALBELIX_VUI_LCD_SetCompletenessIntermediateLimit(byte ContrastValue)
            {
                try
                {
                    // The parameter is named ContrastValue, but it is passed as the completeness
                    // intermediate limit.
                    return JALBELIX_DLL_WRAPPER.LORVAZA_VUI_LCD_SetCompletenessIntermediateLimit(ContrastValue);
                }
                catch (Exception exc)
                {
                    JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_VUI_LCD_SetCompletenessIntermediateLimit: " + exc.Message;
                    return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
                }
            }

            /// <summary>
            /// This Routine sets the completeness value (in %) on the ACQUISITION screen
            /// </summary>
            /// <param name="CompletenessValue">Value of completeness in %</param>
            /// <returns>@see JALBELIX_ERRORCODE_SUCCESS @see JALBELIX_ERRORCODE_GENERIC_ERROR @see JALBELIX_ERRORCODE_EXCEPTION @see JALBELIX_ERRORCODE_BUS_TRANSFER_FAILED @see JALBELIX_ERRORCODE_BUS_ERROR @see JALBELIX_ERRORCODE_TIMEOUT_ERROR @see JALBELIX_ERRORCODE_STATE_COMPROMISED</returns>
            /// <exception cref="System.Exception">JALBELIX_VUI_LCD_SetCompletenessValueOnAcquisitionScreen: Details on the error</exception>
            public static int JALBELIX_VUI_LCD_SetCompletenessValueOnAcquisitionScreen(byte CompletenessValue)
            {
                try
                {
                    return JALBELIX_DLL_WRAPPER.LORVAZA_VUI_LCD_SetCompletenessValueOnAcquisitionScreen(CompletenessValue);
                }
                catch (Exception exc)
                {
                    JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_VUI_LCD_SetCompletenessValueOnAcquisitionScreen: " + exc.Message;
                    return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
                }
            }

            /// <summary>
            /// This Routine takes the pass/fail limit of a contrast control
            /// </summary>
            /// <param name="ContrastLimit">Value to assign</param>
            /// <returns>@see JALBELIX_ERRORCODE_SUCCESS @see JALBELIX_ERRORCODE_GENERIC_ERROR @see JALBELIX_ERRORCODE_EXCEPTION @see JALBELIX_ERRORCODE_BUS_TRANSFER_FAILED @see JALBELIX_ERRORCODE_BUS_ERROR @see JALBELIX_ERRORCODE_TIMEOUT_ERROR @see JALBELIX_ERRORCODE_STATE_COMPROMISED</returns>
            /// <exception cref="System.Exception">JALBELIX_VUI_LCD_SetContrastLimitOnStopScreen: Details on the error</exception>
            public static int JALBELIX_VUI_LCD_SetContrastLimitOnStopScreen(byte ContrastLimit)
            {
                try
                {
                    return JALBELIX_DLL_WRAPPER.LORVAZA_VUI_LCD_SetContrastLimitOnStopScreen(ContrastLimit);
                }
                catch (Exception exc)
                {
                    JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_VUI_LCD_SetContrastLimitOnStopScreen: " + exc.Message;
                    return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
                }
            }

            /// <summary>
            /// This Routine sets the Contrast limit (Intermediate level)
            /// </summary>
            /// <param name="ContrastLimit">Value to assign</param>
            /// <returns>@see JALBELIX_ERRORCODE_SUCCESS @see JALBELIX_ERRORCODE_GENERIC_ERROR @see JALBELIX_ERRORCODE_EXCEPTION @see JALBELIX_ERRORCODE_BUS_TRANSFER_FAILED @see JALBELIX_ERRORCODE_BUS_ERROR @see JALBELIX_ERRORCODE_TIMEOUT_ERROR @see JALBELIX_ERRORCODE_STATE_COMPROMISED</returns>
            /// <exception cref="System.Exception">JALBELIX_VUI_LCD_SetContrastIntermediateLimitOnStopScreen: Details on the error</exception>
            public static int JALBELIX_VUI_LCD_SetContrastIntermediateLimitOnStopScreen(byte ContrastLimit)
            {
                try
                {
                    return JALBELIX_DLL_WRAPPER.LORVAZA_VUI_LCD_SetContrastIntermediateLimitOnStopScreen(ContrastLimit);
                }
                catch (Exception exc)
                {
                    JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_VUI_LCD_SetContrastIntermediateLimitOnStopScreen: " + exc.Message;
                    return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
                }
            }
            /// <summary>
            /// This Routine sets the finger contrast value on the STOP screen
            /// </summary>
            /// <param name="ContrastValue">Contrast value to display</param>
            /// <returns>@see JALBELIX_ERRORCODE_SUCCESS @see JALBELIX_ERRORCODE_GENERIC_ERROR @see JALBELIX_ERRORCODE_EXCEPTION @see JALBELIX_ERRORCODE_BUS_TRANSFER_FAILED @see JALBELIX_ERRORCODE_BUS_ERROR @see JALBELIX_ERRORCODE_TIMEOUT_ERROR @see JALBELIX_ERRORCODE_STATE_COMPROMISED</returns>
            /// <exception cref="System.Exception">JALBELIX_VUI_LCD_SetContrastValueOnStopScreen: Details on the error</exception>
            public static int JALBELIX_VUI_LCD_SetContrastValueOnStopScreen(byte ContrastValue)
            {
                try
                {
                    return JALBELIX_DLL_WRAPPER.LORVAZA_VUI_LCD_SetContrastValueOnStopScreen(ContrastValue);
                }
                catch (Exception exc)
                {
                    JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_VUI_LCD_SetContrastValueOnStopScreen: " + exc.Message;
                    return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
                }
            }

            /// <summary>
            /// This Routine sets the finger completeness limit on the STOP screen
            /// </summary>
            /// <param name="CompletenessLimit">Completeness limit to set</param>
            /// <returns>@see JALBELIX_ERRORCODE_SUCCESS @see JALBELIX_ERRORCODE_GENERIC_ERROR @see JALBELIX_ERRORCODE_EXCEPTION @see JALBELIX_ERRORCODE_BUS_TRANSFER_FAILED @see JALBELIX_ERRORCODE_BUS_ERROR @see JALBELIX_ERRORCODE_TIMEOUT_ERROR @see JALBELIX_ERRORCODE_STATE_COMPROMISED</returns>
            /// <exception cref="System.Exception">JALBELIX_VUI_LCD_SetCompletenessLimitOnStopScreen: Details on the error</exception>
            public static int JALBELIX_VUI_LCD_SetCompletenessLimitOnStopScreen(byte CompletenessLimit)
            {
                try
                {
                    return JALBELIX_DLL_WRAPPER.LORVAZA_VUI_LCD_SetCompletenessLimitOnStopScreen(CompletenessLimit);
                }
                catch (Exception exc)
                {
                    JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_VUI_LCD_SetCompletenessLimitOnStopScreen: " + exc.Message;
                    return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
                }
            }

            /// <summary>
            /// This Routine sets the finger completeness limit (Intermediate level) on the STOP screen
            /// </summary>
            /// <param name="CompletenessLimit">Intermediate completeness limit to set</param>
            /// <returns>@see JALBELIX_ERRORCODE_SUCCESS @see JALBELIX_ERRORCODE_GENERIC_ERROR @see JALBELIX_ERRORCODE_EXCEPTION @see JALBELIX_ERRORCODE_BUS_TRANSFER_FAILED @see JALBELIX_ERRORCODE_BUS_ERROR @see JALBELIX_ERRORCODE_TIMEOUT_ERROR @see JALBELIX_ERRORCODE_STATE_COMPROMISED</returns>
            /// <exception cref="System.Exception">JALBELIX_VUI_LCD_SetCompletenessIntermediateLimitOnStopScreen: Details on the error</exception>
            public static int JALBELIX_VUI_LCD_SetCompletenessIntermediateLimitOnStopScreen(byte CompletenessLimit)
            {
                try
                {
                    return JALBELIX_DLL_WRAPPER.LORVAZA_VUI_LCD_SetCompletenessIntermediateLimitOnStopScreen(CompletenessLimit);
                }
                catch (Exception exc)
                {
                    JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_VUI_LCD_SetCompletenessIntermediateLimitOnStopScreen: " + exc.Message;
                    return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
                }
            }

            /// <summary>
            /// This Routine manges a wet or dry finger information on the STOP screen
            /// </summary>
            /// <param name="DiagMessageToVisualize">0: no message / 1: Wet finger / 2: Ashy or dry finger / 3: Finger not on the top of scanner</param>
            /// <returns>@see JALBELIX_ERRORCODE_SUCCESS @see JALBELIX_ERRORCODE_GENERIC_ERROR @see JALBELIX_ERRORCODE_EXCEPTION @see JALBELIX_ERRORCODE_BUS_TRANSFER_FAILED @see JALBELIX_ERRORCODE_BUS_ERROR @see JALBELIX_ERRORCODE_TIMEOUT_ERROR @see JALBELIX_ERRORCODE_STATE_COMPROMISED</returns>
            /// <exception cref="System.Exception">LORVAZA_VUI_LCD_SetWetDryFingerDiagnosticIconOnStopScreen: Details on the error</exception>
            public static int JALBELIX_VUI_LCD_SetWetDryFingerDiagnosticIconOnStopScreen(byte DiagMessageToVisualize)
            {
                try
                {
                    // Only the values 0 to 3 are documented. Others are forwarded unchecked.
                    return JALBELIX_DLL_WRAPPER.LORVAZA_VUI_LCD_SetWetDryFingerDiagnosticIconOnStopScreen(DiagMessageToVisualize);
                }
                catch (Exception exc)
                {
                    JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "LORVAZA_VUI_LCD_SetWetDryFingerDiagnosticIconOnStopScreen: " + exc.Message;
                    return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
                }
            }

            /// <summary>
            /// This Routine sets accurate valued of fingerprint completeness on the STOP screen
            /// </summary>
            /// <param name="CompletenessValue">Completeness value to display</param>
            /// <returns>@see JALBELIX_ERRORCODE_SUCCESS @see JALBELIX_ERRORCODE_GENERIC_ERROR @see JALBELIX_ERRORCODE_EXCEPTION @see JALBELIX_ERRORCODE_BUS_TRANSFER_FAILED @see JALBELIX_ERRORCODE_BUS_ERROR @see JALBELIX_ERRORCODE_TIMEOUT_ERROR @see JALBELIX_ERRORCODE_STATE_COMPROMISED</returns>
            /// <exception cref="System.Exception">JALBELIX_VUI_LCD_SetCompletenessValueOnStopScreen: Details on the error</exception>
            public static int JALBELIX_VUI_LCD_SetCompletenessValueOnStopScreen(byte CompletenessValue)
            {
                try
                {
                    return JALBELIX_DLL_WRAPPER.LORVAZA_VUI_LCD_SetCompletenessValueOnStopScreen(CompletenessValue);
                }
                catch (Exception exc)
                {
                    JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_VUI_LCD_SetCompletenessValueOnStopScreen: " + exc.Message;
                    return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
                }
            }
        }
    }
}
