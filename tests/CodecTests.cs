/*
 * Runs the WSQ codec through the example form's private loader and pixel reader, then through the
 * compress and uncompress wrapper classes, and runs JPEG 2000 and JPEG through the encode and
 * decode wrapper. Lossless round trips must return the exact pixels, and lossy ones must stay
 * under a mean absolute difference. Malformed input must throw an exception of exactly type
 * Exception. Encoding and decoding happen when Encoded or ImageDecoded is read, so the asserted
 * throws wrap those property reads.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using BrilaTec;
using JPEG_NET_WRAPPER;
using WSQPACK_NET_WRAPPER;
using Xunit;

namespace FingerprintTests
{
    /// <summary>016's WSQ compress and uncompress through 017, and 003's JPEG 2000 / JPEG encoder and decoder.</summary>
    public class CodecTests
    {
        /// <summary>
        /// Finds a non-public instance method by name and casts what it returns. An exception
        /// thrown inside the method arrives wrapped in a TargetInvocationException.
        /// </summary>
        static T Call<T>(object target, string method, params object[] args)
        {
            return (T)target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }

        [Fact]
        public void Wsq016_CompressThenUncompress_GivesBackTheOpenedPicture()
        {
            // A width of 301 is not a multiple of 4, which is what makes the loader cut it.
            const int width = 301, height = 120;
            byte[] pixels = TestImages.Ridges(width, height, 150, 60, 9);
            string bmpPath = Path.Combine(TestImages.NewFolder(), "finger.bmp");
            TestImages.WriteBmp(bmpPath, pixels, width, height);

            using (WsqExampleMainForm form = new WsqExampleMainForm())
            {
                // File > Open: the width is cut to a multiple of 4, and the picture must survive a GC.
                Bitmap opened = Call<Bitmap>(form, "LoadBmpFromFile", bmpPath);
                // The collection runs between loading and reading, so a Bitmap that depended on
                // freed data would read wrongly here.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                byte[] shown = Call<byte[]>(form, "readPixelsFromBmp", opened);
                // 301 is cut down to 300, the nearest multiple of 4 below it.
                Assert.Equal(300, opened.Width);
                // Each row keeps its first 300 pixels: output index i reads pixels[(i / 300) * 301
                // + i % 300], so i = 300 reads pixels[301], the first pixel of row 1.
                byte[] expected = Enumerable.Range(0, 300 * height).Select(i => pixels[i / 300 * width + i % 300]).ToArray();
                Assert.Equal(expected, shown);

                // COMPRESS, then UNCOMPRESS
                byte[] wsq = new NW_WSQPACK_Compress(shown, opened.Width, opened.Height).Encoded;
                // A WSQ stream starts with the marker bytes FF A0.
                Assert.Equal(new byte[] { 0xFF, 0xA0 }, wsq.Take(2).ToArray());
                NW_WSQPACK_DecoderInfo decoded = new NW_WSQPACK_Uncompress(wsq).ImageDecoded;
                // No resolution was set on the compressor, and the decoder reports 500.
                Assert.Equal((300, height, 500), (decoded.ImageWidth, decoded.ImageHeight, decoded.ImageResolution));
                Assert.Equal(expected, decoded.RawImage);
            }
        }

        [Fact]
        public void Wsq_RefusesDepth24AndBytesThatAreNotItsContainer()
        {
            byte[] pixels = TestImages.Ridges(40, 30, 20, 15, 8);
            // The error is only raised when Encoded is read, not when BitPerPixel is set.
            NW_WSQPACK_Compress compress = new NW_WSQPACK_Compress(pixels, 40, 30) { BitPerPixel = 24 };
            // xUnit's Throws<Exception> passes only for exactly Exception, not for a subclass.
            Assert.Throws<Exception>(() => compress.Encoded);

            // Adding a comment must not change the decoded pixels.
            byte[] wsq = new NW_WSQPACK_Compress(pixels, 40, 30) { WSQComment = "Finger Slap # 1" }.Encoded;
            Assert.Equal(pixels, new NW_WSQPACK_Uncompress(wsq).ImageDecoded.RawImage);
            // Dropping the last byte is enough to make decoding throw.
            Assert.Throws<Exception>(() => new NW_WSQPACK_Uncompress(wsq.Take(wsq.Length - 1).ToArray()).ImageDecoded);
            Assert.Throws<Exception>(() => new NW_WSQPACK_Uncompress(TestImages.Ridges(40, 30, 0, 0, 5)).ImageDecoded);
        }

        static byte[] Decode(byte[] encoded, int algorithm, out NW_SOLRIRIA_DecoderInfo info)
        {
            info = new NW_SOLRIRIA_JPX_Decode(encoded) { CompressionAlgorithm = algorithm }.ImageDecoded;
            return info.RawImage;
        }

        [Fact]
        public void Jp2_LosslessRoundTripIsExact_AndRate10IsTenTimesSmaller()
        {
            const int width = 301, height = 200;
            byte[] pixels = TestImages.Ridges(width, height, 140, 90, 10);
            // With no options set the encoder is lossless, which the exact comparison on the next
            // line checks.
            byte[] lossless = new NW_SOLRIRIA_JPX_Encode(pixels, width, height).Encoded;
            Assert.Equal(pixels, Decode(lossless, NW_SOLRIRIA_ALGORITHMS_DEFINITIONS.NW_SOLRIRIA_COMP_ALG_JPEG2000, out NW_SOLRIRIA_DecoderInfo info));
            Assert.Equal((width, height, (byte)8), (info.ImageWidth, info.ImageHeight, info.BitsPerPixel));

            byte[] rate10 = new NW_SOLRIRIA_JPX_Encode(pixels, width, height) { CompressionRate = 10 }.Encoded;
            // For 301 × 200 = 60200 bytes, the rate-10 output must be between 5472 and 6688 bytes
            // long.
            Assert.InRange(rate10.Length, pixels.Length / 11, pixels.Length / 9);
            byte[] lossy = Decode(rate10, NW_SOLRIRIA_ALGORITHMS_DEFINITIONS.NW_SOLRIRIA_COMP_ALG_JPEG2000, out info);
            Assert.True(pixels.Zip(lossy, (a, b) => Math.Abs(a - b)).Average() < 8);

            // a 24 bits per pixel colour image comes back whole, three bytes a pixel
            byte[] colour = pixels.Concat(pixels).Concat(pixels).Select((p, i) => (byte)(p ^ i % 3)).ToArray();
            byte[] jp2 = new NW_SOLRIRIA_JPX_Encode(colour, width, height) { BitPerPixel = 24 }.Encoded;
            Assert.Equal(colour, Decode(jp2, NW_SOLRIRIA_ALGORITHMS_DEFINITIONS.NW_SOLRIRIA_COMP_ALG_JPEG2000, out info));
            Assert.Equal((byte)24, info.BitsPerPixel);
        }

        [Fact]
        public void Jpg_RoundTripIsCloseToTheInput()
        {
            const int width = 160, height = 120;
            byte[] pixels = TestImages.Ridges(width, height, 80, 60, 12);
            byte[] jpg = new NW_SOLRIRIA_JPX_Encode(pixels, width, height)
            {
                CompressionAlgorithm = NW_SOLRIRIA_ALGORITHMS_DEFINITIONS.NW_SOLRIRIA_COMP_ALG_JPG,
                CompressionQuality = 90
            }.Encoded;
            // FF D8 is the JPEG start-of-image marker.
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, jpg.Take(2).ToArray());
            byte[] decoded = Decode(jpg, NW_SOLRIRIA_ALGORITHMS_DEFINITIONS.NW_SOLRIRIA_COMP_ALG_JPG, out NW_SOLRIRIA_DecoderInfo info);
            Assert.Equal((width, height), (info.ImageWidth, info.ImageHeight));
            // At quality 90 the mean absolute difference must be under 4 grey levels.
            Assert.True(pixels.Zip(decoded, (a, b) => Math.Abs(a - b)).Average() < 4);
        }

        [Fact]
        public void Decode_GivesTheWrappersErrorForBytesOfNeitherFormat()
        {
            // Raw pixels with no header from either format.
            byte[] neither = TestImages.Ridges(30, 30, 0, 0, 6);
            Exception jp2 = Assert.Throws<Exception>(() => Decode(neither, NW_SOLRIRIA_ALGORITHMS_DEFINITIONS.NW_SOLRIRIA_COMP_ALG_JPEG2000, out _));
            Exception jpg = Assert.Throws<Exception>(() => Decode(neither, NW_SOLRIRIA_ALGORITHMS_DEFINITIONS.NW_SOLRIRIA_COMP_ALG_JPG, out _));
            // Both algorithms report the same unknown-format code at the end of the exception
            // message.
            Assert.EndsWith("returned " + Jpeg_Net_Wrapper_Utilities.Jpeg_Constants.SOLRIRIA_ERROR_UNKNOWN_FORMAT, jp2.Message);
            Assert.EndsWith("returned " + Jpeg_Net_Wrapper_Utilities.Jpeg_Constants.SOLRIRIA_ERROR_UNKNOWN_FORMAT, jpg.Message);
        }
    }
}
