using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using BOZORTH_NET_WRAPPER;
using GBNFIQ_NET_WRAPPER;
using JALBELIX.JALBELIX_Defines.JALBELIX_AcquisitionProcessDefines;
using JALBELIX.JALBELIX_Defines.JALBELIX_DeviceCharacteristicsDefines;
using JALBELIX.JALBELIX_LibraryFunctions;
using LFS_NET_WRAPPER;
using QUATEDOR;
using RENMEVIO;

namespace GBMSGUI_NET
{
    /// <summary>
    /// Guided capture of one person's fingers and palms: a session per person, and for each
    /// scanned object a capture window that drives the scanner through JALBELIX, shows the live
    /// frames and checks the final image against the thresholds set for that object. Slaps are
    /// segmented into fingers (RENMEVIO); qualities come from GBNFIQ (NFIQ) or QUATEDOR (NFIQ2). A
    /// roll is checked for the artefacts of its composition, and a half palm through RENMEVIO and,
    /// once both half palms of a hand are taken, by matching them (LFS minutiae, BOZORTH).
    /// Every call returns 0 or one of the error codes below, which GetErrorCode gives back.
    /// </summary>
    public class GBMSGUI
    {
        /// <summary>Called on the capture window's thread once the scanner has started.</summary>
        public delegate void AfterStartCallback();

        internal const int NO_ERROR = 0;
        internal const int ERROR_PARAMETER = 1;
        internal const int ERROR_NO_SESSION = 2;
        internal const int ERROR_SESSION_STARTED = 3;
        internal const int ERROR_SCANNER = 4;
        internal const int ERROR_NO_RESULT = 5;
        internal const int ERROR_CANCELLED = 6;
        internal const int ERROR_LOW_CONTRAST = 7;
        internal const int ERROR_LOW_QUALITY = 8;
        internal const int ERROR_INCOMPLETE = 9;
        internal const int ERROR_INCLINATION = 10;
        internal const int ERROR_DIAGNOSTIC = 11;
        internal const int ERROR_SEGMENTATION = 12;
        internal const int ERROR_UNAVAILABLE = 13;
        internal const int ERROR_BUFFER_TOO_SMALL = 14;
        internal const int ERROR_QUALITY = 15;
        internal const int ERROR_PATTERN_VALIDITY = 16;
        internal const int ERROR_ARTEFACTS = 17;
        internal const int ERROR_PALM_IDENTITY = 18;

        internal const int QUALITY_NFIQ = 1;
        internal const int QUALITY_NFIQ2 = 2;

        /// <summary>Unavailability reasons: none, amputated, unable to print (bandaged, injured).</summary>
        internal const int REASON_NONE = 0;
        internal const int REASON_AMPUTATED = 1;
        internal const int REASON_UNABLE_TO_PRINT = 2;

        const int Dpi = 500;

        /// <summary>The texts of the capture window: title, prompt, roll prompt, cancel, status.</summary>
        static readonly Dictionary<string, string[]> Texts = new Dictionary<string, string[]>();

        static GBMSGUI()
        {
            Texts.Add("en", new string[] { "Acquisition", "Place the fingers or the hand on the scanner", "Roll the finger", "Cancel", "Contrast {0}, size {1}" });
            Texts.Add("it", new string[] { "Acquisizione", "Appoggiare le dita o la mano sullo scanner", "Rotolare il dito", "Annulla", "Contrasto {0}, area {1}" });
            Texts.Add("de", new string[] { "Erfassung", "Finger oder Hand auf den Scanner legen", "Finger abrollen", "Abbrechen", "Kontrast {0}, Fläche {1}" });
            Texts.Add("fr", new string[] { "Acquisition", "Posez les doigts ou la main sur le scanner", "Roulez le doigt", "Annuler", "Contraste {0}, surface {1}" });
            Texts.Add("es", new string[] { "Adquisición", "Coloque los dedos o la mano sobre el escáner", "Ruede el dedo", "Cancelar", "Contraste {0}, área {1}" });
        }

        /// <summary>One finger of a slap as the segmentation found it.</summary>
        internal class Segment
        {
            internal int Left, Top, Right, Bottom, Width, Height, Reason;
            internal byte[] Image;
        }

        /// <summary>The last image kept for an object, and the fingers of a slap.</summary>
        internal class Result
        {
            internal byte[] Image;
            internal int Width, Height;
            internal Segment[] Segments;
        }

        string[] texts = Texts["en"];
        Rectangle window = new Rectangle(100, 100, 800, 600);
        bool maximized;
        int lastError;
        bool inSession;
        string personId;
        bool nfiq2Loaded;
        uint lastSlap;
        readonly Dictionary<uint, Result> results = new Dictionary<uint, Result>();

        // The capture settings, each under the name of its entry point; unset, each changes nothing.
        int artefactsThreshold1, artefactsThreshold2 = 100;
        int qualityAlgorithm = QUALITY_NFIQ;
        int patternValidityThreshold;
        int patternCompletenessThreshold;
        int lowerPalmCompletenessThreshold1, lowerPalmCompletenessThreshold2;
        int inclinationThreshold = 90;
        uint blockAutoCaptureMask;
        bool blockAutoCaptureContrast;
        uint ignoreDiagnosticMask;
        bool flatFingerOnRollArea;
        int fingerContactEvaluationMode;
        int adaptiveRollDirection;
        /// <summary>0 until SetRollArea is called.</summary>
        uint rollArea;
        int blockAutocaptureLedColorFeedback;
        int upperLowerPalmIdentityCheckThreshold;
        int palmInclinationThreshold = 90;
        int interdigitalCompletenessThreshold;
        int fingerPhalangesCompletenessThreshold;
        int interdigitalQualityThreshold1, interdigitalQualityThreshold2;
        int fingerPhalangesQualityThreshold1, fingerPhalangesQualityThreshold2;
        int liveSegmEvalTimeout;

