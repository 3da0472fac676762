/*
 * Compresses a raw pixel buffer into JPEG 2000 or JPEG through the native library. The constructor
 * stores the buffer and dimensions and sets defaults: JPEG 2000, the lossless rate, 8 bits per
 * pixel, quality 100 and 500 DPI. Validating setters let a caller change these before reading
 * Encoded. Encoded copies the pixels to unmanaged memory, calls the encoder chosen by
 * CompressionAlgorithm and copies the result into a new managed array. It then returns the native
 * buffer to SOLRIRIA_Free. Rate is passed only to the JPEG 2000 encoder, and quality and DPI only
 * to the JPEG encoder.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Imaging;

namespace JPEG_NET_WRAPPER
{
    public class NW_SOLRIRIA_JPX_Encode
    {
        protected byte[] Original;
        protected uint ImageW;
        protected uint ImageH;
        /// <summary>
        /// Passed only to the JPEG 2000 encoder.
        /// </summary>
        protected ushort Rate;
        /// <summary>
        /// Passed only to the JPEG encoder, together with DPI.
        /// </summary>
        protected ushort Qual;
        protected ushort DPI;
        protected int Alg;
        protected byte BPP;
     
        /// <summary>
        /// No argument is checked here; a null RawImage fails only when Encoded is read.
        /// </summary>
        public NW_SOLRIRIA_JPX_Encode(byte[] RawImage, uint w, uint h)
        {
            Original = RawImage;
            ImageW = w;
            ImageH = h;
            Alg = NW_SOLRIRIA_ALGORITHMS_DEFINITIONS.NW_SOLRIRIA_COMP_ALG_JPEG2000;
            Rate = NW_SOLRIRIA_RATE_DEFINITIONS.NW_SOLRIRIA_RATE_LOSSLESS;
            BPP = NW_SOLRIRIA_PIXEL_DEPTH_DEFINITIONS.NW_SOLRIRIA_8_BITS_PER_PIXEL;
            Qual = 100;
            DPI = 500;
        }

        //Get Method
        public byte[] Encoded
        {
            get
            {
                byte[] EncodedBuffer;

                if (Original == null)
                    throw new Exception("Cannot Encode: Class not initialized");

                IntPtr ptrRawImage;
                ptrRawImage = Marshal.AllocHGlobal(Original.Length);

                if (ptrRawImage == IntPtr.Zero)
                    throw new Exception("Cannot Encode: Cannot alloc RawImage");

                Marshal.Copy(Original, 0, ptrRawImage, Original.Length);

                uint iBuffLen;

                int iRes;

                IntPtr ptrImgBuffer;

                // This is a pointer-sized slot in which the native encoder writes the address of
                // the compressed buffer it allocates.
                ptrImgBuffer = Marshal.AllocHGlobal(IntPtr.Size);

                // The depth, rate and quality are read through their properties, so whatever
                // values were set last are the ones encoded.
                if (CompressionAlgorithm == NW_SOLRIRIA_ALGORITHMS_DEFINITIONS.NW_SOLRIRIA_COMP_ALG_JPEG2000)
                    iRes = Jpeg_Net_Wrapper_Utilities.Jpegdll_NetWrapper.SOLRIRIA_JP2_Encode(ptrImgBuffer, out iBuffLen, ptrRawImage, ImageW, ImageH, BitPerPixel, CompressionRate);
                else
                    iRes = Jpeg_Net_Wrapper_Utilities.Jpegdll_NetWrapper.SOLRIRIA_JPG_Encode(ptrImgBuffer, out iBuffLen, ptrRawImage, ImageW, ImageH, BitPerPixel, DPI, CompressionQuality);

                // The pixel copy is released whether or not encoding succeeded.
                Marshal.FreeHGlobal(ptrRawImage);

                // On failure only the slot is freed, and no encoded-buffer address is read from
                // it.
                if (iRes != NW_SOLRIRIA_ERRORS.NW_SOLRIRIA_OK)
                {
                    Marshal.FreeHGlobal(ptrImgBuffer);
                    throw new Exception("Cannot Encode: Low level encoder returned " + iRes);
                }

                IntPtr ptrEncodedImage = Marshal.ReadIntPtr(ptrImgBuffer);
                Marshal.FreeHGlobal(ptrImgBuffer);
                // Sized by the byte count the native encoder reported through iBuffLen.
                EncodedBuffer = new byte[iBuffLen];

                Marshal.Copy(ptrEncodedImage, EncodedBuffer, 0, (int)iBuffLen);

                // The native buffer goes back to the library that allocated it once its bytes are
                // in EncodedBuffer.
                Jpeg_Net_Wrapper_Utilities.Jpegdll_NetWrapper.SOLRIRIA_Free(ptrEncodedImage);

                return EncodedBuffer;
                
            }
        }

        //Get and Set Methods
        public ushort CompressionRate
        {
            get 
            {
                return Rate;
            }
            set
            {
                // With the shown constants this accepts 1 to 100 inclusive, so 0 throws.
                if( value>=NW_SOLRIRIA_RATE_DEFINITIONS.NW_SOLRIRIA_RATE_LOSSLESS && value<=NW_SOLRIRIA_RATE_DEFINITIONS.NW_SOLRIRIA_MAX_RATE)
                    Rate=value;
                else
                    throw new Exception("CompressionRate: value to set is out of range");
            }
        }

        //Get and Set Methods
        public ushort CompressionQuality
        {
            get
            {
                return Qual;
            }
            set
            {
                // The accepted range is 0 to 100. Because ushort cannot be negative, only values
                // above 100 throw.
                if (value >= NW_SOLRIRIA_QUALITY_DEFINITIONS.NW_SOLRIRIA_MIN_QUAL && value <= NW_SOLRIRIA_QUALITY_DEFINITIONS.NW_SOLRIRIA_MAX_QUAL)
                    Qual = value;
                else
                    throw new Exception("CompressionQuality: value to set is out of range");
            }
        }

        //Get and Set Methods
        public byte BitPerPixel
        {
            get
            {
                return BPP;
            }
            set
            {
                // Only 8 or 24 are accepted; any other depth throws and leaves the previous value
                // in place.
                if( value == NW_SOLRIRIA_PIXEL_DEPTH_DEFINITIONS.NW_SOLRIRIA_24_BITS_PER_PIXEL || value == NW_SOLRIRIA_PIXEL_DEPTH_DEFINITIONS.NW_SOLRIRIA_8_BITS_PER_PIXEL)
                    BPP=value;
                else
                    throw new Exception("BitPerPixel: value to set is out of range");
            }
        }

        //Get and Set Methods
        public int CompressionAlgorithm
        {
            get
            {
                return Alg;
            }
            set
            {
                if (value == NW_SOLRIRIA_ALGORITHMS_DEFINITIONS.NW_SOLRIRIA_COMP_ALG_JPEG2000 || value == NW_SOLRIRIA_ALGORITHMS_DEFINITIONS.NW_SOLRIRIA_COMP_ALG_JPG)
                    Alg=value;
                else
                    throw new Exception("CompressionAlgorithm: value to set is out of range");
            }
        }

        //Get and Set Methods; only useful only when jpg compression used
        public ushort ImageResolution
        {
            get
            {
                return DPI;
            }
            set
            {
                // Stored without a range check and passed only to the JPEG encoder.
                DPI = value;
            
            }
        }
 

    }

}
