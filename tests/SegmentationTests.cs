/*
 * Tests run the NW_IXMEZA segmentation calls directly on generated slap images, then drive
 * IxmeZaExample_CsMainForm through its private handlers. The direct tests check finger order,
 * bounding boxes, completeness, crops, error messages and the licence query. The form tests reach
 * private fields and handlers by reflection through Field, Call and Click, while DialogAnswers
 * runs a timer on the UI thread that answers the message boxes and file or folder dialogs those
 * handlers open. Each form test points Environment.CurrentDirectory at a fresh folder, counts the
 * files written there and restores the old directory in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AN2K_NET_WRAPPER;
using IxmeZaExample_Cs;
using RENMEVIO;
using Xunit;

namespace FingerprintTests
{
    /// <summary>006's segmentation on the IXMEZA stand-in, and 009's Process and Batch buttons.</summary>
    public class SegmentationTests
    {
        /// <summary>
        /// Width and height are passed twice, as the image size and as the last two arguments; fast
        /// picks which output property is read from the same process object.
        /// </summary>
        static NW_IXMEZA_OutputData Segment(byte[] image, int width, int height, uint type, uint options, bool fast = false)
        {
            var input = new NW_IXMEZA_InputData(image, (uint)width, (uint)height, type, null, options, (uint)width, (uint)height);
            var process = new NW_IXMEZA_ProcessImage(input);
            return fast ? process.OutputAfterFastProcess : process.OutputAfterProcess;
        }

        [Fact]
        public void FourFingerSlap_GivesFourSegmentsWithBoxesAndCrops()
        {
            byte[] slap = TestImages.FourFingers(31);
            NW_IXMEZA_OutputData output = Segment(slap, 1600, 1200, NW_IXMEZA_IMAGE_TYPES.NW_IXMEZA_INPUT_IMAGE_TYPE_RIGHT_HAND_4, 0);

            Assert.True(output.Diag.NW_RENMEVIO_NO_DIAG);
            Assert.Equal(new[] { NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_RIGHT_INDEX, NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_RIGHT_MIDDLE,
                NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_RIGHT_RING, NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_RIGHT_LITTLE }, output.Segment_List.Select(s => s.FingerID));
            // Expected x positions, one per finger from left to right; segment 0's box must span
            // x=250 and be 200 to 400 wide, e.g. 150..450 would fail on width 300? no, it passes,
            // while 260..700 fails on width 440.
            int[] centres = { 250, 620, 980, 1340 };
            for (int i = 0; i < 4; i++)
            {
                var segment = output.Segment_List[i];
                Assert.InRange(centres[i], segment.SegBoundingBoxL, segment.SegBoundingBoxR);
                Assert.InRange(segment.SegBoundingBoxR - segment.SegBoundingBoxL, 200, 400);
                Assert.InRange((int)segment.PatternCompletness, 85, 100);
                // the crop, centred in the segment frame, holds the finger's pixels
                Assert.Equal(1600 * 1200, segment.Frame.Length);
                Assert.Contains(segment.Frame, p => p < 64);
            }

            // A three-finger slap declared as four is incomplete.
            byte[] three = TestImages.Slap(1600, 1200, (TestImages.Finger(300, 420, 1), 300, 420, 300, 600), (TestImages.Finger(300, 420, 2), 300, 420, 800, 600),
                (TestImages.Finger(300, 420, 3), 300, 420, 1300, 600));
            // Three fingers declared as LEFT_HAND_4 should still yield the three found segments,
            // with the incomplete-slap flag set.
            output = Segment(three, 1600, 1200, NW_IXMEZA_IMAGE_TYPES.NW_IXMEZA_INPUT_IMAGE_TYPE_LEFT_HAND_4, 0);
            Assert.Equal(3, output.Segment_List.Count);
            Assert.True(output.Diag.NW_IXMEZA_SEGMENTATION_FAIL_INCOMPLETE_SLAP);
        }

        [Fact]
        public void FastCount_GivesTheCountWithoutCrops()
        {
            var input = new NW_IXMEZA_InputData(TestImages.FourFingers(41), 1600, 1200, NW_IXMEZA_IMAGE_TYPES.NW_IXMEZA_INPUT_IMAGE_TYPE_LEFT_HAND_4, null, 0, 1600, 1200);
            // One process object is kept so the fast and full outputs are read from the same
            // instance.
            var process = new NW_IXMEZA_ProcessImage(input);
            NW_IXMEZA_OutputData output = process.OutputAfterFastProcess;
            Assert.Equal(4u, output.Segment_Number);
            // The fast pass may leave the list null or give segments without frames; either
            // passes.
            Assert.True(output.Segment_List == null || output.Segment_List.All(s => s.Frame == null));

            // the full process afterwards, on the same input, still gives the crops
            output = process.OutputAfterProcess;
            Assert.Equal(4, output.Segment_List.Count);
            Assert.All(output.Segment_List, s => Assert.Contains(s.Frame, p => p < 64));
            // After both passes the caller's SegmentationOption still reads 0, so processing does
            // not write into the input's options.
            Assert.Equal(0u, input.SegmentationOption);
        }

        [Fact]
        public void OverSizeImage_AndBadType_AreRefused_AndTheLicenceQueryRefuses()
        {
            // A 2600-pixel-wide image must be refused with a message containing "exceeds limits".
            Exception tooLarge = Assert.Throws<Exception>(() => Segment(new byte[2600 * 100], 2600, 100, NW_IXMEZA_IMAGE_TYPES.NW_IXMEZA_INPUT_IMAGE_TYPE_SINGLE_FINGER, 0));
            Assert.Contains("exceeds limits", tooLarge.Message);
            // Type 99 matches no image type constant and must fail with a message ending in the
            // parameter error code.
            Exception badType = Assert.Throws<Exception>(() => Segment(TestImages.Finger(300, 400, 1), 300, 400, 99, 0));
            Assert.EndsWith("returned " + NW_IXMEZA_ErrorCodes.NW_IXMEZA_ERROR_PARAMETER, badType.Message);

            // The query itself returns 0, while the refusal shows in Result 2 and driver detail 2.
            Assert.Equal(0, NW_IXMEZA_ProcessImage.NW_IXMEZA_GetLicenseInfo(out NW_IXMEZA_LicenseUSBScannerCheck licence));
            Assert.Equal((2, 2u), (licence.Result, licence.UsbDriverErrorCodeDetail));
        }

        /// <summary>
        /// Answers what 009 asks through dialogs: it closes message boxes, picks the folder and
        /// types the file name into file dialogs.
        /// </summary>
        sealed class DialogAnswers : IDisposable
        {
            /// <summary>
            /// This is the Windows Forms timer, so ticks run on the UI thread inside the message
            /// loop that a modal dialog or message box keeps pumping, every 200 ms.
            /// </summary>
            readonly Timer timer = new Timer { Interval = 200 };
            public string Folder, FileName;
            /// <summary>
            /// Counters the tests read afterwards, e.g. the two message boxes shown while the main
            /// form is built.
            /// </summary>
            public int MessageBoxes, FileDialogs;

            public DialogAnswers()
            {
                timer.Tick += (s, e) => Answer();
                timer.Start();
            }

            /// <summary>
            /// Depth-first walk yielding each control before its own children.
            /// </summary>
            static IEnumerable<Control> All(Control parent)
            {
                foreach (Control child in parent.Controls)
                {
                    yield return child;
                    foreach (Control grandChild in All(child))
                        yield return grandChild;
                }
            }

            void Answer()
            {
                // A snapshot is taken because closing a form changes Application.OpenForms while
                // it is being walked.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form.GetType().Name == "MessageBoxForm")
                    {
                        MessageBoxes++;
                        form.Close();
                    }
                    else if (form.Text == "Browse For Folder")
                    {
                        // The browse form's private owner field gives the FolderBrowserDialog,
                        // whose SelectedPath is set before OK is clicked.
                        var dialog = (FolderBrowserDialog)form.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                        dialog.SelectedPath = Folder;
                        All(form).OfType<Button>().First(b => b.Text == "OK").PerformClick();
                    }
                    else if (form.Modal && All(form).Any(c => c.Text == "File name:"))
                    {
                        // the name box stands on the line of its label; a dialog that stays open is cancelled
                        Control label = All(form).First(c => c.Text == "File name:");
                        // The combo box whose vertical centre is nearest the label's centre takes
                        // the name; with the label centred at 300 and combos at 298 and 400, the
                        // one at 298 wins.
                        All(form).OfType<ComboBox>().OrderBy(c => Math.Abs(c.Top + c.Height / 2 - label.Top - label.Height / 2)).First().Text = FileName;
                        // The first three file dialogs are accepted; the fourth and any later ones
                        // are cancelled instead.
                        string accept = ++FileDialogs > 3 ? "Cancel" : null;
                        // With accept null the button is whichever of Open or Save the dialog has;
                        // with Cancel both tests look for Cancel.
                        All(form).OfType<Button>().First(b => b.Text == (accept ?? "Open") || b.Text == (accept ?? "Save")).PerformClick();
                    }
                }
            }

            /// <summary>
            /// Once disposed the timer stops, and later dialogs go unanswered.
            /// </summary>
            public void Dispose()
            {
                timer.Dispose();
            }
        }

        /// <summary>
        /// GetField gives null for an unknown name, so a wrong name fails here with a
        /// NullReferenceException.
        /// </summary>
        static object Field(object form, string name)
        {
            return form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        static object Call(object form, string method, params object[] args)
        {
            return form.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
        }

        static void Click(object form, string handler)
        {
            // Handlers take (sender, EventArgs); sender is passed as null.
            Call(form, handler, null, EventArgs.Empty);
        }

        [Fact]
        public void Process009_ListsFourSegmentsAndWritesTheCrops()
        {
            // The form writes its crops into the current directory, so it is pointed at the fresh
            // folder where the files are counted.
            string folder = TestImages.NewFolder(), before = Environment.CurrentDirectory;
            string slap = Path.Combine(folder, "slap.bmp");
            TestImages.WriteBmp(slap, TestImages.FourFingers(51), 1600, 1200);
            Environment.CurrentDirectory = folder;
            try
            {
                using (var answers = new DialogAnswers { FileName = slap })
                using (var form = new IxmeZaExample_CsMainForm())
                {
                    // Both message boxes from the form's construction have already been closed by
                    // the timer.
                    Assert.Equal(2, answers.MessageBoxes);
                    // The load dialog is answered with the slap path from FileName.
                    Click(form, "LoadImageButton_Click");
                    ((ComboBox)Field(form, "ObjTypesCombo")).SelectedItem = "RIGHT 4";
                    Click(form, "ProcessButton_Click");

                    var messages = ((ListBox)Field(form, "UserMessagesListBox")).Items.Cast<object>().Select(o => o.ToString()).ToList();
                    Assert.Contains("Detected segments number: 4", messages);
                    Assert.Equal(new[] { "RIGHT_INDEX", "RIGHT_MIDDLE", "RIGHT_RING", "RIGHT_LITTLE" }, messages.Where(m => m.StartsWith("RIGHT_")));
                    // Four raw crops named with two underscores, plus 0.bmp to 3.bmp, one per
                    // segment.
                    Assert.Equal(4, Directory.GetFiles(folder, "*_*_*.raw").Length);
                    Assert.All(Enumerable.Range(0, 4), i => Assert.True(File.Exists(Path.Combine(folder, i + ".bmp"))));

                    // an odd width is cut to a multiple of 4, every row kept, and the picture outlives a collection
                    byte[] pixels = TestImages.Ridges(301, 120, 150, 60, 9);
                    TestImages.WriteBmp(Path.Combine(folder, "odd.bmp"), pixels, 301, 120);
                    // GC.Collect and finalizers run between opening and reading to check that the
                    // returned object still gives its pixels.
                    object opened = Call(form, "LoadBmpFromFile", Path.Combine(folder, "odd.bmp"));
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    // Width 301 is cut to 300, so output index i maps to row i/300 and column
                    // i%300 of the 301-wide source; i=300 reads source index 301.
                    Assert.Equal(Enumerable.Range(0, 300 * 120).Select(i => pixels[i / 300 * 301 + i % 300]), (byte[])Call(form, "readPixelsFromBmp", opened));
                }
            }
            finally
            {
                Environment.CurrentDirectory = before;
            }
        }

        [Fact]
        public void Batch009_WritesARowPerImage()
        {
            // The CSV sits outside the images folder, so the batch sees only a.bmp and b.bmp.
            string images = TestImages.NewFolder(), results = Path.Combine(TestImages.NewFolder(), "results.csv"), before = Environment.CurrentDirectory;
            TestImages.WriteBmp(Path.Combine(images, "a.bmp"), TestImages.FourFingers(61), 1600, 1200);
            TestImages.WriteBmp(Path.Combine(images, "b.bmp"), TestImages.FourFingers(71), 1600, 1200);
            Environment.CurrentDirectory = Path.GetDirectoryName(results);
            try
            {
                using (var answers = new DialogAnswers { Folder = images, FileName = results })
                using (var form = new IxmeZaExample_CsMainForm())
                {
                    ((ComboBox)Field(form, "ObjTypesCombo")).SelectedItem = "LEFT 4";
                    // Batch asks for the folder, answered with images, then for the file, answered
                    // with results.
                    Click(form, "bBatchProcess_Click");
                }
            }
            finally
            {
                Environment.CurrentDirectory = before;
            }
            // The file is read after the form is disposed.
            string[] rows = File.ReadAllLines(results);
            // One header row plus one row per bitmap.
            Assert.Equal(3, rows.Length);
            Assert.StartsWith("File Name\tSegments Number\t", rows[0]);
            foreach (string row in rows.Skip(1))
            {
                // A trailing tab is trimmed before splitting; the row holds the name, the count
                // and four groups of five cells, 2 + 20 = 22, led by LEFT_LITTLE with a value of 1
                // to 5 in cell 5.
                string[] cells = row.TrimEnd('\t').Split('\t');
                Assert.Equal("4", cells[1]);
                Assert.Equal(2 + 4 * 5, cells.Length);
                Assert.Equal("LEFT_LITTLE", cells[2]);
                Assert.InRange(int.Parse(cells[5]), 1, 5);
            }
        }
    }
}