        // The settings of one object, by its code: its two thresholds, or one value per finger.
        readonly Dictionary<uint, Size> imageSizes = new Dictionary<uint, Size>();
        readonly Dictionary<uint, int[]> contrastThresholds = new Dictionary<uint, int[]>();
        readonly Dictionary<uint, int[]> qualityThresholds = new Dictionary<uint, int[]>();
        readonly Dictionary<uint, Size[]> segmentImageSizes = new Dictionary<uint, Size[]>();
        readonly Dictionary<uint, int[][]> segmentQualityThresholds = new Dictionary<uint, int[][]>();
        /// <summary>The session's declared missing fingers.</summary>
        readonly Dictionary<uint, int[]> segmentUnavailabilityReasons = new Dictionary<uint, int[]>();

        int Done(int code)
        {
            if (code != NO_ERROR)
                lastError = code;
            return code;
        }

        /// <summary>The first of the object's two thresholds, 0 when none are set.</summary>
        static int Threshold1(Dictionary<uint, int[]> thresholds, uint scannedObjectId)
        {
            int[] set;
            return thresholds.TryGetValue(scannedObjectId, out set) ? set[0] : 0;
        }

        /// <summary>The object's value for one finger, from an array of one per finger made when the first is set.</summary>
        static T[] PerFinger<T>(Dictionary<uint, T[]> values, uint scannedObjectId)
        {
            T[] set;
            if (!values.TryGetValue(scannedObjectId, out set))
            {
                set = new T[Fingers(scannedObjectId)];
                values[scannedObjectId] = set;
            }
            return set;
        }

        static bool Ordered(int low, int threshold1, int threshold2, int high)
        {
            return low <= threshold1 && threshold1 <= threshold2 && threshold2 <= high;
        }

        static bool Known(uint scannedObjectId)
        {
            return JALBELIX_ScanObjectsUtilities.JALBELIX_GetTypeFromObject(scannedObjectId) != 0;
        }

        /// <summary>The fingers an object holds: 4 in a four-finger slap, 2 in the other slaps, else 1.</summary>
        static int Fingers(uint scannedObjectId)
        {
            uint type = JALBELIX_ScanObjectsUtilities.JALBELIX_GetTypeFromObject(scannedObjectId);
            return type == JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_FLAT_SLAP_4 ? 4 : IsSlap(scannedObjectId) ? 2 : 1;
        }

        int Reason(uint scannedObjectId, int index)
        {
            int[] reasons;
            return segmentUnavailabilityReasons.TryGetValue(scannedObjectId, out reasons) ? reasons[index] : REASON_NONE;
        }

        /// <summary>The reason declared for the whole object (for every finger of a slap), else REASON_NONE.</summary>
        int ObjectReason(uint scannedObjectId)
        {
            for (int i = 0; i < Fingers(scannedObjectId); i++)
                if (Reason(scannedObjectId, i) == REASON_NONE)
                    return REASON_NONE;
            return Reason(scannedObjectId, 0);
        }

        /// <summary>The size of the image of one finger of a slap: as set, else 400 x 500.</summary>
        Size SegmentImageSize(uint slap, int index)
        {
            Size[] sizes;
            return segmentImageSizes.TryGetValue(slap, out sizes) && !sizes[index].IsEmpty ? sizes[index] : new Size(400, 500);
        }

        int SegmentQualityThreshold1(uint slap, int index)
        {
            int[][] thresholds;
            return segmentQualityThresholds.TryGetValue(slap, out thresholds) && thresholds[index] != null ? thresholds[index][0] : 0;
        }

        public int SetLanguage(CultureInfo culture)
        {
            string[] found;
            if (culture == null || !Texts.TryGetValue(culture.TwoLetterISOLanguageName, out found))
                return Done(ERROR_PARAMETER);
            texts = found;
            return NO_ERROR;
        }

        public void GetVersion(out int major, out int minor, out int build, out int revision)
        {
            Version version = typeof(GBMSGUI).Assembly.GetName().Version;
            major = version.Major;
            minor = version.Minor;
            build = version.Build;
            revision = version.Revision;
        }

        /// <summary>Where the capture window opens; it is at least 320 x 240.</summary>
        public int SetWindowSizeAndPosition(int left, int top, int width, int height, bool maximized)
        {
            if (width < 320 || height < 240)
                return Done(ERROR_PARAMETER);
            window = new Rectangle(left, top, width, height);
            this.maximized = maximized;
            return NO_ERROR;
        }

        /// <summary>The capture window's placement, as set or as the operator last left it.</summary>
        public int GetWindowSizeAndPosition(out int left, out int top, out int width, out int height, out bool maximized)
        {
            left = window.Left;
            top = window.Top;
            width = window.Width;
            height = window.Height;
            maximized = this.maximized;
            return NO_ERROR;
        }

        /// <summary>The artefacts of a roll, in percent of its print: above the second threshold the roll is refused.</summary>
        public int SetArtefactsThresholds(int threshold1, int threshold2)
        {
            if (!Ordered(0, threshold1, threshold2, 100))
                return Done(ERROR_PARAMETER);
            artefactsThreshold1 = threshold1;
            artefactsThreshold2 = threshold2;
            return NO_ERROR;
        }

        /// <summary>The quality that the thresholds check: 1 NFIQ (1 worst to 5 best), 2 NFIQ2 (0 to 100).</summary>
        public int SetQualityAlgorithm(int algorithmId)
        {
            if (algorithmId != QUALITY_NFIQ && algorithmId != QUALITY_NFIQ2)
                return Done(ERROR_PARAMETER);
            qualityAlgorithm = algorithmId;
            return NO_ERROR;
        }

