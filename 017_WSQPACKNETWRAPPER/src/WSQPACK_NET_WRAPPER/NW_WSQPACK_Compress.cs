/*
 * Turns a raw pixel buffer into WSQ-encoded bytes through the native WSQPack library. The
 * constructor stores the image and its size and sets defaults of rate 0.75, 8 bits per pixel, 500
 * dpi and no comment, which the setters may change before Encoded is read. Each read of Encoded
 * copies the pixels into unmanaged memory and calls WSQPACK_Compress, which places the address of
 * its output in a pointer-sized slot. Encoded then copies EncodedLen bytes into a new array and
 * hands the native output to WSQPACK_Free.
 */
using System;
using System.Runtime.InteropServices;
using Wsq_Net_Wrapper_Utilities;

namespace WSQPACK_NET_WRAPPER {
	/// <summary>
	/// Class that implement WSQ Encoder high level functionalities.
	/// </summary>
	public class NW_WSQPACK_Compress {
		/// <summary>
		/// Holds the caller's array itself, not a copy, so edits the caller makes before Encoded is
		/// read reach the encoder.
		/// </summary>
		protected byte[] Original;
		protected int ImageW;
		protected int ImageH;
		protected float Rate;
		protected int DPI;
		protected int BPP;
		protected string Comm;

		public NW_WSQPACK_Compress( byte[] RawImage, int w, int h ) {
			Original = RawImage;
			ImageW = w;
			ImageH = h;
			Rate = NW_WSQPACK_RATE_DEFINITIONS.NW_WSQPACK_RECOMMENDED;
			BPP = NW_WSQPACK_PIXEL_DEPTH_DEFINITIONS.NW_WSQPACK_8_BITS_PER_PIXEL;
			DPI = 500;
			WSQComment = null;
		}

		/// <summary>
		/// Runs the whole native encode again on every read, so keep the returned array instead of
		/// reading the property twice.
		/// </summary>
		public byte[] Encoded {
			get {
				if(Original == null) {
					throw new Exception("Cannot Encode: Class not initialized");
				}

				IntPtr pImgBuffer = Marshal.AllocHGlobal(Original.Length);
				if(pImgBuffer == IntPtr.Zero) {
					throw new Exception("Cannot Encode: memory error for RawImage");
				}
				Marshal.Copy(Original, 0, pImgBuffer, Original.Length);

				// Slot into which WSQPACK_Compress writes the address of its output, read back
				// below with ReadIntPtr.
				IntPtr ppImgEncBuffer = Marshal.AllocHGlobal(IntPtr.Size);
				if(pImgBuffer == IntPtr.Zero) {
					Marshal.FreeHGlobal(pImgBuffer);
					throw new Exception("Cannot Encode: memory error for pImgBuffer");
				}

				int EncodedLen;
				int retcode = Wsqdll_NetWrapper.WSQPACK_Compress(ppImgEncBuffer, out EncodedLen, 
											CompressionRate, 
											pImgBuffer, 
											ImageW, ImageH, BitPerPixel, ImageResolution, 
											WSQComment);

				// Freed before retcode is checked, so the input copy is released on both the
				// failure and the success path.
				Marshal.FreeHGlobal(pImgBuffer);

				if(retcode != NW_WSQPACK_ERRORS.NW_WSQPACK_OK) {
					Marshal.FreeHGlobal(ppImgEncBuffer);
					throw new Exception("Cannot Encode: low level WSQPACK_Compress returned: " + retcode);
				}

				IntPtr pImgEncBuffer = Marshal.ReadIntPtr(ppImgEncBuffer);
				Marshal.FreeHGlobal(ppImgEncBuffer);

				byte[] encImage = new byte[EncodedLen];
				Marshal.Copy(pImgEncBuffer, encImage, 0, EncodedLen);
                // The output buffer came from the native side, so it goes back through
                // WSQPACK_Free rather than FreeHGlobal.
                Wsqdll_NetWrapper.WSQPACK_Free(pImgEncBuffer);

				return encImage;
			} // get Encoded
		} // byte[] Encoded

		//
		//  Default and limits: 0.75, 0, 1
		//
		public float CompressionRate {
			get {
				return this.Rate;
			}
			set {
				// A value outside 0 to 1 is dropped without error and the old rate stays; setting
				// 2.25, the ALTERNATIVE constant, leaves 0.75 in place.
				if(value<= NW_WSQPACK_RATE_DEFINITIONS.NW_WSQPACK_RATE_LOSSLESS && 
                    value >= NW_WSQPACK_RATE_DEFINITIONS.NW_WSQPACK_ZERO_RATE) {
					this.Rate = value;
				}
			}
		}

		//
		//  Default and limits: 8 o 24
		//
		public int BitPerPixel {
			get {
				return this.BPP;
			}
			set {
				// Any depth other than 8 or 24 is ignored and the previous value is kept.
				if(value == NW_WSQPACK_PIXEL_DEPTH_DEFINITIONS.NW_WSQPACK_8_BITS_PER_PIXEL || 
                    value == NW_WSQPACK_PIXEL_DEPTH_DEFINITIONS.NW_WSQPACK_24_BITS_PER_PIXEL) {
					this.BPP = value;
				}
			}
		}

		//
		//  Default: 500
		//
		public int ImageResolution {
			get {
				return this.DPI;
			}
			set {
				this.DPI = value;
			}
		}


		//
		//  Default: null
		//
		public string WSQComment {
			get {
				return this.Comm;
			}
			set {
				this.Comm = value;
			}
		}

	} // class NW_WSQPACK_Compress

}
