using System;
using System.Runtime.InteropServices;

namespace Wsq_Net_Wrapper_Utilities {
	public class Wsq_Constants {
		// Codice di errore WSQPACK_... 
		public const int WSQPACK_OK = 0;
	}


	/// <summary>
	/// Class that implement the low level P/Invoke access to WSQPack.dll functionality.
	/// </summary>
	public class Wsqdll_NetWrapper {
		
		/// <summary>
		/// The codec writes the address of a buffer it allocates into the pointer-sized slot passed
		/// as dest. That buffer must be released with WSQPACK_Free.
		/// </summary>
		[DllImport("WSQPack.dll")]
		public static extern int WSQPACK_Compress(
			IntPtr dest, out int destLen, 
			float r_bitrate, 
			IntPtr source, int width, int height, int depth, int ppi,
			string comment_text );

		[DllImport("WSQPack.dll")]
		public static extern int WSQPACK_Uncompress(
			IntPtr dest, 
			out int width, out int height, out int depth, out int ppi, out int lossyflag,
			IntPtr source, int sourceLen );

		/// <summary>
		/// Releases only buffers that WSQPACK_Compress or WSQPACK_Uncompress handed back. Memory
		/// from AllocHGlobal still goes to FreeHGlobal.
		/// </summary>
		[DllImport("WSQPack.dll")]
		public static extern void WSQPACK_Free(
			IntPtr PtrToFree );
	}

}
