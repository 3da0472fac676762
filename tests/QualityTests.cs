/*
 * Checks fingerprint quality and matching wrappers against synthetic finger images from
 * TestImages. The images pass through the LFS minutiae extractor, the Bozorth matcher, the GBNFIQ
 * quality call and the Lanbevo quality API. One test instead runs a console example's Main in a
 * temporary folder and parses its printed output. RunMain changes process-wide state (current
 * directory, console input and output) for the length of that call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using BOZORTH_NET_WRAPPER;
using GBNFIQ_NET_WRAPPER;
using LFS_NET_WRAPPER;
using QUATEDOR;
using Xunit;

namespace FingerprintTests
{
    /// <summary>004's NFIQ and NFIQ2 of a raw image, and the minutiae, quality and matching wrappers it rests on.</summary>
    public class QualityTests
    {
        /// <summary>
        /// Builds the extractor input with a fixed 19.69 pixels per millimetre and 8 bits per
        /// pixel, and returns the minutiae field the constructor fills. The LFS test shows it
        /// throws when the frame is shorter than width times height.
        /// </summary>
        static List<NW_LFS_MINUTIA> Minutiae(byte[] pixels, int width, int height)
        {
            var input = new NW_LFS_get_minutiae_InputData { Frame = pixels, Width = width, Height = height, PixelPermm = 19.69, BitsPerPixel = 8 };
            return new NW_LFS_get_minutiae(input).minutiae;
        }

        /// <summary>
        /// Finds the non-public static Main on the named type and invokes it with an empty argument
        /// array. The current directory is the given folder, so relative output paths land there.
        /// Standard input is an empty reader, so reads get end of input instead of waiting.
        /// Standard output is captured. The finally block restores all three even when Main throws.
        /// </summary>
        internal static string RunMain(string assembly, string type, string folder)
        {
            string before = Environment.CurrentDirectory;
            TextReader input = Console.In;
            TextWriter output = Console.Out;
            StringWriter printed = new StringWriter();
            try
            {
                Environment.CurrentDirectory = folder;
                Console.SetIn(new StringReader(""));
                Console.SetOut(printed);
                Assembly.Load(assembly).GetType(type).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static)
                    .Invoke(null, new object[] { new string[0] });
            }
            finally
            {
                Environment.CurrentDirectory = before;
                Console.SetIn(input);
                Console.SetOut(output);
            }
            return printed.ToString();
        }

        [Fact]
        public void Nfiq004_Main_PrintsMinutiaeNfiqAndNfiq2()
        {
            string folder = TestImages.NewFolder();
            File.WriteAllBytes(Path.Combine(folder, "sample.raw"), TestImages.Finger(500, 500, 1));
            string printed = RunMain("GBNFIQConsoleCs", "GBNFIQ_Console_Cs.GBNFIQ_Example_Main", folder);

            // Each value comes from the first line starting with its label, cut after the label's
            // 18, 16 or 15 characters. A missing label makes First throw. A trailing carriage
            // return left by splitting on '\n' passes int.Parse as trailing white space.
            int count = int.Parse(printed.Split('\n').First(l => l.StartsWith("Minutiae number = ")).Substring(18));
            int nfiq = int.Parse(printed.Split('\n').First(l => l.StartsWith("Image Quality = ")).Substring(16));
            int nfiq2 = int.Parse(printed.Split('\n').First(l => l.StartsWith("nfiq2Quality = ")).Substring(15));
            // NFIQ scores run 1 to 5 and NFIQ2 scores 0 to 100; the minutiae window is the same 25
            // to 90 the LFS test uses.
            Assert.InRange(count, 25, 90);
            Assert.InRange(nfiq, 1, 5);
            Assert.InRange(nfiq2, 0, 100);
        }

        [Fact]
        public void LfsMinutiae_LieInsideTheImageWithDirectionsInRange()
        {
            List<NW_LFS_MINUTIA> found = Minutiae(TestImages.Finger(400, 450, 5), 400, 450);
            Assert.InRange(found.Count, 25, 90);
            Assert.All(found, m =>
            {
                // Every minutia must lie at least 16 pixels from each edge. Its direction must be
                // at most 31 times 11.25, that is 348.75 degrees. Reliability must be within 0 to
                // 1 and type 0 or 1.
                Assert.InRange(m.x, 16, 400 - 16);
                Assert.InRange(m.y, 16, 450 - 16);
                Assert.InRange(m.Direction_Degrees, 0, 31 * 11.25);
                Assert.InRange(m.reliability, 0, 1);
                Assert.Contains(m.type, new[] { 0, 1 });
            });
            // A uniform grey image must give no minutiae. A 100-byte buffer declared as 400 by 450
            // must throw exactly Exception, since Assert.Throws rejects subclasses.
            Assert.Empty(Minutiae(Enumerable.Repeat((byte)200, 400 * 450).ToArray(), 400, 450));
            Assert.Throws<Exception>(() => Minutiae(new byte[100], 400, 450));
        }

        [Fact]
        public void Bozorth_ScoresTheSameFingerAbove24AndAnotherBelow()
        {
            byte[] finger = TestImages.Finger(500, 500, 1);
            // The same finger placed 37 pixels to the left and 21 lower, as a segment of a slap is.
            byte[] moved = Enumerable.Range(0, 500 * 500).Select(i =>
            {
                // Output pixel (x, y) takes source pixel (x + 37, y - 21); sources past the right
                // or top edge become 255. For example, output (0, 21) reads finger[37].
                int x = i % 500 + 37, y = i / 500 - 21;
                return x < 500 && y >= 0 ? finger[y * 500 + x] : (byte)255;
            }).ToArray();
            List<NW_LFS_MINUTIA> flat = Minutiae(finger, 500, 500);

            // The shifted copy must score above 24, and a finger built with third argument 2 must
            // score below it; both calls pass 200.
            Assert.True(new NW_BOZORTH_MatchScoreCalculator(flat, Minutiae(moved, 500, 500)).NW_boz_direct_call(200) > 24);
            Assert.True(new NW_BOZORTH_MatchScoreCalculator(flat, Minutiae(TestImages.Finger(500, 500, 2), 500, 500)).NW_boz_direct_call(200) < 24);
        }

        [Fact]
        public void Gbnfiq_OnABlankImage_TakesItsErrorPath()
        {
            // A constant 200 image has no ridges, so the quality call must throw, and its message
            // must end with "error " and the GBNFIQ_EMPTY_IMG value.
            var input = new NW_GBNFIQ_ImageQuality_Info_InputData { Frame = Enumerable.Repeat((byte)200, 500 * 500).ToArray(), Width = 500, Height = 500 };
            Exception e = Assert.Throws<Exception>(() => new NW_GBNFIQ_ImageQuality_Info(input).NW_GBNFIQ_GetImageQuality());
            Assert.EndsWith("error " + Gbnfiq_Net_Wrapper_Utilities.GBNFIQ_Constants.GBNFIQ_EMPTY_IMG, e.Message);
        }

        [Fact]
        public void Lanbevo_ZeroWidthOrHeight_GivesTheParameterCode()
        {
            // Load and Unload bracket the calls and must both report NO_ERROR. Zero width or zero
            // height gives ERROR_PARAMETER, and in the width case quality comes back as
            // Range_CannotBeCalculated.
            Assert.Equal(Lanbevo_Net_ReturnCodes.NO_ERROR, Lanbevo_Net.LANBEVO_NET_Load());
            byte[] finger = TestImages.Finger(300, 300, 3);
            Assert.Equal(Lanbevo_Net_ReturnCodes.ERROR_PARAMETER, Lanbevo_Net.LANBEVO_NET_GetImageQuality(finger, 0, 300, out int quality));
            Assert.Equal(Lanbevo_Net_ImageQualityValues.Range_CannotBeCalculated, quality);
            Assert.Equal(Lanbevo_Net_ReturnCodes.ERROR_PARAMETER, Lanbevo_Net.LANBEVO_NET_GetImageQuality(finger, 300, 0, out quality));
            Assert.Equal(Lanbevo_Net_ReturnCodes.NO_ERROR, Lanbevo_Net.LANBEVO_NET_Unload());
        }
    }
}
