using System.Runtime.InteropServices;

namespace Jpeg_Net_Wrapper_Utilities
{
    /// <summary>
    /// P/Invoke entry points; buffers returned through ImgBuffer or RawImage are owned by the
    /// native library and must go back through SOLRIRIA_Free.
    /// </summary>
    public class Jpegdll_NetWrapper
    {
        // Encoding jpeg 2000 (jp2)
        [DllImport("SOLRIRIA.dll")]
        public static extern int SOLRIRIA_JP2_Encode(
            System.IntPtr ImgBuffer,
            out uint BuffLen,
            System.IntPtr RawImage,
            uint ImageWidth,
            uint ImageHeight,
            byte BitsPerPixel,
            ushort Rate);

        // Decoding jpeg 2000 (jp2)
        [DllImport("SOLRIRIA.dll")]
        public static extern int SOLRIRIA_JP2_Decode(
            System.IntPtr ImgBuffer,
            uint BuffLen,
            System.IntPtr RawImage,
            out uint ImageWidth,
            out uint ImageHeight,
            out byte BitsPerPixel);

        // Encoding jpeg (jpg)
        [DllImport("SOLRIRIA.dll")]
        public static extern int SOLRIRIA_JPG_Encode(
            System.IntPtr ImgBuffer,
            out uint BuffLen,
            System.IntPtr RawImage,
            uint ImageWidth,
            uint ImageHeight,
            byte BitsPerPixel,
            ushort DPI,
            ushort Q);

        // Decoding jpeg (jpg)
        [DllImport("SOLRIRIA.dll")]
        public static extern int SOLRIRIA_JPG_Decode(
            System.IntPtr ImgBuffer,
            uint BuffLen,
            System.IntPtr RawImage,
            out uint ImageWidth,
            out uint ImageHeight,
            out byte BitsPerPixel);

        //Free memory previously allocated by jpeg library
        [DllImport("SOLRIRIA.dll")]
        public static extern void SOLRIRIA_Free(System.IntPtr PtrToFree);
    }
}