        /// <summary>The least pattern validity, in percent, of every finger of a slap.</summary>
        public int SetPatternValidityThreshold(int threshold)
        {
            if (threshold < 0 || threshold > 100)
                return Done(ERROR_PARAMETER);
            patternValidityThreshold = threshold;
            return NO_ERROR;
        }

        /// <summary>The least pattern completeness, in percent, of every finger of a slap.</summary>
        public int SetPatternCompletenessThreshold(int threshold)
        {
            if (threshold < 0 || threshold > 100)
                return Done(ERROR_PARAMETER);
            patternCompletenessThreshold = threshold;
            return NO_ERROR;
        }

        /// <summary>The first threshold is the completeness, in percent, the scanner waits for on a lower palm.</summary>
        public int SetLowerPalmCompletenessThresholds(int threshold1, int threshold2)
        {
            if (!Ordered(0, threshold1, threshold2, 100))
                return Done(ERROR_PARAMETER);
            lowerPalmCompletenessThreshold1 = threshold1;
            lowerPalmCompletenessThreshold2 = threshold2;
            return NO_ERROR;
        }

        /// <summary>The largest inclination, in degrees from the vertical, of every finger of a slap.</summary>
        public int SetInclinationThreshold(int threshold)
        {
            if (threshold < 0 || threshold > 90)
                return Done(ERROR_PARAMETER);
            inclinationThreshold = threshold;
            return NO_ERROR;
        }

        /// <summary>The scanner diagnostics (JALBELIX_DiagnosticMessages) that keep auto-capture from taking the image.</summary>
        public int SetBlockAutoCaptureMask(uint mask)
        {
            blockAutoCaptureMask = mask;
            return NO_ERROR;
        }

        /// <summary>When set, auto-capture waits until the contrast reaches the object's first contrast threshold.</summary>
        public int SetBlockAutoCaptureContrast(bool flag)
        {
            blockAutoCaptureContrast = flag;
            return NO_ERROR;
        }

        /// <summary>The size of the image that Acquire gives, the scanned image centred on white; 0 x 0 keeps the scanner's.</summary>
        public int SetImageSize(uint scannedObjectId, uint width, uint height)
        {
            bool none = width == 0 && height == 0;
            if (!Known(scannedObjectId) || !(none || (width >= 16 && width <= 2520 && height >= 16 && height <= 2520)))
                return Done(ERROR_PARAMETER);
            imageSizes[scannedObjectId] = new Size((int)width, (int)height);
            return NO_ERROR;
        }

        /// <summary>Contrast (0 to 255): below the first threshold the image is refused, from the second it is good.</summary>
        public int SetContrastThresholds(uint scannedObjectId, int threshold1, int threshold2)
        {
            if (!Known(scannedObjectId) || !Ordered(0, threshold1, threshold2, 255))
                return Done(ERROR_PARAMETER);
            contrastThresholds[scannedObjectId] = new int[] { threshold1, threshold2 };
            return NO_ERROR;
        }

        /// <summary>Quality, on the scale of the quality algorithm: below the first threshold the image is refused.</summary>
        public int SetQualityThresholds(uint scannedObjectId, int threshold1, int threshold2)
        {
            if (!Known(scannedObjectId) || !Ordered(0, threshold1, threshold2, 100))
                return Done(ERROR_PARAMETER);
            qualityThresholds[scannedObjectId] = new int[] { threshold1, threshold2 };
            return NO_ERROR;
        }

        /// <summary>The size of the image of one finger of a slap; the default is 400 x 500.</summary>
        public int SetSegmentImageSize(uint scannedObjectId, int index, uint width, uint height)
        {
            if (!IsSlap(scannedObjectId) || index < 0 || index >= Fingers(scannedObjectId) || width < 16 || width > 2520 || height < 16 || height > 2520)
                return Done(ERROR_PARAMETER);
            PerFinger(segmentImageSizes, scannedObjectId)[index] = new Size((int)width, (int)height);
            return NO_ERROR;
        }

        public int SetSegmentQualityThresholds(uint scannedObjectId, int index, int threshold1, int threshold2)
        {
            if (!IsSlap(scannedObjectId) || index < 0 || index >= Fingers(scannedObjectId) || !Ordered(0, threshold1, threshold2, 100))
                return Done(ERROR_PARAMETER);
            PerFinger(segmentQualityThresholds, scannedObjectId)[index] = new int[] { threshold1, threshold2 };
            return NO_ERROR;
        }

        /// <summary>
        /// Declares a finger of a slap (index 0 index finger to 3 little finger, or the two fingers
        /// of a two-finger slap), or a whole other object (index 0), missing for this session.
        /// REASON_NONE takes the declaration back.
        /// </summary>
        public int SetSegmentUnavailabilityReason(uint scannedObjectId, int index, int reason)
        {
            if (!Known(scannedObjectId) || index < 0 || index >= Fingers(scannedObjectId) || reason < REASON_NONE || reason > REASON_UNABLE_TO_PRINT)
                return Done(ERROR_PARAMETER);
            PerFinger(segmentUnavailabilityReasons, scannedObjectId)[index] = reason;
            return NO_ERROR;
        }

        /// <summary>The scanner diagnostics that neither block auto-capture nor refuse an image.</summary>
        public int SetIgnoreDiagnosticMask(uint mask)
        {
            ignoreDiagnosticMask = mask;
            return NO_ERROR;
        }

