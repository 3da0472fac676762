/*
 * Windows Forms window that lets the user pick a finger or palm object type and a set of
 * image-processing options, then draws detected bounding boxes over the shown image. Choosing an
 * entry in the object-type combo maps its display string to a numeric code in ObjToDetect and sets
 * a group of ObjAllows flags. The checkbox handlers combine those flags with the two fast-process
 * choices to decide which option boxes are enabled. GetProcessOptions folds the enabled and
 * checked boxes into one bit mask, and the Paint handler scales the box coordinates held in fields
 * from image pixels to picture-box pixels once ReadyForPaint is true.
 */
using System;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Security.Permissions;
using System.Runtime.InteropServices;


namespace EltaRix
{
    public partial class Form1 : Form
    {
        // Object types passed to the image processing library
        private const UInt32 OBJECT_LT4 = 1;
        /// <summary>
        /// Codes run from 1 to 20 with no gaps; the combo handler picks one by matching the display
        /// string, not the combo position, so the combo's order can differ from these values.
        /// </summary>
        private const UInt32 OBJECT_RT4 = 2;
        private const UInt32 OBJECT_THUMB2 = 3;
        private const UInt32 OBJECT_SINGLE = 4;
        private const UInt32 OBJECT_LT2 = 5;
        private const UInt32 OBJECT_RT2 = 6;
        private const UInt32 OBJECT_LEFT_LOWER_PALM = 7;
        private const UInt32 OBJECT_RIGHT_LOWER_PALM = 8;
        private const UInt32 OBJECT_LEFT_WRITER_PALM = 9;
        private const UInt32 OBJECT_RIGHT_WRITER_PALM = 10;
        private const UInt32 OBJECT_FLAT_SINGLE = 11;
        private const UInt32 OBJECT_RIGHT_THENAR = 12;
        private const UInt32 OBJECT_LEFT_THENAR = 13;
        private const UInt32 OBJECT_JOINT_FV1 = 14;
        private const UInt32 OBJECT_JOINT_FV2 = 15;
        private const UInt32 OBJECT_JOINT_FV3 = 16;
        private const UInt32 OBJECT_JOINT_FV4 = 17;
        private const UInt32 OBJECT_ROLLED_FINGER_TIP = 18;
        private const UInt32 OBJECT_LEFT_PALM_UPPER_REGION = 19;
        private const UInt32 OBJECT_RIGHT_PALM_UPPER_REGION = 20;

        // Public Properties
        public Boolean SlowProcessOptionsEnabled = false;
        /// <summary>
        /// Starts at 0, which matches none of the OBJECT_ codes, and keeps its previous value if
        /// the selected string matches no branch in the combo handler.
        /// </summary>
        public UInt32 ObjToDetect = 0;

        // Private Members
        private int[] BBL;
        /// <summary>
        /// The paint handler reads BBL and BBR as x values and BBT and BBB as y values of segment
        /// i's rectangle in image pixels (width R minus L, height B minus T); each array has four
        /// slots, so NumberOfSegmentsDetected must stay at or below 4.
        /// </summary>
        private int[] BBR;
        private int[] BBT;
        private int[] BBB;
        /// <summary>
        /// Two more boxes per segment with the same layout; they are drawn only while the
        /// joint-finger bounding-box box is enabled and checked, and only when all four values of a
        /// box are above zero.
        /// </summary>
        private int[] mBBL;
        private int[] mBBR;
        private int[] mBBT;
        private int[] mBBB;
        private int[] pBBL;
        private int[] pBBR;
        private int[] pBBT;
        private int[] pBBB;
        /// <summary>
        /// One region box in image pixels, drawn in aquamarine only when all four values are above
        /// zero, so leaving any of them at 0 hides it.
        /// </summary>
        private int PalmPrintInterdigitalAreaBBL;
        private int PalmPrintInterdigitalAreaBBR;
        private int PalmPrintInterdigitalAreaBBT;
        private int PalmPrintInterdigitalAreaBBB;
        /// <summary>
        /// Second region box, drawn in fuchsia under the same all-above-zero rule.
        /// </summary>
        private int UpperPalmFingerPhalangesBBL;
        private int UpperPalmFingerPhalangesBBR;
        private int UpperPalmFingerPhalangesBBT;
        private int UpperPalmFingerPhalangesBBB;
        /// <summary>
        /// Pen colour for segment i in the paint loop; four slots, matching the box arrays.
        /// </summary>
        private Color[] FingerColorForLegenda;
        /// <summary>
        /// Count of box-array entries the paint loop draws; 0 after construction, so no segment
        /// boxes appear.
        /// </summary>
        private int NumberOfSegmentsDetected;

        /// <summary>
        /// Gates the Paint handler: while false it draws nothing and does not read the picture
        /// box's Image.
        /// </summary>
        private bool ReadyForPaint = false;

        /// <summary>
        /// Capability flags for the current object type; the combo handler resets them all to false
        /// before turning on those its branch allows, and the enable logic copies them onto the
        /// matching checkboxes.
        /// </summary>
        private bool ObjAllows180DegRotationCheck = false;
        private bool ObjAllowsIncompleteSlapDetection = false;
        private bool ObjAllowsJointFingerIsThumbOption = false;
        private bool ObjAllowsMissingDeltaCalculation = false;
        private bool ObjAllowsRolledFingerTopCornerPercentCalculation = false;
        private bool ObjAllowsJointFingerBoundingBoxCalculation = false;

        private CheckBox IncompleteSlapDataGenerationCheckBox;
        private CheckBox RefineFpContrastCleanBgCheckBox;
        private CheckBox RefineDryFingerCheckBox;
        private CheckBox cbDoNotCorrectAgeCreases;
        private CheckBox cbPaperInkPrint;
        private CheckBox cbJointFingerIsThumb;
        private CheckBox cbGetMissingDeltaNumber;
        private CheckBox cbGetRolledFingerTopCornerPercent;
        private CheckBox cbGetJointFingerBoundingBox;
        private CheckBox cbSegmentAsBB;
        private Button bBatchProcess;

        /// <summary>
        /// Read when the incomplete-slap box is unchecked, to decide whether the missing-fingers
        /// group comes back enabled.
        /// </summary>
        private bool ObjAllowsMissingFingersMasking = false;

        private GroupBox MissingFingersGroupBox;
        private CheckBox MiddleCheckBox;
        protected CheckBox LittleCheckBox;
        private CheckBox RingCheckBox;
        private CheckBox IndexCheckBox;
        private Label label1;
        private CheckBox Check180RotationCheckBox;
        private CheckBox FastProcessWithSegmentCheckBox;
        private ComboBox ObjTypesCombo;
        private CheckBox LeftRightCheckBox;
        private GroupBox ImageProcessGroupBox;
        private CheckBox FastProcessCheckBox;
        private CheckBox ImageRes1000DpiCheckBox;
        private CheckBox PalmQualCheckBox;
        private CheckBox HaloCheckBox;
        private CheckBox DeleteFingersCheckBox;
        private CheckBox RotationCheckBox;
        private Button ProcessButton;
        private ListBox UserMessagesListBox;
        private Button LoadImageButton;
        private PictureBox FingerprintPictureBox;
        private System.ComponentModel.Container components;

