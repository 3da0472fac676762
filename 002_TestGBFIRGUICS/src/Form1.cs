/*
 * Runs a test form for a FIR library. One button turns a chosen image into a FIR file in the
 * format picked in the combo box. The other button reads such a file back, logs its header and
 * per-finger fields, and writes each finger image to disk. The library calls pass no handle, so
 * each flow works on one FIR that the library keeps between calls. Creating runs create, add
 * image, get length, write to buffer, then free; reading runs read from buffer, get header, walk
 * the finger records, then free. Image and FIR bytes cross to the library through AllocHGlobal
 * buffers that the form frees itself, and any nonzero return code ends the flow after it is
 * reported.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;
using GBFIR_NET_WRAPPER;

namespace TestGBFIR_GUI_CS
{
    public partial class Form1 : Form
    {
        // TEST GLOBALS
        public class TestFIR_Globals
        {
            /// <summary>
            /// These strings are only display labels; later code reads the combo box's selected
            /// index, never the text.
            /// </summary>
            public static string ISOIEC = "ISO-IEC 19794-4";
            public static string ANSI = "ANSI/INCITS 381";
        }

        public Form1()
        {
            // The combo box must exist before it can be filled, so the designer setup runs first.
            InitializeComponent();

            // initialization
            this.StorageOptionsComboBox.Items.Clear();
            // Order matters: index 0 is taken as ISO and any other index as ANSI, both when
            // creating a FIR and when choosing the output file extension.
            this.StorageOptionsComboBox.Items.Add(TestFIR_Globals.ISOIEC);
            this.StorageOptionsComboBox.Items.Add(TestFIR_Globals.ANSI);
            // ISO is the default, so a user who never touches the combo box gets ISO output.
            this.StorageOptionsComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Appends a line to the on-form log; nothing is shown in a dialog.
        /// </summary>
        private void LogMessage(string messageToLog)
        {
            this.MessagesListBox.Items.Add(messageToLog);
        }

        /// <summary>
        /// Reports a nonzero library return code in a modal box and in the log. For example,
        /// ("GBFIR_CreateFIR", 3) shows "Function GBFIR_CreateFIR returned 3".
        /// </summary>
        public void ShowError(string Function, int RetVal)
        {
	        string Message="Function "+Function+" returned "+RetVal;
            MessageBox.Show(Message);
            this.MessagesListBox.Items.Add(Message);
        }

        /// <summary>
        /// Used both for caught exceptions and for plain validation failures such as a wrong pixel
        /// format, so the text need not come from an exception.
        /// </summary>
        public void ShowException(string Function, string exMessage)
        {
	        string Message="Exception in function " +Function+": "+exMessage;
            MessageBox.Show(Message);
            this.MessagesListBox.Items.Add(Message);
        }

        /// <summary>
        /// Builds a FIR from one image file and saves it next to the source file with a .fir-iso or
        /// .fir-ansi extension.
        /// </summary>
        private void OpenImageFileButton_Click(object sender, EventArgs e)
        {
            // Any exception in this flow, including a file GDI+ cannot decode, ends up in the
            // catch below and is reported instead of crashing the form.
            try
            {
                // The dialog has no filter, so any file can be picked and is checked only later by
                // pixel format and extension.
                OpenFileDialog OFD = new OpenFileDialog();
                // The dialog result is not checked; a cancelled dialog leaves FileName empty,
                // which takes the "Cannot open file" branch.
                OFD.ShowDialog();
                string ImagePath = OFD.FileName;
                if (ImagePath != null && ImagePath != "")
                {
                    // CLEAR MESSAGES
                    this.MessagesListBox.Items.Clear();

                    // EXTRACT PATH, FILENAME AND EXTENSION
                    string filePath = Path.GetDirectoryName(OFD.FileName);
                    // The name without extension becomes the base name of the output FIR file.
                    string fileName = Path.GetFileNameWithoutExtension(OFD.FileName);
                    // The extension keeps its leading dot, and the comparisons below are
                    // case-sensitive, so only ".bmp", ".jpg" and ".png" in lower case are
                    // accepted.
                    string fileExtension = Path.GetExtension(OFD.FileName);

                    // garr_Image is the unmanaged copy handed to the library, and arr_Image is the
                    // managed staging array. imageType records which compression code the bytes
                    // are sent with.
                    IntPtr garr_Image = IntPtr.Zero;
                    Byte[] arr_Image = null;
                    Byte imageType=0;

                    // Every accepted file is decoded here, even a JPEG or PNG that is later sent
                    // to the library as raw file bytes, because its width and height are needed
                    // when adding the image.
                    Bitmap img = new Bitmap(ImagePath);
                    this.LogMessage("PixelFormat: " + img.PixelFormat.ToString());
                    // Every input, whatever its extension, must decode to 8-bit indexed pixels,
                    // which matches the pixel depth of 8 passed when creating the FIR.
                    if (img.PixelFormat != System.Drawing.Imaging.PixelFormat.Format8bppIndexed)
                    {
                        this.ShowException("OpenImageFileButton_Click", "ERROR IN LOADING IMAGE, INCORRECT PIXEL FORMAT");
                        img.Dispose();
                        return;
                    }

                    // ------------------------------------
                    // LOAD IMAGE FILE INTO MEMORY BUF
                    // ------------------------------------
                    if (fileExtension == ".bmp")
                    {
                        // SPECIFIC FOR BMP: SKIP BMP HEADER (bitmapData.Scan0 should point at the beginning of the raw image data, as opposed to the file header)
                        System.Drawing.Imaging.BitmapData bitmapData = img.LockBits(new System.Drawing.Rectangle(0, 0,
                         img.Width, img.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format8bppIndexed);
                        // The buffer holds exactly width*height bytes, one byte per pixel with no
                        // row padding. For a 250x400 image that is 100000 bytes.
                        garr_Image = Marshal.AllocHGlobal(img.Width * img.Height);
                        arr_Image = new byte[img.Height * img.Width];
                        for (int row = 0; row < img.Height; row++)
                        {
                            // GDI+ rows are padded to a stride that is a multiple of 4, so each
                            // row is copied separately and the padding is dropped. For example,
                            // with width 250 and stride 252, row 3 is read from Scan0+756 and
                            // written at index 750.
                            Marshal.Copy(IntPtr.Add(bitmapData.Scan0, row * bitmapData.Stride), arr_Image, row * img.Width, img.Width);
                        }
                        // The packed pixels are copied into unmanaged memory only after all rows
                        // are gathered, then the bitmap lock is released.
                        Marshal.Copy(arr_Image, 0, garr_Image, arr_Image.Length);
                        img.UnlockBits(bitmapData);
                        // BMP pixels are sent as uncompressed bytes without bit packing, one byte
                        // per pixel.
                        imageType=GBFIR_CompressionAlgorithms.GBFIR_CA_UNCOMPRESSED_NO_BIT_PACKING;
                    }
                    else if (fileExtension == ".jpg" || fileExtension == ".png")
                    {
                        // COPY FILE RAW (compressed image format)
                        arr_Image = System.IO.File.ReadAllBytes(OFD.FileName);
                        // For JPEG and PNG the whole file, compressed and with its headers, is
                        // copied unchanged, so its length is the file size rather than
                        // width*height.
                        garr_Image = Marshal.AllocHGlobal(arr_Image.Length);
                        Marshal.Copy(arr_Image, 0, garr_Image, arr_Image.Length);
                        if (fileExtension == ".jpg")
                        {
                            // Any extension that is not ".jpg" reaches this branch only as ".png",
                            // because the outer test allows just those two.
                            imageType=GBFIR_CompressionAlgorithms.GBFIR_CA_COMPRESSED_JPEG;
                        }
                        else
                        {
                            imageType = GBFIR_CompressionAlgorithms.GBFIR_CA_PNG;
                        }
                    }
                    else
                    {
                        // Reached for any extension other than .bmp, .jpg or .png, including
                        // upper-case variants of those.
                        this.ShowException("OpenImageFileButton_Click", "ERROR IN LOADING IMAGE, RAW FORMAT NOT SUPPORTED");
                        img.Dispose();
                        return;
                    }

                    // --------------------------------
                    // CREATE FIR DATA STRUCTURE
                    // --------------------------------
                    // 1: ISO/IEC 19794-4, 2: ANSI/INCITS 381
                    int storageOption = (this.StorageOptionsComboBox.SelectedIndex == 0) ? GBFIR_Formats.GBFIR_FORMAT_ISO : GBFIR_Formats.GBFIR_FORMAT_ANSI;
                    // Arguments are positional.
                    int retVal = GBFIR_NET_WRAPPER.GBFIR_DllWrapper.GBFIR_CreateFIR(storageOption, 
                                    31,
                                    IntPtr.Zero,  // null pointer, creation of CBEFF header is optional
                                    0,            //CaptureDeviceID
                                    GBFIR_ScaleUnits.GBFIR_SU_PIXEL_PER_INCH, //ScaleUnits
                                    // Comment on (2) ScanResolution
                                    // ISO/IEC 19794-4 scan resolution is measured in pixels per centimeter, 
                                    // and represents the resolution at which the image was captured from the scanner. 
                                    // This field cannot be used to indicate the desired resolution of a reproduction of the image.
                                    // ANSI/INCITS 381 resolution(commonly known as resolution) is the scan resolution and is 
                                    // expressed in pixels per centimeter.
                                    500, //ScanResolutionH, 		
                                    500, //ScanResolutionV, 		
                                    500, //ImageResolutionH, 
                                    500, //ImageResolutionV,
                                    8, 			   //PixelDepth
                                    imageType);	   //ImageType
                    // GBFIR_CreateFIR sets up the FIR that the library keeps between calls, using
                    // positional arguments: format, 31, no CBEFF header, device 0, pixels-per-inch
                    // units, 500 for all four resolutions, depth 8 and the chosen image type. Zero
                    // means success; on failure nothing has been added yet, so only the image
                    // buffer and bitmap are released.
                    if (retVal != 0)
                    {
                        this.ShowError("GBFIR_CreateFIR", retVal);
                        Marshal.FreeHGlobal(garr_Image);
                        img.Dispose();
                        return;
                    }
                    // From here on, every exit path that returns early also calls GBFIR_FreeFIR to
                    // release the FIR created above.
                    this.MessagesListBox.Items.Add("FIR created succesfully");

                    // --------------------------------
                    // ADD IMAGE TO FIR DATA STRUCTURE
                    // --------------------------------
                    retVal = GBFIR_NET_WRAPPER.GBFIR_DllWrapper.GBFIR_AddImageToFIR(garr_Image, 
                                            arr_Image.Length, 
                                            img.Width,
                                            img.Height,
                                            1, //CountView, 
                                            1, //ViewNumber, 
                                            100, 		 //ImageQuality
                                            // COMMENTS ON finPosition:
                                            // ISO/IEC 19794-4: The highly recommended values to use for a finger number are as specified in NIST SML ELFT-EFS. 
                                            // These are outlined here for convenience:
                                            // Unknown finger -- 0, 
                                            // right thumb – 1, 
                                            // right index finger – 2, 
                                            // right middle finger – 3, 
                                            // right ring finger – 4, 
                                            // right little finger – 5, 
                                            // left thumb – 6, 
                                            // left index finger – 7, 
                                            // left middle finger – 8, 
                                            // left ring finger – 9, 
                                            // left little finger – 10
                                            // Any number above 10 indicates some other finger or palm.
                                            // NOTE. This finger position does not translate to the finger numbering that is used when storing fingerprints in CBEFF containers.
                                            // ANSI/INCITS 381:
                                            // 0-10: Same as in ISO/IEC
                                            // Values greater than 10 (fingerPosition) may take on the following values:
                                            // 20 – Plain left thumb
                                            // 21 – Plain right thumb
                                            // 22 – Plain left 4 fingers
                                            // 23 – Plain right 4 fingers
                                            // 24 – Unable to print
                                            // 40 - Clock wise rolled print
                                            // 41 - Counter clockwise rolled print
                                            // Values 25 through 29 are reserved for palm support. 
                                            // Other values are undefined and values higher than 29 are considered reserved for this revision of the specification.
                                            // Default is 0
                                            GBFIR_FingerPositions.GBFIR_FP_UNKNOWN, 	
                                            // Impression type N/A for 19794-4, ANSI/INCITS 381
                                            0		// 0: not applicable, 1-14 impression type
                                            );
                    // The bitmap is disposed before the result is checked, because its width and
                    // height have already been passed and are not needed again.
                    img.Dispose();
                    if (retVal != 0)
                    {
                        this.ShowError("GBFIR_AddImageToFIR", retVal);
                        Marshal.FreeHGlobal(garr_Image);
                        // After a failed add, the library's FIR is freed along with the image
                        // buffer, because it was created successfully.
                        GBFIR_NET_WRAPPER.GBFIR_DllWrapper.GBFIR_FreeFIR();
                        return;
                    }
                    this.MessagesListBox.Items.Add("image added to FIR succesfully");
                    // The image buffer is released once the add has succeeded and before the FIR
                    // is serialized.
                    Marshal.FreeHGlobal(garr_Image);

                    // -----------------
                    // WRITE FIR
                    // -----------------
                    int fir_length = GBFIR_NET_WRAPPER.GBFIR_DllWrapper.GBFIR_GetFIRLen();
                    this.MessagesListBox.Items.Add("FIRBuffLen = " + fir_length);
                    // garr_Image is reused as the output buffer; the earlier image buffer was
                    // freed just above.
                    garr_Image = Marshal.AllocHGlobal(fir_length);
                    // The library writes the serialized FIR into memory owned by this form, so the
                    // buffer stays valid after GBFIR_FreeFIR.
                    retVal = GBFIR_NET_WRAPPER.GBFIR_DllWrapper.GBFIR_WriteFIRToBuffer(garr_Image);
                    if (retVal != 0)
                    {
                        this.ShowError("GBFIR_WriteFIRToBuffer", retVal);
                        Marshal.FreeHGlobal(garr_Image);
                        GBFIR_NET_WRAPPER.GBFIR_DllWrapper.GBFIR_FreeFIR();
                        return;
                    }
                    this.MessagesListBox.Items.Add("FIR written to buffer succesfully");

                    //  ----------------
                    //  FREE MEMORY FOR FIR
                    //  ----------------
                    GBFIR_NET_WRAPPER.GBFIR_DllWrapper.GBFIR_FreeFIR();
                    
                    // -----------------
                    // WRITE FIR FILE
                    // -----------------
                    string firFileExtension = (this.StorageOptionsComboBox.SelectedIndex == 0) ? ".fir-iso" : ".fir-ansi";
                    // The FIR is written next to the source image with a "/" separator. For
                    // example, directory "scans" and name "f1" with ISO selected give
                    // "scans/f1.fir-iso".
                    string firPath = filePath + @"/" + fileName + firFileExtension;
                    // arr_Image is reused to hold exactly fir_length bytes of serialized FIR.
                    arr_Image = new Byte[fir_length];
                    Marshal.Copy(garr_Image, arr_Image, 0, fir_length);
                    Marshal.FreeHGlobal(garr_Image);
                    // An existing file at this path is overwritten.
                    System.IO.File.WriteAllBytes(firPath, arr_Image);  // Requires System.IO
                    this.MessagesListBox.Items.Add("FIR saved in " + firPath);
                }
                else
                {
                    // Reached when the dialog was cancelled or returned no name.
                    this.ShowException("OpenImageFileButton_Click", "Cannot open file");
                }
            }
            catch (Exception ex)
            {
                // Could not load the image
                this.ShowException("OpenImageFileButton_Click", ex.Message);
            }
        }

        /// <summary>
        /// Reads a FIR file back, logs its header and the fields of each finger record, and writes
        /// each finger image next to the FIR file.
        /// </summary>
        private void OpenFIRButton_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog OFD = new OpenFileDialog();
                // As with creation, a cancelled dialog leaves FileName empty and ends in the
                // "Cannot open file" report.
                OFD.ShowDialog();
                string firPath = OFD.FileName;
                if (firPath != null && firPath != "")
                {
                    // ---------------------------------------
                    // VERIFY EXTENSION AND DECIDE STANDARD
                    // ---------------------------------------
                    String fileExtension = Path.GetExtension(OFD.FileName);
                    this.MessagesListBox.Items.Add("extension: " + fileExtension);
                    int firStandard;
                    // The standard is chosen from the extension alone, matching the extensions
                    // written by the create flow; the file contents are not inspected for this.
                    if (fileExtension == ".fir-iso")
                    {
                            firStandard = GBFIR_Formats.GBFIR_FORMAT_ISO;
                    }
                    else if (fileExtension == ".fir-ansi")
                    {
                            firStandard = GBFIR_Formats.GBFIR_FORMAT_ANSI;
                    }
                    else {
                            this.ShowException("OpenFIRButton_Click", "file extension not allowed");
                            return;
                    }

                    // ---------------------------------------
                    // LOAD .fir FILE
                    // ---------------------------------------
                    Byte[] arr_FIR = System.IO.File.ReadAllBytes(OFD.FileName);
                    // The whole file is copied into unmanaged memory so the library can parse it
                    // from a pointer and length.
                    IntPtr garr_FIR = Marshal.AllocHGlobal(arr_FIR.Length);
                    Marshal.Copy(arr_FIR, 0, garr_FIR, arr_FIR.Length);

                    // ---------------------------------------
                    // READ .FIR DATA 
                    // ---------------------------------------
                    int retVal = GBFIR_NET_WRAPPER.GBFIR_DllWrapper.GBFIR_ReadFIRFromBuffer(garr_FIR, arr_FIR.Length, firStandard);
                    // A failed read leaves no FIR to free, so only the unmanaged file copy is
                    // released.
                    if (retVal != 0)
                    {
                        this.ShowError("GBFIR_ReadFIRFromBuffer", retVal);
                        Marshal.FreeHGlobal(garr_FIR);
                        return;
                    }
                    this.MessagesListBox.Items.Add("FIR read from buffer succesfully");

                    // ---------------------------------------
                    // FIR HEADER
                    // ---------------------------------------
                    IntPtr ptCBEFFProductId = Marshal.AllocHGlobal(GBFIR_Constants.CBEFF_PRODUCT_ID_LEN);
                    UInt16 imageAcquisitionLevel, captureDeviceID, scanResolutionH, scanResolutionV, imageResolutionH, imageResolutionV;
                    Byte scaleUnits,pixelDepth,imageCompressionAlgorithm;
                    // The header values come back through out parameters; they are only valid once
                    // retVal is checked as zero.
                    retVal = GBFIR_NET_WRAPPER.GBFIR_DllWrapper.GBFIR_GetFIRHeaderFields(
                                out imageAcquisitionLevel,
                                ptCBEFFProductId,
                                out captureDeviceID,
                                out scaleUnits,
                                out scanResolutionH,
                                out scanResolutionV,
                                out imageResolutionH,
                                out imageResolutionV,
                                out pixelDepth,
                                out imageCompressionAlgorithm
                    );
                    // The product id buffer is freed before the result check, so it is released on
                    // both success and failure.
                    Marshal.FreeHGlobal(ptCBEFFProductId);
                    if (retVal != 0)
                    {
                        this.ShowError("GBFIR_GetFIRHeaderFields", retVal);
                        Marshal.FreeHGlobal(garr_FIR);
                        GBFIR_NET_WRAPPER.GBFIR_DllWrapper.GBFIR_FreeFIR();
                        return;
                    }
                    this.MessagesListBox.Items.Add("FIR fields got succesfully");

                    this.MessagesListBox.Items.Add("FIR ImageAcquisitionLevel: " + imageAcquisitionLevel);
                    this.MessagesListBox.Items.Add("FIR CaptureDeviceID: " + captureDeviceID);
                    this.MessagesListBox.Items.Add("FIR ScaleUnits: " + scaleUnits);
                    this.MessagesListBox.Items.Add("FIR ScanResolutionH: " + scanResolutionH);
                    this.MessagesListBox.Items.Add("FIR ScanResolutionV: " + scanResolutionV);
                    this.MessagesListBox.Items.Add("FIR ImageResolutionH: " + imageResolutionH);
                    this.MessagesListBox.Items.Add("FIR ImageResolutionV: " + imageResolutionV);
                    this.MessagesListBox.Items.Add("FIR PixelDepth: " + pixelDepth);
                    this.MessagesListBox.Items.Add("FIR ImageCompressionAlgorithm: " + imageCompressionAlgorithm);

                    // The file copy is released here, and the finger-record calls that follow run
                    // after it is gone.
                    Marshal.FreeHGlobal(garr_FIR);

                    // ---------------------------------------
                    // FIR FINGER RECORDS
                    // ---------------------------------------
                    int numberOfFingers = GBFIR_NET_WRAPPER.GBFIR_DllWrapper.GBFIR_GetNumberOfFingers();
	                // With zero records the loop is skipped and the flow goes straight to
	                // GBFIR_FreeFIR.
	                this.MessagesListBox.Items.Add("Number of records = " + numberOfFingers);
	                int fingerImageSize;
	                IntPtr img;
	                int image_width,image_height, imageQuality, fingerPosition, impressionType;
	                Byte cv,vn;
	                // Records are indexed from 0 to numberOfFingers-1, and the same index i names
	                // the output file of each record.
	                for (int i = 0; i < numberOfFingers; i++)
                    {
                        this.MessagesListBox.Items.Add("### Record " + i.ToString());

		                retVal=GBFIR_NET_WRAPPER.GBFIR_DllWrapper.GBFIR_GetFingerRecordHeaderFields(i,
			                out cv, out vn,
			                out imageQuality, out fingerPosition, out impressionType);
		                // Any failing record stops the whole loop after the FIR is freed, so files
		                // already written for earlier records stay on disk.
		                if (retVal!=0)
		                {
			                this.ShowError("GBFIR_GetFingerRecordHeaderFields", retVal);
			                GBFIR_NET_WRAPPER.GBFIR_DllWrapper.GBFIR_FreeFIR();
			                return;
		                }

		                this.MessagesListBox.Items.Add("    Count View = " + cv);
		                this.MessagesListBox.Items.Add("    View Number = " + vn);
		                this.MessagesListBox.Items.Add("    Image Quality = " + imageQuality);
		                this.MessagesListBox.Items.Add("    FingerPosition = " + fingerPosition);
		                this.MessagesListBox.Items.Add("    ImpressionType = " + impressionType);

		                // GET FINGER COMPRESSED IMAGE
		                retVal=GBFIR_NET_WRAPPER.GBFIR_DllWrapper.GBFIR_GetFingerImageSize(i, out fingerImageSize);
		                if (retVal!=0)
		                {
                            this.ShowError("GBFIR_GetFingerImageSize", retVal);
			                GBFIR_NET_WRAPPER.GBFIR_DllWrapper.GBFIR_FreeFIR();
			                return;
		                }
                        // One buffer is allocated per record and freed at the end of each
                        // iteration.
                        img = Marshal.AllocHGlobal(fingerImageSize);
		                // Width and height come back from this call; for uncompressed data they
		                // decide how the bytes are laid into rows.
		                retVal=GBFIR_NET_WRAPPER.GBFIR_DllWrapper.GBFIR_GetFingerImage(i, img, out image_width, out image_height);
		                if (retVal != 0)
		                {
			                this.ShowError("GBFIR_GetFingerImage", retVal);
			                Marshal.FreeHGlobal(img);
			                GBFIR_NET_WRAPPER.GBFIR_DllWrapper.GBFIR_FreeFIR();
			                return;
                        }
                        this.MessagesListBox.Items.Add("    Image Width = " + image_width);
                        this.MessagesListBox.Items.Add("    Image Height = " + image_height);

                        string imagePath;
                        // The compression code from the header, not the file extension, decides
                        // how each record's image is stored. Uncompressed data is turned into a
                        // BMP, and anything else is saved as the raw bytes.
                        if (imageCompressionAlgorithm == GBFIR_CompressionAlgorithms.GBFIR_CA_UNCOMPRESSED_NO_BIT_PACKING)
                            // RAW FORMAT: image bytes belong to 8-bit grayscale image format
                        {
                            // CONVERT RAW FORMAT TO BITMAP TO EASILY MANAGE
                            imagePath = Path.GetDirectoryName(OFD.FileName) + @"/" + Path.GetFileNameWithoutExtension(OFD.FileName) + "_" + i;
                            // GDI+ needs a stride that is a multiple of 4, so the rows are copied
                            // one at a time into the bitmap's own padded buffer.
                            System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(image_width, image_height,
                                    System.Drawing.Imaging.PixelFormat.Format8bppIndexed);
                            // The new bitmap's rows are padded to a stride that is a multiple of
                            // 4, so they are written through a write-only lock.
                            System.Drawing.Imaging.BitmapData bmpData = bmp.LockBits(new System.Drawing.Rectangle(0, 0, image_width, image_height),
                                    System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format8bppIndexed);
                            // The loop below reads up to row*image_width+image_width bytes, so it
                            // expects fingerImageSize to be at least width*height.
                            Byte[] pixels = new Byte[fingerImageSize];
                            Marshal.Copy(img, pixels, 0, fingerImageSize);
                            for (int row = 0; row < image_height; row++)
                            {
                                // This reverses the packing done on creation: row r is read at
                                // r*width and written at Scan0+r*stride. With width 250 and stride
                                // 252, row 3 goes from index 750 to Scan0+756.
                                Marshal.Copy(pixels, row * image_width, IntPtr.Add(bmpData.Scan0, row * bmpData.Stride), image_width);
                            }
                            bmp.UnlockBits(bmpData);
                            // The palette is retrieved as a copy, so the edits below take effect
                            // only when it is assigned back to the bitmap.
                            System.Drawing.Imaging.ColorPalette cp = bmp.Palette;

                            // init palette to grey
                            for (int j = 0; j < cp.Entries.Length; ++j)
                            {
                                // An 8-bit indexed palette has 256 entries, so j stays within
                                // 0..255 and each pixel value v is shown as gray level v.
                                cp.Entries[j] = Color.FromArgb(j, j, j);
                            }
                            bmp.Palette = cp;
                            imagePath += ".bmp";
                            // The grayscale BMP is saved as "<FIR name>_<i>.bmp" next to the FIR
                            // file, overwriting any existing file.
                            bmp.Save(imagePath, System.Drawing.Imaging.ImageFormat.Bmp);
                            bmp.Dispose();
                            this.MessagesListBox.Items.Add("    Image file saved: " + imagePath);
                        }
                        else
                            // COMPRESSED FORMAT, STORE BYTES INTO TARGET FILNE
                        {
                            // BUILD PATH
                            imagePath = Path.GetDirectoryName(OFD.FileName) + @"/" + Path.GetFileNameWithoutExtension(OFD.FileName) + "_" + i;
                            // The extension follows the compression code. A code other than JPEG,
                            // PNG, WSQ or JPEG2000 leaves the path without an extension, ending in
                            // "_<i>".
                            if (imageCompressionAlgorithm == GBFIR_CompressionAlgorithms.GBFIR_CA_COMPRESSED_JPEG)
                            {
                                imagePath += ".jpg";
                            }
                            else if (imageCompressionAlgorithm == GBFIR_CompressionAlgorithms.GBFIR_CA_PNG)
                            {
                                imagePath += ".png";
                            }
                            else if (imageCompressionAlgorithm == GBFIR_CompressionAlgorithms.GBFIR_CA_COMPRESSED_WSQ)
                            {
                                imagePath += ".wsq";
                            }
                            else if (imageCompressionAlgorithm == GBFIR_CompressionAlgorithms.GBFIR_CA_COMPRESSED_JPEG2000)
                            {
                                imagePath += ".j2k";
                            }

                            // COPY THE BYTES TO THE TARGET FILE
                            arr_FIR = new Byte[fingerImageSize];
                            Marshal.Copy(img, arr_FIR, 0, arr_FIR.Length);
                            System.IO.File.WriteAllBytes(imagePath, arr_FIR);  // Requires System.IO
                            this.MessagesListBox.Items.Add("    Image file saved: " + imagePath);
                        }

                        // FREE IMAGE MEMORY
                        Marshal.FreeHGlobal(img);
                    }

                    // ------------------------
                    // FREE FIR MEMORY 
                    // ------------------------
                    GBFIR_NET_WRAPPER.GBFIR_DllWrapper.GBFIR_FreeFIR();
                }
                else
                {
                    // Reached when the dialog was cancelled or returned no name.
                    this.ShowException("OpenFIRButton_Click", "Cannot open file");
                }
            }
            catch (Exception ex)
            {
                // Could not load the image
                this.ShowException("OpenFIRButton_Click", ex.Message);
            }
        }
    }
}