        /// <summary>Flat single fingers are taken on the roll area.</summary>
        public int SetFlatFingerOnRollArea(bool flag)
        {
            flatFingerOnRollArea = flag;
            return NO_ERROR;
        }

        public int SelectFingerContactEvaluationMode(int mode)
        {
            if (mode < 0 || mode > 2)
                return Done(ERROR_PARAMETER);
            fingerContactEvaluationMode = mode;
            return NO_ERROR;
        }

        /// <summary>
        /// Opens the session of one person on the first scanner attached; the results and the declared
        /// missing fingers are the session's. The acquisition mode and the options are not used here.
        /// </summary>
        public int StartSession(int acquisitionMode, string personId, uint options)
        {
            if (inSession)
                return Done(ERROR_SESSION_STARTED);
            if (string.IsNullOrEmpty(personId))
                return Done(ERROR_PARAMETER);
            JALBELIX_DeviceInfoStruct[] devices = new JALBELIX_DeviceInfoStruct[JALBELIX_DeviceInfoConstants.JALBELIX_MAX_PLUGGED_DEVICE_NUM];
            for (int i = 0; i < devices.Length; i++)
                devices[i] = new JALBELIX_DeviceInfoStruct();
            int count;
            uint usbError;
            if (JALBELIX_DeviceSettingRoutines.JALBELIX_GetAttachedDeviceList(devices, out count, out usbError) != 0 || count == 0 ||
                JALBELIX_DeviceSettingRoutines.JALBELIX_SetCurrentDevice(devices[0].DeviceID, devices[0].DeviceSerialNumber) != 0)
                return Done(ERROR_SCANNER);
            segmentUnavailabilityReasons.Clear();
            results.Clear();
            lastSlap = 0;
            this.personId = personId;
            inSession = true;
            return NO_ERROR;
        }

        /// <summary>
        /// Captures one object in the capture window, checks it and keeps it for the queries;
        /// imageBuffer (may be null) receives the image, which it must be large enough to hold.
        /// options are JALBELIX acquisition options added to auto-capture.
        /// </summary>
        public int Acquire(uint scannedObjectId, uint options, byte[] imageBuffer, out int sizeX, out int sizeY, out int dpi)
        {
            sizeX = sizeY = dpi = 0;
            if (!inSession)
                return Done(ERROR_NO_SESSION);
            if (!Known(scannedObjectId))
                return Done(ERROR_PARAMETER);
            if (ObjectReason(scannedObjectId) != REASON_NONE)
                return Done(ERROR_UNAVAILABLE);

            options |= JALBELIX_AcquisitionOptions.JALBELIX_AO_AUTOCAPTURE;
            if (IsRolled(scannedObjectId) && adaptiveRollDirection != 0)
                options |= adaptiveRollDirection == 1 ? JALBELIX_AcquisitionOptions.JALBELIX_AO_FORCE_ROLL_TO_LEFT : JALBELIX_AcquisitionOptions.JALBELIX_AO_FORCE_ROLL_TO_RIGHT;
            if (IsFlatSingleFinger(scannedObjectId) && flatFingerOnRollArea)
                options |= JALBELIX_AcquisitionOptions.JALBELIX_AO_FLAT_SINGLE_FINGER_ON_ROLL_AREA;
            if (IsRolled(scannedObjectId) && rollArea != 0)
                JALBELIX_DeviceCharacteristicsRoutines.JALBELIX_SetRollAreaStandard(rollArea);
            if (IsLowerPalm(scannedObjectId))
                JALBELIX_ScanSettingsRoutines.JALBELIX_SetLowerHalfPalmCompletenessThreshold((byte)lowerPalmCompletenessThreshold1);

            uint block = blockAutoCaptureMask & ~ignoreDiagnosticMask;
            int contrastNeeded = Threshold1(contrastThresholds, scannedObjectId);
            GBMSGUI_CaptureForm form = new GBMSGUI_CaptureForm(scannedObjectId, options, texts, IsRolled(scannedObjectId), personId,
                block, blockAutoCaptureContrast ? contrastNeeded : 0, blockAutocaptureLedColorFeedback == 1, global::GlobalObjects.AfterStartCallback);
            form.StartPosition = FormStartPosition.Manual;
            form.Bounds = window;
            form.WindowState = maximized ? FormWindowState.Maximized : FormWindowState.Normal;
            form.ShowDialog();
            window = form.WindowState == FormWindowState.Normal ? form.Bounds : window;
            form.Dispose();
            if (form.ScannerError != 0)
                return Done(ERROR_SCANNER);
            if (form.Stopped)
                return Done(ERROR_CANCELLED);
            if ((form.Diagnostic & block) != 0)
                return Done(ERROR_DIAGNOSTIC);
            if (form.Contrast < contrastNeeded)
                return Done(ERROR_LOW_CONTRAST);

            Result result = new Result();
            result.Width = form.FinalX;
            result.Height = form.FinalY;
            result.Image = form.Final;
            Size size;
            if (imageSizes.TryGetValue(scannedObjectId, out size) && size.Width > 0)
            {
                result.Image = Fit(result.Image, result.Width, result.Height, size.Width, size.Height);
                result.Width = size.Width;
                result.Height = size.Height;
            }
            int quality;
            int ret = Quality(qualityAlgorithm, result.Image, result.Width, result.Height, out quality);
            if (ret != NO_ERROR)
                return Done(ret);
            if (quality < Threshold1(qualityThresholds, scannedObjectId))
                return Done(ERROR_LOW_QUALITY);
            if (IsSlap(scannedObjectId))
            {
                ret = Segmentation(scannedObjectId, result, qualityAlgorithm);
                if (ret != NO_ERROR)
                    return Done(ret);
            }
            if (IsRolled(scannedObjectId))
            {
                ret = RollArtefacts();
                if (ret != NO_ERROR)
                    return Done(ret);
            }
            if (IsLowerPalm(scannedObjectId) || IsUpperPalm(scannedObjectId))
            {
                ret = HalfPalm(scannedObjectId, result);
                if (ret != NO_ERROR)
                    return Done(ret);
            }
            if (imageBuffer != null && imageBuffer.Length < result.Image.Length)
                return Done(ERROR_BUFFER_TOO_SMALL);

            results[scannedObjectId] = result;
            lastSlap = IsSlap(scannedObjectId) ? scannedObjectId : lastSlap;
            if (imageBuffer != null)
                Buffer.BlockCopy(result.Image, 0, imageBuffer, 0, result.Image.Length);
            sizeX = result.Width;
            sizeY = result.Height;
            dpi = Dpi;
            return NO_ERROR;
        }