        /// <summary>
        /// Display strings for ObjTypesCombo; the combo handler compares the selected item with
        /// these same fields, so each text must stay distinct.
        /// </summary>
        public class ObjectTypes
        {
            public static string Left_4_Str = "LEFT 4";
            public static string Left_2_Str = "LEFT 2";
            public static string Right_4_Str = "RIGHT 4";
            public static string Right_2_Str = "RIGHT 2";
            public static string Thmb_2_Str = "THUMBS 2";
            public static string Single_Str = "SINGLE";
            public static string FlatSingle_Str = "FLAT SINGLE";
            public static string Left_LowerPalm_Str = "LEFT L-PALM";
            public static string Right_LowerPalm_Str = "RIGHT L-PALM";
            public static string Left_WriterPalm_Str = "LEFT W-PALM";
            public static string Right_WriterPalm_Str = "RIGHT W-PALM";
            public static string Left_Thenar_Str = "LEFT THENAR";
            public static string Right_Thenar_Str = "RIGHT THENAR";
            public static string Joint_FV1_Str = "JOINT FV1";
            public static string Joint_FV2_Str = "JOINT FV2";
            public static string Joint_FV3_Str = "JOINT FV3";
            public static string Joint_FV4_Str = "JOINT FV4";
            public static string Rolled_Tip_Str = "ROLLED TIP";
            public static string Left_UpperPalm_Str = "LEFT U-PALM";
            public static string Right_UpperPalm_Str = "RIGHT U-PALM";
        }

        /// <summary>
        /// Background colours given to the four missing-finger checkboxes in the constructor.
        /// </summary>
        public class ColorLegenda
        {
            public static Color IndexColor = Color.Green;
            public static Color MiddleColor = Color.Red;
            public static Color RingColor = Color.Blue;
            public static Color LittleColor = Color.Orange;
            public static Color ThumbColor = Color.Olive;
        }

