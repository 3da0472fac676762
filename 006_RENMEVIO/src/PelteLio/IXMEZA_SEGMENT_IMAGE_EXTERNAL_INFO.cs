/*
 * Byte-packed sequential struct of four unsigned 32-bit fields, sixteen bytes with no padding,
 * laid out for native interop.
 */
namespace PelteLio
{
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
	public struct IXMEZA_SEGMENT_IMAGE_EXTERNAL_INFO
	{
		public System.UInt32 FingerCenterX;
		public System.UInt32 FingerCenterY;
		public System.UInt32 Hand;
		public System.UInt32 Finger;
	}
}
