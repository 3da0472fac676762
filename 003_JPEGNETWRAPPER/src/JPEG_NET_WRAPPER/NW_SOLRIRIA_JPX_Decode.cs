/*
 * Decodes a JPEG 2000 or JPEG byte stream into raw pixels through the native library. The
 * constructor only stores the encoded array. CompressionAlgorithm must then be set to one of the
 * two algorithm codes, because its default of 0 makes ImageDecoded throw. Reading ImageDecoded
 * copies the stream into unmanaged memory and lets the chosen native decoder allocate the pixel
 * buffer and report the width, height and depth. It then copies those pixels into a new managed
 * array and hands the native buffer back to SOLRIRIA_Free. Each read decodes again.
 */
using System;
using System.Runtime.InteropServices;

namespace JPEG_NET_WRAPPER
{
    /// <summary>
    /// Decoding output. RawImage holds ImageWidth * ImageHeight pixels of BitsPerPixel / 8 bytes
    /// each.
    /// </summary>
    public class NW_SOLRIRIA_DecoderInfo 
    {
        public byte[] RawImage;
        public int ImageWidth;
        public int ImageHeight;
        public byte BitsPerPixel;
    }

    public class NW_SOLRIRIA_JPX_Decode
    {
        protected byte[] Original;
        protected int Alg;

        //Constructor
        public NW_SOLRIRIA_JPX_Decode(byte[] EncodedImage)
        {
            // The array is stored as given; a null array is accepted here and rejected only when
            // ImageDecoded is read.
            Original = EncodedImage;
        }
      

        //Get Method
        public NW_SOLRIRIA_DecoderInfo ImageDecoded
        {
            get
            {
                if (Original == null)
                    throw new Exception("Cannot Decode: Class not initialized");

                if (CompressionAlgorithm != NW_SOLRIRIA_ALGORITHMS_DEFINITIONS.NW_SOLRIRIA_COMP_ALG_JPEG2000 && CompressionAlgorithm != NW_SOLRIRIA_ALGORITHMS_DEFINITIONS.NW_SOLRIRIA_COMP_ALG_JPG)
                    throw new Exception("Cannot Decode: Class not initialized");

                NW_SOLRIRIA_DecoderInfo DecoderInfo = new NW_SOLRIRIA_DecoderInfo();

                // The native decoder takes a raw pointer, so the encoded bytes are copied into
                // unmanaged memory first.
                IntPtr ptrImageBuffer = Marshal.AllocHGlobal(Original.Length);

                if (ptrImageBuffer == IntPtr.Zero)
                    throw new Exception("Cannot Decode: Cannot alloc ImgBuffer");

                Marshal.Copy(Original, 0, ptrImageBuffer, Original.Length);

                // This is a pointer-sized slot in which the native decoder writes the address of
                // the pixel buffer it allocates.
                IntPtr ptrRawImage = Marshal.AllocHGlobal(IntPtr.Size);

                uint w, h;
                byte bpp;
                int iRes;

                // Both decoders share one signature, so only the entry point changes with the
                // algorithm.
                if (CompressionAlgorithm == NW_SOLRIRIA_ALGORITHMS_DEFINITIONS.NW_SOLRIRIA_COMP_ALG_JPEG2000)
                    iRes = Jpeg_Net_Wrapper_Utilities.Jpegdll_NetWrapper.SOLRIRIA_JP2_Decode(ptrImageBuffer, (uint)Original.Length, ptrRawImage, out w, out h, out bpp);
                else
                    iRes = Jpeg_Net_Wrapper_Utilities.Jpegdll_NetWrapper.SOLRIRIA_JPG_Decode(ptrImageBuffer, (uint)Original.Length, ptrRawImage, out w, out h, out bpp);


                // The input copy is released whether or not decoding succeeded.
                Marshal.FreeHGlobal(ptrImageBuffer);

                // On failure only the slot is freed, and no decoded-buffer address is read from
                // it.
                if (iRes != NW_SOLRIRIA_ERRORS.NW_SOLRIRIA_OK)
                {
                    Marshal.FreeHGlobal(ptrRawImage);
                    throw new Exception("Cannot Decode: low level decoder returned " + iRes);
                }

                // Sized as w * h pixels of bpp / 8 bytes each. The uint product wraps around if it
                // exceeds 4294967295.
                DecoderInfo.RawImage = new byte[w * h * (uint)(bpp / 8)];

                // The pointer is read before the slot is freed; the buffer it points to stays
                // native until SOLRIRIA_Free is called below.
                IntPtr ptrDecodedImage = Marshal.ReadIntPtr(ptrRawImage);
                Marshal.FreeHGlobal(ptrRawImage);

                // Copies exactly RawImage.Length bytes; for example, a 640 x 480 image at 24 bits
                // per pixel gives 640 * 480 * 3 = 921600 bytes.
                Marshal.Copy(ptrDecodedImage, DecoderInfo.RawImage, 0, DecoderInfo.RawImage.Length);

                DecoderInfo.ImageWidth = (int)w;
                DecoderInfo.ImageHeight = (int)h;
                DecoderInfo.BitsPerPixel = bpp;


                // The native buffer goes back to the library that allocated it. The managed copy
                // in RawImage stays valid afterwards.
                Jpeg_Net_Wrapper_Utilities.Jpegdll_NetWrapper.SOLRIRIA_Free(ptrDecodedImage);

                return DecoderInfo;
                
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
                    Alg = value;
                else
                    throw new Exception("CompressionAlgorithm: value to set is out of range");
            }
        }
    }
}