        /// <summary>
        /// Builds the controls, fills the object-type combo and allocates the four-slot box arrays;
        /// if any step throws, the catch releases the form's resources and rethrows so the caller
        /// still sees the failure.
        /// </summary>
        public Form1()
        {
            try
            {
                InitializeComponent();

                this.Text = "IxmeZaExample C++";

                // True selects the slow-option branch of GetProcessOptions until the fast-process
                // box changes it.
                SlowProcessOptionsEnabled = true;

                ObjAllows180DegRotationCheck = false;
                ObjAllowsIncompleteSlapDetection = false;
                ObjAllowsMissingFingersMasking = false;
                ObjAllowsJointFingerIsThumbOption = false;
                ObjAllowsMissingDeltaCalculation = false;
                ObjAllowsRolledFingerTopCornerPercentCalculation = false;
                ObjAllowsJointFingerBoundingBoxCalculation = false;

                // Items must be present before SelectedIndex is set below, because that assignment
                // is what selects the first entry.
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

                // Moving the selection from none to 0 raises SelectedIndexChanged, so the combo
                // handler runs here and configures the form for the first entry, LEFT 2:
                // ObjToDetect becomes OBJECT_LT2, the 180-degree and missing-delta flags turn on,
                // and the missing-fingers group is disabled.
                ObjTypesCombo.SelectedIndex = 0;
                // Colours the missing-finger boxes with the same legend colours used for finger
                // pens.
                IndexCheckBox.BackColor = ColorLegenda.IndexColor;
                MiddleCheckBox.BackColor = ColorLegenda.MiddleColor;
                RingCheckBox.BackColor = ColorLegenda.RingColor;
                LittleCheckBox.BackColor = ColorLegenda.LittleColor;

                // These start disabled, so options, processing and the object type cannot be
                // changed right after construction.
                ImageProcessGroupBox.Enabled = false;
                ProcessButton.Enabled = false;
                ObjTypesCombo.Enabled = false;

                ReadyForPaint = false;

                // Each box array gets four slots; the paint loop indexes them up to
                // NumberOfSegmentsDetected.
                BBL = new int[4];
                BBR = new int[4];
                BBT = new int[4];
                BBB = new int[4];

                mBBL = new int[4];
                mBBR = new int[4];
                mBBT = new int[4];
                mBBB = new int[4];

                pBBL = new int[4];
                pBBR = new int[4];
                pBBT = new int[4];
                pBBB = new int[4];

                FingerColorForLegenda = new Color[4];

                NumberOfSegmentsDetected = 0;
            }
            catch
            {
                // Disposes through the base class, since construction did not finish and no caller
                // will own this form.
                base.Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// Releases the designer component container when one was created; it stays null unless
        /// something assigns it.
        /// </summary>
        private void DisposeComponents()
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        /// <summary>
        /// On an explicit dispose the components are released first; the finally makes sure
        /// base.Dispose(true) still runs if that throws, and on the finalizer path only the base
        /// class cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    DisposeComponents();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        /// <summary>
        /// Creates every control, sets positions, sizes and texts, and wires the CheckedChanged,
        /// SelectedIndexChanged, Click and Paint handlers used by the rest of the form; layout is
        /// suspended during setup and resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.MissingFingersGroupBox = new System.Windows.Forms.GroupBox();
            this.MiddleCheckBox = new System.Windows.Forms.CheckBox();
            this.LittleCheckBox = new System.Windows.Forms.CheckBox();
            this.RingCheckBox = new System.Windows.Forms.CheckBox();
            this.IndexCheckBox = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.Check180RotationCheckBox = new System.Windows.Forms.CheckBox();
            this.FastProcessWithSegmentCheckBox = new System.Windows.Forms.CheckBox();
            this.ObjTypesCombo = new System.Windows.Forms.ComboBox();
            this.LeftRightCheckBox = new System.Windows.Forms.CheckBox();
            this.ImageProcessGroupBox = new System.Windows.Forms.GroupBox();
            this.cbSegmentAsBB = new System.Windows.Forms.CheckBox();
            this.cbGetJointFingerBoundingBox = new System.Windows.Forms.CheckBox();
            this.cbGetRolledFingerTopCornerPercent = new System.Windows.Forms.CheckBox();
            this.cbGetMissingDeltaNumber = new System.Windows.Forms.CheckBox();
            this.cbJointFingerIsThumb = new System.Windows.Forms.CheckBox();
            this.cbPaperInkPrint = new System.Windows.Forms.CheckBox();
            this.cbDoNotCorrectAgeCreases = new System.Windows.Forms.CheckBox();
            this.RefineFpContrastCleanBgCheckBox = new System.Windows.Forms.CheckBox();
            this.RefineDryFingerCheckBox = new System.Windows.Forms.CheckBox();
            this.IncompleteSlapDataGenerationCheckBox = new System.Windows.Forms.CheckBox();
            this.FastProcessCheckBox = new System.Windows.Forms.CheckBox();
            this.ImageRes1000DpiCheckBox = new System.Windows.Forms.CheckBox();
            this.PalmQualCheckBox = new System.Windows.Forms.CheckBox();
            this.HaloCheckBox = new System.Windows.Forms.CheckBox();
            this.DeleteFingersCheckBox = new System.Windows.Forms.CheckBox();
            this.RotationCheckBox = new System.Windows.Forms.CheckBox();
            this.ProcessButton = new System.Windows.Forms.Button();
            this.UserMessagesListBox = new System.Windows.Forms.ListBox();
            this.LoadImageButton = new System.Windows.Forms.Button();
            this.FingerprintPictureBox = new System.Windows.Forms.PictureBox();
            this.bBatchProcess = new System.Windows.Forms.Button();
            this.MissingFingersGroupBox.SuspendLayout();
            this.ImageProcessGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FingerprintPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // MissingFingersGroupBox
            // 
            this.MissingFingersGroupBox.Controls.Add(this.MiddleCheckBox);
            this.MissingFingersGroupBox.Controls.Add(this.LittleCheckBox);
            this.MissingFingersGroupBox.Controls.Add(this.RingCheckBox);
            this.MissingFingersGroupBox.Controls.Add(this.IndexCheckBox);
            this.MissingFingersGroupBox.Location = new System.Drawing.Point(468, 144);
            this.MissingFingersGroupBox.Name = "MissingFingersGroupBox";
            this.MissingFingersGroupBox.Size = new System.Drawing.Size(116, 215);
            this.MissingFingersGroupBox.TabIndex = 21;
            this.MissingFingersGroupBox.TabStop = false;
            this.MissingFingersGroupBox.Text = "Missing fingers";
            // 
            // MiddleCheckBox
            // 
            this.MiddleCheckBox.CheckAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.MiddleCheckBox.Location = new System.Drawing.Point(35, 78);
            this.MiddleCheckBox.Name = "MiddleCheckBox";
            this.MiddleCheckBox.Size = new System.Drawing.Size(52, 31);
            this.MiddleCheckBox.TabIndex = 3;
            this.MiddleCheckBox.Text = "MIDDLE";
            this.MiddleCheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.MiddleCheckBox.UseVisualStyleBackColor = true;
            // 
            // LittleCheckBox
            // 
            this.LittleCheckBox.CheckAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.LittleCheckBox.Location = new System.Drawing.Point(35, 179);
            this.LittleCheckBox.Name = "LittleCheckBox";
            this.LittleCheckBox.Size = new System.Drawing.Size(52, 31);
            this.LittleCheckBox.TabIndex = 2;
            this.LittleCheckBox.Text = "LITTLE";
            this.LittleCheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.LittleCheckBox.UseVisualStyleBackColor = true;
            // 
            // RingCheckBox
            // 
            this.RingCheckBox.CheckAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.RingCheckBox.Location = new System.Drawing.Point(35, 124);
            this.RingCheckBox.Name = "RingCheckBox";
            this.RingCheckBox.Size = new System.Drawing.Size(52, 31);
            this.RingCheckBox.TabIndex = 1;
            this.RingCheckBox.Text = "RING";
            this.RingCheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.RingCheckBox.UseVisualStyleBackColor = true;
            // 
            // IndexCheckBox
            // 
            this.IndexCheckBox.CheckAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.IndexCheckBox.Location = new System.Drawing.Point(35, 30);
            this.IndexCheckBox.Name = "IndexCheckBox";
            this.IndexCheckBox.Size = new System.Drawing.Size(52, 31);
            this.IndexCheckBox.TabIndex = 0;
            this.IndexCheckBox.Text = "INDEX";
            this.IndexCheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.IndexCheckBox.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(465, 71);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(70, 13);
            this.label1.TabIndex = 20;
            this.label1.Text = "Objects Type";
            // 
            // Check180RotationCheckBox
            // 
            this.Check180RotationCheckBox.AutoSize = true;
            this.Check180RotationCheckBox.Location = new System.Drawing.Point(203, 92);
            this.Check180RotationCheckBox.Name = "Check180RotationCheckBox";
            this.Check180RotationCheckBox.Size = new System.Drawing.Size(119, 17);
            this.Check180RotationCheckBox.TabIndex = 12;
            this.Check180RotationCheckBox.Text = "Check 180 degrees";
            this.Check180RotationCheckBox.UseVisualStyleBackColor = true;
            // 
            // FastProcessWithSegmentCheckBox
            // 
            this.FastProcessWithSegmentCheckBox.AutoSize = true;
            this.FastProcessWithSegmentCheckBox.Location = new System.Drawing.Point(11, 46);
            this.FastProcessWithSegmentCheckBox.Name = "FastProcessWithSegmentCheckBox";
            this.FastProcessWithSegmentCheckBox.Size = new System.Drawing.Size(162, 17);
            this.FastProcessWithSegmentCheckBox.TabIndex = 11;
            this.FastProcessWithSegmentCheckBox.Text = "Fast Process With Segments";
            this.FastProcessWithSegmentCheckBox.UseVisualStyleBackColor = true;
            this.FastProcessWithSegmentCheckBox.CheckedChanged += new System.EventHandler(this.FastProcessWithSegmentCheckBox_CheckedChanged);
            // 
            // ObjTypesCombo
            // 
            this.ObjTypesCombo.FormattingEnabled = true;
            this.ObjTypesCombo.Location = new System.Drawing.Point(468, 96);
            this.ObjTypesCombo.Name = "ObjTypesCombo";
            this.ObjTypesCombo.Size = new System.Drawing.Size(116, 21);
            this.ObjTypesCombo.TabIndex = 19;
            this.ObjTypesCombo.SelectedIndexChanged += new System.EventHandler(this.ObjTypesCombo_SelectedIndexChanged);
            // 
            // LeftRightCheckBox
            // 
            this.LeftRightCheckBox.AutoSize = true;
            this.LeftRightCheckBox.Location = new System.Drawing.Point(11, 69);
            this.LeftRightCheckBox.Name = "LeftRightCheckBox";
            this.LeftRightCheckBox.Size = new System.Drawing.Size(123, 17);
            this.LeftRightCheckBox.TabIndex = 10;
            this.LeftRightCheckBox.Text = "No Left-Right Check";
            this.LeftRightCheckBox.UseVisualStyleBackColor = true;
            // 
            // ImageProcessGroupBox
            // 
            this.ImageProcessGroupBox.Controls.Add(this.cbSegmentAsBB);
            this.ImageProcessGroupBox.Controls.Add(this.cbGetJointFingerBoundingBox);
            this.ImageProcessGroupBox.Controls.Add(this.cbGetRolledFingerTopCornerPercent);
            this.ImageProcessGroupBox.Controls.Add(this.cbGetMissingDeltaNumber);
            this.ImageProcessGroupBox.Controls.Add(this.cbJointFingerIsThumb);
            this.ImageProcessGroupBox.Controls.Add(this.cbPaperInkPrint);
            this.ImageProcessGroupBox.Controls.Add(this.cbDoNotCorrectAgeCreases);
            this.ImageProcessGroupBox.Controls.Add(this.RefineFpContrastCleanBgCheckBox);
            this.ImageProcessGroupBox.Controls.Add(this.RefineDryFingerCheckBox);
            this.ImageProcessGroupBox.Controls.Add(this.IncompleteSlapDataGenerationCheckBox);
            this.ImageProcessGroupBox.Controls.Add(this.Check180RotationCheckBox);
            this.ImageProcessGroupBox.Controls.Add(this.FastProcessWithSegmentCheckBox);
            this.ImageProcessGroupBox.Controls.Add(this.LeftRightCheckBox);
            this.ImageProcessGroupBox.Controls.Add(this.FastProcessCheckBox);
            this.ImageProcessGroupBox.Controls.Add(this.ImageRes1000DpiCheckBox);
            this.ImageProcessGroupBox.Controls.Add(this.PalmQualCheckBox);
            this.ImageProcessGroupBox.Controls.Add(this.HaloCheckBox);
            this.ImageProcessGroupBox.Controls.Add(this.DeleteFingersCheckBox);
            this.ImageProcessGroupBox.Controls.Add(this.RotationCheckBox);
            this.ImageProcessGroupBox.Location = new System.Drawing.Point(12, 473);
            this.ImageProcessGroupBox.Name = "ImageProcessGroupBox";
            this.ImageProcessGroupBox.Size = new System.Drawing.Size(940, 176);
            this.ImageProcessGroupBox.TabIndex = 18;
            this.ImageProcessGroupBox.TabStop = false;
            this.ImageProcessGroupBox.Text = "Image Process Options";
            // 
            // cbSegmentAsBB
            // 
            this.cbSegmentAsBB.AutoSize = true;
            this.cbSegmentAsBB.Location = new System.Drawing.Point(582, 92);
            this.cbSegmentAsBB.Name = "cbSegmentAsBB";
            this.cbSegmentAsBB.Size = new System.Drawing.Size(200, 17);
            this.cbSegmentAsBB.TabIndex = 31;
            this.cbSegmentAsBB.Text = "Limit Segment Size To Bounding Box";
            this.cbSegmentAsBB.UseVisualStyleBackColor = true;
            // 
            // cbGetJointFingerBoundingBox
            // 
            this.cbGetJointFingerBoundingBox.AutoSize = true;
            this.cbGetJointFingerBoundingBox.Location = new System.Drawing.Point(582, 69);
            this.cbGetJointFingerBoundingBox.Name = "cbGetJointFingerBoundingBox";
            this.cbGetJointFingerBoundingBox.Size = new System.Drawing.Size(169, 17);
            this.cbGetJointFingerBoundingBox.TabIndex = 23;
            this.cbGetJointFingerBoundingBox.Text = "Get Joint Finger Bounding Box";
            this.cbGetJointFingerBoundingBox.UseVisualStyleBackColor = true;
            // 
            // cbGetRolledFingerTopCornerPercent
            // 
            this.cbGetRolledFingerTopCornerPercent.AutoSize = true;
            this.cbGetRolledFingerTopCornerPercent.Location = new System.Drawing.Point(582, 48);
            this.cbGetRolledFingerTopCornerPercent.Name = "cbGetRolledFingerTopCornerPercent";
            this.cbGetRolledFingerTopCornerPercent.Size = new System.Drawing.Size(187, 17);
            this.cbGetRolledFingerTopCornerPercent.TabIndex = 22;
            this.cbGetRolledFingerTopCornerPercent.Text = "Get Rolled Fill Top Corner Percent";
            this.cbGetRolledFingerTopCornerPercent.UseVisualStyleBackColor = true;
            // 
            // cbGetMissingDeltaNumber
            // 
            this.cbGetMissingDeltaNumber.AutoSize = true;
            this.cbGetMissingDeltaNumber.Location = new System.Drawing.Point(582, 25);
            this.cbGetMissingDeltaNumber.Name = "cbGetMissingDeltaNumber";
            this.cbGetMissingDeltaNumber.Size = new System.Drawing.Size(149, 17);
            this.cbGetMissingDeltaNumber.TabIndex = 21;
            this.cbGetMissingDeltaNumber.Text = "Get Missing Delta Number";
            this.cbGetMissingDeltaNumber.UseVisualStyleBackColor = true;
            // 
            // cbJointFingerIsThumb
            // 
            this.cbJointFingerIsThumb.AutoSize = true;
            this.cbJointFingerIsThumb.Location = new System.Drawing.Point(383, 115);
            this.cbJointFingerIsThumb.Name = "cbJointFingerIsThumb";
            this.cbJointFingerIsThumb.Size = new System.Drawing.Size(127, 17);
            this.cbJointFingerIsThumb.TabIndex = 20;
            this.cbJointFingerIsThumb.Text = "Joint Finger Is Thumb";
            this.cbJointFingerIsThumb.UseVisualStyleBackColor = true;
            // 
            // cbPaperInkPrint
            // 
            this.cbPaperInkPrint.AutoSize = true;
            this.cbPaperInkPrint.Location = new System.Drawing.Point(383, 92);
            this.cbPaperInkPrint.Name = "cbPaperInkPrint";
            this.cbPaperInkPrint.Size = new System.Drawing.Size(96, 17);
            this.cbPaperInkPrint.TabIndex = 19;
            this.cbPaperInkPrint.Text = "Paper Ink Print";
            this.cbPaperInkPrint.UseVisualStyleBackColor = true;
            // 
            // cbDoNotCorrectAgeCreases
            // 
            this.cbDoNotCorrectAgeCreases.AutoSize = true;
            this.cbDoNotCorrectAgeCreases.Location = new System.Drawing.Point(383, 69);
            this.cbDoNotCorrectAgeCreases.Name = "cbDoNotCorrectAgeCreases";
            this.cbDoNotCorrectAgeCreases.Size = new System.Drawing.Size(155, 17);
            this.cbDoNotCorrectAgeCreases.TabIndex = 18;
            this.cbDoNotCorrectAgeCreases.Text = "Do not correct age creases";
            this.cbDoNotCorrectAgeCreases.UseVisualStyleBackColor = true;
            this.cbDoNotCorrectAgeCreases.CheckedChanged += new System.EventHandler(this.cbDoNotCorrectAgeCreases_CheckedChanged);
            // 
            // RefineFpContrastCleanBgCheckBox
            // 
            this.RefineFpContrastCleanBgCheckBox.AutoSize = true;
            this.RefineFpContrastCleanBgCheckBox.Location = new System.Drawing.Point(383, 48);
            this.RefineFpContrastCleanBgCheckBox.Name = "RefineFpContrastCleanBgCheckBox";
            this.RefineFpContrastCleanBgCheckBox.Size = new System.Drawing.Size(181, 17);
            this.RefineFpContrastCleanBgCheckBox.TabIndex = 17;
            this.RefineFpContrastCleanBgCheckBox.Text = "Refine FP contrast and Clean Bg";
            this.RefineFpContrastCleanBgCheckBox.UseVisualStyleBackColor = true;
            // 
            // RefineDryFingerCheckBox
            // 
            this.RefineDryFingerCheckBox.AutoSize = true;
            this.RefineDryFingerCheckBox.Location = new System.Drawing.Point(383, 25);
            this.RefineDryFingerCheckBox.Name = "RefineDryFingerCheckBox";
            this.RefineDryFingerCheckBox.Size = new System.Drawing.Size(160, 17);
            this.RefineDryFingerCheckBox.TabIndex = 16;
            this.RefineDryFingerCheckBox.Text = "Refine Dry Fingerprint Image";
            this.RefineDryFingerCheckBox.UseVisualStyleBackColor = true;
            // 
            // IncompleteSlapDataGenerationCheckBox
            // 
            this.IncompleteSlapDataGenerationCheckBox.AutoSize = true;
            this.IncompleteSlapDataGenerationCheckBox.Location = new System.Drawing.Point(203, 115);
            this.IncompleteSlapDataGenerationCheckBox.Name = "IncompleteSlapDataGenerationCheckBox";
            this.IncompleteSlapDataGenerationCheckBox.Size = new System.Drawing.Size(151, 17);
            this.IncompleteSlapDataGenerationCheckBox.TabIndex = 14;
            this.IncompleteSlapDataGenerationCheckBox.Text = "Incomplete Slap Data Gen";
            this.IncompleteSlapDataGenerationCheckBox.UseVisualStyleBackColor = true;
            this.IncompleteSlapDataGenerationCheckBox.CheckedChanged += new System.EventHandler(this.IncompleteSlapDataGenerationCheckBox_CheckedChanged);
            // 
            // FastProcessCheckBox
            // 
            this.FastProcessCheckBox.AutoSize = true;
            this.FastProcessCheckBox.Location = new System.Drawing.Point(11, 25);
            this.FastProcessCheckBox.Name = "FastProcessCheckBox";
            this.FastProcessCheckBox.Size = new System.Drawing.Size(177, 17);
            this.FastProcessCheckBox.TabIndex = 4;
            this.FastProcessCheckBox.Text = "Fast Process Without Segments";
            this.FastProcessCheckBox.UseVisualStyleBackColor = true;
            this.FastProcessCheckBox.CheckedChanged += new System.EventHandler(this.FastProcessCheckBox_CheckedChanged);
            // 
            // ImageRes1000DpiCheckBox
            // 
            this.ImageRes1000DpiCheckBox.AutoSize = true;
            this.ImageRes1000DpiCheckBox.Location = new System.Drawing.Point(203, 69);
            this.ImageRes1000DpiCheckBox.Name = "ImageRes1000DpiCheckBox";
            this.ImageRes1000DpiCheckBox.Size = new System.Drawing.Size(69, 17);
            this.ImageRes1000DpiCheckBox.TabIndex = 9;
            this.ImageRes1000DpiCheckBox.Text = "1000 Dpi";
            this.ImageRes1000DpiCheckBox.UseVisualStyleBackColor = true;
            // 
            // PalmQualCheckBox
            // 
            this.PalmQualCheckBox.AutoSize = true;
            this.PalmQualCheckBox.Location = new System.Drawing.Point(203, 46);
            this.PalmQualCheckBox.Name = "PalmQualCheckBox";
            this.PalmQualCheckBox.Size = new System.Drawing.Size(84, 17);
            this.PalmQualCheckBox.TabIndex = 8;
            this.PalmQualCheckBox.Text = "Palm Quality";
            this.PalmQualCheckBox.UseVisualStyleBackColor = true;
            // 
            // HaloCheckBox
            // 
            this.HaloCheckBox.AutoSize = true;
            this.HaloCheckBox.Location = new System.Drawing.Point(11, 92);
            this.HaloCheckBox.Name = "HaloCheckBox";
            this.HaloCheckBox.Size = new System.Drawing.Size(101, 17);
            this.HaloCheckBox.TabIndex = 5;
            this.HaloCheckBox.Text = "Halo Elimination";
            this.HaloCheckBox.UseVisualStyleBackColor = true;
            // 
            // DeleteFingersCheckBox
            // 
            this.DeleteFingersCheckBox.AutoSize = true;
            this.DeleteFingersCheckBox.Location = new System.Drawing.Point(203, 25);
            this.DeleteFingersCheckBox.Name = "DeleteFingersCheckBox";
            this.DeleteFingersCheckBox.Size = new System.Drawing.Size(94, 17);
            this.DeleteFingersCheckBox.TabIndex = 7;
            this.DeleteFingersCheckBox.Text = "Delete Fingers";
            this.DeleteFingersCheckBox.UseVisualStyleBackColor = true;
            // 
            // RotationCheckBox
            // 
            this.RotationCheckBox.AutoSize = true;
            this.RotationCheckBox.Location = new System.Drawing.Point(11, 115);
            this.RotationCheckBox.Name = "RotationCheckBox";
            this.RotationCheckBox.Size = new System.Drawing.Size(66, 17);
            this.RotationCheckBox.TabIndex = 6;
            this.RotationCheckBox.Text = "Rotation";
            this.RotationCheckBox.UseVisualStyleBackColor = true;
            // 
            // ProcessButton
            // 
            this.ProcessButton.Location = new System.Drawing.Point(468, 376);
            this.ProcessButton.Name = "ProcessButton";
            this.ProcessButton.Size = new System.Drawing.Size(116, 37);
            this.ProcessButton.TabIndex = 17;
            this.ProcessButton.Text = "Process";
            this.ProcessButton.UseVisualStyleBackColor = true;
            this.ProcessButton.Click += new System.EventHandler(this.ProcessButton_Click);
            // 
            // UserMessagesListBox
            // 
            this.UserMessagesListBox.FormattingEnabled = true;
            this.UserMessagesListBox.HorizontalScrollbar = true;
            this.UserMessagesListBox.Location = new System.Drawing.Point(604, 34);
            this.UserMessagesListBox.Name = "UserMessagesListBox";
            this.UserMessagesListBox.Size = new System.Drawing.Size(348, 433);
            this.UserMessagesListBox.TabIndex = 16;
            // 
            // LoadImageButton
            // 
            this.LoadImageButton.Location = new System.Drawing.Point(468, 34);
            this.LoadImageButton.Name = "LoadImageButton";
            this.LoadImageButton.Size = new System.Drawing.Size(116, 34);
            this.LoadImageButton.TabIndex = 14;
            this.LoadImageButton.Text = "Load Image";
            this.LoadImageButton.UseVisualStyleBackColor = true;
            this.LoadImageButton.Click += new System.EventHandler(this.LoadImageButton_Click);
            // 
            // FingerprintPictureBox
            // 
            this.FingerprintPictureBox.Location = new System.Drawing.Point(12, 34);
            this.FingerprintPictureBox.Name = "FingerprintPictureBox";
            this.FingerprintPictureBox.Size = new System.Drawing.Size(400, 400);
            this.FingerprintPictureBox.TabIndex = 15;
            this.FingerprintPictureBox.TabStop = false;
            this.FingerprintPictureBox.Paint += new System.Windows.Forms.PaintEventHandler(this.FingerprintPictureBox_Paint);
            // 
            // bBatchProcess
            // 
            this.bBatchProcess.Location = new System.Drawing.Point(468, 419);
            this.bBatchProcess.Name = "bBatchProcess";
            this.bBatchProcess.Size = new System.Drawing.Size(116, 33);
            this.bBatchProcess.TabIndex = 22;
            this.bBatchProcess.Text = "Batch Process";
            this.bBatchProcess.UseVisualStyleBackColor = true;
            this.bBatchProcess.Click += new System.EventHandler(this.bBatchProcess_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(979, 675);
            this.Controls.Add(this.bBatchProcess);
            this.Controls.Add(this.MissingFingersGroupBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ObjTypesCombo);
            this.Controls.Add(this.ImageProcessGroupBox);
            this.Controls.Add(this.ProcessButton);
            this.Controls.Add(this.UserMessagesListBox);
            this.Controls.Add(this.LoadImageButton);
            this.Controls.Add(this.FingerprintPictureBox);
            this.Name = "Form1";
            this.Text = "Form1";
            this.MissingFingersGroupBox.ResumeLayout(false);
            this.ImageProcessGroupBox.ResumeLayout(false);
            this.ImageProcessGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FingerprintPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Enables or disables the slow-only option boxes together and records the choice in
        /// SlowProcessOptionsEnabled, which decides the branch GetProcessOptions takes.
        /// </summary>
        void EnableSlowProcessOptions(bool Enable)
        {
            RotationCheckBox.Enabled = Enable;
            HaloCheckBox.Enabled = Enable;
            PalmQualCheckBox.Enabled = Enable;
            DeleteFingersCheckBox.Enabled = Enable;
            FastProcessWithSegmentCheckBox.Enabled = Enable;
            // Follows the object flag alone, regardless of Enable.
            cbGetJointFingerBoundingBox.Enabled = ObjAllowsJointFingerBoundingBoxCalculation;

            // The 180-degree and incomplete-slap boxes need slow mode, no fast-with-segments, and
            // support from the object type; any one missing disables them.
            if (Enable)
            {
                if (FastProcessWithSegmentCheckBox.Checked)
                {
                    Check180RotationCheckBox.Enabled = false;
                    IncompleteSlapDataGenerationCheckBox.Enabled = false;
                }
                else
                {
                    Check180RotationCheckBox.Enabled = ObjAllows180DegRotationCheck;
                    IncompleteSlapDataGenerationCheckBox.Enabled = ObjAllowsIncompleteSlapDetection;
                }
            }
            else
            {
                Check180RotationCheckBox.Enabled = false;
                IncompleteSlapDataGenerationCheckBox.Enabled = false;
            }

            SlowProcessOptionsEnabled = Enable;
        }

        /// <summary>
        /// Builds the option bit mask from checkbox state: the slow or fast branch contributes its
        /// own bits, then six shared bits are added. For example, slow mode with Halo, Palm Quality
        /// and Refine Dry checked gives 1 | 8 | 0x200 = 0x209 (521).
        /// </summary>
        UInt32 GetProcessOptions()
        {
            UInt32 OptionsMask = 0;
            // The fast branch checks only Fast Process, No Left-Right and 1000 Dpi; the other
            // slow-only boxes add no bits there, even if still checked.
            if (SlowProcessOptionsEnabled)
            {
                // A disabled box contributes no bit even when checked; here Rotation adds 2.
                if (RotationCheckBox.Enabled)
                    OptionsMask |= RotationCheckBox.Checked == true ? (UInt32)2 : 0;

                if (HaloCheckBox.Enabled && HaloCheckBox.Checked)
                    OptionsMask |= 1;

                if (PalmQualCheckBox.Enabled && PalmQualCheckBox.Checked)
                    OptionsMask |= 8;

                // 1000 Dpi, No Left-Right and Fast With Segments are read without checking
                // Enabled.
                if (ImageRes1000DpiCheckBox.Checked)
                    OptionsMask |= 16;

                if (DeleteFingersCheckBox.Enabled && DeleteFingersCheckBox.Checked)
                    OptionsMask |= 4;

                if (LeftRightCheckBox.Checked)
                    OptionsMask |= 64;

                if (FastProcessWithSegmentCheckBox.Checked)
                    OptionsMask |= 128;

                // 320 is 0x140, which includes the 64 bit that No Left-Right also sets, so that
                // bit is on whenever this option is, whatever the No Left-Right box says.
                if (IncompleteSlapDataGenerationCheckBox.Enabled && IncompleteSlapDataGenerationCheckBox.Checked)
                    OptionsMask |= 320; // This options contains IDENTIFY_FINGERS and SFO_INCOMPLETE_SEGMENTS masks
            }
            else
            {
                // Bit 32 is added only in the fast branch, which is taken only when Fast Process
                // is checked.
                if (FastProcessCheckBox.Enabled)
                    OptionsMask |= FastProcessCheckBox.Checked == true ? (UInt32)32 : 0;

                if (LeftRightCheckBox.Checked)
                    OptionsMask |= 64;

                if (ImageRes1000DpiCheckBox.Checked)
                    OptionsMask |= 16;
            }

            // These shared bits, 0x200 to 0x4000, are added in both modes and each needs its box
            // enabled and checked.
            if (RefineDryFingerCheckBox.Enabled && RefineDryFingerCheckBox.Checked)
                OptionsMask |= 0x0200;

            if (RefineFpContrastCleanBgCheckBox.Enabled && RefineFpContrastCleanBgCheckBox.Checked)
                OptionsMask |= 0x0800;

            if (cbDoNotCorrectAgeCreases.Enabled && cbDoNotCorrectAgeCreases.Checked)
                OptionsMask |= 0x1000;

            if (cbPaperInkPrint.Enabled && cbPaperInkPrint.Checked)
                OptionsMask |= 0x2000;

            if (cbJointFingerIsThumb.Enabled && cbJointFingerIsThumb.Checked)
                OptionsMask |= 0x4000;

            // Segment-as-bounding-box adds 0x8000 with no Enabled check; the missing-delta and
            // rolled top-corner boxes contribute no bit to this mask.
            if (cbSegmentAsBB.Checked)
                OptionsMask |= 0x8000;

            // An empty mask, 0, results when no counted box is checked.
            return OptionsMask;
        }

        /// <summary>
        /// Copies all six object capability flags onto their checkboxes; the combo handler calls
        /// the fast-with-segments handler afterward to reapply that box's overrides.
        /// </summary>
        void EnableOptionsCheckBox()
        {
            cbGetJointFingerBoundingBox.Enabled = ObjAllowsJointFingerBoundingBoxCalculation;
            cbGetMissingDeltaNumber.Enabled = ObjAllowsMissingDeltaCalculation;
            cbGetRolledFingerTopCornerPercent.Enabled = ObjAllowsRolledFingerTopCornerPercentCalculation;
            cbJointFingerIsThumb.Enabled = ObjAllowsJointFingerIsThumbOption;
            Check180RotationCheckBox.Enabled = ObjAllows180DegRotationCheck;
            IncompleteSlapDataGenerationCheckBox.Enabled = ObjAllowsIncompleteSlapDetection;
        }

        /// <summary>
        /// Maps the selected display string to an object code and capability flags, then refreshes
        /// which option boxes are enabled.
        /// </summary>
        private void ObjTypesCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The Equals calls below need a selected item; with none, ObjTypeStr is null and the
            // first comparison throws a NullReferenceException.
            string ObjTypeStr = (string)ObjTypesCombo.SelectedItem;

            // Resetting every flag first means each branch sets only the capabilities it supports,
            // so nothing carries over from the previous type.
            ObjAllows180DegRotationCheck = false;
            ObjAllowsMissingFingersMasking = false;
            ObjAllowsIncompleteSlapDetection = false;
            ObjAllowsJointFingerIsThumbOption = false;
            ObjAllowsMissingDeltaCalculation = false;
            ObjAllowsRolledFingerTopCornerPercentCalculation = false;
            ObjAllowsJointFingerBoundingBoxCalculation = false;
            // The missing-fingers group is enabled directly here and is left alone when no branch
            // matches.
            if (ObjTypeStr.Equals(ObjectTypes.Left_2_Str))
            {
                ObjAllowsMissingDeltaCalculation = true;
                MissingFingersGroupBox.Enabled = false;
                ObjToDetect = OBJECT_LT2;
                ObjAllows180DegRotationCheck = true;
            }
            else if (ObjTypeStr.Equals(ObjectTypes.Left_4_Str))
            {
                ObjAllowsMissingDeltaCalculation = true;
                MissingFingersGroupBox.Enabled = true;
                ObjAllowsMissingFingersMasking = true;
                ObjAllowsIncompleteSlapDetection = true;
                ObjToDetect = OBJECT_LT4;
            }
            else if (ObjTypeStr.Equals(ObjectTypes.Right_2_Str))
            {
                ObjAllowsMissingDeltaCalculation = true;
                MissingFingersGroupBox.Enabled = false;
                ObjToDetect = OBJECT_RT2;
                ObjAllows180DegRotationCheck = true;
            }
            else if (ObjTypeStr.Equals(ObjectTypes.Right_4_Str))
            {
                ObjAllowsMissingDeltaCalculation = true;
                MissingFingersGroupBox.Enabled = true;
                ObjAllowsMissingFingersMasking = true;
                ObjAllowsIncompleteSlapDetection = true;
                ObjToDetect = OBJECT_RT4;
            }
            else if (ObjTypeStr.Equals(ObjectTypes.Single_Str))
            {
                ObjAllowsMissingDeltaCalculation = true;
                ObjAllowsRolledFingerTopCornerPercentCalculation = true;
                MissingFingersGroupBox.Enabled = false;
                ObjToDetect = OBJECT_SINGLE;
                ObjAllows180DegRotationCheck = true;
            }
            else if (ObjTypeStr.Equals(ObjectTypes.Thmb_2_Str))
            {
                ObjAllowsMissingDeltaCalculation = true;
                MissingFingersGroupBox.Enabled = false;
                ObjAllowsIncompleteSlapDetection = true;
                ObjToDetect = OBJECT_THUMB2;
                ObjAllows180DegRotationCheck = true;
            }
            else if (ObjTypeStr.Equals(ObjectTypes.FlatSingle_Str))
            {
                ObjAllowsMissingDeltaCalculation = true;
                MissingFingersGroupBox.Enabled = false;
                ObjToDetect = OBJECT_FLAT_SINGLE;
                ObjAllows180DegRotationCheck = true;
            }
            else if (ObjTypeStr.Equals(ObjectTypes.Left_UpperPalm_Str))
            {
                MissingFingersGroupBox.Enabled = true;
                ObjToDetect = OBJECT_LEFT_PALM_UPPER_REGION;
            }
            else if (ObjTypeStr.Equals(ObjectTypes.Right_UpperPalm_Str))
            {
                MissingFingersGroupBox.Enabled = true;
                ObjToDetect = OBJECT_RIGHT_PALM_UPPER_REGION;
            }                
            else if (ObjTypeStr.Equals(ObjectTypes.Left_LowerPalm_Str))
            {
                MissingFingersGroupBox.Enabled = false;
                ObjToDetect = OBJECT_LEFT_LOWER_PALM;
            }
            else if (ObjTypeStr.Equals(ObjectTypes.Right_LowerPalm_Str))
            {
                MissingFingersGroupBox.Enabled = false;
                ObjToDetect = OBJECT_RIGHT_LOWER_PALM;
            }
            else if (ObjTypeStr.Equals(ObjectTypes.Left_WriterPalm_Str))
            {
                MissingFingersGroupBox.Enabled = false;
                ObjToDetect = OBJECT_LEFT_WRITER_PALM;
            }
            else if (ObjTypeStr.Equals(ObjectTypes.Right_WriterPalm_Str))
            {
                MissingFingersGroupBox.Enabled = false;
                ObjToDetect = OBJECT_RIGHT_WRITER_PALM;
            }
            else if (ObjTypeStr.Equals(ObjectTypes.Left_Thenar_Str))
            {
                MissingFingersGroupBox.Enabled = false;
                ObjToDetect = OBJECT_LEFT_THENAR;
            }
            else if (ObjTypeStr.Equals(ObjectTypes.Right_Thenar_Str))
            {
                MissingFingersGroupBox.Enabled = false;
                ObjToDetect = OBJECT_RIGHT_THENAR;
            }
            else if (ObjTypeStr.Equals(ObjectTypes.Joint_FV1_Str))
            {
                ObjAllowsJointFingerBoundingBoxCalculation = true;
                ObjAllowsRolledFingerTopCornerPercentCalculation = true;
                ObjAllowsJointFingerIsThumbOption = true;
                MissingFingersGroupBox.Enabled = false;
                ObjToDetect = OBJECT_JOINT_FV1;
            }
            else if (ObjTypeStr.Equals(ObjectTypes.Joint_FV2_Str))
            {
                ObjAllowsJointFingerBoundingBoxCalculation = true;
                ObjAllowsJointFingerIsThumbOption = true;
                MissingFingersGroupBox.Enabled = false;
                ObjToDetect = OBJECT_JOINT_FV2;
            }
            else if (ObjTypeStr.Equals(ObjectTypes.Joint_FV3_Str))
            {
                ObjAllowsJointFingerBoundingBoxCalculation = true;
                ObjAllowsJointFingerIsThumbOption = true;
                MissingFingersGroupBox.Enabled = false;
                ObjToDetect = OBJECT_JOINT_FV3;
            }
            else if (ObjTypeStr.Equals(ObjectTypes.Joint_FV4_Str))
            {
                ObjAllowsJointFingerBoundingBoxCalculation = true;
                ObjAllowsJointFingerIsThumbOption = true;
                MissingFingersGroupBox.Enabled = false;
                ObjToDetect = OBJECT_JOINT_FV4;
            }
            else if (ObjTypeStr.Equals(ObjectTypes.Rolled_Tip_Str))
            {
                MissingFingersGroupBox.Enabled = false;
                ObjToDetect = OBJECT_ROLLED_FINGER_TIP;
            }

            // Both calls are needed in this order: the first sets each box from its flag, the
            // second disables the 180-degree, joint-box and incomplete-slap boxes again if
            // fast-with-segments is checked.
            EnableOptionsCheckBox();
            FastProcessWithSegmentCheckBox_CheckedChanged(null, null);
        }

        /// <summary>
        /// Checking Fast Process switches the form to the fast branch of GetProcessOptions by
        /// disabling the slow-only boxes; unchecking turns them back on, subject to the object
        /// flags.
        /// </summary>
        private void FastProcessCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Fast Proccess does not use most of Image Processing Checkboxes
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
        /// When this box is unchecked, the 180-degree, joint bounding-box and incomplete slap boxes
        /// go back to what the current object type allows.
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
                // Unchecked, each box simply follows its object flag, even if Fast Process has
                // switched slow options off.
                Check180RotationCheckBox.Enabled = ObjAllows180DegRotationCheck;
                cbGetJointFingerBoundingBox.Enabled = ObjAllowsJointFingerBoundingBoxCalculation;
                IncompleteSlapDataGenerationCheckBox.Enabled = ObjAllowsIncompleteSlapDetection;
            }
        }

