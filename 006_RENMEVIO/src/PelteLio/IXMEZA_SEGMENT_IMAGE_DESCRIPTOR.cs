/*
 * Sequential, byte-packed layout for native interop: reordering or retyping fields changes the
 * offsets native code reads.
 */
namespace PelteLio
{
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
	public struct IXMEZA_SEGMENT_IMAGE_DESCRIPTOR
	{
		/// <summary>
		/// IntPtr width follows process bitness, which shifts the offset of every later field.
		/// </summary>
		public System.IntPtr SegmentImagePtr;
		public System.UInt32 FingerCenterX;
		public System.UInt32 FingerCenterY;
		public System.UInt32 Quality;
		public System.UInt32 Hand;
		public System.UInt32 Finger;
		public System.Int32 BoundingBoxL;
		public System.Int32 BoundingBoxR;
		public System.Int32 BoundingBoxT;
		public System.Int32 BoundingBoxB;
		public System.UInt32 PatternValidity;
		public System.UInt32 PatternCompleteness;
		public System.UInt32 Size;
		public System.Int32 Inclination;
	}
}
