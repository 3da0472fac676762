using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;


namespace BrilaTec
{
    partial class WsqExampleMainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.PictureBox pbImageToShow;
        private System.Windows.Forms.Button bCompress;
        private System.Windows.Forms.Button bUncompress;

        public WsqExampleMainForm()
        {
            InitializeComponent();

            this.saveUncompressedImageToolStripMenuItem.Enabled = false;

            //CREATE A TEST IMAGE BITMAP: 100 x 100 with pixel value = i % 255
            int w = 100;
            int step = 1;
            byte[] dataToTest = new byte[w * w];
            for (int i = 0; i < dataToTest.Length; i++)
            {
                dataToTest[i] = (byte)((i * step) % 255);
            }
            Bitmap bmp = LoadBmpFromByteArray(dataToTest, w, w);
            SetupImagePbFromBitmap(bmp);
        }//end-constructor

        private void EliminateStrideDistorsion(byte[] ImgBuffer, int bmpW, int bmpS, out int newWidth)
        {
            newWidth = (bmpW / 4) * 4;

            if (bmpW > bmpS)
            {
                //no need to eliminate the distorsion
                return;
            }
            
            int i = 0;
            int j = 0;

            while (((i + bmpS) <= ImgBuffer.Length))
            {
                System.Array.Copy(ImgBuffer, i, ImgBuffer, j, newWidth);
                i += bmpS;
                j += newWidth;
            }//end_while

        }//end_EliminateStrideDistorsion