        /// <summary>
        /// Fits an image of imsx by imsy pixels into the original box while keeping its aspect
        /// ratio, writing the result through pbSize and pbLocation.
        /// </summary>
        void CalculatePaintBoxSizeAndLocation(UInt32 imsx, UInt32 imsy, Size pbOriginalSize, Point pbOriginalPoint, ref Size pbSize, ref Point pbLocation)
        {
            // Equal sides keep the original box unchanged.
            if (imsx == imsy) // Square
            {
                pbLocation = pbOriginalPoint;
                pbSize = pbOriginalSize;
            }
            else
            {
                // A wider image keeps full width and the original top-left corner, and only the
                // height shrinks; the box is not re-centred vertically.
                if (imsx > imsy) // Horizontal
                {
                    pbLocation = pbOriginalPoint;

                    double boxWidth = pbOriginalSize.Width;
                    // For an 800 x 500 image in a 400 x 400 box: 400 * 500 / 800 = 250, giving a
                    // 400 x 250 box.
                    double boxHeight = pbOriginalSize.Height * (((double)imsy) / ((double)imsx));

                    pbSize.Width = (int)boxWidth;
                    pbSize.Height = (int)boxHeight;
                }
                else // Vertical
                {
                    double sx = pbOriginalSize.Width;
                    double sy = pbOriginalSize.Height;

                    double pox = pbOriginalPoint.X;
                    double poy = pbOriginalPoint.Y;

                    // A taller image keeps full height and narrows the width: for 500 x 800 in a
                    // 400 x 400 box, 500 / 800 * 400 = 250.
                    double boxWidth = (double)imsx / (double)imsy * sx;
                    double boxHeight = sy;

                    pbSize.Width = (int)boxWidth;
                    pbSize.Height = (int)boxHeight;

                    // Centres the narrower box horizontally: with the box at (12, 34), x = (400 -
                    // 250) * 0.5 + 12 = 87, y stays 34.
                    pbLocation.X = (int)((sx - boxWidth) * 0.5 + pox);
                    pbLocation.Y = (int)poy;
                }
            }
        }

