/*
 * A Windows Forms demo that loads an 8-bit grayscale bitmap, passes its pixels to the IXMEZA
 * processing wrapper together with a chosen object type and a bit mask of options, and lists the
 * diagnostics, segments and quality figures that come back. Picking an object type in the combo
 * sets a group of ObjAllows flags. The checkbox handlers combine those flags with the fast-process
 * choices to enable or disable options, and GetProcessOptions reads the result back as bits. The
 * constructor must run the license check and allocate the unmanaged work buffers, which each
 * processing run registers with the library before reading its output. A single run stores segment
 * and palm bounding boxes in form fields and sets ReadyForPaint, after which the picture box Paint
 * handler scales those boxes and draws them over the image. The batch button repeats full
 * processing over a folder and appends one tab-separated row per image, with two quality scores
 * for each segment.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using RENMEVIO;
using AN2K_NET_WRAPPER;
using System.Drawing.Imaging;
using GBNFIQ_NET_WRAPPER;
using QUATEDOR;

namespace IxmeZaExample_Cs
{
    public partial class IxmeZaExample_CsMainForm : Form
    {
        /// <summary>
        /// Finger colors used in two places: as the background of the missing-finger checkboxes and
        /// as the pen that outlines each detected segment. A box drawn for an index finger
        /// therefore has the same color as the INDEX checkbox. Thumbs have a color but no checkbox.
        /// The fields are static and writable, so changing one affects both uses.
        /// </summary>
        public class ColorLegenda
        {
            public static Color IndexColor = Color.Green, MiddleColor = Color.Red, RingColor = Color.Blue, LittleColor = Color.Orange, ThumbColor = Color.Olive;
        }

        /// <summary>
        /// Display strings that serve both as combo items in the constructor and as case labels in
        /// ObjTypesCombo_SelectedIndexChanged. Because they are constants, the two uses stay in
        /// step. A string added here has no effect until it also gets a combo item and a case.
        /// </summary>
        public class ObjectTypes
        {
            public const string Left_4_Str = "LEFT 4";
            public const string Left_2_Str = "LEFT 2";
            public const string Right_4_Str = "RIGHT 4";
            public const string Right_2_Str = "RIGHT 2";
            public const string Thmb_2_Str = "THUMBS 2";
            public const string Single_Str = "SINGLE";
            public const string FlatSingle_Str = "FLAT SINGLE";
            public const string Left_LowerPalm_Str = "LEFT L-PALM";
            public const string Right_LowerPalm_Str = "RIGHT L-PALM";
            public const string Left_WriterPalm_Str = "LEFT W-PALM";
            public const string Right_WriterPalm_Str = "RIGHT W-PALM";
            public const string Left_Thenar_Str = "LEFT THENAR";
            public const string Right_Thenar_Str = "RIGHT THENAR";
            public const string Joint_FV1_Str = "JOINT FV1";
            public const string Joint_FV2_Str = "JOINT FV2";
            public const string Joint_FV3_Str = "JOINT FV3";
            public const string Joint_FV4_Str = "JOINT FV4";
            public const string Rolled_Tip_Str = "ROLLED TIP";
            public const string Left_UpperPalm_Str = "LEFT U-PALM";
            public const string Right_UpperPalm_Str = "RIGHT U-PALM";
        }

        /// <summary>
        /// Static helpers used when saving each segment's bounding-box image: one cuts a rectangle
        /// out of a row-major 8-bit buffer, the other wraps raw bytes in a grayscale bitmap.
        /// </summary>
        public class LORVAZA_Example_Util
        {
            /// <summary>
            /// Copies, row by row, the rectangle whose top-left corner is (ClPosX, ClPosY) out of a
            /// frame OrigSizeX pixels wide into a new array.
            /// </summary>
            public static byte[] CutImage(byte[] FramePtr, int OrigSizeX, int OrigSizeY, int ClPosX, int ClPosY, int ClSizeX, int ClSizeY)
            {
                // The clip width is rounded down to a multiple of four so its rows can back an
                // 8bpp bitmap with no stride padding. For example, ClSizeX 10 gives 10 & 3 = 2 and
                // a width of 8.
                if ((ClSizeX & 3) != 0)
                {
                    ClSizeX -= (ClSizeX & 3);
                }

                // The array is sized after the rounding, so its length matches the width actually
                // copied per row.
                byte[] clip = new byte[ClSizeX * ClSizeY];
                int offset = 0;
                int endX = ClPosX + ClSizeX - 1;
                int endY = ClPosY + ClSizeY - 1;

                for (int row = ClPosY; row <= endY; row++)
                {
                    // Rows below the bottom of the frame stop the copy, and the rest of the clip
                    // stays zero.
                    if (row >= OrigSizeY)
                        break;

                    for (int col = ClPosX; col <= endX; col++)
                    {
                        // A column past the right edge ends the current row without advancing
                        // offset, so the next row's bytes follow directly after the last copied
                        // column.
                        if (col >= OrigSizeX)
                            break;

                        // The source index is row-major with no stride, row * OrigSizeX + col, so
                        // FramePtr must be packed at exactly OrigSizeX bytes per row.
                        clip[offset++] = FramePtr[row * OrigSizeX + col];
                    }
                }

                return clip;
            }

            /// <summary>
            /// Builds a new 8bpp indexed bitmap the same size as bmpImage and fills it from
            /// RawImage, which must hold at least Width*Height bytes laid out row after row. The
            /// bitmap passed in only supplies the size; ref is needed because the variable is
            /// replaced with the new object.
            /// </summary>
            public static void CopyRawImageIntoBitmap(byte[] RawImage, ref Bitmap bmpImage)
            {
                try
                {
                    int width = bmpImage.Width;
                    int height = bmpImage.Height;
                    Rectangle rect = new Rectangle(0, 0, width, height);

                    // The incoming bitmap is replaced rather than written into, because its format
                    // is not one byte per pixel when the caller creates it with new Bitmap(w, h).
                    bmpImage = new Bitmap(width, height, PixelFormat.Format8bppIndexed);
                    BitmapData data = bmpImage.LockBits(rect, ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);

                    // When the stride equals the width, as it does for widths that are multiples
                    // of four, a single block copy is enough.
                    if (data.Stride == width)
                    {
                        Marshal.Copy(RawImage, 0, data.Scan0, width * height);
                    }
                    else
                    {
                        // Otherwise each row is copied on its own and the pointer advances by the
                        // stride, skipping the padding bytes GDI+ adds at the end of every row.
                        // For width 10 the stride is 12, so two bytes per row are skipped.
                        IntPtr rowPtr = data.Scan0;
                        int srcOffset = 0;
                        for (int row = 0; row < height; row++)
                        {
                            Marshal.Copy(RawImage, srcOffset, rowPtr, width);
                            rowPtr = IntPtr.Add(rowPtr, data.Stride);
                            srcOffset += width;
                        }
                    }

                    // The bits are unlocked before the palette is touched, which commits the pixel
                    // writes.
                    bmpImage.UnlockBits(data);

                    // set the grey palette
                    ColorPalette pal = bmpImage.Palette;
                    // Each palette entry i becomes the gray (i, i, i), so a pixel value is
                    // displayed as its own intensity: 0 is black and 255 is white.
                    for (int i = 0; i < pal.Entries.Length; i++)
                    {
                        pal.Entries[i] = Color.FromArgb(255, i, i, i);
                    }
                    // The Palette property returns a copy, so the edited palette must be assigned
                    // back to take effect.
                    bmpImage.Palette = pal;
                }
                catch (System.Exception)
                {
                }
            }
        }

        /// <summary>
        /// Turns the license check result into a one-line message. Result 0 reads "No Error", 1
        /// appends the USB driver detail code in hex (a detail of 255 prints FF), 2 reports the
        /// device as not found, and any other value is appended as its number.
        /// </summary>
        public static string ManageLicenseInfoError(NW_IXMEZA_LicenseUSBScannerCheck licCheck)
        {

            string s = "NW_IXMEZA_GetLicenseInfo returned ";

            switch (licCheck.Result)
            {
                case 0:
                    s += "No Error";
                    break;
                case 1:
                    s += "USB DRIVER, Detailed Code = " + licCheck.UsbDriverErrorCodeDetail.ToString("X");
                    break;
                case 2:
                    s += "USB DEVICE NOT FOUND";
                    break;
                default:
                    s += licCheck.Result;
                    break;
            }

            return s;
        }

        /// <summary>
        /// True while the full-process options are in use. EnableSlowProcessOptions sets it, and
        /// GetProcessOptions reads it to choose between the full option set and the fast
        /// segment-number-only flag.
        /// </summary>
        private bool SlowProcessOptionsEnabled;
        /// <summary>
        /// Object-type constant passed to the library on every run, in both single and batch
        /// processing. ObjTypesCombo_SelectedIndexChanged sets it, and the constructor triggers
        /// that handler by selecting the first combo item.
        /// </summary>
        public UInt32 ObjToDetect;

        /// <summary>
        /// Left, right, top and bottom of each detected segment's bounding box in image pixels.
        /// There are four slots, indexed by segment position; the Paint handler reads them.
        /// </summary>
        private int[] BBL, BBR, BBT, BBB;
        /// <summary>
        /// Medial joint boxes per segment, filled when joint bounding boxes are requested. A failed
        /// library call stores -1 instead, so Paint skips them.
        /// </summary>
        private int[] mBBL, mBBR, mBBT, mBBB;
        /// <summary>
        /// Proximal joint boxes per segment, filled and reset in the same way as the medial boxes.
        /// </summary>
        private int[] pBBL, pBBR, pBBT, pBBB;

        /// <summary>
        /// Interdigital area box. It is reset to -1 at the start of each run and filled only for
        /// half-palm types, so Paint draws it only when all four sides are positive.
        /// </summary>
        private int PalmPrintInterdigitalAreaBBL, PalmPrintInterdigitalAreaBBR, PalmPrintInterdigitalAreaBBT, PalmPrintInterdigitalAreaBBB;
        /// <summary>
        /// Upper-palm phalanges box. It follows the same -1 reset and positive check, and is filled
        /// only for upper half-palm types.
        /// </summary>
        private int UpperPalmFingerPhalangesBBL, UpperPalmFingerPhalangesBBR, UpperPalmFingerPhalangesBBT, UpperPalmFingerPhalangesBBB;

        /// <summary>
        /// Unmanaged work buffers, allocated once in the constructor and registered with the
        /// library before each processing call in both single and batch processing.
        /// ProcImgTempBuffer takes its size from a library constant; the image buffer and the four
        /// segment buffers share one size.
        /// </summary>
        private IntPtr ProcImgTempBuffer;
        private IntPtr ProcImgImgBuffer;
        private IntPtr ProcImgSeg1Buffer;
        private IntPtr ProcImgSeg2Buffer;
        private IntPtr ProcImgSeg3Buffer;
        private IntPtr ProcImgSeg4Buffer;

        /// <summary>
        /// Outline color for each segment slot, chosen from that segment's finger ID during a
        /// full-process run.
        /// </summary>
        private Color[] FingerColorForLegenda;
        /// <summary>
        /// How many BB slots Paint outlines. It is set after a full-process run.
        /// </summary>
        private int NumberOfSegmentsDetected;
        /// <summary>
        /// Gate for the Paint handler. It stays false until a full-process run has filled the
        /// boxes, and it is cleared on load and at the start of each run so old rectangles are not
        /// drawn over a new image.
        /// </summary>
        private bool ReadyForPaint;

        /// <summary>
        /// Capabilities of the currently selected object type. Each combo change resets them to
        /// false and sets them again, and they decide which option checkboxes may be enabled.
        /// </summary>
        private bool ObjAllows180DegRotationCheck;
        private bool ObjAllowsIncompleteSlapDetection;
        private bool ObjAllowsMissingFingersMasking;
        private bool ObjAllowsJointFingerIsThumbOption;
        private bool ObjAllowsMissingDeltaCalculation;
        private bool ObjAllowsRolledFingerTopCornerPercentCalculation;
        private bool ObjAllowsJointFingerBoundingBoxCalculation;

        public IxmeZaExample_CsMainForm()
        {
            InitializeComponent();

            // Overrides the designer's caption. LoadImageButton_Click later replaces it with the
            // loaded file name, which ProcessButton_Click passes as the title of the output
            // window.
            this.Text = "IxmeZaExample C#";

            MessageBox.Show("In order the IXMEZA license to be granted, a supported scanner must be plugged to the pc AND the images being processed must have been acquired by a Calvinex scanner",
                "IxmeZaExample LICENSE CHECK");

            try
            {
                NW_IXMEZA_LicenseUSBScannerCheck licCheck;

                // A nonzero result is shown to the user but the form still opens. Only an
                // exception from this call ends the process, with exit code 1.
                NW_IXMEZA_ProcessImage.NW_IXMEZA_GetLicenseInfo(out licCheck);

                if (licCheck.Result != 0)
                {
                    string txt = ManageLicenseInfoError(licCheck);
                    MessageBox.Show(txt, "NW_IXMEZA_GetLicenseInfo");
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("Exception in NW_IXMEZA_GetLicenseInfo: " + ex.Message,
                    "IxmeZaExample_CsMainForm Constructor, APP WILL BE CLOSED");
                // Environment.Exit ends the whole process at once, before the form is ever shown.
                System.Environment.Exit(1);
                return;
            }

            // Slow options start enabled, matching the fast-process checkbox, which starts
            // unchecked.
            SlowProcessOptionsEnabled = true;
            NumberOfSegmentsDetected = 0;
            // These flags are set again by the combo change handler once an item is selected
            // below.
            ObjAllows180DegRotationCheck = false;
            ObjAllowsIncompleteSlapDetection = false;
            ObjAllowsMissingFingersMasking = false;
            ObjAllowsJointFingerIsThumbOption = false;
            ObjAllowsMissingDeltaCalculation = false;
            ObjAllowsRolledFingerTopCornerPercentCalculation = false;
            ObjAllowsJointFingerBoundingBoxCalculation = false;

            #region ObjTypesCombo Items

            // Items are added in a different order from the ObjectTypes declarations. Index 0 is
            // LEFT 2, which becomes the default object type.
            ObjTypesCombo.Items.Clear();

            ObjTypesCombo.Items.Add(ObjectTypes.Left_2_Str);
            ObjTypesCombo.Items.Add(ObjectTypes.Left_4_Str);
            ObjTypesCombo.Items.Add(ObjectTypes.Right_2_Str);
            ObjTypesCombo.Items.Add(ObjectTypes.Right_4_Str);
            ObjTypesCombo.Items.Add(ObjectTypes.Thmb_2_Str);
            ObjTypesCombo.Items.Add(ObjectTypes.Single_Str);
            ObjTypesCombo.Items.Add(ObjectTypes.FlatSingle_Str);
            ObjTypesCombo.Items.Add(ObjectTypes.Left_LowerPalm_Str);
            ObjTypesCombo.Items.Add(ObjectTypes.Right_LowerPalm_Str);
            ObjTypesCombo.Items.Add(ObjectTypes.Left_WriterPalm_Str);
            ObjTypesCombo.Items.Add(ObjectTypes.Right_WriterPalm_Str);
            ObjTypesCombo.Items.Add(ObjectTypes.Left_Thenar_Str);
            ObjTypesCombo.Items.Add(ObjectTypes.Right_Thenar_Str);
            ObjTypesCombo.Items.Add(ObjectTypes.Joint_FV1_Str);
            ObjTypesCombo.Items.Add(ObjectTypes.Joint_FV2_Str);
            ObjTypesCombo.Items.Add(ObjectTypes.Joint_FV3_Str);
            ObjTypesCombo.Items.Add(ObjectTypes.Joint_FV4_Str);
            ObjTypesCombo.Items.Add(ObjectTypes.Rolled_Tip_Str);
            ObjTypesCombo.Items.Add(ObjectTypes.Left_UpperPalm_Str);
            ObjTypesCombo.Items.Add(ObjectTypes.Right_UpperPalm_Str);

            #endregion

            ProcImgTempBuffer = Marshal.AllocHGlobal(PelteLio.GBTempBuffConstants.IXMEZA_MEMORY_BUFFER_SIZE);

            if (ProcImgTempBuffer == IntPtr.Zero)
            {
                MessageBox.Show("Form1: Memory allocation failure for ProcImgTempBuffer");
                Close(); return;
            }

            // The image buffer and the four segment buffers each get this same byte count.
            int maxTmpBufferSize = 6350400;

            ProcImgImgBuffer = Marshal.AllocHGlobal(maxTmpBufferSize);
            if (ProcImgImgBuffer == IntPtr.Zero)
            {
                MessageBox.Show("Form1: Memory allocation failure for ProcImgImgBuffer");
                Close(); return;
            }

            ProcImgSeg1Buffer = Marshal.AllocHGlobal(maxTmpBufferSize);
            if (ProcImgSeg1Buffer == IntPtr.Zero)
            {
                MessageBox.Show("Form1: Memory allocation failure for ProcImgSeg1Buffer");
                Close(); return;
            }

            ProcImgSeg2Buffer = Marshal.AllocHGlobal(maxTmpBufferSize);
            if (ProcImgSeg2Buffer == IntPtr.Zero)
            {
                MessageBox.Show("Form1: Memory allocation failure for ProcImgSeg2Buffer");
                Close(); return;
            }

            ProcImgSeg3Buffer = Marshal.AllocHGlobal(maxTmpBufferSize);
            if (ProcImgSeg3Buffer == IntPtr.Zero)
            {
                MessageBox.Show("Form1: Memory allocation failure for ProcImgSeg3Buffer");
                Close(); return;
            }

            ProcImgSeg4Buffer = Marshal.AllocHGlobal(maxTmpBufferSize);
            if (ProcImgSeg4Buffer == IntPtr.Zero)
            {
                MessageBox.Show("Form1: Memory allocation failure for ProcImgSeg4Buffer");
                Close(); return;
            }


            // Changing the index from -1 to 0 raises SelectedIndexChanged, which sets ObjToDetect
            // and the ObjAllows flags and enables the matching checkboxes. It runs after the flags
            // were reset above, so the handler's values are the ones that stay.
            ObjTypesCombo.SelectedIndex = 0;

            IndexCheckBox.BackColor = ColorLegenda.IndexColor;
            MiddleCheckBox.BackColor = ColorLegenda.MiddleColor;
            RingCheckBox.BackColor = ColorLegenda.RingColor;
            LittleCheckBox.BackColor = ColorLegenda.LittleColor;

            ImageProcessGroupBox.Enabled = true;
            // Processing stays disabled until LoadImageButton_Click loads a valid bitmap.
            ProcessButton.Enabled = false;
            ObjTypesCombo.Enabled = true;
            ReadyForPaint = false;

            // Each array has four slots, one for each segment index that the segment loop writes
            // and Paint reads.
            BBL = new int[4]; BBR = new int[4]; BBT = new int[4]; BBB = new int[4];
            mBBL = new int[4]; mBBR = new int[4]; mBBT = new int[4]; mBBB = new int[4];
            pBBL = new int[4]; pBBR = new int[4]; pBBT = new int[4]; pBBB = new int[4];
            // Holds one outline color per segment slot, filled alongside BB.
            FingerColorForLegenda = new Color[4];
        }

        /// <summary>
        /// Switches between full processing and fast processing without segments. The five
        /// full-process checkboxes follow Enable directly. The 180-degree check and incomplete slap
        /// generation are enabled only when Enable is true, fast-with-segments is unchecked, and
        /// the object type allows them.
        /// </summary>
        private void EnableSlowProcessOptions(bool Enable)
        {
            RotationCheckBox.Enabled = Enable;
            HaloCheckBox.Enabled = Enable;
            PalmQualCheckBox.Enabled = Enable;
            DeleteFingersCheckBox.Enabled = Enable;
            FastProcessWithSegmentCheckBox.Enabled = Enable;
            // The joint bounding box checkbox follows the object type in both modes rather than
            // Enable.
            cbGetJointFingerBoundingBox.Enabled = ObjAllowsJointFingerBoundingBoxCalculation;

            if (Enable)
            {
                if (this.FastProcessWithSegmentCheckBox.Checked)
                {
                    Check180RotationCheckBox.Enabled = false;
                    this.IncompleteSlapDataGenerationCheckBox.Enabled = false;
                }
                else
                {
                    Check180RotationCheckBox.Enabled = ObjAllows180DegRotationCheck;
                    this.IncompleteSlapDataGenerationCheckBox.Enabled = this.ObjAllowsIncompleteSlapDetection;
                }
            }
            else
            {
                Check180RotationCheckBox.Enabled = false;
                this.IncompleteSlapDataGenerationCheckBox.Enabled = false;
            }

            // The mode is stored last, so GetProcessOptions sees the same mode as the checkbox
            // states just set.
            SlowProcessOptionsEnabled = Enable;
        }

        /// <summary>
        /// Checking fast-without-segments turns the slow options off, and unchecking it turns them
        /// back on.
        /// </summary>
        private void FastProcessCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (FastProcessCheckBox.Checked)
            {
                EnableSlowProcessOptions(false);
            }
            else
            {
                EnableSlowProcessOptions(true);
            }
        }

        /// <summary>
        /// Fast processing with segments excludes the 180 degree check, the joint bounding boxes
        /// and incomplete slap generation. When it is turned off, they return to whatever the
        /// object type allows.
        /// </summary>
        private void FastProcessWithSegmentCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (FastProcessWithSegmentCheckBox.Checked)
            {
                Check180RotationCheckBox.Enabled = false;
                cbGetJointFingerBoundingBox.Enabled = false;
                IncompleteSlapDataGenerationCheckBox.Enabled = false;
            }
            else
            {
                Check180RotationCheckBox.Enabled = ObjAllows180DegRotationCheck;
                cbGetJointFingerBoundingBox.Enabled = ObjAllowsJointFingerBoundingBoxCalculation;
                IncompleteSlapDataGenerationCheckBox.Enabled = ObjAllowsIncompleteSlapDetection;
            }
        }

        /// <summary>
        /// Fits the image's aspect ratio into the given box, keeping the box's width for landscape
        /// images and its height for portrait ones. An 800x400 image in a 400x400 box at (12, 34)
        /// becomes 400x200 at the same point. A 400x800 image becomes 200x400, and X moves to 12 +
        /// (400 - 200) / 2 = 112 to center it horizontally.
        /// </summary>
        private void CalculatePaintBoxSizeAndLocation(UInt32 imsx, UInt32 imsy, Size pbOriginalSize, Point pbOriginalPoint,
            out Size pbSize, out Point pbLocation)
        {
            pbLocation = new Point();
            pbSize = new Size();

            // Chiave del Codice: mantenere le proporzioni del disegno al variare delle dimensioni della finestra

            if ( imsx == imsy )
            {
                // A square image keeps the original box unchanged.
                pbLocation = pbOriginalPoint;
                pbSize = pbOriginalSize;
                return;
            }


            if ( imsx > imsy)   // fdChart orizzontale
            {
                pbLocation = pbOriginalPoint;   // la posizione non si modifica, optIm orizzotale o quadrata

                double dimsx = imsx, dimsy = imsy;
                double optsx = pbOriginalSize.Width, optsy = pbOriginalSize.Height;

                // The height is scaled by the image's height/width ratio, so it ends up below the
                // original height.
                double fdsx = optsx, fdsy = optsy * (dimsy/dimsx);

                pbSize.Width = (int)fdsx;
                pbSize.Height = (int)fdsy;
            }
            else // fdChart verticale
            {
                double dimsx = imsx, dimsy = imsy;
                double optsx = pbOriginalSize.Width, optsy = pbOriginalSize.Height;
                double optx = pbOriginalPoint.X, opty = pbOriginalPoint.Y;
                double fdsx, fdsy;

                fdsx = optsx * (dimsx/dimsy); fdsy = optsy;
                // Casting to int truncates, so a size can come out a pixel smaller than the exact
                // ratio.
                pbSize.Width = (int)fdsx; pbSize.Height = (int)fdsy;

                double fdx, fdy;
                fdy = opty;
                // Only X shifts; Y keeps the original top.
                fdx = optx + ((optsx - fdsx)/2);

                pbLocation.X = (int)fdx; pbLocation.Y = (int)fdy;
            }
        }

        /// <summary>
        /// Builds the option bit mask passed to NW_IXMEZA_InputData from the current checkboxes.
        /// Most bits need their box to be both enabled and checked, so a tick left on a disabled
        /// box adds nothing. For example, slow mode with Rotation, Halo and 1000 Dpi ticked gives
        /// the OR of the vertical rotation, halo elimination and 1000 dpi flags.
        /// </summary>
        private UInt32 GetProcessOptions()
        {
            UInt32 ProcessOptions = 0;

            // Slow mode adds the full-process flags. Fast mode adds only the segment-number-only
            // fast flag.
            if (SlowProcessOptionsEnabled)
            {
                if (RotationCheckBox.Enabled && RotationCheckBox.Checked)
                {
                    ProcessOptions |= NW_IXMEZA_SEGMENTATION_OPTIONS.NW_IXMEZA_SEGMENT_VERTICAL_ROTATION;
                }

                if (HaloCheckBox.Enabled && HaloCheckBox.Checked)
                {
                    ProcessOptions |= NW_IXMEZA_SEGMENTATION_OPTIONS.NW_IXMEZA_HALO_LATENT_ELIMINATION;
                }

                if (PalmQualCheckBox.Enabled && PalmQualCheckBox.Checked)
                {
                    ProcessOptions |= NW_IXMEZA_SEGMENTATION_OPTIONS.NW_IXMEZA_PALM_PRINT_IMAGE_QUALITY_CALCULATION;
                }

                if (DeleteFingersCheckBox.Enabled && DeleteFingersCheckBox.Checked)
                {
                    ProcessOptions |= NW_IXMEZA_SEGMENTATION_OPTIONS.NW_IXMEZA_PALM_PRINT_IMAGE_DELETE_FINGER_SEGMENTS;
                }

                // This checkbox is read without an Enabled check; in slow mode
                // EnableSlowProcessOptions has already enabled it.
                if (FastProcessWithSegmentCheckBox.Checked)
                {
                    ProcessOptions |= NW_IXMEZA_SEGMENTATION_OPTIONS.NW_IXMEZA_FAST_PROCESSING_PRELIMINARY_SEGMENT_DATA;
                }

                if (IncompleteSlapDataGenerationCheckBox.Enabled && IncompleteSlapDataGenerationCheckBox.Checked)
                {
                    // Choosing incomplete slap generation also switches off the hand mixup check,
                    // for the reason given below.
                    ProcessOptions |= NW_IXMEZA_SEGMENTATION_OPTIONS.NW_IXMEZA_ALLOW_INCOMPLETE_SLAP_SEGMENTS_DATA_GENERATION;

                    //We need disable hand mixup check in case of incomplete slaps because usually this option is related with background analysis ( FTI sensor ) 
                    //But incomplete slap has background removed most the times ( TOUCH sensor )
                    ProcessOptions |= NW_IXMEZA_SEGMENTATION_OPTIONS.NW_IXMEZA_DISABLE_LEFT_RIGHT_HAND_MIXUP_CHECK;
                }
            }
            else
            {
                // This branch runs only when slow options are off, which the fast checkbox handler
                // sets when this box is checked.
                if (FastProcessCheckBox.Enabled && FastProcessCheckBox.Checked)
                {
                    ProcessOptions |= NW_IXMEZA_SEGMENTATION_OPTIONS.NW_IXMEZA_FAST_PROCESSING_SEGMENT_NUMBER_ONLY;
                }
            }

            // These flags, and the bounding-box segment flag at the end, are added whether or not
            // their boxes are enabled.
            if (ImageRes1000DpiCheckBox.Checked)
            {
                ProcessOptions |= NW_IXMEZA_SEGMENTATION_OPTIONS.NW_IXMEZA_1000DPI_PRINT_IMAGE_PROCESSING;
            }

            // This can repeat the flag already added for incomplete slaps; OR makes the repeat
            // harmless.
            if (LeftRightCheckBox.Checked)
            {
                ProcessOptions |= NW_IXMEZA_SEGMENTATION_OPTIONS.NW_IXMEZA_DISABLE_LEFT_RIGHT_HAND_MIXUP_CHECK;
            }

            if (RefineDryFingerCheckBox.Enabled && RefineDryFingerCheckBox.Checked)
            {
                ProcessOptions |= NW_IXMEZA_SEGMENTATION_OPTIONS.NW_IXMEZA_REFINE_DRY_FINGERPRINT_IMAGE;
            }

            if (RefineWetFingerCheckBox.Enabled && RefineWetFingerCheckBox.Checked)
            {
                ProcessOptions |= NW_IXMEZA_SEGMENTATION_OPTIONS.NW_IXMEZA_REFINE_WET_FINGERPRINT_IMAGE;
            }

            if (RefineFpContrastCleanBgCheckBox.Enabled && RefineFpContrastCleanBgCheckBox.Checked)
            {
                ProcessOptions |= NW_IXMEZA_SEGMENTATION_OPTIONS.NW_IXMEZA_REFINE_FINGERPRINT_CONTRAST_AND_CLEAN_BACKGROUND;
            }

            if (cbDoNotCorrectAgeCreases.Enabled && cbDoNotCorrectAgeCreases.Checked)
            {
                ProcessOptions |= NW_IXMEZA_SEGMENTATION_OPTIONS.NW_IXMEZA_REFINE_DRY_FINGERPRINT_IMAGE_AGE_CREASES_UNTOUCHED;
            }

            if (cbPaperInkPrint.Enabled && cbPaperInkPrint.Checked)
            {
                ProcessOptions |= NW_IXMEZA_SEGMENTATION_OPTIONS.NW_IXMEZA_PAPER_CARD_INK_PRINT;
            }

            if (cbJointFingerIsThumb.Enabled && cbJointFingerIsThumb.Checked)
            {
                ProcessOptions |= NW_IXMEZA_SEGMENTATION_OPTIONS.NW_IXMEZA_JOINT_FINGER_IS_THUMB;
            }

            if (cbSegmentAsBB.Checked) 
            {
                ProcessOptions |= NW_IXMEZA_SEGMENTATION_OPTIONS.NW_IXMEZA_SEGMENT_IMAGE_AS_BOUNDING_BOX;
            }

            return ProcessOptions;
        }

        /// <summary>
        /// Compacts a row-padded 8bpp buffer in place, keeping the first newWidth bytes of each
        /// bmpS-byte row, where newWidth is bmpW rounded down to a multiple of four. With bmpW 401
        /// and bmpS 404, newWidth is 400, and row k moves from offset k*404 to k*400, dropping the
        /// last image column and the padding.
        /// </summary>
        private void EliminateStrideDistorsion(byte[] ImgBuffer, int bmpW, int bmpS, out int newWidth)
        {
            newWidth = (bmpW / 4) * 4;

            // When bmpW is larger than the stride, nothing is moved, but newWidth is still
            // returned.
            if (bmpW <= bmpS)
            {
                int j = 0, i = 0;
                // Only whole rows are processed. Copying forward works because the destination
                // offset never passes the source offset.
                while (j + bmpS <= ImgBuffer.Length)
                {
                    Array.Copy(ImgBuffer, j, ImgBuffer, i, newWidth);
                    j += bmpS; i += newWidth;
                }
                // Now the original bmp is aligned, first width dimension bytes represent one row, for every row
            }
        }

        /// <summary>
        /// Loads the chosen file through LoadBmpFromFile. If it is an 8bpp bitmap, it shows it in a
        /// picture box resized to the image's aspect ratio and enables processing.
        /// </summary>
        private void LoadImageButton_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Title = "Select Bitmap to be processed";
            dlg.RestoreDirectory = true;
            dlg.Filter = "Bitmap files (*.bmp)|*.bmp";
            // The dialog result is not checked. On cancel, FileName stays empty and
            // LoadBmpFromFile returns null, so nothing changes.
            dlg.ShowDialog();


            string fn = dlg.FileName;
            Bitmap lcBmp = LoadBmpFromFile(fn);


            if (lcBmp != null)
            {
                UserMessagesListBox.Items.Add("bitmap width: " + lcBmp.Width);
                // These reference values, not the designer's 433x433 at (12, 22), drive the
                // aspect-ratio fit.
                Size pbOriginalSize = new Size(400,400);
                Point pbOriginalPoint = new Point(12, 34);
                Size pbNewSize;
                Point pbNewPoint;
                CalculatePaintBoxSizeAndLocation((UInt32)lcBmp.Width, (UInt32)lcBmp.Height, pbOriginalSize, pbOriginalPoint, out pbNewSize, out pbNewPoint);

                this.FingerprintPictureBox.Location = pbNewPoint;
                this.FingerprintPictureBox.Size = pbNewSize;

                this.FingerprintPictureBox.Image = lcBmp;
                // StretchImage fills the resized box, so the Paint handler's scale factors map
                // image pixels straight to box pixels.
                this.FingerprintPictureBox.SizeMode = PictureBoxSizeMode.StretchImage;

                ImageProcessGroupBox.Enabled = true;
                
                this.Text = dlg.SafeFileName;
                // Clearing the gate keeps boxes from a previous image from being drawn over this
                // one.
                ReadyForPaint = false;

                ProcessButton.Enabled = true;
                ObjTypesCombo.Enabled = true;
            }
        }

        /// <summary>
        /// Applies the object type's capabilities to the five option checkboxes that depend on it.
        /// It is called after each combo change, before the fast-with-segments rule.
        /// </summary>
        private void EnableOptionsCheckBox()
        {
            cbGetJointFingerBoundingBox.Enabled = ObjAllowsJointFingerBoundingBoxCalculation;
            cbGetMissingDeltaNumber.Enabled = ObjAllowsMissingDeltaCalculation;
            cbGetRolledFingerTopCornerPercent.Enabled = ObjAllowsRolledFingerTopCornerPercentCalculation;
            cbJointFingerIsThumb.Enabled = ObjAllowsJointFingerIsThumbOption;
            IncompleteSlapDataGenerationCheckBox.Enabled = ObjAllowsIncompleteSlapDetection;
        }

        public static byte[] CutImage(byte[] FramePtr, int OrigSizeX, int OrigSizeY, int ClPosX, int ClPosY, int ClSizeX, int ClSizeY)
        {
            byte[] clip = new byte[ClSizeX * ClSizeY];
            int offset = 0;
            int endX = ClPosX, endY = ClPosY;

            endX = ClPosX + ClSizeX - 1;
            endY = ClPosY + ClSizeY - 1;

            for (int j = ClPosY; j <= endY; j++)
            {
                if (j < OrigSizeY)
                {
                    for (int i = ClPosX; i <= endX; i++)
                    {
                        if (i < OrigSizeX)
                            clip[offset++] = FramePtr[(UInt32)(j) * OrigSizeX + (UInt32)i];
                        else
                            i = endX + 1;
                    }
                }
                else
                    j = endY + 1;
            }

            return clip;
        }

        /// <summary>
        /// True for the lower and upper half-palm types of either hand. These are the types for
        /// which ProcessButton_Click asks the library for the interdigital area box.
        /// </summary>
        private bool ObjectAllowsPalmPrintInterdigitalAreaBoundingBoxCalculation(UInt32 ObjId)
        {
            if (ObjId == NW_IXMEZA_IMAGE_TYPES.NW_IXMEZA_INPUT_IMAGE_TYPE_LEFT_HAND_HALF_PALM)
            {
                return true;
            }

            if (ObjId == NW_IXMEZA_IMAGE_TYPES.NW_IXMEZA_INPUT_IMAGE_TYPE_RIGHT_HAND_HALF_PALM)
            {
                return true;
            }

            if (ObjId == NW_IXMEZA_IMAGE_TYPES.NW_IXMEZA_INPUT_IMAGE_TYPE_LEFT_HAND_HALF_PALM_UPPER)
            {
                return true;
            }

            if (ObjId == NW_IXMEZA_IMAGE_TYPES.NW_IXMEZA_INPUT_IMAGE_TYPE_RIGHT_HAND_HALF_PALM_UPPER)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True for the upper half-palm types of either hand; these also get the phalanges box.
        /// </summary>
        private bool ObjectAllowsUpperPalmFingerPhalangesBoundingBoxCalculation(UInt32 ObjId)
        {
            if (ObjId == NW_IXMEZA_IMAGE_TYPES.NW_IXMEZA_INPUT_IMAGE_TYPE_LEFT_HAND_HALF_PALM_UPPER)
            {
                return true;
            }

            if (ObjId == NW_IXMEZA_IMAGE_TYPES.NW_IXMEZA_INPUT_IMAGE_TYPE_RIGHT_HAND_HALF_PALM_UPPER)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Runs one processing pass on the displayed image. It clears the message list, builds the
        /// input from the current object type and options, optionally applies the missing-finger
        /// mask, registers the work buffers and reads the output. It then prints diagnostics and
        /// segment data, saves each segment's bounding-box image, and stores every box in form
        /// fields for Paint.
        /// </summary>
        private void ProcessButton_Click(object sender, EventArgs e)
        {
            // Reset to -1 so Paint skips these boxes unless this run's object type fills them.
            PalmPrintInterdigitalAreaBBL = -1;
            PalmPrintInterdigitalAreaBBR = -1;
            PalmPrintInterdigitalAreaBBT = -1;
            PalmPrintInterdigitalAreaBBB = -1;

            UpperPalmFingerPhalangesBBL = -1;
            UpperPalmFingerPhalangesBBR = -1;
            UpperPalmFingerPhalangesBBT = -1;
            UpperPalmFingerPhalangesBBB = -1;

            // The picture box image is reused as the input. The Process button is enabled only
            // after LoadBmpFromFile has produced it.
            Bitmap myBitmap = (Bitmap)FingerprintPictureBox.Image;
            UserMessagesListBox.Items.Clear();
            this.ReadyForPaint = false;
            // Reassigning the image and calling Update repaints at once with ReadyForPaint false,
            // clearing the previous run's rectangles before processing starts.
            FingerprintPictureBox.Image = myBitmap;
            this.Update();

            // Any other pixel format ends the click with no message.
            if ((myBitmap.PixelFormat == PixelFormat.Format8bppIndexed))
            {
                // Pixel bytes come from the locked bitmap. For bitmaps from LoadBmpFromFile the
                // stride equals the width, so the array holds width times height bytes.
                byte[] img = readPixelsFromBmp(myBitmap);
                if (img == null)
                {
                    UserMessagesListBox.Items.Add("Image Not valid");
                    return;
                }
                // Width and height are passed twice, once as the image size and again as the last
                // two arguments. The options are read from GetProcessOptions at this moment.
                NW_IXMEZA_InputData id = new NW_IXMEZA_InputData(img, (UInt32)(myBitmap.Width), (UInt32)(myBitmap.Height), this.ObjToDetect, null, GetProcessOptions(), (UInt32)(myBitmap.Width), (UInt32)(myBitmap.Height));

                if (id != null)
                {
                    try
                    {
                        NW_IXMEZA_ProcessImage pi = new NW_IXMEZA_ProcessImage(id);

                        // The combo handler enables this group for the 4-finger and upper-palm
                        // types, and checking incomplete slap generation disables it.
                        if (MissingFingersGroupBox.Enabled)
                        {
                            // One bit per marked finger, taken from the library's constants; with
                            // index and ring ticked the mask is INDEX | RING.
                            byte missingFingerSlap4 = 0;

                            if (IndexCheckBox.Checked)
                            {
                                missingFingerSlap4 |= NW_IXMEZA_MISSING_FINGER_SLAP4.NW_IXMEZA_MISSING_FINGER_SLAP4_INDEX;
                            }
                            if (MiddleCheckBox.Checked)
                            {
                                missingFingerSlap4 |= NW_IXMEZA_MISSING_FINGER_SLAP4.NW_IXMEZA_MISSING_FINGER_SLAP4_MIDDLE;
                            }
                            if (RingCheckBox.Checked)
                            {
                                missingFingerSlap4 |= NW_IXMEZA_MISSING_FINGER_SLAP4.NW_IXMEZA_MISSING_FINGER_SLAP4_RING;
                            }
                            if (LittleCheckBox.Checked)
                            {
                                missingFingerSlap4 |= NW_IXMEZA_MISSING_FINGER_SLAP4.NW_IXMEZA_MISSING_FINGER_SLAP4_LITTLE;
                            }

                            // The mask is passed only when at least one finger is marked.
                            if (missingFingerSlap4 != 0x00)
                            {
                                pi.NW_IXMEZA_Slap4_MissingFingers(missingFingerSlap4);
                            }
                        }

                        NW_IXMEZA_OutputData ImageOutData = null;

                        DateTime dts, dte;
                        // The timed interval covers the buffer registration and the read of the
                        // output property.
                        dts = DateTime.Now;

                        // The buffers are registered right before the output is read, the same
                        // order the batch loop uses.
                        NW_IXMEZA_ProcessImage.NW_IXMEZA_SetProcessImageTemporaryBuffer(ProcImgTempBuffer);
                        NW_IXMEZA_ProcessImage.NW_IXMEZA_SetProcessImageBufferForImage(ProcImgImgBuffer);
                        NW_IXMEZA_ProcessImage.NW_IXMEZA_SetProcessImageBufferForSegmentsBuffers(ProcImgSeg1Buffer, ProcImgSeg2Buffer, ProcImgSeg3Buffer, ProcImgSeg4Buffer);

                        // Fast-without-segments reads the fast output; every other mode reads the
                        // full output.
                        if (FastProcessCheckBox.Enabled && FastProcessCheckBox.Checked)
                            ImageOutData = pi.OutputAfterFastProcess;
                        else
                            ImageOutData = pi.OutputAfterProcess;

                        UserMessagesListBox.Items.Add("After OutputAfterProcess");

                        dte = DateTime.Now;
                        TimeSpan dt = dte - dts;

                        #region Diagnostic
                        // Diagnostic flags are printed first, whatever the outcome of
                        // segmentation.
                        UserMessagesListBox.Items.Add("No Diagnostic: " + ((ImageOutData.Diag.NW_RENMEVIO_NO_DIAG) ? "true" : "false"));
                        UserMessagesListBox.Items.Add("Ambiguous Slap: " + ((ImageOutData.Diag.NW_IXMEZA_SEGMENTATION_FAIL_AMBIGUOUS_SLAP) ? "true" : "false"));
                        UserMessagesListBox.Items.Add("Incomplete Slap: " + ((ImageOutData.Diag.NW_IXMEZA_SEGMENTATION_FAIL_INCOMPLETE_SLAP) ? "true" : "false"));
                        UserMessagesListBox.Items.Add("Left-Right mixup: " + ((ImageOutData.Diag.NW_IXMEZA_SEGMENTATION_FAIL_LEFT_RIGHT_HAND_MIX) ? "true" : "false"));
                        UserMessagesListBox.Items.Add("");
                        UserMessagesListBox.Items.Add("Total duration (in ms): " + dt.TotalMilliseconds);
                        UserMessagesListBox.Items.Add("");
                        UserMessagesListBox.Items.Add("Fingerprint Counter: " + pi.NW_IXMEZA_GetFingerprintCounter());
                        UserMessagesListBox.Items.Add("");
                        #endregion

                        // When the library returns a processed frame, it opens in its own window
                        // at the input's size, titled with the file name.
                        if (ImageOutData.OutputFrame != null)
                        {
                            Bitmap myOutBitmap = get8BitBitmapFromArray(ImageOutData.OutputFrame, myBitmap.Width, myBitmap.Height);
                            if (myOutBitmap != null)
                            {
                                ShowProcessedImageForm formImgOut = new ShowProcessedImageForm(myOutBitmap, this.Text);
                                formImgOut.Show();
                            }
                        }

                        #region Segments
                        if (ImageOutData.Segment_List != null)
                        {
                            UserMessagesListBox.Items.Add("Detected segments number: " + ImageOutData.Segment_List.Count);
                            UserMessagesListBox.Items.Add("");

                            // Per-segment details need full processing. In fast mode only the
                            // count is printed.
                            if ((FastProcessCheckBox.Enabled && FastProcessCheckBox.Checked) == false)
                            {
                                for (int i = 0; i < ImageOutData.Segment_List.Count; i++)
                                {
                                    int SegL = ImageOutData.Segment_List[i].SegBoundingBoxL;
                                    int SegT = ImageOutData.Segment_List[i].SegBoundingBoxT;
                                    // Right and bottom are inclusive, hence the +1: L 100 and R
                                    // 299 give a width of 200.
                                    int BBWidth = ImageOutData.Segment_List[i].SegBoundingBoxR - ImageOutData.Segment_List[i].SegBoundingBoxL + 1;
                                    int BBHeight = ImageOutData.Segment_List[i].SegBoundingBoxB - ImageOutData.Segment_List[i].SegBoundingBoxT + 1;

                                    #region Save Bounding Box image
                                    // Rounded down to a multiple of four (203 becomes 200) so the
                                    // saved bitmap rows carry no padding.
                                    BBWidth = (BBWidth / 4) * 4;  // eliminate distorsions
                                    // The clip is cut from the original input pixels, not from the
                                    // processed frame.
                                    byte[] BBImage = LORVAZA_Example_Util.CutImage(img, myBitmap.Width, myBitmap.Height, SegL, SegT, BBWidth, BBHeight);
                                    // Files go to the current working directory and are
                                    // overwritten on the next run. The name carries width, height
                                    // and segment index, for example 200_350_0.raw.
                                    File.WriteAllBytes(BBWidth + "_" + BBHeight + "_" + i + ".raw", BBImage);

                                    // This bitmap only supplies the size; CopyRawImageIntoBitmap
                                    // replaces it with an 8bpp grayscale bitmap.
                                    Bitmap BBBmp = new Bitmap(BBWidth, BBHeight);
                                    LORVAZA_Example_Util.CopyRawImageIntoBitmap(BBImage, ref BBBmp);

                                    BBBmp.Save(i + ".bmp");
                                    #endregion

                                    string fingerId = ImageOutData.Segment_List[i].FingerID;

                                    // Slot i is filled in segment order, and Paint reads slots 0
                                    // up to NumberOfSegmentsDetected - 1.
                                    BBL[i] = ImageOutData.Segment_List[i].SegBoundingBoxL;
                                    BBR[i] = ImageOutData.Segment_List[i].SegBoundingBoxR;
                                    BBT[i] = ImageOutData.Segment_List[i].SegBoundingBoxT;
                                    BBB[i] = ImageOutData.Segment_List[i].SegBoundingBoxB;

                                    // Left and right fingers of the same kind share a color. An
                                    // unmatched finger ID gets gray and no name line.
                                    if (fingerId == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_LEFT_INDEX) { FingerColorForLegenda[i] = ColorLegenda.IndexColor; UserMessagesListBox.Items.Add("LEFT_INDEX"); }
                                    else if (fingerId == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_LEFT_LITTLE) { FingerColorForLegenda[i] = ColorLegenda.LittleColor; UserMessagesListBox.Items.Add("LEFT_LITTLE"); }
                                    else if (fingerId == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_LEFT_MIDDLE) { FingerColorForLegenda[i] = ColorLegenda.MiddleColor; UserMessagesListBox.Items.Add("LEFT_MIDDLE"); }
                                    else if (fingerId == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_LEFT_RING) { FingerColorForLegenda[i] = ColorLegenda.RingColor; UserMessagesListBox.Items.Add("LEFT_RING"); }
                                    else if (fingerId == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_LEFT_THUMB) { FingerColorForLegenda[i] = ColorLegenda.ThumbColor; UserMessagesListBox.Items.Add("LEFT_THUMB"); }
                                    else if (fingerId == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_RIGHT_INDEX) { FingerColorForLegenda[i] = ColorLegenda.IndexColor; UserMessagesListBox.Items.Add("RIGHT_INDEX"); }
                                    else if (fingerId == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_RIGHT_LITTLE) { FingerColorForLegenda[i] = ColorLegenda.LittleColor; UserMessagesListBox.Items.Add("RIGHT_LITTLE"); }
                                    else if (fingerId == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_RIGHT_MIDDLE) { FingerColorForLegenda[i] = ColorLegenda.MiddleColor; UserMessagesListBox.Items.Add("RIGHT_MIDDLE"); }
                                    else if (fingerId == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_RIGHT_RING) { FingerColorForLegenda[i] = ColorLegenda.RingColor; UserMessagesListBox.Items.Add("RIGHT_RING"); }
                                    else if (fingerId == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_RIGHT_THUMB) { FingerColorForLegenda[i] = ColorLegenda.ThumbColor; UserMessagesListBox.Items.Add("RIGHT_THUMB"); }
                                    else { FingerColorForLegenda[i] = Color.Gray; }

                                    UserMessagesListBox.Items.Add("Bounding Box: L " + BBL[i] + ", R " + BBR[i] + ", T " + BBT[i] + ", B " + BBB[i]);
                                    UserMessagesListBox.Items.Add("Inclination " + ImageOutData.Segment_List[i].Inclination);
                                    UserMessagesListBox.Items.Add("PatternCompletness " + ImageOutData.Segment_List[i].PatternCompletness);
                                    UserMessagesListBox.Items.Add("PatternValidity " + ImageOutData.Segment_List[i].PatternValidity);
                                    UserMessagesListBox.Items.Add("SegmQuality " + ImageOutData.Segment_List[i].SegQuality);
                                    UserMessagesListBox.Items.Add("Size " + ImageOutData.Segment_List[i].Size);

                                    // Joint boxes are requested by segment index. On success both
                                    // the medial and proximal boxes are stored for Paint, together
                                    // with their completeness values.
                                    if (cbGetJointFingerBoundingBox.Enabled && cbGetJointFingerBoundingBox.Checked)
                                    {
                                        int MedialJoint_Completeness, ProximalJoint_Completeness;
                                        int outmBBL, outmBBR, outmBBT, outmBBB, outpBBL, outpBBR, outpBBT, outpBBB;

                                        int res = NW_IXMEZA_ProcessImage.IXMEZA_GetFullFingerMedialProximalJointBoundingBox(i, 
                                            out outmBBL, out outmBBR, out outmBBT, out outmBBB, out MedialJoint_Completeness, out outpBBL, out outpBBR, out outpBBT, out outpBBB,
                                            out ProximalJoint_Completeness);

                                        if (res == NW_IXMEZA_ErrorCodes.NW_IXMEZA_NO_ERROR)
                                        {
                                            mBBL[i] = outmBBL; mBBR[i] = outmBBR; mBBT[i] = outmBBT; mBBB[i] = outmBBB;
                                            pBBL[i] = outpBBL; pBBR[i] = outpBBR; pBBT[i] = outpBBT; pBBB[i] = outpBBB;

                                            UserMessagesListBox.Items.Add("medial Bounding Box: L " + mBBL[i] + ", R " + mBBR[i] + ", T " + mBBT[i] + ", B " + mBBB[i]);
                                            UserMessagesListBox.Items.Add("proximal Bounding Box: L " + pBBL[i] + ", R " + pBBR[i] + ", T " + pBBT[i] + ", B " + pBBB[i]);
                                            UserMessagesListBox.Items.Add("MedialJoint_Completeness " + MedialJoint_Completeness);
                                            UserMessagesListBox.Items.Add("ProximalJoint_Completeness " + ProximalJoint_Completeness);
                                        }
                                        else
                                        {
                                            // -1 marks a failed call, so Paint's positive checks
                                            // skip these boxes.
                                            mBBL[i] = -1; mBBR[i] = -1; mBBT[i] = -1; mBBB[i] = -1;
                                            pBBL[i] = -1; pBBR[i] = -1; pBBT[i] = -1; pBBB[i] = -1;
                                            UserMessagesListBox.Items.Add("IXMEZA_GetFullFingerMedialProximalJointBoundingBox for index "+i+" returned " +res);
                                        }
                                    }
                                }

                                // The palm area boxes are read once per run, after the segment
                                // loop, and kept in fields for Paint.
                                if (ObjectAllowsPalmPrintInterdigitalAreaBoundingBoxCalculation(this.ObjToDetect))
                                {
                                    int PpIACompleteness = 0, PpIAQuality = 0;

                                    NW_IXMEZA_ProcessImage.IXMEZA_GetPalmPrintInterdigitalAreaBoundingBox(out PalmPrintInterdigitalAreaBBL, 
                                        out PalmPrintInterdigitalAreaBBR, out PalmPrintInterdigitalAreaBBT, out PalmPrintInterdigitalAreaBBB, 
                                        out PpIACompleteness, out PpIAQuality);

                                    UserMessagesListBox.Items.Add("");
                                    UserMessagesListBox.Items.Add("PALM INTERDIGITAL AREA:");
                                    UserMessagesListBox.Items.Add("PpIACompleteness: " + PpIACompleteness);
                                    UserMessagesListBox.Items.Add("PpIAQuality: " + PpIAQuality);
                                }

                                if (ObjectAllowsUpperPalmFingerPhalangesBoundingBoxCalculation(this.ObjToDetect))
                                {
                                    int UpFPCompleteness = 0, UpFPQuality = 0;

                                    NW_IXMEZA_ProcessImage.IXMEZA_GetUpperPalmFingerPhalangesBoundingBox(out UpperPalmFingerPhalangesBBL,
                                        out UpperPalmFingerPhalangesBBR, out UpperPalmFingerPhalangesBBT, out UpperPalmFingerPhalangesBBB, 
                                        out UpFPCompleteness, out UpFPQuality);

                                    UserMessagesListBox.Items.Add("");
                                    UserMessagesListBox.Items.Add("UPPER PALM FINGER PHALANGES:");
                                    UserMessagesListBox.Items.Add("UpFPCompleteness: " + UpFPCompleteness);
                                    UserMessagesListBox.Items.Add("UpFPQuality: " + UpFPQuality);
                                }

                                // The gate is set only after every box is stored. Reassigning the
                                // image and calling Update then repaints with the new rectangles.
                                this.ReadyForPaint = true;
                                this.NumberOfSegmentsDetected = ImageOutData.Segment_List.Count;
                                FingerprintPictureBox.Image = myBitmap;
                                this.Update();
                            }

                            // Runs in any mode where the checkbox is enabled and checked, with one
                            // library call per segment index.
                            if (cbGetMissingDeltaNumber.Enabled && cbGetMissingDeltaNumber.Checked)
                            {
                                for (int i = 0; i < ImageOutData.Segment_List.Count; i++)
                                {
                                    string fingerId = ImageOutData.Segment_List[i].FingerID;

                                    int MissingDeltaNumber;
                                    UInt32 MissingDeltaType;

                                    int res = NW_IXMEZA_ProcessImage.NW_IXMEZA_GetMissingDeltaNumber(i, out MissingDeltaNumber, out MissingDeltaType);

                                    if (res == NW_IXMEZA_ErrorCodes.NW_IXMEZA_NO_ERROR)
                                    {
                                        // Unlike the segment loop above, an unknown finger ID here
                                        // prints a line marked HAND_UNDEFINED.
                                        if (fingerId == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_LEFT_INDEX) { UserMessagesListBox.Items.Add("LEFT_INDEX"); }
                                        else if (fingerId == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_LEFT_LITTLE) { UserMessagesListBox.Items.Add("LEFT_LITTLE"); }
                                        else if (fingerId == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_LEFT_MIDDLE) { UserMessagesListBox.Items.Add("LEFT_MIDDLE"); }
                                        else if (fingerId == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_LEFT_RING) { UserMessagesListBox.Items.Add("LEFT_RING"); }
                                        else if (fingerId == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_LEFT_THUMB) { UserMessagesListBox.Items.Add("LEFT_THUMB"); }
                                        else if (fingerId == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_RIGHT_INDEX) { UserMessagesListBox.Items.Add("RIGHT_INDEX"); }
                                        else if (fingerId == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_RIGHT_LITTLE) { UserMessagesListBox.Items.Add("RIGHT_LITTLE"); }
                                        else if (fingerId == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_RIGHT_MIDDLE) { UserMessagesListBox.Items.Add("RIGHT_MIDDLE"); }
                                        else if (fingerId == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_RIGHT_RING) { UserMessagesListBox.Items.Add("RIGHT_RING"); }
                                        else if (fingerId == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_RIGHT_THUMB) { UserMessagesListBox.Items.Add("RIGHT_THUMB"); }
                                        else { UserMessagesListBox.Items.Add("IXMEZA_GetMissingDeltaNumber for index " + i + ": HAND_UNDEFINED"); }

                                        UserMessagesListBox.Items.Add(", MissingDeltaNumber = " + MissingDeltaNumber);
                                        // MissingDeltaType is a bit set, so several of these lines
                                        // can print for one finger.
                                        if ((MissingDeltaType & NW_IXMEZA_DeltaMasks.LeftDelta) != 0)
                                        {
                                            UserMessagesListBox.Items.Add(", Left Delta");
                                        }
                                        if ((MissingDeltaType & NW_IXMEZA_DeltaMasks.RightDelta) != 0)
                                        {
                                            UserMessagesListBox.Items.Add(", Right Delta");
                                        }
                                        if ((MissingDeltaType & NW_IXMEZA_DeltaMasks.UnknownDelta) != 0)
                                        {
                                            UserMessagesListBox.Items.Add(", Unknown Delta");
                                        }
                                    }
                                    else
                                    {
                                        UserMessagesListBox.Items.Add("IXMEZA_GetMissingDeltaNumber for index " + i +" returned " + res);
                                    }
                                }
                            }

                            if (cbGetRolledFingerTopCornerPercent.Enabled && cbGetRolledFingerTopCornerPercent.Checked)
                            {
                                int LeftTopCornerFillingPercent;
                                int RightTopCornerFillingPercent;

                                // One call covers the whole image rather than each segment.
                                int res = NW_IXMEZA_ProcessImage.IXMEZA_GetRolledFingerprintTopCornerFillingPercent(out LeftTopCornerFillingPercent, out RightTopCornerFillingPercent);

                                if (res == NW_IXMEZA_ErrorCodes.NW_IXMEZA_NO_ERROR)
                                {
                                    UserMessagesListBox.Items.Add("LeftTopCornerFillingPercent = " + LeftTopCornerFillingPercent);
                                    UserMessagesListBox.Items.Add("RightTopCornerFillingPercent = " + RightTopCornerFillingPercent);
                                }
                                else
                                {
                                    UserMessagesListBox.Items.Add("IXMEZA_GetRolledFingerprintTopCornerFillingPercent returned " + res);
                                }
                            }
                        }
                        else
                        {
                            // With fast-without-segments the list can be null while Segment_Number
                            // still carries the count.
                            if (FastProcessCheckBox.Enabled && FastProcessCheckBox.Checked)
                            {
                                UserMessagesListBox.Items.Add("Detected segments number: " + ImageOutData.Segment_Number);
                            }

                            UserMessagesListBox.Items.Add("No segments detected (look carefully at diagnostics)");
                        }

                        #endregion

                        // Runs after the segment results. The probability and the frame diagnostic
                        // are printed as returned.
                        if (Check180RotationCheckBox.Enabled && Check180RotationCheckBox.Checked)
                        {
                            Byte FrameDiagnostics;
                            int Rotation180Probability;

                            pi.NW_IXMEZA_CheckFingerRotation180Degree(out Rotation180Probability, out FrameDiagnostics);

                            UserMessagesListBox.Items.Add("");
                            UserMessagesListBox.Items.Add("");
                            UserMessagesListBox.Items.Add("Probability Of 180 Degrees Rotation = " + Rotation180Probability);
                            UserMessagesListBox.Items.Add("Pattern Diagnostic = " + FrameDiagnostics);
                        }
                    }
                    catch (System.Exception ex)
                    {
                        // Any exception from the wrapper or from saving files ends the run here;
                        // messages already added stay in the list.
                        UserMessagesListBox.Items.Add("ProcessButton_Click exception: " + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Maps the selected display string to the library's object-type constant and sets which
        /// options that type allows. For LEFT 4, the missing-finger group is enabled and incomplete
        /// slap generation and missing delta are allowed, while the 180-degree check stays off.
        /// </summary>
        private void ObjTypesCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            String SelectedItem = (String)ObjTypesCombo.SelectedItem;

            // All flags start false, and each case sets only the ones its type allows.
            ObjAllows180DegRotationCheck = false;
            ObjAllowsMissingFingersMasking = false;
            ObjAllowsIncompleteSlapDetection = false;
            ObjAllowsJointFingerIsThumbOption = false;
            ObjAllowsMissingDeltaCalculation = false;
            ObjAllowsRolledFingerTopCornerPercentCalculation = false;
            ObjAllowsJointFingerBoundingBoxCalculation = false;

            switch (SelectedItem)
            {
                case ObjectTypes.Left_2_Str:
                    // The two-finger, thumb and single-finger types allow missing delta and the
                    // 180-degree check, and disable the missing-finger group.
                    ObjAllowsMissingDeltaCalculation = true; MissingFingersGroupBox.Enabled = false; ObjAllowsMissingFingersMasking = false; ObjToDetect = NW_IXMEZA_IMAGE_TYPES.NW_IXMEZA_INPUT_IMAGE_TYPE_LEFT_HAND_2;
                    ObjAllows180DegRotationCheck = true;
                    ObjAllowsIncompleteSlapDetection = false;
                    break;
                case ObjectTypes.Left_4_Str:
                    ObjAllowsMissingDeltaCalculation = true; MissingFingersGroupBox.Enabled = true; ObjAllowsMissingFingersMasking = true; ObjToDetect = NW_IXMEZA_IMAGE_TYPES.NW_IXMEZA_INPUT_IMAGE_TYPE_LEFT_HAND_4;
                    ObjAllowsIncompleteSlapDetection = true;
                    break;
                case ObjectTypes.Right_2_Str:
                    ObjAllowsMissingDeltaCalculation = true; MissingFingersGroupBox.Enabled = false; ObjAllowsMissingFingersMasking = false; ObjToDetect = NW_IXMEZA_IMAGE_TYPES.NW_IXMEZA_INPUT_IMAGE_TYPE_RIGHT_HAND_2;
                    ObjAllows180DegRotationCheck = true;
                    ObjAllowsIncompleteSlapDetection = false;
                    break;
                case ObjectTypes.Right_4_Str:
                    ObjAllowsMissingDeltaCalculation = true; MissingFingersGroupBox.Enabled = true; ObjAllowsMissingFingersMasking = true; ObjToDetect = NW_IXMEZA_IMAGE_TYPES.NW_IXMEZA_INPUT_IMAGE_TYPE_RIGHT_HAND_4;
                    ObjAllowsIncompleteSlapDetection = true;
                    break;
                case ObjectTypes.Single_Str:
                    // Only SINGLE among these also allows the rolled top-corner percentage.
                    ObjAllowsMissingDeltaCalculation = true; ObjAllowsRolledFingerTopCornerPercentCalculation = true; MissingFingersGroupBox.Enabled = false; ObjAllowsMissingFingersMasking = false; ObjToDetect = NW_IXMEZA_IMAGE_TYPES.NW_IXMEZA_INPUT_IMAGE_TYPE_SINGLE_FINGER;
                    ObjAllows180DegRotationCheck = true;
                    ObjAllowsIncompleteSlapDetection = false;
                    break;
                case ObjectTypes.Thmb_2_Str:
                    ObjAllowsMissingDeltaCalculation = true; MissingFingersGroupBox.Enabled = false; ObjAllowsMissingFingersMasking = false; ObjToDetect = NW_IXMEZA_IMAGE_TYPES.NW_IXMEZA_INPUT_IMAGE_TYPE_THUMBS_2;
                    ObjAllows180DegRotationCheck = true;
                    ObjAllowsIncompleteSlapDetection = true;
                    break;
                case ObjectTypes.FlatSingle_Str:
                    ObjAllowsMissingDeltaCalculation = true; MissingFingersGroupBox.Enabled = false; ObjAllowsMissingFingersMasking = false; ObjToDetect = NW_IXMEZA_IMAGE_TYPES.NW_IXMEZA_INPUT_IMAGE_TYPE_SINGLE_FINGER_FLAT;
                    ObjAllows180DegRotationCheck = true;
                    ObjAllowsIncompleteSlapDetection = false;
                    break;
                case ObjectTypes.Left_UpperPalm_Str:
                    // Upper palm types enable the missing-finger group; no capability flag is set
                    // for them.
                    MissingFingersGroupBox.Enabled = true; ObjToDetect = NW_IXMEZA_IMAGE_TYPES.NW_IXMEZA_INPUT_IMAGE_TYPE_LEFT_HAND_HALF_PALM_UPPER;
                    break;
                case ObjectTypes.Right_UpperPalm_Str:
                    MissingFingersGroupBox.Enabled = true; ObjToDetect = NW_IXMEZA_IMAGE_TYPES.NW_IXMEZA_INPUT_IMAGE_TYPE_RIGHT_HAND_HALF_PALM_UPPER;
                    break;
                case ObjectTypes.Left_LowerPalm_Str:
                    MissingFingersGroupBox.Enabled = false; ObjToDetect = NW_IXMEZA_IMAGE_TYPES.NW_IXMEZA_INPUT_IMAGE_TYPE_LEFT_HAND_HALF_PALM;
                    break;
                case ObjectTypes.Right_LowerPalm_Str:
                    MissingFingersGroupBox.Enabled = false; ObjToDetect = NW_IXMEZA_IMAGE_TYPES.NW_IXMEZA_INPUT_IMAGE_TYPE_RIGHT_HAND_HALF_PALM;
                    break;
                case ObjectTypes.Left_WriterPalm_Str:
                    MissingFingersGroupBox.Enabled = false; ObjToDetect = NW_IXMEZA_IMAGE_TYPES.NW_IXMEZA_INPUT_IMAGE_TYPE_LEFT_HAND_WRITER_PALM;
                    break;
                case ObjectTypes.Right_WriterPalm_Str:
                    MissingFingersGroupBox.Enabled = false; ObjToDetect = NW_IXMEZA_IMAGE_TYPES.NW_IXMEZA_INPUT_IMAGE_TYPE_RIGHT_HAND_WRITER_PALM;
                    break;
                case ObjectTypes.Left_Thenar_Str:
                    MissingFingersGroupBox.Enabled = false; ObjToDetect = NW_IXMEZA_IMAGE_TYPES.NW_IXMEZA_INPUT_IMAGE_TYPE_LEFT_HAND_ROLLED_THENAR;
                    break;
                case ObjectTypes.Right_Thenar_Str:
                    MissingFingersGroupBox.Enabled = false; ObjToDetect = NW_IXMEZA_IMAGE_TYPES.NW_IXMEZA_INPUT_IMAGE_TYPE_RIGHT_HAND_ROLLED_THENAR;
                    break;
                case ObjectTypes.Joint_FV1_Str:
                    // All four joint types allow joint bounding boxes and the joint-is-thumb
                    // option; FV1 alone also allows the rolled top-corner percentage.
                    ObjAllowsJointFingerBoundingBoxCalculation = true; ObjAllowsRolledFingerTopCornerPercentCalculation = true; ObjAllowsJointFingerIsThumbOption = true;
                    MissingFingersGroupBox.Enabled = false; ObjToDetect = NW_IXMEZA_IMAGE_TYPES.NW_IXMEZA_INPUT_IMAGE_TYPE_ROLLED_JOINT_FINGER_FV1;
                    break;
                case ObjectTypes.Joint_FV2_Str:
                    ObjAllowsJointFingerBoundingBoxCalculation = true; ObjAllowsJointFingerIsThumbOption = true;
                    MissingFingersGroupBox.Enabled = false; ObjToDetect = NW_IXMEZA_IMAGE_TYPES.NW_IXMEZA_INPUT_IMAGE_TYPE_FLAT_JOINT_FINGER_FV2;
                    break;
                case ObjectTypes.Joint_FV3_Str:
                    ObjAllowsJointFingerBoundingBoxCalculation = true; ObjAllowsJointFingerIsThumbOption = true;
                    MissingFingersGroupBox.Enabled = false; ObjToDetect = NW_IXMEZA_IMAGE_TYPES.NW_IXMEZA_INPUT_IMAGE_TYPE_FLAT_JOINT_FINGER_FV3;
                    break;
                case ObjectTypes.Joint_FV4_Str:
                    ObjAllowsJointFingerBoundingBoxCalculation = true; ObjAllowsJointFingerIsThumbOption = true;
                    MissingFingersGroupBox.Enabled = false; ObjToDetect = NW_IXMEZA_IMAGE_TYPES.NW_IXMEZA_INPUT_IMAGE_TYPE_FLAT_JOINT_FINGER_FV4;
                    break;
                case ObjectTypes.Rolled_Tip_Str:
                    MissingFingersGroupBox.Enabled = false; ObjToDetect = NW_IXMEZA_IMAGE_TYPES.NW_IXMEZA_INPUT_IMAGE_TYPE_ROLLED_TIP;
                    break;
            }

            // Order matters here. EnableOptionsCheckBox first re-enables the joint bounding box
            // box from the object type, then the fast-with-segments rule runs and may disable it
            // again along with the 180 degree check and incomplete slap generation.
            this.EnableOptionsCheckBox();
            FastProcessWithSegmentCheckBox_CheckedChanged(null, null);
        }

        /// <summary>
        /// Draws the run's rectangles over the stretched image once ReadyForPaint is set. Image
        /// coordinates are scaled by box size over image size: a 400-pixel-wide box showing an
        /// 800-pixel image gives a factor of 0.5, so a left edge at 100 is drawn at 50.
        /// </summary>
        private void FingerprintPictureBox_Paint(object sender, PaintEventArgs e)
        {
            if (ReadyForPaint)
            {
                Bitmap myBitmap = FingerprintPictureBox.Image as Bitmap;
                float mulvalx = (float)FingerprintPictureBox.Width / (float)myBitmap.Width;
                float mulvaly = (float)FingerprintPictureBox.Height / (float)myBitmap.Height;

                // A zero side counts as unset, just like the -1 reset.
                if ((PalmPrintInterdigitalAreaBBL > 0) && (PalmPrintInterdigitalAreaBBR > 0) && (PalmPrintInterdigitalAreaBBT > 0) && (PalmPrintInterdigitalAreaBBB > 0))
                {
                    float tplx = PalmPrintInterdigitalAreaBBL * mulvalx;
                    float tply = PalmPrintInterdigitalAreaBBT * mulvaly;
                    // Width and height use R - L without +1, so the outline runs from edge to
                    // edge.
                    float dimx = (PalmPrintInterdigitalAreaBBR - PalmPrintInterdigitalAreaBBL) * mulvalx;
                    float dimy = (PalmPrintInterdigitalAreaBBB - PalmPrintInterdigitalAreaBBT) * mulvaly;

                    // Each pen is disposed right after use, because a Pen wraps an unmanaged GDI+
                    // object.
                    Pen palmRectPen = new Pen(Color.Aquamarine, 3);
                    e.Graphics.DrawRectangle(palmRectPen,
                        tplx,
                        tply,
                        dimx,
                        dimy);
                    palmRectPen.Dispose();
                }

                if ((UpperPalmFingerPhalangesBBL > 0) && (UpperPalmFingerPhalangesBBR > 0) && (UpperPalmFingerPhalangesBBT > 0) && (UpperPalmFingerPhalangesBBB > 0))
                {
                    float tplx = UpperPalmFingerPhalangesBBL * mulvalx;
                    float tply = UpperPalmFingerPhalangesBBT * mulvaly;
                    float dimx = (UpperPalmFingerPhalangesBBR - UpperPalmFingerPhalangesBBL) * mulvalx;
                    float dimy = (UpperPalmFingerPhalangesBBB - UpperPalmFingerPhalangesBBT) * mulvaly;

                    Pen palmRectPen = new Pen(Color.Fuchsia, 3);
                    e.Graphics.DrawRectangle(palmRectPen, tplx, tply, dimx, dimy);
                    palmRectPen.Dispose();
                }

                // Only slots below NumberOfSegmentsDetected are drawn.
                for (int i = 0; i < NumberOfSegmentsDetected; i++)
                {
                    float tplx = BBL[i] * mulvalx;
                    float tply = BBT[i] * mulvaly;
                    float dimx = (BBR[i] - BBL[i]) * mulvalx;
                    float dimy = (BBB[i] - BBT[i]) * mulvaly;

                    Pen fPen = new Pen(FingerColorForLegenda[i], 3);

                    e.Graphics.DrawRectangle(fPen,
                        tplx,
                        tply,
                        dimx,
                        dimy);

                    // Joint boxes are drawn with their finger's pen, so they share its color. They
                    // appear only when the checkbox is still enabled and checked at paint time.
                    if (cbGetJointFingerBoundingBox.Enabled && cbGetJointFingerBoundingBox.Checked)
                    {
                        float tplx1 = mBBL[i] * mulvalx;
                        float tply1 = mBBT[i] * mulvaly;
                        float dimx1 = (mBBR[i] - mBBL[i]) * mulvalx;
                        float dimy1 = (mBBB[i] - mBBT[i]) * mulvaly;

                        // Each joint box is drawn only when all four sides are positive, which
                        // skips -1 failures.
                        if ((mBBL[i] > 0) && (mBBT[i] > 0) && (mBBR[i] > 0) && (mBBB[i] > 0))
                        {                        
                            e.Graphics.DrawRectangle(fPen, tplx1, tply1, dimx1, dimy1);
                        }

                        float tplx2 = pBBL[i] * mulvalx;
                        float tply2 = pBBT[i] * mulvaly;
                        float dimx2 = (pBBR[i] - pBBL[i]) * mulvalx;
                        float dimy2 = (pBBB[i] - pBBT[i]) * mulvaly;

                        if ((pBBL[i] > 0) && (pBBT[i] > 0) && (pBBR[i] > 0) && (pBBB[i] > 0))
                        {
                            e.Graphics.DrawRectangle(fPen, tplx2, tply2, dimx2, dimy2);
                        }
                    }
                    fPen.Dispose();
                }
            }
        }

        /// <summary>
        /// Incomplete slap generation and missing-finger masking exclude each other: checking it
        /// disables the finger group, and unchecking it restores the group only if the object type
        /// allows masking.
        /// </summary>
        private void IncompleteSlapDataGenerationCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (IncompleteSlapDataGenerationCheckBox.Checked)
            {
                MissingFingersGroupBox.Enabled = false;
            }
            else
            {
                MissingFingersGroupBox.Enabled = ObjAllowsMissingFingersMasking;
            }
        }

        /// <summary>
        /// Checking this box also checks both refine options; unchecking it leaves them as they
        /// are.
        /// </summary>
        private void cbDoNotCorrectAgeCreases_CheckedChanged(object sender, EventArgs e)
        {
            if (cbDoNotCorrectAgeCreases.Checked)
            {
                RefineDryFingerCheckBox.Checked = true;
                RefineWetFingerCheckBox.Checked = true;
            }
        }

        #region aux manag

        // Bitmap utility

        private Bitmap LoadBmpFromFile(string fn)
        {
            // Returns null for an empty name, a file that is not an image, or any format other than
            // 8bpp indexed.
            if ((fn != null) && (fn != ""))
            {
                // The stream is closed once the bitmap is built, before its pixels are locked
                // below.
                FileStream l = new FileStream(fn, FileMode.Open, FileAccess.Read);
                Bitmap bmp = null;
                bool is8bppIndexed = false;
                try
                {
                    bmp = new Bitmap(l);
                    is8bppIndexed = (bmp.PixelFormat == PixelFormat.Format8bppIndexed);
                }
                catch (ArgumentException)
                {
                    // Not an image: the constructor, or under Mono the first read of the format,
                    // throws. The file is closed below and null is returned.
                }
                l.Close();
                if ((bmp != null) && is8bppIndexed)
                {

                    // A stride that differs from the width means each row carries padding bytes,
                    // which happens when the width is not a multiple of four.
                    BitmapData bmd = null;
                    Rectangle orig = new Rectangle(0, 0, bmp.Width, bmp.Height);
                    bmd = bmp.LockBits(orig, ImageLockMode.ReadWrite, bmp.PixelFormat);
                    if (bmd.Stride != bmp.Width)
                    {  // Distorsion in bitmap, we need to eliminate added columns..
                        IntPtr ImgPtr = bmd.Scan0;
                        int SizeX = 0, newWidth = 0, SizeY = 0;

                        SizeX = bmd.Stride;
                        SizeY = bmp.Height;

                        int ImgLength = SizeX * SizeY;
                        byte[] BImage = new byte[ImgLength];

                        // The whole padded buffer, stride times height bytes, is copied out.
                        Marshal.Copy(ImgPtr, BImage, 0, ImgLength);

                        EliminateStrideDistorsion(BImage, bmp.Width, bmd.Stride, out newWidth);

                        // The compacted rows are written back over the start of the locked pixels
                        // before unlocking.
                        Marshal.Copy(BImage, 0, ImgPtr, SizeY * newWidth);
                        bmp.UnlockBits(bmd);

                        // The rebuilt bitmap is newWidth pixels wide, so a 401-pixel-wide file
                        // yields 400, and its stride then equals its width.
                        Bitmap tmpBitmap = get8BitBitmapFromArray(BImage, newWidth, SizeY);

                        bmp = null;

                        bmp = tmpBitmap;
                    }
                    else
                    {
                        bmp.UnlockBits(bmd);
                    }

                    // set the grey palette
                    ColorPalette pal = bmp.Palette;
                    // A gray ramp replaces whatever palette the file had, so the displayed shades
                    // follow the raw byte values.
                    for (int i = 0; i < pal.Entries.Length; i++)
                    {
                        pal.Entries[i] = Color.FromArgb(255, i, i, i);
                    }
                    bmp.Palette = pal;

                    return bmp;
                }
                else
                    return null;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Copies stride times height bytes out of an 8bpp bitmap and returns them, or returns null
        /// for any other format. Padding bytes, if any, are included.
        /// </summary>
        private byte[] readPixelsFromBmp(Bitmap bmp)
        {
            if (bmp.PixelFormat == PixelFormat.Format8bppIndexed)
            {
                BitmapData bmd = null;
                Rectangle orig = new Rectangle(0, 0, bmp.Width, bmp.Height);
                bmd = bmp.LockBits(orig, ImageLockMode.ReadWrite, bmp.PixelFormat);
                int SizeX = 0, SizeY = 0;
                IntPtr ImgPtr = bmd.Scan0;

                SizeX = bmd.Stride;
                SizeY = bmp.Height;


                int ImgLength = SizeX * SizeY;
                byte[] BImage = new byte[ImgLength];

                Marshal.Copy(ImgPtr, BImage, 0, ImgLength);

                // The bits are unlocked before returning, so the bitmap can still be drawn.
                bmp.UnlockBits(bmd);

                return BImage;
            }
            else
                return null;
        }

        /// <summary>
        /// Maps one of the NW_AN2K_FINGER_POSITIONS IDs to a readable name, or to "Unknown" when
        /// none match. The batch loop uses it for the result rows.
        /// </summary>
        private string getFingerNameFromID(string fingID)
        {
            if (fingID == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_LEFT_INDEX)
            {
                return ("LEFT_INDEX");
            }
            if (fingID == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_LEFT_LITTLE)
            {
                return ("LEFT_LITTLE");
            }
            if (fingID == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_LEFT_MIDDLE)
            {
                return ("LEFT_MIDDLE");
            }
            if (fingID == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_LEFT_RING)
            {
                return ("LEFT_RING");
            }
            if (fingID == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_LEFT_THUMB)
            {
                return ("LEFT_THUMB");
            }
            if (fingID == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_RIGHT_INDEX)
            {
                return ("RIGHT_INDEX");
            }
            if (fingID == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_RIGHT_LITTLE)
            {
                return ("RIGHT_LITTLE");
            }
            if (fingID == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_RIGHT_MIDDLE)
            {
                return ("RIGHT_MIDDLE");
            }
            if (fingID == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_RIGHT_RING)
            {
                return ("RIGHT_RING");
            }
            if (fingID == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_RIGHT_THUMB)
            {
                return ("RIGHT_THUMB");
            }

            return "Unknown";
        }

        private bool SubSampleImage(byte[] inputImg, out byte[] outputImage, int sx, int sy)
        {
            outputImage = null;

            if (inputImg.Length % 4 != 0)
            {
                return false;
            }
            outputImage = new byte[inputImg.Length / 4];

            int outputOffset = 0;

            for (int i = 0; i < sx; i += 2)
            {
                for (int j = 0; j < sy; j += 2)
                {
                    outputImage[outputOffset] = inputImg[i * sy + j];
                    outputOffset++;
                }
            }

            return true;
        }

        /// <summary>
        /// Wraps unmanaged memory in an 8bpp bitmap with a gray ramp palette. The bitmap uses ptr
        /// directly with a stride of imgWidth, so the memory must outlive it and imgWidth must be a
        /// multiple of four, as GDI+ requires. On an error the message is shown and null is
        /// returned.
        /// </summary>
        private Bitmap get8BitBitmapFromArray(IntPtr ptr, int imgWidth, int imgHeight)
        {
            try
            {
                Bitmap newBitmap = new Bitmap(imgWidth, imgHeight, imgWidth, PixelFormat.Format8bppIndexed, ptr);
                ColorPalette pal = newBitmap.Palette;
                for (int i = 0; i < pal.Entries.Length; i++)
                {
                    pal.Entries[i] = Color.FromArgb(255, i, i, i);
                }
                newBitmap.Palette = pal;

                return newBitmap;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("Exception in get8BitBitmapFromArray: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Copies imgWidth*imgHeight bytes of bArray into a temporary unmanaged block, wraps them,
        /// and returns a clone that owns its pixels. On an exception the message is shown and null
        /// is returned.
        /// </summary>
        private Bitmap get8BitBitmapFromArray(byte[] bArray, int imgWidth, int imgHeight)
        {
            try
            {
                IntPtr ipImg;
                ipImg = Marshal.AllocHGlobal(imgWidth * imgHeight);
                Marshal.Copy(bArray, 0, ipImg, imgHeight * imgWidth);
                Bitmap newBitmap = get8BitBitmapFromArray(ipImg, imgWidth, imgHeight);
                // The clone holds its own copy of the pixels, so the unmanaged buffer is freed.
                Bitmap ownBitmap = newBitmap.Clone(new Rectangle(0, 0, imgWidth, imgHeight), PixelFormat.Format8bppIndexed);
                newBitmap.Dispose();
                Marshal.FreeHGlobal(ipImg);
                return ownBitmap;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("Exception in get8BitBitmapFromArray: " + ex.Message);
                return null;
            }
        }

        #endregion

        /// <summary>
        /// Processes each .bmp in a chosen folder with the current object type and options, writing
        /// one tab-separated result line per image. Each segment adds its finger name, segment
        /// quality, completeness, an NFIQ score from the GBNFIQ wrapper and an NFIQ2 score from
        /// Lanbevo_Net. The second library is loaded before the loop and unloaded after it.
        /// </summary>
        private void bBatchProcess_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.Description = "Select Folder where images are stored";
            dlg.SelectedPath = Application.StartupPath;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                SaveFileDialog dlgRes = new SaveFileDialog();
                dlgRes.Title = "Select file where saving results";
                dlgRes.RestoreDirectory = true;
                dlgRes.Filter = "Excel files (*.csv)|*.csv|Text files (*.txt)|*.txt|All files (*.*)|*.*";

                if (dlgRes.ShowDialog() == DialogResult.OK)
                {
                    string FolderPath = dlg.SelectedPath;
                    string[] files = System.IO.Directory.GetFiles(dlg.SelectedPath, "*.bmp");
                    string outputResFile = dlgRes.FileName;
                    // Sits beside the main result file with _subsampled added to the name, so
                    // res.csv gives res_subsampled.csv in the same folder.
                    string outputResFileSubSampled = Path.Combine(Path.GetDirectoryName(dlgRes.FileName), Path.GetFileNameWithoutExtension(dlgRes.FileName) + "_subsampled" + Path.GetExtension(dlgRes.FileName));

                    UserMessagesListBox.Items.Clear();

                    // Writes the header line, replacing any existing file. Columns are laid out
                    // for up to four segments, and lines end with \n.
                    File.WriteAllText(outputResFile,
                        "File Name\t" +
                        "Segments Number\t" +
                        "Seg1 Type\t" +
                        "Seg1 Quality\t" +
                        "Seg1 Completeness\t" +
                        "Seg1 NFIQ\t" +
                        "Seg1 NFIQ2\t" +
                        "Seg2 Type\t" +
                        "Seg2 Quality\t" +
                        "Seg2 Completeness\t" +
                        "Seg2 NFIQ\t" +
                        "Seg2 NFIQ2\t" +
                        "Seg3 Type\t" +
                        "Seg3 Quality\t" +
                        "Seg3 Completeness\t" +
                        "Seg3 NFIQ\t" +
                        "Seg3 NFIQ2\t" +
                        "Seg4 Type\t" +
                        "Seg4 Quality\t" +
                        "Seg4 Completeness\t" +
                        "Seg4 NFIQ\t" +
                        "Seg4 NFIQ2\n"
                        );

                    File.WriteAllText(outputResFileSubSampled,
                        "File Name\t" +
                        "Segments Number\t" +
                        "Seg1 Type\t" +
                        "Seg1 Quality\t" +
                        "Seg1 Completeness\t" +
                        "Seg1 NFIQ\t" +
                        "Seg1 NFIQ2\t" +
                        "Seg2 Type\t" +
                        "Seg2 Quality\t" +
                        "Seg2 Completeness\t" +
                        "Seg2 NFIQ\t" +
                        "Seg2 NFIQ2\t" +
                        "Seg3 Type\t" +
                        "Seg3 Quality\t" +
                        "Seg3 Completeness\t" +
                        "Seg3 NFIQ\t" +
                        "Seg3 NFIQ2\t" +
                        "Seg4 Type\t" +
                        "Seg4 Quality\t" +
                        "Seg4 Completeness\t" +
                        "Seg4 NFIQ\t" +
                        "Seg4 NFIQ2\n"
                    );
                    #region GNFIQ2_Init
                    try
                    {
                        // A nonzero result is thrown and caught just below, so a load failure is
                        // only listed and the loop still runs.
                        int res = Lanbevo_Net.LANBEVO_NET_Load();
                        if (res != 0)
                        {
                            throw new System.Exception("GBNFIQ2_NET_Load returned " + res);
                        }
                    }
                    catch (System.Exception ex)
                    {
                        UserMessagesListBox.Items.Add("Exception in bBatchProcess_Click during GBNFIQ2_NET_Load: " + ex.Message);
                    }
                    #endregion

                    for (int j = 0; j < files.Length; j++)
                    {
                        string fn = files[j];
                        UserMessagesListBox.Items.Add("Processing file " + (j + 1) + "/" + files.Length + ": " + fn);
                        // Files that LoadBmpFromFile rejects are listed as not processable and
                        // skipped.
                        Bitmap bmp = LoadBmpFromFile(fn);
                        if (bmp != null)
                        {
                            byte[] img = readPixelsFromBmp(bmp);
                            if (img == null)
                            {
                                UserMessagesListBox.Items.Add("Image Not valid for file: " + fn);
                                return;
                            }
                            // Uses the same ObjToDetect and GetProcessOptions as a single run,
                            // read again for each file.
                            NW_IXMEZA_InputData id = new NW_IXMEZA_InputData(img, (UInt32)(bmp.Width), (UInt32)(bmp.Height),
                                this.ObjToDetect, null, GetProcessOptions(), (UInt32)(bmp.Width), (UInt32)(bmp.Height));

                            if (id != null)
                            {
                                try
                                {
                                    NW_IXMEZA_ProcessImage pi = new NW_IXMEZA_ProcessImage(id);

                                    NW_IXMEZA_OutputData ImageOutData = null;


                                    NW_IXMEZA_ProcessImage.NW_IXMEZA_SetProcessImageTemporaryBuffer(ProcImgTempBuffer);
                                    NW_IXMEZA_ProcessImage.NW_IXMEZA_SetProcessImageBufferForImage(ProcImgImgBuffer);
                                    NW_IXMEZA_ProcessImage.NW_IXMEZA_SetProcessImageBufferForSegmentsBuffers(ProcImgSeg1Buffer, ProcImgSeg2Buffer, ProcImgSeg3Buffer, ProcImgSeg4Buffer);

                                    // Always reads the full output, whatever the fast-process
                                    // checkbox says, and no missing-finger mask is applied.
                                    ImageOutData = pi.OutputAfterProcess;

                                    #region Segments
                                    if (ImageOutData.Segment_List != null)
                                    {
                                        // A row is built only when a segment list exists;
                                        // otherwise the file gets no row.
                                        string outString = Path.GetFileName(fn) + "\t";

                                        outString += ImageOutData.Segment_List.Count + "\t";
                                        UserMessagesListBox.Items.Add("Detected segments number: " + ImageOutData.Segment_List.Count + "\t");
                                        for (int i = 0; i < ImageOutData.Segment_List.Count; i++)
                                        {
                                            GBNFIQ_NET_WRAPPER.NW_GBNFIQ_ImageQuality_Info_InputData NFIQinfoInput = new GBNFIQ_NET_WRAPPER.NW_GBNFIQ_ImageQuality_Info_InputData();
                                            // Each segment's frame is given the full input width
                                            // and height.
                                            NFIQinfoInput.Frame = ImageOutData.Segment_List[i].Frame;
                                            NFIQinfoInput.Width = bmp.Width;
                                            NFIQinfoInput.Height = bmp.Height;
         
                                            GBNFIQ_NET_WRAPPER.NW_GBNFIQ_ImageQuality_Info NFIQinfo = new GBNFIQ_NET_WRAPPER.NW_GBNFIQ_ImageQuality_Info(NFIQinfoInput);
                                            GBNFIQ_NET_WRAPPER.NW_GBNFIQ_ImageQuality_Info_OutputData NFIQinfoOutput = NFIQinfo.NW_GBNFIQ_GetImageQuality();

                                            int NFIQ2;
                                            int res = Lanbevo_Net.LANBEVO_NET_GetImageQuality(ImageOutData.Segment_List[i].Frame, bmp.Width, bmp.Height, out NFIQ2);
                                            
                                            // A nonzero NFIQ2 result throws to the per-file catch,
                                            // so no row is written for that file.
                                            if (res != 0)
                                            {
                                                throw new System.Exception("GBNFIQ2_NET_GetImageQuality returned "+res);
                                            }

                                            string sgn = getFingerNameFromID(ImageOutData.Segment_List[i].FingerID);
                                            UserMessagesListBox.Items.Add("Segment ID: " + sgn 
                                                + ",SegmQuality " + ImageOutData.Segment_List[i].SegQuality 
                                                + ",SegmComp " + ImageOutData.Segment_List[i].PatternCompletness 
                                                + ",SegmNFIQ " + NFIQinfoOutput.NFIQ_Quality + ",SegmNFIQ2 "+ NFIQ2);
                                            // Each segment adds five tab-terminated fields after
                                            // the file name and segment count.
                                            sgn += "\t" 
                                                + ImageOutData.Segment_List[i].SegQuality + "\t" 
                                                + ImageOutData.Segment_List[i].PatternCompletness + "\t" 
                                                + NFIQinfoOutput.NFIQ_Quality + "\t" 
                                                + NFIQ2 + "\t";
                                            outString += sgn;

                                        }
                                        outString += "\n";
                                        UserMessagesListBox.Items.Add("");

                                        // Appended once per file, after all its segments.
                                        File.AppendAllText(outputResFile, outString);
                                    }
                                    #endregion


                                }
                                catch (System.Exception ex)
                                {
                                    UserMessagesListBox.Items.Add("Exception: " + ex.Message + " in file: " + fn);
                                }
                            }
                        }
                        else
                            UserMessagesListBox.Items.Add("Cannot process file: " + fn);


                        // Only the last 30 lines are kept, so the list stays short during a long
                        // run.
                        while (UserMessagesListBox.Items.Count > 30)
                            UserMessagesListBox.Items.RemoveAt(0);

                        // Repaints the form between files, because the loop runs on the UI thread.
                        this.Update();
                    }

                    #region GNFIQ2_Unload
                    try
                    {
                        // A nonzero unload result is listed the same way as a load failure.
                        int res = Lanbevo_Net.LANBEVO_NET_Unload();
                        if (res != 0)
                        {
                            throw new System.Exception("GBNFIQ2_NET_Unload returned " + res);
                        }
                    }
                    catch (System.Exception ex)
                    {
                        UserMessagesListBox.Items.Add("Exception in bBatchProcess_Click during GBNFIQ2_NET_Unload: " + ex.Message);
                    }
                    #endregion
                }
            }
        }

    }
}