        private Bitmap LoadBmpFromByteArray(byte[] rgbValues, int width, int height)
        {
            if ((rgbValues.Length <= 0))
            {
                System.Windows.Forms.MessageBox.Show("LoadBmpFromByteArray: not valid rgbValues input parameter");
                return null;
            }

            if ((rgbValues.Length < (width * height)))
            {
                System.Windows.Forms.MessageBox.Show("LoadBmpFromByteArray: rgbValues input parameter < width * height");
                return null;
            }

            if ((width % 4) != 0)
            {
                System.Windows.Forms.MessageBox.Show("LoadBmpFromByteArray: width must be divisible by 4");
                return null;
            }

            Bitmap bmp = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format8bppIndexed);
            System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height);
            
            System.Drawing.Imaging.BitmapData bmpData = bmp.LockBits(rect, System.Drawing.Imaging.ImageLockMode.ReadWrite, bmp.PixelFormat);
            System.IntPtr ptr = bmpData.Scan0;

            System.Runtime.InteropServices.Marshal.Copy(rgbValues, 0, ptr, (width * height));

            bmp.UnlockBits(bmpData);

            //intialize palette           
            System.Drawing.Imaging.ColorPalette bmpPalette = bmp.Palette;

            for (int i = 0; (i < bmpPalette.Entries.Length); i++)
            {
                bmpPalette.Entries[i] = Color.FromArgb(255, i, i, i);
            }

            bmp.Palette = bmpPalette;

            return bmp;
        }//end-LoadBmpFromByteArray

        private Bitmap LoadBmpFromFile(string fn)
        {
            if ((fn != null))
            {
                if (fn != "")
                {
                    Bitmap bitmap = new Bitmap(fn);

                    if ((bitmap != null) && (bitmap.PixelFormat == System.Drawing.Imaging.PixelFormat.Format8bppIndexed))
                    {
                        System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height);
                        System.Drawing.Imaging.BitmapData bitmapData = bitmap.LockBits(rect, System.Drawing.Imaging.ImageLockMode.ReadWrite, bitmap.PixelFormat);
                        
                        if ((bitmapData.Stride != bitmap.Width))
                        {
                            IntPtr ptr = bitmapData.Scan0;
                            int bytes = (bitmapData.Stride * bitmap.Height);
                            byte[] rgbValues = new byte[bytes];

                            System.Runtime.InteropServices.Marshal.Copy(ptr, rgbValues, 0, bytes);

                            int newWidth = 0;
                            EliminateStrideDistorsion(rgbValues, bitmap.Width, bitmapData.Stride, out newWidth);
                            System.Runtime.InteropServices.Marshal.Copy(rgbValues, 0, ptr, (bitmap.Height * newWidth));
                            bitmap.UnlockBits(bitmapData);

                            Bitmap compacted = LoadBmpFromByteArray(rgbValues, newWidth, bitmap.Height);
                            bitmap.Dispose();
                            bitmap = compacted;
                        }
                        else {
                            bitmap.UnlockBits(bitmapData);
                        }


                        //intialize palette           
                        System.Drawing.Imaging.ColorPalette bmpPalette = bitmap.Palette;

                        for (int i = 0; (i < bmpPalette.Entries.Length); i++)
                        {
                            bmpPalette.Entries[i] = Color.FromArgb(255, i, i, i);
                        }

                        bitmap.Palette = bmpPalette;

                        return bitmap;
                    }//end_if

                    bitmap.Dispose();
                    return null;
                }//end_if !=""
                return null;
            }//end_if != null     
            return null;
        }//end-LoadBmpFromFile

        private void CalculatePaintBoxSizeAndLocation(uint imsx,
                                                       uint imsy,                                                       
                                                       Size pbOriginalSize,
                                                       Point pbOriginalPoint,
                                                       out Size pbSize,
                                                       out Point pbLocation)
        {
            pbLocation = new Point();
            pbSize = new Size();

            if ((imsx == imsy))
            {
                pbLocation = pbOriginalPoint;
                pbSize = pbOriginalSize;

                return;
            }


            double w;
            double h;
            double W;
            double H;
            double x;
            double X;
            double Y;
            double y;

            if ((imsx > imsy))
            {
                pbLocation = pbOriginalPoint;

                W = imsx;
                H = imsy;

                w = pbOriginalSize.Width;
                h = pbOriginalSize.Height;

                X = w;

                Y = h * (H / W);

                pbSize.Width = (int)X;
                pbSize.Height = (int)Y;

                return;
            }//end_if

            W = imsx;
            H = imsy;

            w = pbOriginalSize.Width;
            h = pbOriginalSize.Height;

            x = pbOriginalPoint.X;
            y = pbOriginalPoint.Y;

            Y = h;

            X = w * (W / H);

            pbSize.Width = (int)X;
            pbSize.Height = (int)Y;

            X = x + ((w - X) / 2);
            Y = y;

            pbLocation.X = (int)X;
            pbLocation.Y = (int)Y;
        }//end-CalculatePaintBoxSizeAndLocation

        private void SetupImagePbFromBitmap(Bitmap bmp)
        {
            if ((bmp == null))
            {
                return;
            }

            Size pbOrigSize = new Size(400, 400);        
            Point pbOrigPoint = new Point(12, 34);
            Size pbSize;
            Point pbLocation;
            CalculatePaintBoxSizeAndLocation((uint)bmp.Width, (uint)bmp.Height, pbOrigSize, pbOrigPoint, out pbSize,
                                              out pbLocation);


            this.pbImageToShow.Location = pbLocation;
            this.pbImageToShow.Size = pbSize;

            Image previous = this.pbImageToShow.Image;
            this.pbImageToShow.Image = bmp;
            if ((previous != null))
            {
                previous.Dispose();
            }
            this.pbImageToShow.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        }//end-SetupImagePbFromBitmap


        private void OpenImageFile()
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();

            openFileDialog1.Title = "Open Image File";
            openFileDialog1.RestoreDirectory = true;
            openFileDialog1.Filter = "Bmp Files|*.bmp|All Files|*.*";

            DialogResult res = openFileDialog1.ShowDialog();

            if ((res == DialogResult.OK))
            {
                string fn = openFileDialog1.FileName;
                Bitmap bmp = LoadBmpFromFile(fn);

                if ((bmp != null))
                {
                    this.lbLog.Items.Add("bitmap width: " + bmp.Width);
                    SetupImagePbFromBitmap(bmp);

                    this.Text = openFileDialog1.SafeFileName;
                }//end_if
            } else {
                //no image cleaning
                Image previous = this.pbImageToShow.Image;
                this.pbImageToShow.Image = null;
                if ((previous != null))
                {
                    previous.Dispose();
                }
            }
        }//end_OpenImageFile

        private byte[] readPixelsFromBmp(Bitmap bmp)
        {
            if ((bmp.PixelFormat == System.Drawing.Imaging.PixelFormat.Format8bppIndexed))
            {
                System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height);
                System.Drawing.Imaging.BitmapData bitmapData = bmp.LockBits(rect, System.Drawing.Imaging.ImageLockMode.ReadWrite, bmp.PixelFormat);

                IntPtr ptr = bitmapData.Scan0;
                int bytes = bitmapData.Stride * bmp.Height;
                byte[] rgbValues = new byte[bytes];

                System.Runtime.InteropServices.Marshal.Copy(ptr, rgbValues, 0, bytes);

                bmp.UnlockBits(bitmapData);

                return rgbValues;
            } else {
                return null;
            }      
        }//end-readPixelsFromBmp

        private void SaveToBinaryFile(byte[] dataToSave)
        {
            if ((dataToSave == null) || (dataToSave.Length <= 0))
            {
                System.Windows.Forms.MessageBox.Show("SaveToBinaryFile: dataToSave parameter not valid");
                return;
            }//end_if


            SaveFileDialog saveFileDialog1 = new SaveFileDialog();

            saveFileDialog1.Title = "SAVE BINARY DATA";
            saveFileDialog1.RestoreDirectory = true;
            saveFileDialog1.Filter = "Wsq Files|*.wsq|Bin Files|*.bin|All Files|*.*";

            DialogResult res = saveFileDialog1.ShowDialog();

            if ((res != DialogResult.OK))
            {
                System.Windows.Forms.MessageBox.Show("SaveToBinaryFile: operation cancelled");
                return;
            }//end_if

            System.IO.File.WriteAllBytes(saveFileDialog1.FileName, dataToSave);
        }//end-SaveToBinaryFile

        private void bCompress_Click(object sender, EventArgs e)
        {
            try {
                if ((pbImageToShow.Image == null))
                {
                    //open a valid  image
                    OpenImageFile();
                }

                if ((this.pbImageToShow.Image == null))
                {
                    System.Windows.Forms.MessageBox.Show("bCompress_Click: no image to compress; open a file image");
                    return;
                }//end-if


                Bitmap bmp = (Bitmap)pbImageToShow.Image;

                this.lbLog.Items.Clear();

                if ((bmp.PixelFormat == System.Drawing.Imaging.PixelFormat.Format8bppIndexed))
                {
                    byte[] pixelbuffer = readPixelsFromBmp(bmp);

                    if ((pixelbuffer == null))
                    {
                        System.Windows.Forms.MessageBox.Show("bCompress_Click: Image Not valid");
                        this.lbLog.Items.Add("Image Not valid");
                        return;
                    }//end_if

                    WSQPACK_NET_WRAPPER.NW_WSQPACK_Compress compressor = new WSQPACK_NET_WRAPPER.NW_WSQPACK_Compress(pixelbuffer,bmp.Width,bmp.Height);
                    byte[] encoded = compressor.Encoded;
                    SaveToBinaryFile(encoded);
                } else {
                    System.Windows.Forms.MessageBox.Show("bCompress_Click: Image Format Not valid");
                    this.lbLog.Items.Add("Image Format Not valid");
                    return;
                }//end_if
            } catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("bCompress_Click: Exception " + ex.Message);
                this.lbLog.Items.Add("bCompress_Click: Exception " + ex.Message);
            }
        }//end-bCompress_Click
        
        private void bUncompress_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();

            openFileDialog1.Title = "Open WSQ File";
            openFileDialog1.RestoreDirectory = true;
            openFileDialog1.Filter = "Wsq Files|*.wsq|Binary Files|*.bin|All Files|*.*";

            DialogResult res = openFileDialog1.ShowDialog();

            if ((res == DialogResult.OK))
            {
                byte[] wsqBuffer;

                string inputFn = openFileDialog1.FileName;                

                wsqBuffer = System.IO.File.ReadAllBytes(inputFn);

                if (((wsqBuffer == null) || (wsqBuffer.Length <= 0)))
                {  
                    System.Windows.Forms.MessageBox.Show("bUncompress_Click: wsq buffer not valid");
                    this.lbLog.Items.Add("wsq buffer not valid");
                    return; 
                }

                try {
                    WSQPACK_NET_WRAPPER.NW_WSQPACK_Uncompress decompressor = new WSQPACK_NET_WRAPPER.NW_WSQPACK_Uncompress(wsqBuffer);

                    byte[] bmpBuffer = decompressor.ImageDecoded.RawImage;

                    Bitmap bmp = LoadBmpFromByteArray(bmpBuffer, decompressor.ImageDecoded.ImageWidth, decompressor.ImageDecoded.ImageHeight);
                    SetupImagePbFromBitmap(bmp);

                    this.saveUncompressedImageToolStripMenuItem.Enabled = true;
                } catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show("bUncompress_Click: Exception " + ex.Message);
                    this.lbLog.Items.Add("bUncompress_Click: Exception " + ex.Message);
                }
            } else {
                System.Windows.Forms.MessageBox.Show("bUncompress_Click: operation cancelled");
                return;             
            }//end-if


        }//end-bUncompress_Click


        private System.Windows.Forms.ListBox lbLog;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem openImageForCompressToolStripMenuItem;
        private ToolStripMenuItem saveUncompressedImageToolStripMenuItem;

        private void openImageForCompressToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try {
                OpenImageFile();
            } catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("openImageForCompressToolStripMenuItem_Click: Exception " + ex.Message);
                this.lbLog.Items.Add("openImageForCompressToolStripMenuItem_Click: Exception " + ex.Message);
            }
        }

        private void saveUncompressedImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if ((pbImageToShow.Image == null))
            {
                System.Windows.Forms.MessageBox.Show("bCompress_Click: no image to compress; open a file image");
                return;
            }//end-if

            Bitmap bmp = (Bitmap)pbImageToShow.Image;

            if ((bmp.PixelFormat == System.Drawing.Imaging.PixelFormat.Format8bppIndexed))
            {
                SaveFileDialog saveFileDialog1 = new SaveFileDialog();

                saveFileDialog1.Title = "SAVE BITMAP";
                saveFileDialog1.RestoreDirectory = true;
                saveFileDialog1.Filter = "Bmp Files|*.bmp";
                DialogResult res = saveFileDialog1.ShowDialog();

                if ((res != DialogResult.OK))
                {
                    System.Windows.Forms.MessageBox.Show("SaveToBinaryFile: operation cancelled");
                    return;
                }//end_if


                bmp.Save(saveFileDialog1.FileName, System.Drawing.Imaging.ImageFormat.Bmp);

            } else {
                System.Windows.Forms.MessageBox.Show("openImageForCompressToolStripMenuItem_Click: Image Format Not valid");
                this.lbLog.Items.Add("Image Format Not valid");
                }//end_if
        }//end-saveUncompressedImageToolStripMenuItem_Click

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
        #region Stock generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pbImageToShow = new System.Windows.Forms.PictureBox();
            this.bCompress = new System.Windows.Forms.Button();
            this.bUncompress = new System.Windows.Forms.Button();
            this.lbLog = new System.Windows.Forms.ListBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openImageForCompressToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveUncompressedImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.pbImageToShow)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pbImageToShow
            // 
            this.pbImageToShow.Location = new System.Drawing.Point(13, 36);
            this.pbImageToShow.Name = "pbImageToShow";
            this.pbImageToShow.Size = new System.Drawing.Size(400, 400);
            this.pbImageToShow.TabIndex = 0;
            this.pbImageToShow.TabStop = false;
            // 
            // bCompress
            // 
            this.bCompress.Location = new System.Drawing.Point(430, 36);
            this.bCompress.Name = "bCompress";
            this.bCompress.Size = new System.Drawing.Size(130, 40);
            this.bCompress.TabIndex = 1;
            this.bCompress.Text = "COMPRESS";
            this.bCompress.UseVisualStyleBackColor = true;
            this.bCompress.Click += new System.EventHandler(this.bCompress_Click);
            // 
            // bUncompress
            // 
            this.bUncompress.Location = new System.Drawing.Point(590, 36);
            this.bUncompress.Name = "bUncompress";
            this.bUncompress.Size = new System.Drawing.Size(130, 40);
            this.bUncompress.TabIndex = 2;
            this.bUncompress.Text = "UNCOMPRESS";
            this.bUncompress.UseVisualStyleBackColor = true;
            this.bUncompress.Click += new System.EventHandler(this.bUncompress_Click);
            // 
            // lbLog
            // 
            this.lbLog.FormattingEnabled = true;
            this.lbLog.Location = new System.Drawing.Point(430, 95);
            this.lbLog.Name = "lbLog";
            this.lbLog.Size = new System.Drawing.Size(290, 342);
            this.lbLog.TabIndex = 3;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(732, 24);
            this.menuStrip1.TabIndex = 4;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openImageForCompressToolStripMenuItem,
            this.saveUncompressedImageToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "FIle";
            // 
            // openImageForCompressToolStripMenuItem
            // 
            this.openImageForCompressToolStripMenuItem.Name = "openImageForCompressToolStripMenuItem";
            this.openImageForCompressToolStripMenuItem.Size = new System.Drawing.Size(216, 22);
            this.openImageForCompressToolStripMenuItem.Text = "Open Image For Compress";
            this.openImageForCompressToolStripMenuItem.Click += new System.EventHandler(this.openImageForCompressToolStripMenuItem_Click);
            // 
            // saveUncompressedImageToolStripMenuItem
            // 
            this.saveUncompressedImageToolStripMenuItem.Name = "saveUncompressedImageToolStripMenuItem";
            this.saveUncompressedImageToolStripMenuItem.Size = new System.Drawing.Size(216, 22);
            this.saveUncompressedImageToolStripMenuItem.Text = "Save Uncompressed Image";
            this.saveUncompressedImageToolStripMenuItem.Click += new System.EventHandler(this.saveUncompressedImageToolStripMenuItem_Click);
            // 
            // WsqExampleMainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(732, 455);
            this.Controls.Add(this.lbLog);
            this.Controls.Add(this.bUncompress);
            this.Controls.Add(this.bCompress);
            this.Controls.Add(this.pbImageToShow);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "WsqExampleMainForm";
            this.Text = "Wsq Example GUI";
            ((System.ComponentModel.ISupportInitialize)(this.pbImageToShow)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }//end-class-WsqExampleMainForm


}//end-namespace
