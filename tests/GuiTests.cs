/*
 * Tests the capture component in four ways: by running its example program's Main and parsing the
 * printed lines, by checking its static object-code queries, by checking the codes returned for
 * calls made without a session or with out-of-range values, and by setting thresholds a capture
 * cannot meet. Acquire needs a session opened with StartSession. Each session test stops it in
 * finally so the next test can open a new one. The last test also reads the finger indicator
 * colour through a native export while the capture form is open.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using GBMSGUI_NET;
using Xunit;

namespace FingerprintTests
{
    /// <summary>013's capture component: its example through the flat entry points, the object queries and the error paths.</summary>
    public class GuiTests
    {
        [Fact]
        public void Gui013_Example_AcquiresASlapAndARollAndGivesQualitiesAndFourFingers()
        {
            string printed = QualityTests.RunMain("GBMSGUIExampleCs", "GBMSGUI_Example_Cs.Program", TestImages.NewFolder());
            // Trimming removes the carriage return left after splitting on "\n".
            string[] lines = printed.Split('\n').Select(l => l.Trim()).ToArray();

            Assert.DoesNotContain(lines, l => l.Contains("error code"));
            // One acquisition is a 1600 × 1500 slap and the other an 800 × 750 roll.
            Assert.Contains("image 1600 x 1500 at 500 dpi", lines);
            Assert.Contains("image 800 x 750 at 500 dpi", lines);
            // The scanner starts once for each acquisition.
            Assert.Equal(2, lines.Count(l => l == "Scanner started"));
            // The text after the 6-character "NFIQ2 " is parsed, and the lowest score must lie
            // between 1 and 100.
            Assert.InRange(lines.Where(l => l.StartsWith("NFIQ2 ")).Select(l => int.Parse(l.Substring(6))).Min(), 1, 100);
            // From each "finger" line, words 3 and 5 (counted from zero) are split on commas and
            // dashes, and the first four numbers are read as left, top, right and bottom.
            int[][] boxes = lines.Where(l => l.StartsWith("finger ")).Select(l => l.Split(' ')[3].TrimEnd(',').Split(',', '-')
                .Concat(l.Split(' ')[5].TrimEnd(',').Split(',')).Select(int.Parse).ToArray()).ToArray();
            Assert.Equal(4, boxes.Length);
            Assert.All(boxes, b => Assert.True(b[0] < b[2] && b[1] < b[3] && b[2] < 1600 && b[3] < 1500));
            // Each box ends before the next one begins, so the four fingers are found left to
            // right without overlap.
            Assert.True(boxes[0][2] < boxes[1][0] && boxes[1][2] < boxes[2][0] && boxes[2][2] < boxes[3][0]);
            Assert.Contains("GBMSGUI_StopSession returned 0", lines);
        }

        [Fact]
        public void Gui013_ObjectQueries_SortOneCodeOfEachFamily()
        {
            // Each array lists codes that are members of a family next to ones that are not.
            Assert.Equal(new[] { true, false, true, false }, new[] { GBMSGUI.IsSlap(22), GBMSGUI.IsSlap(12), GBMSGUI.IsSlap(33), GBMSGUI.IsSlap(0) });
            Assert.Equal(new[] { true, false, true, true, false }, new[] { GBMSGUI.IsRolled(12), GBMSGUI.IsRolled(7), GBMSGUI.IsFlatSingleFinger(7),
                GBMSGUI.IsSingleFinger(12), GBMSGUI.IsSingleFinger(22) });
            Assert.Equal(new[] { true, true, true, true, false }, new[] { GBMSGUI.IsLowerPalm(28), GBMSGUI.IsUpperPalm(27), GBMSGUI.IsWritersPalm(30),
                GBMSGUI.IsPalm(29), GBMSGUI.IsPalm(34) });
            Assert.Equal(new[] { true, true, true, true, false, true, false }, new[] { GBMSGUI.IsRolledJoint(36), GBMSGUI.IsFlatJointSide(50),
                GBMSGUI.IsFlatJoint(57), GBMSGUI.IsJoint(70), GBMSGUI.IsJoint(80), GBMSGUI.IsThumbJoint(40), GBMSGUI.IsThumbJoint(41) });
            // Code 34 is a rolled thenar even though IsPalm(34) is false.
            Assert.Equal(new[] { true, true, true, true }, new[] { GBMSGUI.IsRolledTip(80), GBMSGUI.IsRolledThenar(85), GBMSGUI.IsRolledThenar(34),
                GBMSGUI.IsRolledHypothenar(107) });
        }

        [Fact]
        public void Gui013_RefusesCaptureOutsideASessionAndValuesOutOfRange()
        {
            var gui = new GBMSGUI();
            int x, y, dpi, quality;
            // With no session, Acquire fails and GetErrorCode returns the same code.
            Assert.Equal(GBMSGUI.ERROR_NO_SESSION, gui.Acquire(23, 0, null, out x, out y, out dpi));
            Assert.Equal(GBMSGUI.ERROR_NO_SESSION, gui.GetErrorCode());
            // These setters check their values before any session exists, so bad values are
            // refused even here.
            Assert.Equal(GBMSGUI.ERROR_PARAMETER, gui.SetContrastThresholds(23, 60, 20));
            Assert.Equal(GBMSGUI.ERROR_PARAMETER, gui.SetQualityThresholds(999, 0, 10));
            Assert.Equal(GBMSGUI.ERROR_PARAMETER, gui.SetSegmentImageSize(12, 0, 400, 500));
            Assert.Equal(GBMSGUI.ERROR_PARAMETER, gui.SetWindowSizeAndPosition(0, 0, 100, 100, false));
            Assert.Equal(GBMSGUI.ERROR_PARAMETER, gui.SetLanguage(new System.Globalization.CultureInfo("ja-JP")));

            Assert.Equal(GBMSGUI.NO_ERROR, gui.StartSession(0, "P1", 0));
            try
            {
                // A second StartSession is refused while the first session is open.
                Assert.Equal(GBMSGUI.ERROR_SESSION_STARTED, gui.StartSession(0, "P2", 0));
                Assert.Equal(GBMSGUI.ERROR_NO_RESULT, gui.GetIAFISQuality(12, GBMSGUI.QUALITY_NFIQ, out quality));
                Assert.Equal(GBMSGUI.NO_ERROR, gui.SetQualityThresholds(12, 100, 100));
                // Thresholds of 100 on object 12 make its capture fail, and the failed capture
                // leaves no quality result behind.
                Assert.Equal(GBMSGUI.ERROR_LOW_QUALITY, gui.Acquire(12, 0, null, out x, out y, out dpi));
                Assert.Equal(GBMSGUI.ERROR_NO_RESULT, gui.GetIAFISQuality(12, GBMSGUI.QUALITY_NFIQ, out quality));
                // A null buffer is accepted; the capture still succeeds and only the size and
                // resolution are returned.
                Assert.Equal(GBMSGUI.NO_ERROR, gui.Acquire(7, 0, null, out x, out y, out dpi));
                // A 100-byte buffer is too small for the image, so the call fails.
                Assert.Equal(GBMSGUI.ERROR_BUFFER_TOO_SMALL, gui.Acquire(7, 0, new byte[100], out x, out y, out dpi));
            }
            finally
            {
                gui.StopSession();
            }
        }

        [Fact]
        public void Gui013_DeclaredMissingFingersAreReportedUnavailable()
        {
            var gui = new GBMSGUI();
            Assert.Equal(GBMSGUI.NO_ERROR, gui.StartSession(0, "P1", 0));
            try
            {
                // Segment 2 of object 22 is declared amputated, and segment 0 of object 17 is
                // declared unable to print.
                Assert.Equal(GBMSGUI.NO_ERROR, gui.SetSegmentUnavailabilityReason(22, 2, GBMSGUI.REASON_AMPUTATED));
                Assert.Equal(GBMSGUI.NO_ERROR, gui.SetSegmentUnavailabilityReason(17, 0, GBMSGUI.REASON_UNABLE_TO_PRINT));
                int x, y, dpi, reason, left, top, right, bottom, quality;
                bool available;
                // A capture of object 17 is refused, and its reason can still be read afterwards.
                Assert.Equal(GBMSGUI.ERROR_UNAVAILABLE, gui.Acquire(17, 0, null, out x, out y, out dpi));
                Assert.Equal(GBMSGUI.NO_ERROR, gui.GetUnavailabilityReason(17, out reason));
                Assert.Equal(GBMSGUI.REASON_UNABLE_TO_PRINT, reason);

                Assert.Equal(GBMSGUI.NO_ERROR, gui.Acquire(22, 0, null, out x, out y, out dpi));
                var found = Enumerable.Range(0, 4).Select(i =>
                {
                    // Every segment is copied into a buffer of 400 × 500 bytes.
                    byte[] image = new byte[400 * 500];
                    Assert.Equal(GBMSGUI.NO_ERROR, gui.GetSegmentationResult(i, GBMSGUI.QUALITY_NFIQ2, out available, out left, out top, out right, out bottom,
                        out reason, out quality, image, out x, out y, out dpi));
                    // Pixels below 128 count as dark, and the width is right minus left.
                    return new { available, reason, width = right - left, dark = image.Count(p => p < 128) };
                }).ToArray();
                Assert.Equal(new[] { true, true, false, true }, found.Select(f => f.available));
                Assert.Equal(GBMSGUI.REASON_AMPUTATED, found[2].reason);
                // Each segment that is present must be over 100 pixels wide with over 1000 dark
                // pixels.
                Assert.All(found.Where(f => f.available), f => Assert.True(f.width > 100 && f.dark > 1000));
                Assert.Equal(GBMSGUI.NO_ERROR, gui.GetUnavailabilityReason(22, out reason));
                // Only a segment was declared unavailable, so object 22 itself has no reason.
                Assert.Equal(GBMSGUI.REASON_NONE, reason);
            }
            finally
            {
                gui.StopSession();
            }
        }

        /// <summary>
        /// Returns 0 on success and writes the colour of finger indicator index.
        /// </summary>
        [DllImport("LORVAZA.dll")]
        static extern int LORVAZA_GetFingerIndicatorVUIState(uint index, out int color);

        [Fact]
        public void Gui013_ThresholdsTheCaptureCannotMeetAreRefusedWithTheirCodes()
        {
            var gui = new GBMSGUI();
            int x, y, dpi;
            Assert.Equal(GBMSGUI.NO_ERROR, gui.StartSession(0, "P1", 0));
            try
            {
                // a threshold the simulated capture cannot meet, the same unset, the object and the refusal
                var checks = new (Func<int> set, Func<int> unset, uint scannedObject, int refusal)[]
                {
                    (() => gui.SetPatternValidityThreshold(100), () => gui.SetPatternValidityThreshold(0), 23, GBMSGUI.ERROR_PATTERN_VALIDITY),
                    (() => gui.SetArtefactsThresholds(0, 0), () => gui.SetArtefactsThresholds(0, 100), 12, GBMSGUI.ERROR_ARTEFACTS),
                    (() => gui.SetInterdigitalCompletenessThreshold(100), () => gui.SetInterdigitalCompletenessThreshold(0), 29, GBMSGUI.ERROR_INCOMPLETE),
                    (() => gui.SetInterdigitalQualityThresholds(100, 100), () => gui.SetInterdigitalQualityThresholds(0, 0), 29, GBMSGUI.ERROR_LOW_QUALITY),
                    (() => gui.SetFingerPhalangesCompletenessThreshold(100), () => gui.SetFingerPhalangesCompletenessThreshold(0), 27, GBMSGUI.ERROR_INCOMPLETE),
                    (() => gui.SetFingerPhalangesQualityThresholds(100, 100), () => gui.SetFingerPhalangesQualityThresholds(0, 0), 27, GBMSGUI.ERROR_LOW_QUALITY),
                    (() => gui.SetPalmInclinationThreshold(0), () => gui.SetPalmInclinationThreshold(30), 28, GBMSGUI.ERROR_INCLINATION),
                    // both right half palms are in the session now, and they are not one hand's
                    (() => gui.SetUpperLowerPalmIdentityCheckThreshold(100), () => gui.SetUpperLowerPalmIdentityCheckThreshold(0), 27, GBMSGUI.ERROR_PALM_IDENTITY),
                };
                // Each entry must make the capture fail with its code, and once the threshold is
                // unset the same object must capture. Later entries rely on earlier ones: the palm
                // identity check needs objects 27 and 28 to have been captured before it.
                foreach (var check in checks)
                {
                    Assert.Equal(GBMSGUI.NO_ERROR, check.set());
                    Assert.Equal(check.refusal, gui.Acquire(check.scannedObject, 0, null, out x, out y, out dpi));
                    Assert.Equal(check.refusal, gui.GetErrorCode());
                    Assert.Equal(GBMSGUI.NO_ERROR, check.unset());
                    Assert.Equal(GBMSGUI.NO_ERROR, gui.Acquire(check.scannedObject, 0, null, out x, out y, out dpi));
                }

                // the finger lights are red while the contrast holds auto-capture, green once nothing does
                int color = -1;
                Assert.Equal(GBMSGUI.NO_ERROR, gui.EnableBlockAutocaptureLedColorFeedback(1));
                Assert.Equal(GBMSGUI.NO_ERROR, gui.SetBlockAutoCaptureContrast(true));
                Assert.Equal(GBMSGUI.NO_ERROR, gui.SetContrastThresholds(7, 255, 255));
                // The callback runs after the capture form starts. One second later, the Windows
                // Forms timer reads indicator 1 and closes the form, which makes Acquire return
                // ERROR_CANCELLED.
                GlobalObjects.AfterStartCallback = () =>
                {
                    Timer timer = new Timer { Interval = 1000 };
                    timer.Tick += (sender, e) =>
                    {
                        // The timer is disposed first so that it fires only once.
                        timer.Dispose();
                        LORVAZA_GetFingerIndicatorVUIState(1, out color);
                        Application.OpenForms.OfType<GBMSGUI_CaptureForm>().Single().Close();
                    };
                    timer.Start();
                };
                Assert.Equal(GBMSGUI.ERROR_CANCELLED, gui.Acquire(7, 0, null, out x, out y, out dpi));
                // 2 is the colour while auto-capture is held back by contrast.
                Assert.Equal(2, color);
                // The callback is cleared so the next capture is not closed early.
                GlobalObjects.AfterStartCallback = null;
                Assert.Equal(GBMSGUI.NO_ERROR, gui.SetBlockAutoCaptureContrast(false));
                Assert.Equal(GBMSGUI.NO_ERROR, gui.SetContrastThresholds(7, 0, 0));
                Assert.Equal(GBMSGUI.NO_ERROR, gui.Acquire(7, 0, null, out x, out y, out dpi));
                Assert.Equal(0, LORVAZA_GetFingerIndicatorVUIState(1, out color));
                // 1 is the colour once nothing holds back the capture.
                Assert.Equal(1, color);
            }
            finally
            {
                // The callback is cleared again here so that a failed assert does not leave it set
                // for later tests.
                GlobalObjects.AfterStartCallback = null;
                gui.StopSession();
            }
        }
    }
}