        /// <summary>
        /// Splits a slap into its fingers through RENMEVIO, the declared missing fingers left out,
        /// and checks each finger's completeness, inclination and quality.
        /// </summary>
        int Segmentation(uint slap, Result result, int algorithm)
        {
            int fingers = Fingers(slap);
            uint segmentX = 0, segmentY = 0;
            byte missing = 0;
            int declared = 0;
            result.Segments = new Segment[fingers];
            for (int i = 0; i < fingers; i++)
            {
                Size size = SegmentImageSize(slap, i);
                segmentX = Math.Max(segmentX, (uint)size.Width);
                segmentY = Math.Max(segmentY, (uint)size.Height);
                result.Segments[i] = new Segment();
                result.Segments[i].Reason = Reason(slap, i);
                if (result.Segments[i].Reason != REASON_NONE)
                {
                    missing |= (byte)(1 << i);
                    declared++;
                }
            }
            uint imageType = slap == JALBELIX_ScannableObjects.JALBELIX_SO_SLAP_4_LEFT ? NW_IXMEZA_IMAGE_TYPES.NW_IXMEZA_INPUT_IMAGE_TYPE_LEFT_HAND_4
                : slap == JALBELIX_ScannableObjects.JALBELIX_SO_SLAP_4_RIGHT ? NW_IXMEZA_IMAGE_TYPES.NW_IXMEZA_INPUT_IMAGE_TYPE_RIGHT_HAND_4
                : slap == JALBELIX_ScannableObjects.JALBELIX_SO_SLAP_2_LEFT ? NW_IXMEZA_IMAGE_TYPES.NW_IXMEZA_INPUT_IMAGE_TYPE_LEFT_HAND_2
                : slap == JALBELIX_ScannableObjects.JALBELIX_SO_SLAP_2_RIGHT ? NW_IXMEZA_IMAGE_TYPES.NW_IXMEZA_INPUT_IMAGE_TYPE_RIGHT_HAND_2
                // the two index fingers lie like the two thumbs, one of each hand
                : NW_IXMEZA_IMAGE_TYPES.NW_IXMEZA_INPUT_IMAGE_TYPE_THUMBS_2;
            NW_IXMEZA_OutputData output;
            try
            {
                NW_IXMEZA_ProcessImage process = new NW_IXMEZA_ProcessImage(new NW_IXMEZA_InputData(result.Image, (uint)result.Width, (uint)result.Height,
                    imageType, null, NW_IXMEZA_SEGMENTATION_OPTIONS.NW_IXMEZA_HALO_LATENT_ELIMINATION, segmentX, segmentY));
                if (fingers == 4)
                    process.NW_IXMEZA_Slap4_MissingFingers(missing);
                output = process.OutputAfterProcess;
            }
            catch (Exception)
            {
                return ERROR_SEGMENTATION;
            }
            if (output.Segment_List.Count != (fingers == 4 ? 4 - declared : 2))
                return ERROR_SEGMENTATION;
            for (int k = 0; k < output.Segment_List.Count; k++)
            {
                NW_IXMEZA_SEGMENT_IMAGE_DESCRIPTOR found = output.Segment_List[k];
                int index = fingers == 4 ? (int)found.Finger - 2 : k;
                if (index < 0 || index >= fingers || result.Segments[index].Reason != REASON_NONE)
                    continue;
                if (found.SegPatternCompletness < patternCompletenessThreshold)
                    return ERROR_INCOMPLETE;
                if (found.SegPatternValidity < patternValidityThreshold)
                    return ERROR_PATTERN_VALIDITY;
                if (Math.Abs(found.SegInclination) > inclinationThreshold)
                    return ERROR_INCLINATION;
                Segment segment = result.Segments[index];
                segment.Left = found.SegBoundingBoxL;
                segment.Top = found.SegBoundingBoxT;
                segment.Right = found.SegBoundingBoxR;
                segment.Bottom = found.SegBoundingBoxB;
                segment.Width = SegmentImageSize(slap, index).Width;
                segment.Height = SegmentImageSize(slap, index).Height;
                segment.Image = Fit(found.SegmentImagePtr, (int)segmentX, (int)segmentY, segment.Width, segment.Height);
                int quality;
                int ret = Quality(algorithm, segment.Image, segment.Width, segment.Height, out quality);
                if (ret != NO_ERROR)
                    return ret;
                if (quality < SegmentQualityThreshold1(slap, index))
                    return ERROR_LOW_QUALITY;
            }
            return NO_ERROR;
        }

