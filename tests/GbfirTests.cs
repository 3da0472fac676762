/*
 * Drives the native finger image record API in the order its example form uses: create, add an
 * image, get the length, write to a buffer, free; and read from a buffer, then query the header,
 * the finger and the image. The API keeps one current record between calls, which GBFIR_FreeFIR
 * releases, so the assembly attribute below turns off parallel test runs for the whole test
 * assembly. The tests check the written bytes directly as well as through the getters, for both
 * the ISO and the ANSI format.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using GBFIR_NET_WRAPPER;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FingerprintTests
{
    /// <summary>
    /// 002's two buttons, through 010 in the order Form1 calls it: Create FIR (create, add image,
    /// write) and Read FIR (read, header, fingers, images).
    /// </summary>
    public class GbfirTests
    {
        /// <summary>
        /// A width of 301 gives rows of an odd length.
        /// </summary>
        const int Width = 301, Height = 200;

        static byte[] Pixels()
        {
            // i * 7 % 251 gives a pattern that does not repeat row by row, with values from 0 to
            // 250; for example, i = 36 gives 252 % 251 = 1.
            byte[] pixels = new byte[Width * Height];
            for (int i = 0; i < pixels.Length; i++)
                pixels[i] = (byte)(i * 7 % 251);
            return pixels;
        }

        static long BigEndian(byte[] bytes, int offset, int count)
        {
            // Reads count bytes as an unsigned big-endian number; for example, 00 01 2C is 300.
            return bytes.Skip(offset).Take(count).Aggregate(0L, (value, b) => value << 8 | b);
        }

        /// <summary>Form1.OpenImageFileButton_Click's calls; returns the written record.</summary>
        static byte[] CreateFir(int format, byte[] image, byte compression)
        {
            // The header arguments used here come back unchanged from GBFIR_GetFIRHeaderFields in
            // the read test.
            Assert.Equal(0, GBFIR_DllWrapper.GBFIR_CreateFIR(format, 31, IntPtr.Zero, 0, 1, 500, 500, 500, 500, 8, compression));
            IntPtr buffer = Marshal.AllocHGlobal(image.Length);
            Marshal.Copy(image, 0, buffer, image.Length);
            Assert.Equal(0, GBFIR_DllWrapper.GBFIR_AddImageToFIR(buffer, image.Length, Width, Height, 1, 1, 100, 0, 0));
            Marshal.FreeHGlobal(buffer);
            // The length is read after the image has been added, so it covers the whole record.
            int length = GBFIR_DllWrapper.GBFIR_GetFIRLen();
            buffer = Marshal.AllocHGlobal(length);
            Assert.Equal(0, GBFIR_DllWrapper.GBFIR_WriteFIRToBuffer(buffer));
            // The current record is freed once it has been written, before the bytes are copied
            // out of the test's own unmanaged buffer.
            GBFIR_DllWrapper.GBFIR_FreeFIR();
            byte[] record = new byte[length];
            Marshal.Copy(buffer, record, 0, length);
            Marshal.FreeHGlobal(buffer);
            return record;
        }

        /// <summary>
        /// A successful read leaves the record current for the getters until GBFIR_FreeFIR is
        /// called.
        /// </summary>
        static int ReadFir(byte[] record, int format)
        {
            IntPtr buffer = Marshal.AllocHGlobal(record.Length);
            Marshal.Copy(record, 0, buffer, record.Length);
            int ret = GBFIR_DllWrapper.GBFIR_ReadFIRFromBuffer(buffer, record.Length, format);
            Marshal.FreeHGlobal(buffer);
            return ret;
        }

        [Theory]
        [InlineData(GBFIR_Formats.GBFIR_FORMAT_ISO, 32)]
        [InlineData(GBFIR_Formats.GBFIR_FORMAT_ANSI, 36)]
        public void CreateFir_WritesHeaderAndImageRecord(int format, int headerLength)
        {
            byte[] record = CreateFir(format, Pixels(), 0);

            // General header + 14-byte finger image header + raw pixels; for ISO this is 32 + 14 +
            // 60200 = 60246.
            Assert.Equal(headerLength + 14 + Width * Height, record.Length);
            // The first 8 bytes are "FIR", a NUL, "010" and a NUL.
            Assert.Equal("FIR\0010\0", new string(record.Take(8).Select(b => (char)b).ToArray()));
            // Bytes 8 to 13 hold the total record length as a 6-byte big-endian number.
            Assert.Equal(record.Length, BigEndian(record, 8, 6));
            Assert.Equal(1, record[headerLength - 14]);
            int image = headerLength;
            // The finger image record's own length, 4 bytes long, counts its 14-byte header plus
            // the pixels.
            Assert.Equal(14 + Width * Height, BigEndian(record, image, 4));
            Assert.Equal(Width, BigEndian(record, image + 9, 2));
            Assert.Equal(Height, BigEndian(record, image + 11, 2));
            // With compression 0, the pixels are stored as passed in.
            Assert.Equal(Pixels(), record.Skip(image + 14).ToArray());
        }

        [Theory]
        [InlineData(GBFIR_Formats.GBFIR_FORMAT_ISO)]
        [InlineData(GBFIR_Formats.GBFIR_FORMAT_ANSI)]
        public void ReadFir_GivesBackHeaderFingerAndImage(int format)
        {
            byte[] record = CreateFir(format, Pixels(), 0);
            Assert.Equal(0, ReadFir(record, format));

            // The product id is written into this buffer, whose size is given by the constant.
            IntPtr cbeff = Marshal.AllocHGlobal(GBFIR_Constants.CBEFF_PRODUCT_ID_LEN);
            Assert.Equal(0, GBFIR_DllWrapper.GBFIR_GetFIRHeaderFields(out ushort level, cbeff, out ushort device,
                out byte scale, out ushort scanH, out ushort scanV, out ushort imageH, out ushort imageV,
                out byte depth, out byte compression));
            Marshal.FreeHGlobal(cbeff);
            // These are the same values CreateFir passed to GBFIR_CreateFIR.
            Assert.Equal(new object[] { 31, 0, 1, 500, 500, 500, 500, 8, 0 },
                new object[] { (int)level, (int)device, (int)scale, (int)scanH, (int)scanV, (int)imageH, (int)imageV, (int)depth, (int)compression });

            Assert.Equal(1, GBFIR_DllWrapper.GBFIR_GetNumberOfFingers());
            Assert.Equal(0, GBFIR_DllWrapper.GBFIR_GetFingerRecordHeaderFields(0, out byte countView, out byte viewNumber,
                out int quality, out int position, out int impression));
            Assert.Equal(new[] { 1, 1, 100, 0, 0 }, new[] { (int)countView, (int)viewNumber, quality, position, impression });

            // The size comes first so that the image buffer can be allocated before
            // GBFIR_GetFingerImage fills it.
            Assert.Equal(0, GBFIR_DllWrapper.GBFIR_GetFingerImageSize(0, out int size));
            IntPtr image = Marshal.AllocHGlobal(size);
            Assert.Equal(0, GBFIR_DllWrapper.GBFIR_GetFingerImage(0, image, out int width, out int height));
            byte[] pixels = new byte[size];
            Marshal.Copy(image, pixels, 0, size);
            Marshal.FreeHGlobal(image);
            // The record is freed before the asserts, so it is released even if an assert below
            // fails.
            GBFIR_DllWrapper.GBFIR_FreeFIR();
            Assert.Equal((Width, Height), (width, height));
            Assert.Equal(Pixels(), pixels);
        }

        [Fact]
        public void ReadFir_RefusesBytesThatAreNotARecord_AndGettersNeedARecord()
        {
            byte[] record = CreateFir(GBFIR_Formats.GBFIR_FORMAT_ISO, Pixels(), 0);
            // Byte 13 is the last byte of the 6-byte length field, so this makes the stored length
            // one larger than the record.
            record[13]++;
            Assert.Equal(GBFIR_ReturnCodes.GBFIR_RET_ERROR_PARSING, ReadFir(record, GBFIR_Formats.GBFIR_FORMAT_ISO));
            // 100 zero bytes do not start with the record magic.
            Assert.Equal(GBFIR_ReturnCodes.GBFIR_RET_ERROR_PARSING, ReadFir(new byte[100], GBFIR_Formats.GBFIR_FORMAT_ANSI));

            GBFIR_DllWrapper.GBFIR_FreeFIR();
            // Once the record has been freed, the getters and the writer report that no record is
            // defined.
            Assert.Equal(GBFIR_ReturnCodes.GBFIR_RET_ERROR_FIR_UNDEFINED, GBFIR_DllWrapper.GBFIR_GetFingerImageSize(0, out int size));
            Assert.Equal(GBFIR_ReturnCodes.GBFIR_RET_ERROR_FIR_UNDEFINED, GBFIR_DllWrapper.GBFIR_WriteFIRToBuffer(Marshal.AllocHGlobal(1)));
        }
    }
}
