/*
 * Loads an 8-bit indexed bitmap file through System.Drawing and returns its palette indices as a
 * packed byte array, one byte per pixel, together with the width and height. The constructor only
 * stores the file name. The file is opened, checked and copied each time the Buffer getter runs,
 * so every read returns a new array.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Imaging;

namespace JPEG_NET_WRAPPER
{

    /// <summary>
    /// Frame is laid out row by row with no padding, so pixel (x, y) is at index y * SizeX + x.
    /// </summary>
    public class NW_SOLRIRIA_BmpReader_OutputData
    {
        public byte [] Frame;       //Data in an array of bytes               
        public int SizeX;           //Image width
        public int SizeY;           //Image height
    }

    public class NW_SOLRIRIA_BmpReader
    {
        private string BMPFname;    //BMP Filename

        //Constructor
        public NW_SOLRIRIA_BmpReader(string FName)
        {
            // A null name is rejected here, so Buffer never needs to handle it.
            if (FName == null) 
                throw new NullReferenceException("NW_SOLRIRIA_BmpReader Constructor: null parameter");

            BMPFname = FName;
        }

        public NW_SOLRIRIA_BmpReader_OutputData Buffer
        {
            get
            {
                if( BMPFname == null)
                    throw new NullReferenceException("NW_SOLRIRIA_BmpReader Buffer get(): null parameter");

                Bitmap _Bmp = new Bitmap(BMPFname);
                               
                if( _Bmp == null)
                    throw new NullReferenceException("NW_SOLRIRIA_BmpReader Buffer get(): file load error");

                // The copy below assumes one byte per pixel, so every other pixel format is
                // refused and the bitmap is released before throwing.
                if (_Bmp.PixelFormat != PixelFormat.Format8bppIndexed)
                {
                    _Bmp.Dispose();
                    throw new NullReferenceException("NW_SOLRIRIA_BmpReader Buffer get(): 8bpp only is accepted");
                }

                NW_SOLRIRIA_BmpReader_OutputData Output = new NW_SOLRIRIA_BmpReader_OutputData();

                // One byte per pixel with no row padding; for example, a 3 x 2 image gives 6
                // bytes.
                Output.Frame = new byte[_Bmp.Width*_Bmp.Height];

                Rectangle rect = new Rectangle(0, 0, _Bmp.Width, _Bmp.Height);

                BitmapData bmpdata = _Bmp.LockBits(rect, ImageLockMode.ReadWrite, _Bmp.PixelFormat);

                IntPtr ptr = bmpdata.Scan0;

                // Rows are copied one at a time because Stride can be wider than Width. For a
                // 3-pixel-wide row padded to a stride of 4, row y starts at Scan0 + 4y in the
                // bitmap but at 3y in Frame.
                for (int y = 0; y < _Bmp.Height; y++)
                    Marshal.Copy(new IntPtr(ptr.ToInt64() + (long)y * bmpdata.Stride), Output.Frame, y * _Bmp.Width, _Bmp.Width);
                _Bmp.UnlockBits(bmpdata);

                Output.SizeX = _Bmp.Width;
                Output.SizeY = _Bmp.Height;

                // If LockBits or the copy throws, the bitmap is not disposed here.
                _Bmp.Dispose();

                return Output;
                                
            }
        }

    }
}
