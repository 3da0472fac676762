using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JALBELIX.JALBELIX_Defines.JALBELIX_AcquisitionProcessDefines;
using JALBELIX.JALBELIX_LibraryFunctions;

namespace GBMSGUI_NET
{
    /// <summary>
    /// The capture window of one acquisition: it starts the scanner when it is shown, draws the
    /// live frames with their contrast and size, blocks auto-capture while the caller's rule says
    /// so, and closes with the final image once the scanner ends. Cancel, or closing the window,
    /// stops the scanner. The scanner's events come on its own thread, so the window is only
    /// touched through BeginInvoke.
    /// </summary>
    internal class GBMSGUI_CaptureForm : Form
    {
        readonly PictureBox picture = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom, BackColor = Color.White };
        readonly Label status = new Label { Dock = DockStyle.Bottom, Height = 24, TextAlign = ContentAlignment.MiddleCenter };
        readonly uint scannedObjectId, options;
        readonly string[] texts;
        readonly Func<uint, byte, bool> blocksAutoCapture;
        readonly GBMSGUI.AfterStartCallback afterStart;
        /// <summary>Held here so that the scanner's callback stays reachable while it runs.</summary>
        readonly JALBELIX_AcquisitionEventsManagerCallback callback;
        volatile bool ended, drawing;

        /// <summary>The scanner's error, 0 when it ended well.</summary>
        internal int ScannerError;
        /// <summary>The acquisition was stopped before the scanner took the image.</summary>
        internal bool Stopped;
        internal byte[] Final;
        internal int FinalX, FinalY;
        internal byte Contrast;
        internal uint Diagnostic;

        internal GBMSGUI_CaptureForm(uint scannedObjectId, uint options, string[] texts, bool rolled, string personId,
            Func<uint, byte, bool> blocksAutoCapture, GBMSGUI.AfterStartCallback afterStart)
        {
            this.scannedObjectId = scannedObjectId;
            this.options = options;
            this.texts = texts;
            this.blocksAutoCapture = blocksAutoCapture;
            this.afterStart = afterStart;
            callback = OnScannerEvent;
            Text = texts[0] + " - " + personId;
            Button cancel = new Button { Dock = DockStyle.Bottom, Height = 32, Text = texts[3] };
            cancel.Click += (sender, e) => Close();
            Controls.Add(picture);
            Controls.Add(new Label { Dock = DockStyle.Top, Height = 32, TextAlign = ContentAlignment.MiddleCenter, Text = rolled ? texts[2] : texts[1] });
            Controls.Add(status);
            Controls.Add(cancel);
            Shown += (sender, e) => Start();
            FormClosing += (sender, e) =>
            {
                if (!ended)
                {
                    e.Cancel = true;
                    JALBELIX_ScanningRoutines.JALBELIX_StopAcquisition();
                }
            };
        }

        void Start()
        {
            int ret = JALBELIX_ScanningRoutines.JALBELIX_StartAcquisition(scannedObjectId, options, callback, IntPtr.Zero, 0, 0, 0);
            if (ret != 0)
            {
                ScannerError = ret;
                End();
            }
        }

        void End()
        {
            ended = true;
            Post(Close);
        }

        void Post(Action action)
        {
            try
            {
                if (IsHandleCreated && !IsDisposed)
                    BeginInvoke(action);
            }
            catch (InvalidOperationException)
            {
                // the window closed meanwhile
            }
        }

        int OnScannerEvent(uint occurredEventCode, int getFrameErrorCode, uint eventInfo, byte[] frame, int frameSizeX, int frameSizeY,
            double currentFrameRate, double nominalFrameRate, uint diagnostic, IntPtr userDefinedParameters)
        {
            if (getFrameErrorCode != 0 || occurredEventCode == JALBELIX_AcquisitionEvents.JALBELIX_AE_ACQUISITION_ERROR)
            {
                ScannerError = getFrameErrorCode != 0 ? getFrameErrorCode : -1;
                End();
                return 1;
            }
            if (occurredEventCode == JALBELIX_AcquisitionEvents.JALBELIX_AE_SCANNER_STARTED && afterStart != null)
            {
                Post(() => afterStart());
            }
            else if (occurredEventCode == JALBELIX_AcquisitionEvents.JALBELIX_AE_VALID_FRAME_ACQUIRED && frame != null)
            {
                byte contrast;
                uint size;
                JALBELIX_ValidFrameAcquiredRoutines.JALBELIX_GetFingerprintContrast(out contrast);
                JALBELIX_ValidFrameAcquiredRoutines.JALBELIX_GetFingerprintSize(out size);
                JALBELIX_ValidFrameAcquiredRoutines.JALBELIX_SetAutoCaptureBlocking(blocksAutoCapture(diagnostic, contrast));
                // a frame is drawn only when the one before it has been: the scanner never waits
                if (!drawing)
                {
                    drawing = true;
                    Post(() =>
                    {
                        Image previous = picture.Image;
                        picture.Image = ToBitmap(frame, frameSizeX, frameSizeY);
                        previous?.Dispose();
                        status.Text = string.Format(texts[4], contrast, size);
                        drawing = false;
                    });
                }
            }
            else if (occurredEventCode == JALBELIX_AcquisitionEvents.JALBELIX_AE_ACQUISITION_END)
            {
                JALBELIX_EndAcquisitionRoutines.JALBELIX_ImageFinalization(frame);
                JALBELIX_ValidFrameAcquiredRoutines.JALBELIX_GetFingerprintContrast(out Contrast);
                Final = frame;
                FinalX = frameSizeX;
                FinalY = frameSizeY;
                Diagnostic = diagnostic;
                Stopped = (eventInfo & JALBELIX_EventInfo.JALBELIX_EI_STOP_TYPE) != 0;
                End();
            }
            return 1;
        }

        /// <summary>An 8-bit grey bitmap of the frame.</summary>
        static Bitmap ToBitmap(byte[] frame, int width, int height)
        {
            Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format8bppIndexed);
            ColorPalette palette = bitmap.Palette;
            for (int i = 0; i < 256; i++)
                palette.Entries[i] = Color.FromArgb(i, i, i);
            bitmap.Palette = palette;
            BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);
            for (int y = 0; y < height; y++)
                Marshal.Copy(frame, y * width, data.Scan0 + y * data.Stride, width);
            bitmap.UnlockBits(data);
            return bitmap;
        }
    }
}
