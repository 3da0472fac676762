/*
 * Converts managed probe and gallery minutia lists into unmanaged MINUTIAE structures, passes them
 * to the native Bozorth matcher and returns its score. Each list becomes a block of pointers, and
 * each pointer refers to its own unmanaged MINUTIA block. Every block is freed after the native
 * call returns. Either list can be replaced through the write-only properties before calling
 * NW_boz_direct_call.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using LFS_NET_WRAPPER;
namespace BOZORTH_NET_WRAPPER
{
	
	public class NW_BOZORTH_MatchScoreCalculator
	{
		/// <summary>
		/// Set by the constructor or the Probe setter. There is no getter, so only
		/// NW_boz_direct_call reads it.
		/// </summary>
		private List<NW_LFS_MINUTIA> PrMin;
		private List<NW_LFS_MINUTIA> GallMin;
		
		public NW_BOZORTH_MatchScoreCalculator(List<NW_LFS_MINUTIA> PrIn, List<NW_LFS_MINUTIA> GallIn)
		{
			this.GallMin = GallIn;
			this.PrMin = PrIn;
		}
		
		public List<NW_LFS_MINUTIA> Probe {
			set { PrMin = value; }
		}
		
		public List<NW_LFS_MINUTIA> Gallery {
			set { GallMin = value; }
		}
		
		/// <summary>
		/// Throws if either list is null. MaxMinutiaeNumber is passed unchanged to the native call,
		/// whose integer result is returned as is.
		/// </summary>
		public int NW_boz_direct_call(int MaxMinutiaeNumber)
		{
			if (PrMin == null || GallMin == null) {
				throw new Exception("NW_BOZORTH_MatchScoreCalculator NW_boz_direct_call: probe and gallery cannot be null");
			}
			Lfs_Net_Wrapper_Utilities.MINUTIAE probe = default(Lfs_Net_Wrapper_Utilities.MINUTIAE);
			// The block holds one pointer-sized slot per minutia, so for example 40 minutiae on a
			// 64-bit process need 320 bytes.
			probe.list = Marshal.AllocHGlobal(PrMin.Count * IntPtr.Size);
			if (probe.list == IntPtr.Zero) {
				throw new Exception("NW_BOZORTH_MatchScoreCalculator NW_boz_direct_call: not enough memory");
			}
			for (int i = 0; i < PrMin.Count; ++i) {
				Lfs_Net_Wrapper_Utilities.MINUTIA m = default(Lfs_Net_Wrapper_Utilities.MINUTIA);
				// Degrees become a count of 11.25-degree steps, truncated toward zero, so 90 gives
				// 8 and 100 also gives 8.
				m.direction = (int)(PrMin[i].Direction_Degrees/11.25);
				m.reliability = PrMin[i].reliability;
				m.type = PrMin[i].type;
				m.x = PrMin[i].x;
				m.y = PrMin[i].y;
				IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(m));
				Marshal.StructureToPtr(m, ptr, false);
				if (ptr == IntPtr.Zero) {
					// Only slots 0 to i-1 have been written, so only those are freed before the
					// list block.
					for (int j = 0; j < i; ++j) {
						IntPtr ptrFree = Marshal.ReadIntPtr(probe.list, j * IntPtr.Size);
						Marshal.FreeHGlobal(ptrFree);
					}
					Marshal.FreeHGlobal(probe.list);
					throw new Exception("NW_BOZORTH_MatchScoreCalculator NW_boz_direct_call: not enough memory");
				}
				Marshal.WriteIntPtr(probe.list, i * IntPtr.Size, ptr);
			}
			// The count is set only after all slots are filled, so the native side and the cleanup
			// loops see the same number of entries.
			probe.num = PrMin.Count;
			Lfs_Net_Wrapper_Utilities.MINUTIAE gallery = default(Lfs_Net_Wrapper_Utilities.MINUTIAE);
			gallery.list = Marshal.AllocHGlobal(GallMin.Count * IntPtr.Size);
			if (gallery.list == IntPtr.Zero) {
				throw new Exception("NW_BOZORTH_MatchScoreCalculator NW_boz_direct_call: not enough memory");
			}
			for (int i = 0; i < GallMin.Count; ++i) {
				Lfs_Net_Wrapper_Utilities.MINUTIA m = default(Lfs_Net_Wrapper_Utilities.MINUTIA);
				m.direction = (int)(GallMin[i].Direction_Degrees/11.25);
				m.reliability = GallMin[i].reliability;
				m.type = GallMin[i].type;
				m.x = GallMin[i].x;
				m.y = GallMin[i].y;
				IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(m));
				if (ptr == IntPtr.Zero) {
					for (int j = 0; j < i; ++j) {
						IntPtr ptrFree = Marshal.ReadIntPtr(gallery.list, j * IntPtr.Size);
						Marshal.FreeHGlobal(ptrFree);
					}
					Marshal.FreeHGlobal(gallery.list);
					throw new Exception("NW_BOZORTH_MatchScoreCalculator NW_boz_direct_call: not enough memory");
				}
				Marshal.StructureToPtr(m, ptr, false);
				Marshal.WriteIntPtr(gallery.list, i * IntPtr.Size, ptr);
			}
			gallery.num = GallMin.Count;
			int retval = Bozorth_Net_Wrapper_Utilities.Bozorthdll_NetWrapper.boz_direct_call(MaxMinutiaeNumber, ref probe, ref gallery);
			// Each entry block is freed before its list block, because the entry pointers are read
			// from that list.
			for (int i = 0; i < gallery.num; ++i) {
				IntPtr ptr = Marshal.ReadIntPtr(gallery.list, i * IntPtr.Size);
				Marshal.FreeHGlobal(ptr);
			}
			Marshal.FreeHGlobal(gallery.list);
			for (int i = 0; i < probe.num; ++i) {
				IntPtr ptr = Marshal.ReadIntPtr(probe.list, i * IntPtr.Size);
				Marshal.FreeHGlobal(ptr);
			}
			Marshal.FreeHGlobal(probe.list);
			return retval;
		}
	}
}