        /// <summary>
        /// The artefacts of the roll just taken, as a percentage of its print: above the second
        /// artefacts threshold the roll is refused.
        /// </summary>
        int RollArtefacts()
        {
            if (artefactsThreshold2 == 100)
                return NO_ERROR;
            uint artefactSize, compositeSize, flatSize, sizeX, sizeY;
            byte[] marker, notWiped;
            byte compositeContrast;
            if (JALBELIX_EndAcquisitionRoutines.JALBELIX_ROLL_GetCompositeImageInfo2(out artefactSize, out marker, out notWiped, out compositeSize,
                out compositeContrast, out flatSize, out sizeX, out sizeY) != 0)
                return ERROR_SCANNER;
            return (long)artefactSize * 100 > (long)artefactsThreshold2 * compositeSize ? ERROR_ARTEFACTS : NO_ERROR;
        }

        /// <summary>
        /// Segments a half palm through RENMEVIO as the half palm of its hand and checks its
        /// inclination, and the completeness and quality of its interdigital area (lower half) or
        /// of its finger phalanges (upper half). Once the other half palm of the hand is in the
        /// session, the two must match.
        /// </summary>
        int HalfPalm(uint palm, Result result)
        {
            bool upper = IsUpperPalm(palm);
            int completenessNeeded = upper ? fingerPhalangesCompletenessThreshold : interdigitalCompletenessThreshold;
            int qualityNeeded = upper ? fingerPhalangesQualityThreshold1 : interdigitalQualityThreshold1;
            if (completenessNeeded > 0 || qualityNeeded > 0 || palmInclinationThreshold < 90)
            {
                bool left = palm == JALBELIX_ScannableObjects.JALBELIX_SO_UPPER_HALF_PALM_LEFT || palm == JALBELIX_ScannableObjects.JALBELIX_SO_LOWER_HALF_PALM_LEFT;
                uint imageType = upper ? (left ? NW_IXMEZA_IMAGE_TYPES.NW_IXMEZA_INPUT_IMAGE_TYPE_LEFT_HAND_HALF_PALM_UPPER : NW_IXMEZA_IMAGE_TYPES.NW_IXMEZA_INPUT_IMAGE_TYPE_RIGHT_HAND_HALF_PALM_UPPER)
                    : left ? NW_IXMEZA_IMAGE_TYPES.NW_IXMEZA_INPUT_IMAGE_TYPE_LEFT_HAND_HALF_PALM : NW_IXMEZA_IMAGE_TYPES.NW_IXMEZA_INPUT_IMAGE_TYPE_RIGHT_HAND_HALF_PALM;
                NW_IXMEZA_OutputData output;
                int boxL, boxR, boxT, boxB, completeness, quality, ret;
                try
                {
                    output = new NW_IXMEZA_ProcessImage(new NW_IXMEZA_InputData(result.Image, (uint)result.Width, (uint)result.Height, imageType, null,
                        NW_IXMEZA_SEGMENTATION_OPTIONS.NW_IXMEZA_PALM_PRINT_IMAGE_QUALITY_CALCULATION, (uint)result.Width, (uint)result.Height)).OutputAfterProcess;
                    if (upper)
                        ret = NW_IXMEZA_ProcessImage.IXMEZA_GetUpperPalmFingerPhalangesBoundingBox(out boxL, out boxR, out boxT, out boxB, out completeness, out quality);
                    else
                        ret = NW_IXMEZA_ProcessImage.IXMEZA_GetPalmPrintInterdigitalAreaBoundingBox(out boxL, out boxR, out boxT, out boxB, out completeness, out quality);
                }
                catch (Exception)
                {
                    return ERROR_SEGMENTATION;
                }
                if (ret != 0 || output.Segment_List.Count == 0)
                    return ERROR_SEGMENTATION;
                if (Math.Abs(output.Segment_List[0].SegInclination) > palmInclinationThreshold)
                    return ERROR_INCLINATION;
                if (completeness < completenessNeeded)
                    return ERROR_INCOMPLETE;
                if (quality < qualityNeeded)
                    return ERROR_LOW_QUALITY;
            }
            // the upper and lower half palms of one hand lie two codes apart
            Result other;
            if (upperLowerPalmIdentityCheckThreshold == 0 || !results.TryGetValue(upper ? palm + 2 : palm - 2, out other))
                return NO_ERROR;
            int score;
            try
            {
                score = new NW_BOZORTH_MatchScoreCalculator(Minutiae(result), Minutiae(other)).NW_boz_direct_call(200);
            }
            catch (Exception)
            {
                return ERROR_PALM_IDENTITY;
            }
            return score < upperLowerPalmIdentityCheckThreshold ? ERROR_PALM_IDENTITY : NO_ERROR;
        }

        /// <summary>The minutiae of an image, which BOZORTH matches as 001 matches a roll against its flat finger.</summary>
        static List<NW_LFS_MINUTIA> Minutiae(Result result)
        {
            NW_LFS_get_minutiae_InputData input = new NW_LFS_get_minutiae_InputData();
            input.Frame = result.Image;
            input.Width = result.Width;
            input.Height = result.Height;
            input.PixelPermm = 19.69;
            input.BitsPerPixel = 8;
            return new NW_LFS_get_minutiae(input).minutiae;
        }

        /// <summary>The image centred in a width x height image on white, cut where it is larger.</summary>
        static byte[] Fit(byte[] image, int imageWidth, int imageHeight, int width, int height)
        {
            byte[] fitted = new byte[width * height];
            for (int i = 0; i < fitted.Length; i++)
                fitted[i] = 255;
            int dx = (width - imageWidth) / 2, dy = (height - imageHeight) / 2;
            for (int y = Math.Max(0, dy); y < Math.Min(height, imageHeight + dy); y++)
                for (int x = Math.Max(0, dx); x < Math.Min(width, imageWidth + dx); x++)
                    fitted[y * width + x] = image[(y - dy) * imageWidth + x - dx];
            return fitted;
        }

