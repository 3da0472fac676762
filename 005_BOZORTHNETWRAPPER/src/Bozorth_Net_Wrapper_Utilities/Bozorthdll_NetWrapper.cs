using System.Runtime.InteropServices;
using Lfs_Net_Wrapper_Utilities;

namespace Bozorth_Net_Wrapper_Utilities
{
	/// <summary>
	/// Declares the native entry point only; the caller builds both minutiae lists in unmanaged
	/// memory and keeps ownership, freeing them after the call returns.
	/// </summary>
	public class Bozorthdll_NetWrapper
	{
		/// <summary>
		/// performs match between probe and gallery template. This API assumes zero rotation difference for matching
		/// </summary>
		/// <param name="maxminutiae">
		/// maximum number of minutia features to use
		/// </param>
		/// <param name="probe">
		/// probe list of minutiae
		/// </param>
		/// <param name="gallery">
		/// gallery list or minutiae
		/// </param>
		/// <returns>
		/// The result of match score
		/// </returns>
		[DllImport(@"Bozorth.dll",  EntryPoint = "boz_direct_call")]
		public static extern int boz_direct_call(int maxminutiae, ref MINUTIAE probe, ref MINUTIAE gallery);
	}
}