        /// <summary>
        /// Draws the palm-region boxes and each detected segment's boxes over the picture box,
        /// scaling image-pixel coordinates separately on each axis.
        /// </summary>
        private void FingerprintPictureBox_Paint(object sender, PaintEventArgs e)
        {
            if (ReadyForPaint)
            {
                // Assumes the picture box holds a Bitmap whenever ReadyForPaint is true; the cast
                // throws otherwise.
                Bitmap curBitmap = (Bitmap)FingerprintPictureBox.Image;
                double pbsx = (float)(FingerprintPictureBox.Width);
                // Zoom is picture-box size over bitmap size, for example 400 / 800 = 0.5, so an
                // image x of 100 is drawn at 50.
                float zoomx = (float)(pbsx / (float)curBitmap.Width);
                double pbsy = (float)(FingerprintPictureBox.Height);
                float zoomy = (float)(pbsy / (float)curBitmap.Height);

                // A box with any coordinate at 0 or below is skipped, so a zero value means no
                // box.
                if ((PalmPrintInterdigitalAreaBBL > 0) && (PalmPrintInterdigitalAreaBBR > 0) && (PalmPrintInterdigitalAreaBBT > 0)
                    && (PalmPrintInterdigitalAreaBBB > 0))
                {
                    float bbl = PalmPrintInterdigitalAreaBBL * zoomx;
                    float bbt = PalmPrintInterdigitalAreaBBT * zoomy;
                    float bbw = (PalmPrintInterdigitalAreaBBR - PalmPrintInterdigitalAreaBBL) * zoomx;
                    float bbh = (PalmPrintInterdigitalAreaBBB - PalmPrintInterdigitalAreaBBT) * zoomy;
                    Pen palmRectPen = new Pen(Color.Aquamarine, 3);
                    e.Graphics.DrawRectangle(palmRectPen, bbl, bbt, bbw, bbh);
                    palmRectPen.Dispose();
                }

                if ((UpperPalmFingerPhalangesBBL > 0) && (UpperPalmFingerPhalangesBBR > 0) && (UpperPalmFingerPhalangesBBT > 0)
                    && (UpperPalmFingerPhalangesBBB > 0))
                {
                    float bbl = UpperPalmFingerPhalangesBBL * zoomx;
                    float bbt = UpperPalmFingerPhalangesBBT * zoomy;
                    float bbw = (UpperPalmFingerPhalangesBBR - UpperPalmFingerPhalangesBBL) * zoomx;
                    float bbh = (UpperPalmFingerPhalangesBBB - UpperPalmFingerPhalangesBBT) * zoomy;
                    Pen palmRectPen = new Pen(Color.Fuchsia, 3);
                    e.Graphics.DrawRectangle(palmRectPen, bbl, bbt, bbw, bbh);
                    palmRectPen.Dispose();
                }

                // Draws one rectangle per segment using that segment's legend colour; i must stay
                // below the four-slot array length.
                for (int i = 0; i < NumberOfSegmentsDetected; i++)
                {
                    // Segmentation BB
                    float bbl = BBL[i] * zoomx;
                    float bbt = BBT[i] * zoomy;
                    float bbw = (BBR[i] - BBL[i]) * zoomx;
                    float bbh = (BBB[i] - BBT[i]) * zoomy;
                    // One pen per segment is shared by its main box and both extra boxes, then
                    // released at the end of the iteration.
                    Pen fPen = new Pen(FingerColorForLegenda[i], 3);
                    e.Graphics.DrawRectangle(fPen, bbl, bbt, bbw, bbh);

                    // The extra boxes appear only when the joint-finger box is both enabled and
                    // checked, so switching object type or fast-with-segments can hide them.
                    if (cbGetJointFingerBoundingBox.Enabled && cbGetJointFingerBoundingBox.Checked)
                    {
                        float l1l = mBBL[i] * zoomx;
                        float t1l = mBBT[i] * zoomy;
                        float w1l = (mBBR[i] - mBBL[i]) * zoomx;
                        float h1l = (mBBB[i] - mBBT[i]) * zoomy;
                        // Scaled values are computed for every segment, but the rectangle is drawn
                        // only when all four raw values are above zero.
                        if (mBBL[i] > 0 && mBBT[i] > 0 && mBBR[i] > 0 && mBBB[i] > 0)
                            e.Graphics.DrawRectangle(fPen, l1l, t1l, w1l, h1l);

                        float l2l = pBBL[i] * zoomx;
                        float t2l = pBBT[i] * zoomy;
                        float w2l = (pBBR[i] - pBBL[i]) * zoomx;
                        float h2l = (pBBB[i] - pBBT[i]) * zoomy;
                        if (pBBL[i] > 0 && pBBT[i] > 0 && pBBR[i] > 0 && pBBB[i] > 0)
                            e.Graphics.DrawRectangle(fPen, l2l, t2l, w2l, h2l);
                    }
                    fPen.Dispose();
                }
            }
        }