        /// <summary>NFIQ through GBNFIQ, or NFIQ2 through QUATEDOR, of an 8-bit 500 ppi image.</summary>
        int Quality(int algorithm, byte[] image, int width, int height, out int quality)
        {
            quality = 0;
            if (algorithm == QUALITY_NFIQ)
            {
                try
                {
                    NW_GBNFIQ_ImageQuality_Info_InputData input = new NW_GBNFIQ_ImageQuality_Info_InputData();
                    input.Frame = image;
                    input.Width = width;
                    input.Height = height;
                    quality = new NW_GBNFIQ_ImageQuality_Info(input).NW_GBNFIQ_GetImageQuality().NFIQ_Quality;
                    return NO_ERROR;
                }
                catch (Exception)
                {
                    return ERROR_QUALITY;
                }
            }
            if (algorithm != QUALITY_NFIQ2)
                return ERROR_PARAMETER;
            if (!nfiq2Loaded && Lanbevo_Net.LANBEVO_NET_Load() != 0)
                return ERROR_QUALITY;
            nfiq2Loaded = true;
            return Lanbevo_Net.LANBEVO_NET_GetImageQuality(image, width, height, out quality) == 0 ? NO_ERROR : ERROR_QUALITY;
        }

        /// <summary>The quality of the object's last image: 1 NFIQ (1 worst to 5 best), 2 NFIQ2 (0 to 100).</summary>
        public int GetIAFISQuality(uint scannedObjectId, int qualityAlgorithm, out int quality)
        {
            quality = 0;
            Result result;
            if (!results.TryGetValue(scannedObjectId, out result))
                return Done(ERROR_NO_RESULT);
            return Done(Quality(qualityAlgorithm, result.Image, result.Width, result.Height, out quality));
        }

        /// <summary>The reason the object is missing: the reason declared for it, or for all the fingers of a slap.</summary>
        public int GetUnavailabilityReason(uint scannedObjectId, out int reason)
        {
            reason = REASON_NONE;
            if (!Known(scannedObjectId))
                return Done(ERROR_PARAMETER);
            reason = ObjectReason(scannedObjectId);
            return NO_ERROR;
        }

        /// <summary>
        /// One finger of the last slap: whether it was found, its box in the slap, the reason it
        /// is missing, its quality and its image (imageBuffer may be null).
        /// </summary>
        public int GetSegmentationResult(int index, int qualityAlgorithmId, out bool segmentAvailable, out int left, out int top, out int right,
            out int bottom, out int unavailabilityReason, out int fingerprintQuality, byte[] imageBuffer, out int sizeX, out int sizeY, out int dpi)
        {
            segmentAvailable = false;
            left = top = right = bottom = fingerprintQuality = sizeX = sizeY = dpi = 0;
            unavailabilityReason = REASON_NONE;
            Result result;
            if (!results.TryGetValue(lastSlap, out result))
                return Done(ERROR_NO_RESULT);
            if (index < 0 || index >= result.Segments.Length)
                return Done(ERROR_PARAMETER);
            Segment segment = result.Segments[index];
            unavailabilityReason = segment.Reason;
            if (segment.Image == null)
                return NO_ERROR;
            if (imageBuffer != null && imageBuffer.Length < segment.Image.Length)
                return Done(ERROR_BUFFER_TOO_SMALL);
            int ret = Quality(qualityAlgorithmId, segment.Image, segment.Width, segment.Height, out fingerprintQuality);
            if (ret != NO_ERROR)
                return Done(ret);
            segmentAvailable = true;
            left = segment.Left;
            top = segment.Top;
            right = segment.Right;
            bottom = segment.Bottom;
            sizeX = segment.Width;
            sizeY = segment.Height;
            dpi = Dpi;
            if (imageBuffer != null)
                Buffer.BlockCopy(segment.Image, 0, imageBuffer, 0, segment.Image.Length);
            return NO_ERROR;
        }

        /// <summary>Closes the session; its results and declared missing fingers go with it.</summary>
        public int StopSession()
        {
            if (!inSession)
                return Done(ERROR_NO_SESSION);
            results.Clear();
            inSession = false;
            return NO_ERROR;
        }

        /// <summary>The code of the last call that failed.</summary>
        public int GetErrorCode()
        {
            return lastError;
        }

        /// <summary>0 lets the scanner choose, 1 forces rolls to the left, 2 to the right.</summary>
        public int SetAdaptiveRollDirection(int direction)
        {
            if (direction < 0 || direction > 2)
                return Done(ERROR_PARAMETER);
            adaptiveRollDirection = direction;
            return NO_ERROR;
        }

        /// <summary>The roll area standard of JALBELIX_ScanAreas: JALBELIX_SA_ROLL_IQS or JALBELIX_SA_ROLL_GA.</summary>
        public int SetRollArea(int rollArea)
        {
            if (rollArea != JALBELIX_ScanAreas.JALBELIX_SA_ROLL_IQS && rollArea != JALBELIX_ScanAreas.JALBELIX_SA_ROLL_GA)
                return Done(ERROR_PARAMETER);
            this.rollArea = (uint)rollArea;
            return NO_ERROR;
        }

        /// <summary>1 lights the finger lights red while auto-capture is blocked, green otherwise.</summary>
        public int EnableBlockAutocaptureLedColorFeedback(int enable)
        {
            if (enable != 0 && enable != 1)
                return Done(ERROR_PARAMETER);
            blockAutocaptureLedColorFeedback = enable;
            return NO_ERROR;
        }

        /// <summary>The least match score of the upper and lower half palms of one hand.</summary>
        public int SetUpperLowerPalmIdentityCheckThreshold(int threshold)
        {
            if (threshold < 0 || threshold > 100)
                return Done(ERROR_PARAMETER);
            upperLowerPalmIdentityCheckThreshold = threshold;
            return NO_ERROR;
        }

