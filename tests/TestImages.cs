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

        /// <summary>
        /// A fingerprint-like image: ridges circling a core inside an ellipse, and up to 60 vortices
        /// (points where the ridge phase turns once around), each of which makes a ridge ending or
        /// a bifurcation. The seed decides the finger.
        /// </summary>
        public static byte[] Finger(int width, int height, int seed)
        {
            Random random = new Random(seed);
            double cx = width / 2.0, cy = height / 2.0, a = width * 0.4, b = height * 0.45;
            double kx = cx + (random.NextDouble() - 0.5) * 0.2 * a, ky = cy - 0.15 * b;
            var vortices = new System.Collections.Generic.List<(double x, double y, int turn)>();
            for (int tries = 0; vortices.Count < 60 && tries < 5000; tries++)
            {
                double x = cx + (random.NextDouble() - 0.5) * 1.4 * a, y = cy + (random.NextDouble() - 0.5) * 1.4 * b;
                double ex = (x - cx) / a, ey = (y - cy) / b;
                if (ex * ex + ey * ey < 0.7 && Distance(x - kx, y - ky) > 30 && vortices.TrueForAll(v => Distance(x - v.x, y - v.y) > 22))
                    vortices.Add((x, y, random.Next(2) * 2 - 1));
            }
            byte[] pixels = new byte[width * height];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    double ex = (x - cx) / a, ey = (y - cy) / b, e = ex * ex + ey * ey;
                    if (e >= 1)
                    {
                        pixels[y * width + x] = 255;
                        continue;
                    }
                    double phase = 2 * Math.PI * Distance(x - kx, (y - ky) * 1.25) / 9;
                    foreach (var v in vortices)
                        phase += v.turn * Math.Atan2(y - v.y, x - v.x);
                    double value = 128 - 110 * Math.Cos(phase), edge = e > 0.85 ? (1 - e) / 0.15 : 1;
                    pixels[y * width + x] = (byte)(255 - (255 - value) * edge);
                }
            return pixels;
        }

        /// <summary>
        /// A white image with the given fingers drawn into it at their centres, darker pixel
        /// winning where they meet.
        /// </summary>
        public static byte[] Slap(int width, int height, params (byte[] pixels, int w, int h, int cx, int cy)[] fingers)
        {
            byte[] slap = new byte[width * height];
            for (int i = 0; i < slap.Length; i++)
                slap[i] = 255;
            foreach (var f in fingers)
                for (int y = 0; y < f.h; y++)
                    for (int x = 0; x < f.w; x++)
                    {
                        int sx = f.cx - f.w / 2 + x, sy = f.cy - f.h / 2 + y;
                        if (sx >= 0 && sy >= 0 && sx < width && sy < height)
                            slap[sy * width + sx] = Math.Min(slap[sy * width + sx], f.pixels[y * f.w + x]);
                    }
            return slap;
        }

        /// <summary>A four-finger slap, 1600 x 1200, fingers drawn from seeds seed..seed+3.</summary>
        public static byte[] FourFingers(int seed)
        {
            return Slap(1600, 1200, (Finger(300, 420, seed), 300, 420, 250, 700), (Finger(300, 420, seed + 1), 300, 420, 620, 560),
                (Finger(300, 420, seed + 2), 300, 420, 980, 560), (Finger(300, 420, seed + 3), 300, 420, 1340, 700));
        }

        static double Distance(double dx, double dy)
        {
            return Math.Sqrt(dx * dx + dy * dy);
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
