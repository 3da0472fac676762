namespace TestGBFIR_GUI_CS
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.OpenImageFileButton = new System.Windows.Forms.Button();
            this.OpenFIRButton = new System.Windows.Forms.Button();
            this.StorageOptionsComboBox = new System.Windows.Forms.ComboBox();
            this.MessagesListBox = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // OpenImageFileButton
            // 
            this.OpenImageFileButton.Location = new System.Drawing.Point(13, 13);
            this.OpenImageFileButton.Name = "OpenImageFileButton";
            this.OpenImageFileButton.Size = new System.Drawing.Size(75, 23);
            this.OpenImageFileButton.TabIndex = 0;
            this.OpenImageFileButton.Text = "Create FIR";
            this.OpenImageFileButton.UseVisualStyleBackColor = true;
            this.OpenImageFileButton.Click += new System.EventHandler(this.OpenImageFileButton_Click);
            // 
            // OpenFIRButton
            // 
            this.OpenFIRButton.Location = new System.Drawing.Point(13, 56);
            this.OpenFIRButton.Name = "OpenFIRButton";
            this.OpenFIRButton.Size = new System.Drawing.Size(75, 23);
            this.OpenFIRButton.TabIndex = 1;
            this.OpenFIRButton.Text = "Read FIR";
            this.OpenFIRButton.UseVisualStyleBackColor = true;
            this.OpenFIRButton.Click += new System.EventHandler(this.OpenFIRButton_Click);
            // 
            // StorageOptionsComboBox
            // 
            this.StorageOptionsComboBox.FormattingEnabled = true;
            this.StorageOptionsComboBox.Location = new System.Drawing.Point(223, 14);
            this.StorageOptionsComboBox.Name = "StorageOptionsComboBox";
            this.StorageOptionsComboBox.Size = new System.Drawing.Size(170, 21);
            this.StorageOptionsComboBox.TabIndex = 2;
            // 
            // MessagesListBox
            // 
            this.MessagesListBox.FormattingEnabled = true;
            this.MessagesListBox.HorizontalScrollbar = true;
            this.MessagesListBox.Location = new System.Drawing.Point(13, 110);
            this.MessagesListBox.Name = "MessagesListBox";
            this.MessagesListBox.Size = new System.Drawing.Size(380, 381);
            this.MessagesListBox.TabIndex = 3;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(432, 517);
            this.Controls.Add(this.MessagesListBox);
            this.Controls.Add(this.StorageOptionsComboBox);
            this.Controls.Add(this.OpenFIRButton);
            this.Controls.Add(this.OpenImageFileButton);
            this.Name = "Form1";
            this.Text = "Form1";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button OpenImageFileButton;
        private System.Windows.Forms.Button OpenFIRButton;
        private System.Windows.Forms.ComboBox StorageOptionsComboBox;
        private System.Windows.Forms.ListBox MessagesListBox;
    }
}
