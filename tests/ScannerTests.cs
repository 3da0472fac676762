/*
 * Drives each JALBELIX routine group and a getting-started console program, checking return codes,
 * image sizes and the order of acquisition events. Every scanner test starts with UseScanner,
 * which requires exactly one attached device and makes it current. Acquisitions go through the
 * nested Acquisition class. Its Start registers a callback that records each event and passes it
 * to a replaceable OnEvent hook. On the end event or on an error, the callback stores the final
 * frame and signals a wait handle that WaitForEnd blocks on. Tests that change settings put them
 * back before returning: the frame-rate default, no rotation, the IQS roll standard, the default
 * heater temperature and a null calibration image.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using JALBELIX.JALBELIX_Defines.JALBELIX_AcquisitionProcessDefines;
using JALBELIX.JALBELIX_Defines.JALBELIX_DeviceCharacteristicsDefines;
using JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines;
using JALBELIX.JALBELIX_LibraryFunctions;
using Xunit;

namespace FingerprintTests
{
    /// <summary>011's capture of every object, and each routine group of 012 on the scanner stand-in.</summary>
    public class ScannerTests
    {
        /// <summary>
        /// Parameter is the code expected for an out-of-range argument. Outside is the code
        /// expected when an acquisition-phase call is made with no acquisition running.
        /// </summary>
        const int Parameter = JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_PARAMETER;
        const uint LeftIndex = JALBELIX_ScannableObjects.JALBELIX_SO_FLAT_LEFT_INDEX;
        const uint RollLeftIndex = JALBELIX_ScannableObjects.JALBELIX_SO_ROLL_LEFT_INDEX;
        static readonly int Outside = JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_OUTSIDE_ACQUISITION;

        /// <summary>Selects the one attached scanner, as 011 does.</summary>
        static JALBELIX_DeviceInfoStruct UseScanner()
        {
            // The list is passed in already holding 127 default entries; DeviceListAndSelection
            // shows a 5-entry array is refused with the parameter code, so this size matters.
            // Exactly one device must be reported, and its ID and serial number select it.
            // usbError is not checked.
            JALBELIX_DeviceInfoStruct[] list = Enumerable.Range(0, 127).Select(i => new JALBELIX_DeviceInfoStruct()).ToArray();
            Assert.Equal(0, JALBELIX_DeviceSettingRoutines.JALBELIX_GetAttachedDeviceList(list, out int count, out uint usbError));
            Assert.Equal(1, count);
            Assert.Equal(0, JALBELIX_DeviceSettingRoutines.JALBELIX_SetCurrentDevice(list[0].DeviceID, list[0].DeviceSerialNumber));
            return list[0];
        }

        /// <summary>One acquisition: its events in order, and what the callback saw on the way.</summary>
        class Acquisition
        {
            /// <summary>
            /// The callback appends under a lock on the list itself, because it runs while the test
            /// thread is blocked in WaitForEnd.
            /// </summary>
            public readonly List<uint> Events = new List<uint>();
            public byte[] FinalFrame;
            public int FinalX, FinalY, FrameError;
            public uint FinalInfo;
            /// <summary>
            /// Returns 1 for every event unless a test replaces it. Its result becomes the
            /// callback's return value, so a replacement can also change what is handed back to the
            /// library.
            /// </summary>
            public Func<uint, byte[], int> OnEvent = (e, frame) => 1;
            readonly ManualResetEvent ended = new ManualResetEvent(false);
            /// <summary>
            /// The delegate is kept in a field, not only as an argument, so the garbage collector
            /// cannot reclaim it while the library still calls it after Start returns.
            /// </summary>
            JALBELIX_AcquisitionEventsManagerCallback callback;

            public int Start(uint objectCode, uint options)
            {
                // Calling Start again on the same object replaces this closure. The new closure
                // still writes into the same Events list and fields.
                callback = (e, error, info, frame, x, y, rate, nominal, diagnostic, user) =>
                {
                    lock (Events)
                        Events.Add(e);
                    int ret = OnEvent(e, frame);
                    // The final frame, its size, the event info and the error are stored on
                    // ACQUISITION_END or on any event with a non-zero error. A later such event
                    // overwrites them.
                    if (e == JALBELIX_AcquisitionEvents.JALBELIX_AE_ACQUISITION_END || error != 0)
                    {
                        FinalFrame = frame;
                        FinalX = x;
                        FinalY = y;
                        FinalInfo = info;
                        FrameError = error;
                        ended.Set();
                    }
                    return ret;
                };
                // The user pointer is IntPtr.Zero and the last three arguments are 0. The start
                // code is returned unchanged so a test can check for ACQUISITION_ALREADY_STARTED.
                return JALBELIX_ScanningRoutines.JALBELIX_StartAcquisition(objectCode, options, callback, IntPtr.Zero, 0, 0, 0);
            }

            public void WaitForEnd()
            {
                // Allows 20 seconds for the end signal. The 50 ms pause lets the callback that set
                // the signal return before the test calls the library again.
                Assert.True(ended.WaitOne(20000), "the acquisition did not end");
                Thread.Sleep(50);
            }
        }

        [Fact]
        public void Capture011_Main_WritesTheFiveObjectsAtTheReportedSizes()
        {
            // Only standard input is replaced here, so the program reads end of input. Its console
            // output still goes to the real console, and its five BMP files land in the fresh
            // folder.
            string folder = TestImages.NewFolder();
            string before = Environment.CurrentDirectory;
            TextReader input = Console.In;
            try
            {
                Environment.CurrentDirectory = folder;
                Console.SetIn(new StringReader(""));
                Type program = Assembly.Load("LORVAZAGettingStartedCSExample").GetType("LORVAZA_GettingStarted_CS_Example.Program");
                program.GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new string[0] });
            }
            finally
            {
                Environment.CurrentDirectory = before;
                Console.SetIn(input);
            }
            var expected = new Dictionary<string, uint>
            {
                { "PALM_IMAGE.bmp", JALBELIX_ScannableObjects.JALBELIX_SO_LOWER_HALF_PALM_LEFT },
                { "SLAP_4_IMAGE.bmp", JALBELIX_ScannableObjects.JALBELIX_SO_SLAP_4_LEFT },
                { "THUMBS_2_IMAGE.bmp", JALBELIX_ScannableObjects.JALBELIX_SO_SLAP_2_THUMBS },
                { "FLAT_SINGLE_IMAGE.bmp", LeftIndex },
                { "ROLL_SINGLE_IMAGE.bmp", RollLeftIndex },
            };
            foreach (var file in expected)
            {
                // Only the rolled single finger is sized with flat set to false; every other
                // object is a flat capture. Each BMP must be 8-bit indexed and match the reported
                // width and height exactly.
                bool flat = JALBELIX_ScanObjectsUtilities.JALBELIX_GetTypeFromObject(file.Value) != JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLL_SINGLE_FINGER;
                Assert.Equal(0, JALBELIX_DeviceCharacteristicsRoutines.JALBELIX_GetImageSize(file.Value, flat, false, out uint x, out uint y));
                using (Bitmap bmp = new Bitmap(Path.Combine(folder, file.Key)))
                {
                    Assert.Equal(PixelFormat.Format8bppIndexed, bmp.PixelFormat);
                    Assert.Equal(((int)x, (int)y), (bmp.Width, bmp.Height));
                }
            }
        }

        [Fact]
        public void DeviceListAndSelection()
        {
            JALBELIX_DeviceInfoStruct device = UseScanner();
            // The current device must be the ID and serial UseScanner chose. The same ID with an
            // unknown serial gives DEVICE_NOT_FOUND, and a 5-entry list array gives the parameter
            // code.
            Assert.Equal(0, JALBELIX_DeviceSettingRoutines.JALBELIX_GetCurrentDevice(out byte id, out string serial));
            Assert.Equal((device.DeviceID, device.DeviceSerialNumber), (id, serial));
            Assert.Equal(0, JALBELIX_DeviceSettingRoutines.JALBELIX_GetDeviceNameAndVersion(out string name));
            Assert.False(string.IsNullOrEmpty(name));

            Assert.Equal(JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_DEVICE_NOT_FOUND, JALBELIX_DeviceSettingRoutines.JALBELIX_SetCurrentDevice(device.DeviceID, "OTHER"));
            Assert.Equal(Parameter, JALBELIX_DeviceSettingRoutines.JALBELIX_GetAttachedDeviceList(new JALBELIX_DeviceInfoStruct[5], out int count, out uint usbError));
        }

        [Fact]
        public void CharacteristicsAndImageSizes()
        {
            UseScanner();
            Assert.Equal(0, JALBELIX_DeviceCharacteristicsRoutines.JALBELIX_GetScannableTypes(out uint types));
            // Every bit of 0x37 must be set in the type mask; extra bits are allowed.
            Assert.Equal(0x37u, types & 0x37u);
            Assert.Equal(0, JALBELIX_DeviceCharacteristicsRoutines.JALBELIX_GetMaxImageSize(out uint maxX, out uint maxY));
            // A four-finger slap fills the maximum image. With the last flag true, each side is
            // halved with integer division, so 1601 by 1500 would give 800 by 750.
            Assert.Equal(0, JALBELIX_DeviceCharacteristicsRoutines.JALBELIX_GetImageSize(JALBELIX_ScannableObjects.JALBELIX_SO_SLAP_4_RIGHT, true, false, out uint x, out uint y));
            Assert.Equal((maxX, maxY), (x, y));
            Assert.Equal(0, JALBELIX_DeviceCharacteristicsRoutines.JALBELIX_GetImageSize(JALBELIX_ScannableObjects.JALBELIX_SO_SLAP_4_RIGHT, true, true, out uint px, out uint py));
            Assert.Equal((x / 2, y / 2), (px, py));
            // With FULL_RES_PREVIEW, the second size pair must equal the first, and the width must
            // be a multiple of 4.
            Assert.Equal(0, JALBELIX_DeviceCharacteristicsRoutines.JALBELIX_GetImageSize3(LeftIndex, JALBELIX_AcquisitionOptions.JALBELIX_AO_FULL_RES_PREVIEW, JALBELIX_ScanAreas.JALBELIX_SA_FULL_FRAME, out x, out y, out px, out py));
            Assert.Equal((x, y), (px, py));
            Assert.Equal(0u, x % 4);

            // The roll area standard decides the size of a rolled finger.
            Assert.Equal(0, JALBELIX_DeviceCharacteristicsRoutines.JALBELIX_GetImageSize(RollLeftIndex, false, false, out uint iqsX, out uint iqsY));
            Assert.Equal(0, JALBELIX_DeviceCharacteristicsRoutines.JALBELIX_SetRollAreaStandard(JALBELIX_ScanAreas.JALBELIX_SA_ROLL_GA));
            Assert.Equal(0, JALBELIX_DeviceCharacteristicsRoutines.JALBELIX_GetImageSize(RollLeftIndex, false, false, out uint gaX, out uint gaY));
            Assert.Equal(0, JALBELIX_DeviceCharacteristicsRoutines.JALBELIX_GetCalibrationImageSize(false, out uint calX, out uint calY));
            Assert.Equal(0, JALBELIX_DeviceCharacteristicsRoutines.JALBELIX_SetRollAreaStandard(JALBELIX_ScanAreas.JALBELIX_SA_ROLL_IQS));
            Assert.NotEqual((iqsX, iqsY), (gaX, gaY));
            Assert.Equal((gaX, gaY), (calX, calY));

            // The lower half palm must report completeness info. GetImageSize refuses a photo
            // object, and GetImageSize2 refuses a full-frame area for a rolled finger.
            Assert.Equal(0, JALBELIX_DeviceCharacteristicsRoutines.JALBELIX_GetAvailableImageInfo(JALBELIX_ScannableObjects.JALBELIX_SO_LOWER_HALF_PALM_RIGHT, out uint info));
            Assert.NotEqual(0u, info & JALBELIX_AvailableImageInfo.JALBELIX_AII_LOWER_HALF_PALM_COMPLETENESS);
            Assert.Equal(JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_OBJECT_TYPE_NOT_SUPPORTED,
                JALBELIX_DeviceCharacteristicsRoutines.JALBELIX_GetImageSize(JALBELIX_ScannableObjects.JALBELIX_SO_PHOTO, true, false, out x, out y));
            Assert.Equal(JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_SCAN_AREA_NOT_SUPPORTED,
                JALBELIX_DeviceCharacteristicsRoutines.JALBELIX_GetImageSize2(RollLeftIndex, JALBELIX_ScanAreas.JALBELIX_SA_FULL_FRAME, false, out x, out y));
        }

        [Fact]
        public void ScanSettingsAndFrameRateRanges()
        {
            JALBELIX_DeviceInfoStruct device = UseScanner();
            // The midpoint of the range is accepted, max + 1 is refused, and the default is set
            // again. The second range call overwrites min and def; only rollMax is compared, and
            // it must differ from the flat maximum.
            Assert.Equal(0, JALBELIX_ScanSettingsRoutines.JALBELIX_GetFrameRateRange(0, out double max, out double min, out double def));
            Assert.True(min <= def && def <= max);
            Assert.Equal(0, JALBELIX_ScanSettingsRoutines.JALBELIX_SetFrameRate(true, (min + max) / 2));
            Assert.Equal(Parameter, JALBELIX_ScanSettingsRoutines.JALBELIX_SetFrameRate(true, max + 1));
            Assert.Equal(0, JALBELIX_ScanSettingsRoutines.JALBELIX_SetFrameRate(true, def));
            Assert.Equal(0, JALBELIX_ScanSettingsRoutines.JALBELIX_GetFrameRateRange2(device.DeviceID, JALBELIX_FrameRateOptions.JALBELIX_FRO_ROLL_AREA, JALBELIX_ScanAreas.JALBELIX_SA_ROLL_IQS, out double rollMax, out min, out def));
            Assert.NotEqual(max, rollMax);

            // A quarter turn swaps the sides of every image.
            Assert.Equal(0, JALBELIX_DeviceCharacteristicsRoutines.JALBELIX_GetImageSize(LeftIndex, true, false, out uint x, out uint y));
            Assert.Equal(0, JALBELIX_ScanSettingsRoutines.JALBELIX_SetImageRotation(JALBELIX_ImageRotationValues.JALBELIX_IMG_ROTATE_90_CW));
            Assert.Equal(0, JALBELIX_DeviceCharacteristicsRoutines.JALBELIX_GetImageSize(LeftIndex, true, false, out uint turnedX, out uint turnedY));
            // No rotation is set again before the assertion, so later tests are unrotated even if
            // the sizes do not swap.
            Assert.Equal(0, JALBELIX_ScanSettingsRoutines.JALBELIX_SetImageRotation(JALBELIX_ImageRotationValues.JALBELIX_IMG_ROTATE_NO));
            Assert.Equal((y, x), (turnedX, turnedY));

            // A rotation value of 4 is refused, and so are one past the highest hardware antifake
            // threshold and 101 for the palm completeness threshold.
            Assert.Equal(Parameter, JALBELIX_ScanSettingsRoutines.JALBELIX_SetImageRotation(4));
            Assert.Equal(Parameter, JALBELIX_ScanSettingsRoutines.JALBELIX_SetHardwareFakeFingerDetectionThreshold(JALBELIX_HwAntifakeStrictnessThresholds.JALBELIX_HW_ANTIFAKE_THRESHOLD_MAX + 1));
            Assert.Equal(Parameter, JALBELIX_ScanSettingsRoutines.JALBELIX_SetLowerHalfPalmCompletenessThreshold(101));
        }

        [Fact]
        public void Acquisition_DeliversItsEventsAndEndsAsAsked()
        {
            UseScanner();
            // Auto-capture ends by itself, with a final frame of the reported size.
            Acquisition flat = new Acquisition();
            Assert.Equal(0, flat.Start(LeftIndex, JALBELIX_AcquisitionOptions.JALBELIX_AO_AUTOCAPTURE));
            // A second start while it runs is refused (012 hands the events to the newest callback).
            Assert.Equal(JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_ACQUISITION_ALREADY_STARTED, flat.Start(LeftIndex, 0));
            flat.WaitForEnd();
            // The frame error must be 0. Events must open with SCANNER_STARTED, include a valid
            // frame, and close with PREVIEW_PHASE_END then ACQUISITION_END.
            Assert.Equal(0, flat.FrameError);
            Assert.Equal(JALBELIX_AcquisitionEvents.JALBELIX_AE_SCANNER_STARTED, flat.Events.First());
            Assert.Contains(JALBELIX_AcquisitionEvents.JALBELIX_AE_VALID_FRAME_ACQUIRED, flat.Events);
            Assert.Equal(new[] { JALBELIX_AcquisitionEvents.JALBELIX_AE_PREVIEW_PHASE_END, JALBELIX_AcquisitionEvents.JALBELIX_AE_ACQUISITION_END }, flat.Events.Skip(flat.Events.Count - 2));
            Assert.Equal(0, JALBELIX_DeviceCharacteristicsRoutines.JALBELIX_GetImageSize(LeftIndex, true, false, out uint x, out uint y));
            // The final frame must be exactly x times y bytes at the flat size, and hold a pixel
            // below 64, so it is not blank.
            Assert.Equal(((int)x, (int)y, (int)(x * y)), (flat.FinalX, flat.FinalY, flat.FinalFrame.Length));
            Assert.Contains(flat.FinalFrame, p => p < 64);

            // Without auto-capture it runs until it is stopped, here from inside the callback.
            Acquisition manual = new Acquisition();
            int frames = 0;
            // frames counts only valid-frame events, and the stop is requested from inside the
            // callback on the twelfth. Exactly 12 must arrive, so no valid frame may follow the
            // stop. The end event's info must carry STOP_TYPE.
            manual.OnEvent = (e, frame) =>
            {
                if (e == JALBELIX_AcquisitionEvents.JALBELIX_AE_VALID_FRAME_ACQUIRED && ++frames == 12)
                    JALBELIX_ScanningRoutines.JALBELIX_StopAcquisition();
                return 1;
            };
            Assert.Equal(0, manual.Start(LeftIndex, 0));
            manual.WaitForEnd();
            Assert.Equal(12, frames);
            Assert.NotEqual(0u, manual.FinalInfo & JALBELIX_EventInfo.JALBELIX_EI_STOP_TYPE);

            // A roll always ends by itself.
            Acquisition roll = new Acquisition();
            // No auto-capture option is passed, yet ACQUISITION_END must still be the last event.
            Assert.Equal(0, roll.Start(RollLeftIndex, 0));
            roll.WaitForEnd();
            Assert.Equal(JALBELIX_AcquisitionEvents.JALBELIX_AE_ACQUISITION_END, roll.Events.Last());
        }

        [Fact]
        public void QueriesDuringAcquisition_MeasureTheCurrentFrame()
        {
            UseScanner();
            Acquisition acquisition = new Acquisition();
            var seen = new List<(int ret, byte contrast, uint size, int phase)>();
            acquisition.OnEvent = (e, frame) =>
            {
                if (e == JALBELIX_AcquisitionEvents.JALBELIX_AE_VALID_FRAME_ACQUIRED)
                {
                    // The three return codes are OR-ed, so any non-zero code makes the result
                    // non-zero, though not which call failed.
                    int ret = JALBELIX_ValidFrameAcquiredRoutines.JALBELIX_GetFingerprintContrast(out byte contrast)
                        | JALBELIX_ValidFrameAcquiredRoutines.JALBELIX_GetFingerprintSize(out uint size)
                        | JALBELIX_ValidFrameAcquiredRoutines.JALBELIX_GetAutoCapturePhase(out int phase);
                    seen.Add((ret, contrast, size, phase));
                }
                return 1;
            };
            Assert.Equal(0, acquisition.Start(LeftIndex, JALBELIX_AcquisitionOptions.JALBELIX_AO_AUTOCAPTURE));
            acquisition.WaitForEnd();

            // The first frame must be in WAIT_FINGER and the last in SELECT_IMAGE. The last frame
            // needs higher contrast than the first and a non-zero size.
            Assert.All(seen, s => Assert.Equal(0, s.ret));
            Assert.True(seen.Last().contrast > seen.First().contrast, "the contrast grows as the finger is pressed");
            Assert.True(seen.Last().size > 0);
            Assert.Equal(JALBELIX_AutoCapturePhase.JALBELIX_ACP_WAIT_FINGER, seen.First().phase);
            Assert.Equal(JALBELIX_AutoCapturePhase.JALBELIX_ACP_SELECT_IMAGE, seen.Last().phase);

            // Once the acquisition has ended, frame queries, clipping setup and stop must all
            // return the outside-acquisition code.
            Assert.Equal(Outside, JALBELIX_ValidFrameAcquiredRoutines.JALBELIX_GetFingerprintContrast(out byte none));
            Assert.Equal(Outside, JALBELIX_ScannerStartedRoutines.JALBELIX_SetClippingRegionSize(100, 100));
            Assert.Equal(Outside, JALBELIX_ScanningRoutines.JALBELIX_StopAcquisition());
        }

        [Fact]
        public void EndOfAcquisitionProcessing_ComputesFromTheImages()
        {
            UseScanner();
            Acquisition roll = new Acquisition();
            int frames = 0;
            // Counts the valid frames delivered, for comparison with the library's acquired-frame
            // statistic.
            roll.OnEvent = (e, frame) => { frames += e == JALBELIX_AcquisitionEvents.JALBELIX_AE_VALID_FRAME_ACQUIRED ? 1 : 0; return 1; };
            Assert.Equal(0, roll.Start(RollLeftIndex, 0));
            roll.WaitForEnd();

            // Finalization changes the buffer it is given, so a clone keeps FinalFrame as
            // received. Afterwards the pixels must span exactly 0 to 255.
            byte[] final = (byte[])roll.FinalFrame.Clone();
            Assert.Equal(0, JALBELIX_EndAcquisitionRoutines.JALBELIX_ImageFinalization(final));
            Assert.Equal((0, 255), ((int)final.Min(), (int)final.Max()));

            // The acquired count must equal the frames seen; lost is not checked.
            Assert.Equal(0, JALBELIX_EndAcquisitionRoutines.JALBELIX_GetFrameStatistic(out uint acquired, out uint lost));
            Assert.Equal(frames, (int)acquired);
            Assert.Equal(0, JALBELIX_EndAcquisitionRoutines.JALBELIX_HardwareFakeFingerDetection(out bool fake, out uint diagnostic));
            Assert.False(fake);
            // The hardware check on the roll must say real. A flat grey 400 by 500 buffer must be
            // called fake by the software check.
            Assert.Equal(0, JALBELIX_EndAcquisitionRoutines.JALBELIX_SoftwareFakeFingerDetection(Enumerable.Repeat((byte)128, 400 * 500).ToArray(), 400, 500, out fake));
            Assert.True(fake);

            Assert.Equal(0, JALBELIX_EndAcquisitionRoutines.JALBELIX_ROLL_GetCompositeImageInfo2(out uint artefacts, out byte[] marker, out byte[] notWiped,
                out uint compositeSize, out byte compositeContrast, out uint flatSize, out uint x, out uint y));
            // The composite size must equal the final frame's size, with non-zero composite size
            // and contrast; the other outputs are not checked.
            Assert.Equal(((int)x, (int)y), (roll.FinalX, roll.FinalY));
            Assert.True(compositeSize > 0 && compositeContrast > 0);

            // Each grey byte becomes three bytes scaled by the three factors and capped at 255.
            // 100 gives 100, 50 and 200; 200 gives 200, 100 and 400 capped to 255. A zero width is
            // refused.
            Assert.Equal(0, JALBELIX_EndAcquisitionRoutines.JALBELIX_ColorReconstruction(new byte[] { 100, 200 }, 2, 1, out byte[] color, 1.0, 0.5, 2.0));
            Assert.Equal(new byte[] { 100, 50, 200, 200, 100, 255 }, color);
            Assert.Equal(Parameter, JALBELIX_EndAcquisitionRoutines.JALBELIX_ColorReconstruction(new byte[] { 1 }, 0, 1, out color, 1, 1, 1));
        }

        [Fact]
        public void UserDataAndCalibration_AreKeptByTheScanner()
        {
            UseScanner();
            Assert.Equal(0, JALBELIX_AuxiliaryRoutines.JALBELIX_GetUserDataSize(out int size));
            byte[] written = Enumerable.Range(0, 32).Select(i => (byte)(i * 5)).ToArray();
            // 32 bytes at offset 100 must read back unchanged. A 32-byte read starting 16 bytes
            // before the end of the user area would run past it and is refused.
            Assert.Equal(0, JALBELIX_AuxiliaryRoutines.JALBELIX_WriteUserData(100, 32, written));
            byte[] read = new byte[32];
            Assert.Equal(0, JALBELIX_AuxiliaryRoutines.JALBELIX_ReadUserData(100, 32, read));
            Assert.Equal(written, read);
            Assert.Equal(Parameter, JALBELIX_AuxiliaryRoutines.JALBELIX_ReadUserData((uint)size - 16, 32, read));

            Assert.Equal(0, JALBELIX_DeviceCharacteristicsRoutines.JALBELIX_GetCalibrationImageSize(true, out uint x, out uint y));
            // Every seventh pixel is 10 and the rest 240. The image must read back identical with
            // SCANNER_SURFACE_NOT_NORMA. After null is set, the diagnostic must be 0.
            byte[] calibration = Enumerable.Range(0, (int)(x * y)).Select(i => (byte)(i % 7 == 0 ? 10 : 240)).ToArray();
            Assert.Equal(0, JALBELIX_AuxiliaryRoutines.JALBELIX_SetCalibrationImage(true, calibration));
            Assert.Equal(0, JALBELIX_AuxiliaryRoutines.JALBELIX_GetCalibrationImage(true, out byte[] back, out uint diagnostic));
            Assert.Equal(calibration, back);
            Assert.Equal(JALBELIX_DiagnosticMessages.JALBELIX_DM_SCANNER_SURFACE_NOT_NORMA, diagnostic);
            Assert.Equal(0, JALBELIX_AuxiliaryRoutines.JALBELIX_SetCalibrationImage(true, null));
            Assert.Equal(0, JALBELIX_AuxiliaryRoutines.JALBELIX_GetCalibrationImage(true, out back, out diagnostic));
            Assert.Equal(0u, diagnostic);
        }

        [Fact]
        public void SoundLedPedalHeaterAndLcd()
        {
            UseScanner();
            // Each call is tried once with accepted arguments and once with a changed one: a
            // second sound argument of 10, or an indicator state of 4, is refused. The pedal must
            // read as not pressed.
            Assert.Equal(0, JALBELIX_ExternalDevicesControlRoutines.JALBELIX_Sound(12, 200, 1));
            Assert.Equal(Parameter, JALBELIX_ExternalDevicesControlRoutines.JALBELIX_Sound(12, 10, 1));
            Assert.Equal(0, JALBELIX_ExternalDevicesControlRoutines.JALBELIX_SetFingerIndicatorVUIState(0x5, 1, true));
            Assert.Equal(Parameter, JALBELIX_ExternalDevicesControlRoutines.JALBELIX_SetFingerIndicatorVUIState(0x5, 4, false));
            Assert.Equal(0, JALBELIX_ExternalDevicesControlRoutines.JALBELIX_CheckPedalState(out bool pressed));
            Assert.False(pressed);

            // This range comes back as max, def, min, unlike the frame-rate call's max, min, def.
            // min + 1 must read back exactly, max + 1 is refused, and the default is set again.
            Assert.Equal(0, JALBELIX_ExternalDevicesControlRoutines.JALBELIX_GetheaterMeanTempRange(out float max, out float def, out float min));
            Assert.Equal(0, JALBELIX_ExternalDevicesControlRoutines.JALBELIX_SetHeaterMeanTemp(min + 1));
            Assert.Equal(0, JALBELIX_ExternalDevicesControlRoutines.JALBELIX_GetHeaterMeanTemp(out float temp));
            Assert.Equal(min + 1, temp);
            Assert.Equal(Parameter, JALBELIX_ExternalDevicesControlRoutines.JALBELIX_SetHeaterMeanTemp(max + 1));
            Assert.Equal(0, JALBELIX_ExternalDevicesControlRoutines.JALBELIX_SetHeaterMeanTemp(def));

            // "EN" is accepted and "ENGLISH" refused. After the OK button is enabled, the pressed
            // button reads 24. A quality limit of (50, 1) is refused.
            Assert.Equal(0, JALBELIX_ExternalDevicesControlRoutines.JALBELIX_VUI_LCD_SetLanguage("EN"));
            Assert.Equal(Parameter, JALBELIX_ExternalDevicesControlRoutines.JALBELIX_VUI_LCD_SetLanguage("ENGLISH"));
            Assert.Equal(0, JALBELIX_ExternalDevicesControlRoutines.JALBELIX_VUI_LCD_EnableOKButtonOnStopScreen());
            Assert.Equal(0, JALBELIX_ExternalDevicesControlRoutines.JALBELIX_VUI_LCD_GetPressedButton(out byte button));
            Assert.Equal(24, button);
            Assert.Equal(Parameter, JALBELIX_ExternalDevicesControlRoutines.JALBELIX_VUI_LCD_SetQualityLimitOnStopScreen(50, 1));
            // The completeness limit is its own setting, not the contrast one.
            Assert.Equal(0, JALBELIX_ExternalDevicesControlRoutines.JALBELIX_VUI_LCD_SetCompletenessIntermediateLimitOnStopScreen(90));
            // 90 is accepted and 200 refused.
            Assert.Equal(Parameter, JALBELIX_ExternalDevicesControlRoutines.JALBELIX_VUI_LCD_SetCompletenessIntermediateLimitOnStopScreen(200));
        }

        [Fact]
        public void ConvertFrom1000to500Dpi_AveragesEachTwoByTwoBlock()
        {
            // A 3 x 3 frame is padded to 4 x 4 by repeating its last column and row.
            byte[] input = { 10, 20, 30, 40, 50, 60, 70, 80, 90 };
            // Padded rows are 10 20 30 30, 40 50 60 60, 70 80 90 90, 70 80 90 90. The top-left
            // block averages (10+20+40+50)/4 = 30, the top-right (30+30+60+60)/4 = 45, the
            // bottom-left 75 and the bottom-right 90.
            Assert.Equal(0, JALBELIX_ImageProcessingUtilities.JALBELIX_ConvertImageFrom1000to500DPI(input, out byte[] output, 3, 3));
            Assert.Equal(new byte[] { 30, 45, 75, 90 }, output);
            // A 9-byte frame declared as 4 by 4 gives the exception code, not the parameter code.
            Assert.Equal(JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION, JALBELIX_ImageProcessingUtilities.JALBELIX_ConvertImageFrom1000to500DPI(input, out output, 4, 4));
        }
    }
}
