using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace FingerprintTests
{
    /// <summary>Synthetic 8-bit grey images and folders that the tests hand to the parts.</summary>
    static class TestImages
    {
        /// <summary>Concentric ridges around (cx, cy) with the given period, dark on light.</summary>
        public static byte[] Ridges(int width, int height, double cx, double cy, double period)
        {
            byte[] pixels = new byte[width * height];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                    pixels[y * width + x] = (byte)(128 + 100 * Math.Cos(2 * Math.PI * Math.Sqrt((x - cx) * (x - cx) + (y - cy) * (y - cy)) / period));
            return pixels;
        }

        /// <summary>Writes pixels (width * height, no padding) as an 8-bit BMP with a grey palette.</summary>
        public static void WriteBmp(string path, byte[] pixels, int width, int height)
        {
            using (Bitmap bmp = new Bitmap(width, height, PixelFormat.Format8bppIndexed))
            {
                ColorPalette palette = bmp.Palette;
                for (int i = 0; i < 256; i++)
                    palette.Entries[i] = Color.FromArgb(i, i, i);
                bmp.Palette = palette;
                BitmapData data = bmp.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);
                for (int y = 0; y < height; y++)
                    Marshal.Copy(pixels, y * width, IntPtr.Add(data.Scan0, y * data.Stride), width);
                bmp.UnlockBits(data);
                bmp.Save(path, ImageFormat.Bmp);
            }
        }

        /// <summary>A new empty folder under the system's temporary folder.</summary>
        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "fp-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
