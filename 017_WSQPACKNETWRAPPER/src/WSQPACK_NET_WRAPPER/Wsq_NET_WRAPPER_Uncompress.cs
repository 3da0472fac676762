/*
 * Decodes a WSQ byte array back into raw pixels through the native WSQPack library and returns
 * them with the width, height, depth and resolution the decoder reports. Each read of ImageDecoded
 * copies the encoded bytes into unmanaged memory, and WSQPACK_Uncompress writes the address of its
 * output into a pointer-sized slot. ImageDecoded then copies the pixels into a managed array and
 * passes the native buffer to WSQPACK_Free.
 */
using System;
using System.Runtime.InteropServices;
using Wsq_Net_Wrapper_Utilities;

namespace WSQPACK_NET_WRAPPER {
	/// <summary>
	/// Class used to hold decoder result.
	/// </summary>
	public class NW_WSQPACK_DecoderInfo {
		/// <summary>
		/// Holds width times height bytes, as copied by ImageDecoded.
		/// </summary>
		public byte[] RawImage;
		public int		ImageWidth;
		public int		ImageHeight;
		public int		BitsPerPixel;
		public int		ImageResolution;
	}


	/// <summary>
	/// Class that implement WSQ Decoder high level functionalities.
	/// </summary>
	public class NW_WSQPACK_Uncompress {
		/// <summary>
		/// Kept by reference, and the decode runs anew on each read of ImageDecoded.
		/// </summary>
		protected byte[] Original;

		public NW_WSQPACK_Uncompress(byte[] EncodedImage) {
			Original = EncodedImage;
		}

		public NW_WSQPACK_DecoderInfo ImageDecoded {
			get {
				if(Original == null) {
					throw new Exception("Cannot Decode: Class not initialized");
				}

				NW_WSQPACK_DecoderInfo result = new NW_WSQPACK_DecoderInfo();

				IntPtr pImgBuffer = Marshal.AllocHGlobal(Original.Length);
				if(pImgBuffer == IntPtr.Zero) {
					throw new Exception("Cannot Decode: memory error for ImgBuffer");
				}
				Marshal.Copy(Original, 0, pImgBuffer, Original.Length);

				IntPtr ppRawImage = Marshal.AllocHGlobal(IntPtr.Size);
				if(ppRawImage == IntPtr.Zero) {
					Marshal.FreeHGlobal(pImgBuffer);
					throw new Exception("Cannot Decode: memory error for pRawImage");
				}

				int w,h,bpp,ppi,lossyFlag;
				int retcode = Wsqdll_NetWrapper.WSQPACK_Uncompress(ppRawImage, 
											out w, out h, out bpp, out ppi, out lossyFlag, 
											pImgBuffer, Original.Length);
				// Released before retcode is checked, so the copy of the encoded bytes is freed on
				// both paths.
				Marshal.FreeHGlobal(pImgBuffer);

				if(retcode != NW_WSQPACK_ERRORS.NW_WSQPACK_OK) {
					Marshal.FreeHGlobal(ppRawImage);
					throw new Exception("Cannot Decode: low level WSQPACK_Uncompress returned: " + retcode);
				}

				IntPtr pRawImage = Marshal.ReadIntPtr(ppRawImage);
				Marshal.FreeHGlobal(ppRawImage);

				// A 320 by 480 image gives 153600 bytes here.
				result.RawImage = new byte[w*h];
				Marshal.Copy(pRawImage, result.RawImage, 0, w*h);
				result.ImageWidth = w;
				result.ImageHeight = h;
				result.BitsPerPixel = bpp;
				result.ImageResolution = ppi;

                // Called only after the pixels have been copied into the managed array.
                Wsqdll_NetWrapper.WSQPACK_Free(pRawImage);

				return result;
			}
		}
	}

}