        /// <summary>The largest inclination, in degrees from the vertical, of a half palm.</summary>
        public int SetPalmInclinationThreshold(int threshold)
        {
            if (threshold < 0 || threshold > 90)
                return Done(ERROR_PARAMETER);
            palmInclinationThreshold = threshold;
            return NO_ERROR;
        }

        /// <summary>The least completeness, in percent, of the interdigital area of a lower half palm.</summary>
        public int SetInterdigitalCompletenessThreshold(int threshold)
        {
            if (threshold < 0 || threshold > 100)
                return Done(ERROR_PARAMETER);
            interdigitalCompletenessThreshold = threshold;
            return NO_ERROR;
        }

        /// <summary>The least completeness, in percent, of the finger phalanges of an upper half palm.</summary>
        public int SetFingerPhalangesCompletenessThreshold(int threshold)
        {
            if (threshold < 0 || threshold > 100)
                return Done(ERROR_PARAMETER);
            fingerPhalangesCompletenessThreshold = threshold;
            return NO_ERROR;
        }

        /// <summary>Below the first threshold (0 to 100) the quality of the interdigital area refuses a lower half palm.</summary>
        public int SetInterdigitalQualityThresholds(int threshold1, int threshold2)
        {
            if (!Ordered(0, threshold1, threshold2, 100))
                return Done(ERROR_PARAMETER);
            interdigitalQualityThreshold1 = threshold1;
            interdigitalQualityThreshold2 = threshold2;
            return NO_ERROR;
        }

        /// <summary>Below the first threshold (0 to 100) the quality of the finger phalanges refuses an upper half palm.</summary>
        public int SetFingerPhalangesQualityThresholds(int threshold1, int threshold2)
        {
            if (!Ordered(0, threshold1, threshold2, 100))
                return Done(ERROR_PARAMETER);
            fingerPhalangesQualityThreshold1 = threshold1;
            fingerPhalangesQualityThreshold2 = threshold2;
            return NO_ERROR;
        }

        /// <summary>Milliseconds, up to a minute.</summary>
        public int SetLiveSegmEvalTimeout(int timeout)
        {
            if (timeout < 0 || timeout > 60000)
                return Done(ERROR_PARAMETER);
            liveSegmEvalTimeout = timeout;
            return NO_ERROR;
        }

        static uint TypeOf(uint scanObjId)
        {
            return JALBELIX_ScanObjectsUtilities.JALBELIX_GetTypeFromObject(scanObjId);
        }

        public static bool IsSlap(uint scanObjId)
        {
            return (TypeOf(scanObjId) & (JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_FLAT_SLAP_4 | JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_FLAT_SLAP_2 |
                JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_FLAT_THUMBS_2 | JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_FLAT_INDEXES_2)) != 0;
        }

        public static bool IsRolled(uint scanObjId)
        {
            return TypeOf(scanObjId) == JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLL_SINGLE_FINGER;
        }

        public static bool IsSingleFinger(uint scanObjId)
        {
            return IsRolled(scanObjId) || IsFlatSingleFinger(scanObjId);
        }

        public static bool IsFlatSingleFinger(uint scanObjId)
        {
            return TypeOf(scanObjId) == JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_FLAT_SINGLE_FINGER;
        }

        public static bool IsPalm(uint scanObjId)
        {
            return IsLowerPalm(scanObjId) || IsUpperPalm(scanObjId) || IsWritersPalm(scanObjId);
        }

        public static bool IsLowerPalm(uint scanObjId)
        {
            return TypeOf(scanObjId) == JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_FLAT_LOWER_HALF_PALM;
        }

        public static bool IsUpperPalm(uint scanObjId)
        {
            return TypeOf(scanObjId) == JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_FLAT_UPPER_HALF_PALM;
        }

        public static bool IsWritersPalm(uint scanObjId)
        {
            return TypeOf(scanObjId) == JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_FLAT_WRITER_PALM;
        }

        public static bool IsRolledJoint(uint scanObjId)
        {
            return TypeOf(scanObjId) == JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_JOINT;
        }

        /// <summary>The flat joints of JALBELIX are all side views (plain joint, left or right side).</summary>
        public static bool IsFlatJoint(uint scanObjId)
        {
            return IsFlatJointSide(scanObjId);
        }

        public static bool IsFlatJointSide(uint scanObjId)
        {
            return (TypeOf(scanObjId) & (JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_PLAIN_JOINT_LEFT_SIDE | JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_PLAIN_JOINT_RIGHT_SIDE)) != 0;
        }

        public static bool IsJoint(uint scanObjId)
        {
            return IsRolledJoint(scanObjId) || IsFlatJointSide(scanObjId) || TypeOf(scanObjId) == JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_JOINT_CENTER;
        }

        public static bool IsRolledTip(uint scanObjId)
        {
            return TypeOf(scanObjId) == JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_TIP;
        }

        public static bool IsRolledThenar(uint scanObjId)
        {
            return TypeOf(scanObjId) == JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_THENAR;
        }

        /// <summary>A joint of a thumb: the joint objects run right thumb to left little finger, five by five.</summary>
        public static bool IsThumbJoint(uint scanObjId)
        {
            return IsJoint(scanObjId) && (scanObjId - JALBELIX_ScannableObjects.JALBELIX_SO_ROLLED_JOINT_RIGHT_THUMB) % 5 == 0;
        }

        public static bool IsRolledHypothenar(uint scanObjId)
        {
            return TypeOf(scanObjId) == JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLLED_HYPOTHENAR;
        }
    }
}
