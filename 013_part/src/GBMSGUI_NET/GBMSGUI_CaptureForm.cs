using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JALBELIX.JALBELIX_Defines.JALBELIX_AcquisitionProcessDefines;
using JALBELIX.JALBELIX_Defines.JALBELIX_VisualInterfaceLEDsDefines;
using JALBELIX.JALBELIX_LibraryFunctions;

namespace GBMSGUI_NET
{
    /// <summary>
    /// The capture window of one acquisition: it starts the scanner when it is shown, draws the
    /// live frames with their contrast and size, blocks auto-capture while the caller's rule says
    /// so (the finger lights red meanwhile, else green, when the caller asks for it), and closes
    /// with the final image once the scanner ends. Cancel, or closing the window, stops the
    /// scanner. The scanner's events come on its own thread, so the window is only touched
    /// through BeginInvoke.
    /// </summary>
    internal class GBMSGUI_CaptureForm : Form
    {
        readonly PictureBox picture = new PictureBox();
        readonly Label status = new Label();
        readonly uint scannedObjectId, options;
        readonly string[] texts;
        /// <summary>The diagnostics that block auto-capture, and the contrast it waits for.</summary>
        readonly uint blockMask;
        readonly int blockContrast;
        readonly bool ledFeedback;
        /// <summary>The ten finger lights of JALBELIX_LEDMaskValues, thumb right to little left.</summary>
        const uint FingerLights = 1023;
        readonly GBMSGUI.AfterStartCallback afterStart;
        /// <summary>Held here so that the scanner's callback stays reachable while it runs.</summary>
        readonly JALBELIX_AcquisitionEventsManagerCallback callback;
        volatile bool ended, drawing;
        /// <summary>The frame to draw next, with its contrast and size.</summary>
        byte[] shownFrame;
        int shownX, shownY;
        byte shownContrast;
        uint shownSize;

        /// <summary>The scanner's error, 0 when it ended well.</summary>
        internal int ScannerError;
        /// <summary>The acquisition was stopped before the scanner took the image.</summary>
        internal bool Stopped;
        internal byte[] Final;
        internal int FinalX, FinalY;
        internal byte Contrast;
        internal uint Diagnostic;

        internal GBMSGUI_CaptureForm(uint scannedObjectId, uint options, string[] texts, bool rolled, string personId,
            uint blockMask, int blockContrast, bool ledFeedback, GBMSGUI.AfterStartCallback afterStart)
        {
            this.scannedObjectId = scannedObjectId;
            this.options = options;
            this.texts = texts;
            this.blockMask = blockMask;
            this.blockContrast = blockContrast;
            this.ledFeedback = ledFeedback;
            this.afterStart = afterStart;
            callback = new JALBELIX_AcquisitionEventsManagerCallback(OnScannerEvent);
            Text = texts[0] + " - " + personId;
            picture.Dock = DockStyle.Fill;
            picture.SizeMode = PictureBoxSizeMode.Zoom;
            picture.BackColor = Color.White;
            status.Dock = DockStyle.Bottom;
            status.Height = 24;
            status.TextAlign = ContentAlignment.MiddleCenter;
            Label prompt = new Label();
            prompt.Dock = DockStyle.Top;
            prompt.Height = 32;
            prompt.TextAlign = ContentAlignment.MiddleCenter;
            prompt.Text = rolled ? texts[2] : texts[1];
            Button cancel = new Button();
            cancel.Dock = DockStyle.Bottom;
            cancel.Height = 32;
            cancel.Text = texts[3];
            cancel.Click += new EventHandler(CancelClick);
            Controls.Add(picture);
            Controls.Add(prompt);
            Controls.Add(status);
            Controls.Add(cancel);
            Shown += new EventHandler(CaptureFormShown);
            FormClosing += new FormClosingEventHandler(CaptureFormClosing);
        }

        void CancelClick(object sender, EventArgs e)
        {
            Close();
        }

        void CaptureFormShown(object sender, EventArgs e)
        {
            Start();
        }

        /// <summary>The window stays until the scanner has ended; closing it first stops the scanner.</summary>
        void CaptureFormClosing(object sender, FormClosingEventArgs e)
        {
            if (!ended)
            {
                e.Cancel = true;
                JALBELIX_ScanningRoutines.JALBELIX_StopAcquisition();
            }
        }

        /// <summary>Auto-capture waits while the frame has a blocking diagnostic or too little contrast.</summary>
        bool BlocksAutoCapture(uint diagnostic, byte contrast)
        {
            return (diagnostic & blockMask) != 0 || contrast < blockContrast;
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
            Post(new MethodInvoker(Close));
        }

        void Post(Delegate method)
        {
            try
            {
                if (IsHandleCreated && !IsDisposed)
                    BeginInvoke(method);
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
                Post(afterStart);
            }
            else if (occurredEventCode == JALBELIX_AcquisitionEvents.JALBELIX_AE_VALID_FRAME_ACQUIRED && frame != null)
            {
                byte contrast;
                uint size;
                JALBELIX_ValidFrameAcquiredRoutines.JALBELIX_GetFingerprintContrast(out contrast);
                JALBELIX_ValidFrameAcquiredRoutines.JALBELIX_GetFingerprintSize(out size);
                bool blocked = BlocksAutoCapture(diagnostic, contrast);
                JALBELIX_ValidFrameAcquiredRoutines.JALBELIX_SetAutoCaptureBlocking(blocked);
                if (ledFeedback)
                    JALBELIX_ExternalDevicesControlRoutines.JALBELIX_SetFingerIndicatorVUIState(FingerLights,
                        blocked ? JALBELIX_LEDColors.JALBELIX_COLOR_RED : JALBELIX_LEDColors.JALBELIX_COLOR_GREEN, false);
                // a frame is drawn only when the one before it has been: the scanner never waits
                if (!drawing)
                {
                    drawing = true;
                    shownFrame = frame;
                    shownX = frameSizeX;
                    shownY = frameSizeY;
                    shownContrast = contrast;
                    shownSize = size;
                    Post(new MethodInvoker(Draw));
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

        /// <summary>Shows the frame to draw, on the window's thread.</summary>
        void Draw()
        {
            Image previous = picture.Image;
            picture.Image = ToBitmap(shownFrame, shownX, shownY);
            if (previous != null)
                previous.Dispose();
            status.Text = string.Format(texts[4], shownContrast, shownSize);
            drawing = false;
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