        /// <summary>
        /// True for both lower-palm and both upper-palm-region codes; false for every other code,
        /// including 0.
        /// </summary>
        private bool ObjectAllowsPalmPrintInterdigitalAreaBoundingBoxCalculation(uint ObjId)
        {
            if (ObjId == OBJECT_LEFT_LOWER_PALM ||
                ObjId == OBJECT_RIGHT_LOWER_PALM ||
                ObjId == OBJECT_LEFT_PALM_UPPER_REGION ||
                ObjId == OBJECT_RIGHT_PALM_UPPER_REGION)
                return true;
            else
                return false;
        }

        /// <summary>
        /// True only for the two upper-palm-region codes, which therefore pass both this check and
        /// the one above.
        /// </summary>
        private bool ObjectAllowsUpperPalmFingerPhalangesBoundingBoxCalculation(uint ObjId)
        {
            if (ObjId == OBJECT_LEFT_PALM_UPPER_REGION ||
                ObjId == OBJECT_RIGHT_PALM_UPPER_REGION)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Checking incomplete-slap generation disables the missing-fingers group; unchecking
        /// restores it only if the current object type allows masking.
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
        /// Checking this forces the dry-finger refine box on, so the mask then carries 0x1000
        /// together with 0x200; unchecking leaves the refine box as it is.
        /// </summary>
        private void cbDoNotCorrectAgeCreases_CheckedChanged(object sender, EventArgs e)
        {
            if (cbDoNotCorrectAgeCreases.Checked)
            {
                RefineDryFingerCheckBox.Checked = true;
            }
        }

        private void bBatchProcess_Click(object sender, EventArgs e)
        {

        }
    }
}
