namespace IxmeZaExample_Cs
{
    partial class IxmeZaExample_CsMainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IxmeZaExample_CsMainForm));
            this.LoadImageButton = new System.Windows.Forms.Button();
            this.FingerprintPictureBox = new System.Windows.Forms.PictureBox();
            this.UserMessagesListBox = new System.Windows.Forms.ListBox();
            this.ProcessButton = new System.Windows.Forms.Button();
            this.FastProcessCheckBox = new System.Windows.Forms.CheckBox();
            this.HaloCheckBox = new System.Windows.Forms.CheckBox();
            this.RotationCheckBox = new System.Windows.Forms.CheckBox();
            this.DeleteFingersCheckBox = new System.Windows.Forms.CheckBox();
            this.PalmQualCheckBox = new System.Windows.Forms.CheckBox();
            this.ImageRes1000DpiCheckBox = new System.Windows.Forms.CheckBox();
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
            this.Check180RotationCheckBox = new System.Windows.Forms.CheckBox();
            this.FastProcessWithSegmentCheckBox = new System.Windows.Forms.CheckBox();
            this.LeftRightCheckBox = new System.Windows.Forms.CheckBox();
            this.ObjTypesCombo = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.MissingFingersGroupBox = new System.Windows.Forms.GroupBox();
            this.MiddleCheckBox = new System.Windows.Forms.CheckBox();
            this.LittleCheckBox = new System.Windows.Forms.CheckBox();
            this.RingCheckBox = new System.Windows.Forms.CheckBox();
            this.IndexCheckBox = new System.Windows.Forms.CheckBox();
            this.bBatchProcess = new System.Windows.Forms.Button();
            this.RefineWetFingerCheckBox = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.FingerprintPictureBox)).BeginInit();
            this.ImageProcessGroupBox.SuspendLayout();
            this.MissingFingersGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // LoadImageButton
            // 
            this.LoadImageButton.Location = new System.Drawing.Point(468, 22);
            this.LoadImageButton.Name = "LoadImageButton";
            this.LoadImageButton.Size = new System.Drawing.Size(116, 34);
            this.LoadImageButton.TabIndex = 0;
            this.LoadImageButton.Text = "Load Image";
            this.LoadImageButton.UseVisualStyleBackColor = true;
            this.LoadImageButton.Click += new System.EventHandler(this.LoadImageButton_Click);
            // 
            // FingerprintPictureBox
            // 
            this.FingerprintPictureBox.Location = new System.Drawing.Point(12, 22);
            this.FingerprintPictureBox.Name = "FingerprintPictureBox";
            this.FingerprintPictureBox.Size = new System.Drawing.Size(433, 433);
            this.FingerprintPictureBox.TabIndex = 1;
            this.FingerprintPictureBox.TabStop = false;
            this.FingerprintPictureBox.Paint += new System.Windows.Forms.PaintEventHandler(this.FingerprintPictureBox_Paint);
            // 
            // UserMessagesListBox
            // 
            this.UserMessagesListBox.FormattingEnabled = true;
            this.UserMessagesListBox.HorizontalScrollbar = true;
            this.UserMessagesListBox.Location = new System.Drawing.Point(604, 22);
            this.UserMessagesListBox.Name = "UserMessagesListBox";
            this.UserMessagesListBox.Size = new System.Drawing.Size(348, 433);
            this.UserMessagesListBox.TabIndex = 2;
            // 
            // ProcessButton
            // 
            this.ProcessButton.Location = new System.Drawing.Point(468, 368);
            this.ProcessButton.Name = "ProcessButton";
            this.ProcessButton.Size = new System.Drawing.Size(116, 33);
            this.ProcessButton.TabIndex = 3;
            this.ProcessButton.Text = "Process";
            this.ProcessButton.UseVisualStyleBackColor = true;
            this.ProcessButton.Click += new System.EventHandler(this.ProcessButton_Click);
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
            // DeleteFingersCheckBox
            // 
            this.DeleteFingersCheckBox.AutoSize = true;
            this.DeleteFingersCheckBox.Location = new System.Drawing.Point(194, 25);
            this.DeleteFingersCheckBox.Name = "DeleteFingersCheckBox";
            this.DeleteFingersCheckBox.Size = new System.Drawing.Size(94, 17);
            this.DeleteFingersCheckBox.TabIndex = 7;
            this.DeleteFingersCheckBox.Text = "Delete Fingers";
            this.DeleteFingersCheckBox.UseVisualStyleBackColor = true;
            // 
            // PalmQualCheckBox
            // 
            this.PalmQualCheckBox.AutoSize = true;
            this.PalmQualCheckBox.Location = new System.Drawing.Point(194, 48);
            this.PalmQualCheckBox.Name = "PalmQualCheckBox";
            this.PalmQualCheckBox.Size = new System.Drawing.Size(84, 17);
            this.PalmQualCheckBox.TabIndex = 8;
            this.PalmQualCheckBox.Text = "Palm Quality";
            this.PalmQualCheckBox.UseVisualStyleBackColor = true;
            // 
            // ImageRes1000DpiCheckBox
            // 
            this.ImageRes1000DpiCheckBox.AutoSize = true;
            this.ImageRes1000DpiCheckBox.Location = new System.Drawing.Point(194, 71);
            this.ImageRes1000DpiCheckBox.Name = "ImageRes1000DpiCheckBox";
            this.ImageRes1000DpiCheckBox.Size = new System.Drawing.Size(69, 17);
            this.ImageRes1000DpiCheckBox.TabIndex = 9;
            this.ImageRes1000DpiCheckBox.Text = "1000 Dpi";
            this.ImageRes1000DpiCheckBox.UseVisualStyleBackColor = true;
            // 
            // ImageProcessGroupBox
            // 
            this.ImageProcessGroupBox.Controls.Add(this.RefineWetFingerCheckBox);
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
            this.ImageProcessGroupBox.Location = new System.Drawing.Point(12, 461);
            this.ImageProcessGroupBox.Name = "ImageProcessGroupBox";
            this.ImageProcessGroupBox.Size = new System.Drawing.Size(940, 163);
            this.ImageProcessGroupBox.TabIndex = 10;
            this.ImageProcessGroupBox.TabStop = false;
            this.ImageProcessGroupBox.Text = "Image Process Options";
            // 
            // cbSegmentAsBB
            // 
            this.cbSegmentAsBB.AutoSize = true;
            this.cbSegmentAsBB.Location = new System.Drawing.Point(579, 94);
            this.cbSegmentAsBB.Name = "cbSegmentAsBB";
            this.cbSegmentAsBB.Size = new System.Drawing.Size(200, 17);
            this.cbSegmentAsBB.TabIndex = 30;
            this.cbSegmentAsBB.Text = "Limit Segment Size To Bounding Box";
            this.cbSegmentAsBB.UseVisualStyleBackColor = true;
            // 
            // cbGetJointFingerBoundingBox
            // 
            this.cbGetJointFingerBoundingBox.AutoSize = true;
            this.cbGetJointFingerBoundingBox.Location = new System.Drawing.Point(579, 71);
            this.cbGetJointFingerBoundingBox.Name = "cbGetJointFingerBoundingBox";
            this.cbGetJointFingerBoundingBox.Size = new System.Drawing.Size(169, 17);
            this.cbGetJointFingerBoundingBox.TabIndex = 29;
            this.cbGetJointFingerBoundingBox.Text = "Get Joint Finger Bounding Box";
            this.cbGetJointFingerBoundingBox.UseVisualStyleBackColor = true;
            // 
            // cbGetRolledFingerTopCornerPercent
            // 
            this.cbGetRolledFingerTopCornerPercent.AutoSize = true;
            this.cbGetRolledFingerTopCornerPercent.Location = new System.Drawing.Point(579, 48);
            this.cbGetRolledFingerTopCornerPercent.Name = "cbGetRolledFingerTopCornerPercent";
            this.cbGetRolledFingerTopCornerPercent.Size = new System.Drawing.Size(187, 17);
            this.cbGetRolledFingerTopCornerPercent.TabIndex = 28;
            this.cbGetRolledFingerTopCornerPercent.Text = "Get Rolled Fill Top Corner Percent";
            this.cbGetRolledFingerTopCornerPercent.UseVisualStyleBackColor = true;
            // 
            // cbGetMissingDeltaNumber
            // 
            this.cbGetMissingDeltaNumber.AutoSize = true;
            this.cbGetMissingDeltaNumber.Location = new System.Drawing.Point(579, 25);
            this.cbGetMissingDeltaNumber.Name = "cbGetMissingDeltaNumber";
            this.cbGetMissingDeltaNumber.Size = new System.Drawing.Size(149, 17);
            this.cbGetMissingDeltaNumber.TabIndex = 27;
            this.cbGetMissingDeltaNumber.Text = "Get Missing Delta Number";
            this.cbGetMissingDeltaNumber.UseVisualStyleBackColor = true;
            // 
            // cbJointFingerIsThumb
            // 
            this.cbJointFingerIsThumb.AutoSize = true;
            this.cbJointFingerIsThumb.Location = new System.Drawing.Point(579, 117);
            this.cbJointFingerIsThumb.Name = "cbJointFingerIsThumb";
            this.cbJointFingerIsThumb.Size = new System.Drawing.Size(127, 17);
            this.cbJointFingerIsThumb.TabIndex = 26;
            this.cbJointFingerIsThumb.Text = "Joint Finger Is Thumb";
            this.cbJointFingerIsThumb.UseVisualStyleBackColor = true;
            // 
            // cbPaperInkPrint
            // 
            this.cbPaperInkPrint.AutoSize = true;
            this.cbPaperInkPrint.Location = new System.Drawing.Point(383, 117);
            this.cbPaperInkPrint.Name = "cbPaperInkPrint";
            this.cbPaperInkPrint.Size = new System.Drawing.Size(96, 17);
            this.cbPaperInkPrint.TabIndex = 25;
            this.cbPaperInkPrint.Text = "Paper Ink Print";
            this.cbPaperInkPrint.UseVisualStyleBackColor = true;
            // 
            // cbDoNotCorrectAgeCreases
            // 
            this.cbDoNotCorrectAgeCreases.AutoSize = true;
            this.cbDoNotCorrectAgeCreases.Location = new System.Drawing.Point(383, 94);
            this.cbDoNotCorrectAgeCreases.Name = "cbDoNotCorrectAgeCreases";
            this.cbDoNotCorrectAgeCreases.Size = new System.Drawing.Size(155, 17);
            this.cbDoNotCorrectAgeCreases.TabIndex = 24;
            this.cbDoNotCorrectAgeCreases.Text = "Do not correct age creases";
            this.cbDoNotCorrectAgeCreases.UseVisualStyleBackColor = true;
            this.cbDoNotCorrectAgeCreases.CheckedChanged += new System.EventHandler(this.cbDoNotCorrectAgeCreases_CheckedChanged);
            // 
            // RefineFpContrastCleanBgCheckBox
            // 
            this.RefineFpContrastCleanBgCheckBox.AutoSize = true;
            this.RefineFpContrastCleanBgCheckBox.Location = new System.Drawing.Point(383, 71);
            this.RefineFpContrastCleanBgCheckBox.Name = "RefineFpContrastCleanBgCheckBox";
            this.RefineFpContrastCleanBgCheckBox.Size = new System.Drawing.Size(181, 17);
            this.RefineFpContrastCleanBgCheckBox.TabIndex = 15;
            this.RefineFpContrastCleanBgCheckBox.Text = "Refine FP contrast and Clean Bg";
            this.RefineFpContrastCleanBgCheckBox.UseVisualStyleBackColor = true;
            // 
            // RefineDryFingerCheckBox
            // 
            this.RefineDryFingerCheckBox.AutoSize = true;
            this.RefineDryFingerCheckBox.Location = new System.Drawing.Point(383, 25);
            this.RefineDryFingerCheckBox.Name = "RefineDryFingerCheckBox";
            this.RefineDryFingerCheckBox.Size = new System.Drawing.Size(160, 17);
            this.RefineDryFingerCheckBox.TabIndex = 14;
            this.RefineDryFingerCheckBox.Text = "Refine Dry Fingerprint Image";
            this.RefineDryFingerCheckBox.UseVisualStyleBackColor = true;
            // 
            // IncompleteSlapDataGenerationCheckBox
            // 
            this.IncompleteSlapDataGenerationCheckBox.AutoSize = true;
            this.IncompleteSlapDataGenerationCheckBox.Location = new System.Drawing.Point(194, 115);
            this.IncompleteSlapDataGenerationCheckBox.Name = "IncompleteSlapDataGenerationCheckBox";
            this.IncompleteSlapDataGenerationCheckBox.Size = new System.Drawing.Size(151, 17);
            this.IncompleteSlapDataGenerationCheckBox.TabIndex = 13;
            this.IncompleteSlapDataGenerationCheckBox.Text = "Incomplete Slap Data Gen";
            this.IncompleteSlapDataGenerationCheckBox.UseVisualStyleBackColor = true;
            this.IncompleteSlapDataGenerationCheckBox.CheckedChanged += new System.EventHandler(this.IncompleteSlapDataGenerationCheckBox_CheckedChanged);
            // 
            // Check180RotationCheckBox
            // 
            this.Check180RotationCheckBox.AutoSize = true;
            this.Check180RotationCheckBox.Location = new System.Drawing.Point(194, 92);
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
            // ObjTypesCombo
            // 
            this.ObjTypesCombo.FormattingEnabled = true;
            this.ObjTypesCombo.Location = new System.Drawing.Point(468, 84);
            this.ObjTypesCombo.Name = "ObjTypesCombo";
            this.ObjTypesCombo.Size = new System.Drawing.Size(116, 21);
            this.ObjTypesCombo.TabIndex = 11;
            this.ObjTypesCombo.SelectedIndexChanged += new System.EventHandler(this.ObjTypesCombo_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(465, 59);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(70, 13);
            this.label1.TabIndex = 12;
            this.label1.Text = "Objects Type";
            // 
            // MissingFingersGroupBox
            // 
            this.MissingFingersGroupBox.Controls.Add(this.MiddleCheckBox);
            this.MissingFingersGroupBox.Controls.Add(this.LittleCheckBox);
            this.MissingFingersGroupBox.Controls.Add(this.RingCheckBox);
            this.MissingFingersGroupBox.Controls.Add(this.IndexCheckBox);
            this.MissingFingersGroupBox.Location = new System.Drawing.Point(468, 132);
            this.MissingFingersGroupBox.Name = "MissingFingersGroupBox";
            this.MissingFingersGroupBox.Size = new System.Drawing.Size(116, 215);
            this.MissingFingersGroupBox.TabIndex = 13;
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
            // bBatchProcess
            // 
            this.bBatchProcess.Location = new System.Drawing.Point(468, 422);
            this.bBatchProcess.Name = "bBatchProcess";
            this.bBatchProcess.Size = new System.Drawing.Size(116, 33);
            this.bBatchProcess.TabIndex = 14;
            this.bBatchProcess.Text = "Batch Process";
            this.bBatchProcess.UseVisualStyleBackColor = true;
            this.bBatchProcess.Click += new System.EventHandler(this.bBatchProcess_Click);
            // 
            // RefineWetFingerCheckBox
            // 
            this.RefineWetFingerCheckBox.AutoSize = true;
            this.RefineWetFingerCheckBox.Location = new System.Drawing.Point(383, 48);
            this.RefineWetFingerCheckBox.Name = "RefineWetFingerCheckBox";
            this.RefineWetFingerCheckBox.Size = new System.Drawing.Size(164, 17);
            this.RefineWetFingerCheckBox.TabIndex = 31;
            this.RefineWetFingerCheckBox.Text = "Refine Wet Fingerprint Image";
            this.RefineWetFingerCheckBox.UseVisualStyleBackColor = true;
            // 
            // IxmeZaExample_CsMainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(976, 664);
            this.Controls.Add(this.bBatchProcess);
            this.Controls.Add(this.MissingFingersGroupBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ObjTypesCombo);
            this.Controls.Add(this.ImageProcessGroupBox);
            this.Controls.Add(this.ProcessButton);
            this.Controls.Add(this.UserMessagesListBox);
            this.Controls.Add(this.FingerprintPictureBox);
            this.Controls.Add(this.LoadImageButton);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "IxmeZaExample_CsMainForm";
            this.Text = "IxmeZa DEMO";
            ((System.ComponentModel.ISupportInitialize)(this.FingerprintPictureBox)).EndInit();
            this.ImageProcessGroupBox.ResumeLayout(false);
            this.ImageProcessGroupBox.PerformLayout();
            this.MissingFingersGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button LoadImageButton;
        private System.Windows.Forms.PictureBox FingerprintPictureBox;
        private System.Windows.Forms.ListBox UserMessagesListBox;
        private System.Windows.Forms.Button ProcessButton;
        private System.Windows.Forms.CheckBox FastProcessCheckBox;
        private System.Windows.Forms.CheckBox HaloCheckBox;
        private System.Windows.Forms.CheckBox RotationCheckBox;
        private System.Windows.Forms.CheckBox DeleteFingersCheckBox;
        private System.Windows.Forms.CheckBox PalmQualCheckBox;
        private System.Windows.Forms.CheckBox ImageRes1000DpiCheckBox;
        private System.Windows.Forms.GroupBox ImageProcessGroupBox;
        private System.Windows.Forms.ComboBox ObjTypesCombo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox LeftRightCheckBox;
        private System.Windows.Forms.GroupBox MissingFingersGroupBox;
        private System.Windows.Forms.CheckBox IndexCheckBox;
        private System.Windows.Forms.CheckBox MiddleCheckBox;
        private System.Windows.Forms.CheckBox RingCheckBox;
        private System.Windows.Forms.CheckBox FastProcessWithSegmentCheckBox;
        protected System.Windows.Forms.CheckBox LittleCheckBox;
        private System.Windows.Forms.CheckBox Check180RotationCheckBox;
        private System.Windows.Forms.CheckBox IncompleteSlapDataGenerationCheckBox;
        private System.Windows.Forms.CheckBox RefineDryFingerCheckBox;
        private System.Windows.Forms.CheckBox RefineFpContrastCleanBgCheckBox;
        private System.Windows.Forms.CheckBox cbGetJointFingerBoundingBox;
        private System.Windows.Forms.CheckBox cbGetRolledFingerTopCornerPercent;
        private System.Windows.Forms.CheckBox cbGetMissingDeltaNumber;
        private System.Windows.Forms.CheckBox cbJointFingerIsThumb;
        private System.Windows.Forms.CheckBox cbPaperInkPrint;
        private System.Windows.Forms.CheckBox cbDoNotCorrectAgeCreases;
        private System.Windows.Forms.CheckBox cbSegmentAsBB;
        private System.Windows.Forms.Button bBatchProcess;
        private System.Windows.Forms.CheckBox RefineWetFingerCheckBox;
    }
}
