/*
 * Shared constants for the wrapper: the success code mirrors the native layer's WSQPACK_OK, and
 * the depth and rate values are what the compressor's setters test against.
 */
using Wsq_Net_Wrapper_Utilities;

namespace WSQPACK_NET_WRAPPER {
	public class NW_WSQPACK_ERRORS {
		public static int NW_WSQPACK_OK = Wsq_Constants.WSQPACK_OK ;
		public static int NW_WSQPACK_ERROR_EXCEPTION = 255;
		public static string NW_WSQPACK_ERROR_EXCEPTION_STRING;
	}

	public class NW_WSQPACK_PIXEL_DEPTH_DEFINITIONS {
		public static int NW_WSQPACK_8_BITS_PER_PIXEL = 8;
		public static int NW_WSQPACK_24_BITS_PER_PIXEL = 24;
	}

	public class NW_WSQPACK_RATE_DEFINITIONS {
		public static float NW_WSQPACK_RATE_LOSSLESS = 1.0f;
		public static float NW_WSQPACK_ZERO_RATE = 0.0f;
		public static float NW_WSQPACK_RECOMMENDED = 0.75f;
		/// <summary>
		/// Above the 1.0 upper bound, so CompressionRate rejects it.
		/// </summary>
		public static float NW_WSQPACK_ALTERNATIVE = 2.25f;
	}
}
