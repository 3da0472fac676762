using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace AN2K_NET_WRAPPER
{
    /// <summary>
    /// A record of an ANSI/NIST transaction in the traditional encoding. Tagged fields are written
    /// "T.NNN:value", in ascending order, each ended by GS and the last by FS; their subfields are
    /// split by RS and their items by US. x.001 LEN counts the whole record, and x.002 IDC is given
    /// when the record is inserted into a transaction.
    /// </summary>
    public class NW_AN2K_RECORD
    {
        internal const byte FS = 0x1C, GS = 0x1D, RS = 0x1E, US = 0x1F;

        internal readonly int RecordType;
        internal int Idc;
        internal SortedDictionary<int, byte[]> Fields = new SortedDictionary<int, byte[]>();

        internal NW_AN2K_RECORD(int recordType)
        {
            RecordType = recordType;
        }

        /// <summary>True until the record has been filled by its create function.</summary>
        internal virtual bool IsEmpty
        {
            get { return Fields.Count == 0; }
        }

        internal virtual NW_AN2K_RECORD Copy()
        {
            NW_AN2K_RECORD copy = (NW_AN2K_RECORD)MemberwiseClone();
            copy.Fields = new SortedDictionary<int, byte[]>(Fields);
            return copy;
        }

        /// <summary>
        /// Text as the traditional encoding writes it: 7-bit ASCII with no separator in it.
        /// </summary>
        internal static byte[] Text(string value)
        {
            if (value == null)
            {
                throw new ArgumentException("field value is missing, not ASCII or holds a separator: " + value);
            }
            foreach (char c in value)
            {
                if (c > 127 || (c >= FS && c <= US))
                {
                    throw new ArgumentException("field value is missing, not ASCII or holds a separator: " + value);
                }
            }
            return Encoding.ASCII.GetBytes(value);
        }

        /// <summary>Sets a field from its subfields, each a list of items.</summary>
        internal void SetField(int field, IEnumerable<string[]> subfields)
        {
            MemoryStream value = new MemoryStream();
            foreach (string[] items in subfields)
            {
                if (value.Length > 0)
                    value.WriteByte(RS);
                for (int i = 0; i < items.Length; i++)
                {
                    if (i > 0)
                        value.WriteByte(US);
                    byte[] item = Text(items[i]);
                    value.Write(item, 0, item.Length);
                }
            }
            Fields[field] = value.ToArray();
        }

        internal void SetField(int field, string value)
        {
            SetField(field, new[] { new[] { value } });
        }

        /// <summary>Sets a field from a list of items, or leaves it out when the list is null or empty.</summary>
        internal void SetOptionalField<T>(int field, List<T> items) where T : NW_AN2K_SUBFIELD
        {
            if (items != null && items.Count > 0)
            {
                List<string[]> subfields = new List<string[]>();
                foreach (T item in items)
                {
                    subfields.Add(item.Items());
                }
                SetField(field, subfields);
            }
        }

        internal virtual byte[] Serialize()
        {
            SortedDictionary<int, byte[]> fields = new SortedDictionary<int, byte[]>(Fields);
            if (RecordType != 1)
            {
                fields[2] = Text(Idc.ToString("00"));
            }
            return Tagged(RecordType, fields);
        }

        /// <summary>A tagged record of the type, from its fields in ascending order (x.001 LEN is added).</summary>
        internal static byte[] Tagged(int recordType, IEnumerable<KeyValuePair<int, byte[]>> fields)
        {
            MemoryStream body = new MemoryStream();
            foreach (KeyValuePair<int, byte[]> field in fields)
            {
                byte[] tag = Text(recordType + "." + field.Key.ToString("000") + ":");
                body.Write(tag, 0, tag.Length);
                body.Write(field.Value, 0, field.Value.Length);
                body.WriteByte(GS);
            }
            // LEN counts the whole record, its own digits included, so it is found by repeating
            // the sum until the number of digits stops changing.
            string prefix = recordType + ".001:";
            int length = 0, total = prefix.Length + 1 + (int)body.Length + 1;
            while (total != length)
            {
                length = total;
                total = prefix.Length + length.ToString().Length + 1 + (int)body.Length;
            }
            MemoryStream record = new MemoryStream(length);
            byte[] len = Text(prefix + length);
            record.Write(len, 0, len.Length);
            record.WriteByte(GS);
            body.WriteTo(record);
            byte[] bytes = record.ToArray();
            bytes[bytes.Length - 1] = FS;
            return bytes;
        }

        /// <summary>
        /// The wrapper's code for an exception of a create function, whose text is kept: a bad
        /// argument gives NW_AN2K_DLL_BAD_PARAMETER, no memory NW_AN2K_DLL_MEMORY, any other
        /// exception NW_AN2K_DLL_EXCEPTION.
        /// </summary>
        internal static int ErrorCode(Exception e)
        {
            NW_AN2K_ERRORS.NW_AN2K_DLL_EXCEPTION_STRING = e.Message;
            if (e is ArgumentException || e is FormatException || e is OverflowException || e is IndexOutOfRangeException)
                return NW_AN2K_ERRORS.NW_AN2K_DLL_BAD_PARAMETER;
            if (e is OutOfMemoryException)
                return NW_AN2K_ERRORS.NW_AN2K_DLL_MEMORY;
            return NW_AN2K_ERRORS.NW_AN2K_DLL_EXCEPTION;
        }

        internal static string Today()
        {
            return DateTime.Now.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Type-2: user-defined descriptive text. Here the capture equipment (2.067 IMA) and the
    /// amputated or unprintable fingers (2.084 AMP).
    /// </summary>
    public class NW_AN2K_Type2_RECORD : NW_AN2K_RECORD
    {
        public NW_AN2K_Type2_RECORD() : base(2)
        {
        }

        public int NW_CreateETFStype_2(string make, string model, string serial, List<NW_AN2K_FING_AMP> amputations)
        {
            try
            {
                Fields.Clear();
                SetField(67, new[] { new[] { make, model, serial } });
                SetOptionalField(84, amputations);
                return NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR;
            }
            catch (Exception e)
            {
                return ErrorCode(e);
            }
        }
    }

    /// <summary>
    /// Type-14: a variable-resolution fingerprint image, here a slap with its segments and
    /// qualities.
    /// </summary>
    public class NW_AN2K_Type14_RECORD : NW_AN2K_RECORD
    {
        public NW_AN2K_Type14_RECORD() : base(14)
        {
        }

        /// <summary>
        /// Fills the record: 14.003 IMP, 14.004 SRC, 14.005 capture date, 14.006/14.007 HLL and
        /// VLL, 14.008 SLC (pixels per centimetre), 14.009/14.010 HPS and VPS, 14.011 CGA, 14.012
        /// BPX, 14.013 FGP, 14.018 AMP, 14.020 COM, 14.021 SEG, 14.022 NQM, 14.023 SQM, 14.024 FQM
        /// when given, and the image as 14.999. A null or empty list, or a null comment, leaves
        /// its field out.
        /// </summary>
        public int NW_image2ETFStype_14(byte[] imageData, int imageLength, int width, int height, int bitsPerPixel,
            double pixelsPerMm, string compression, int impression, string source, string comment, string fingerPosition,
            List<NW_AN2K_FING_AMP> amputations, List<NW_AN2K_FING_SEGMENT> segments, List<NW_AN2K_FING_QUALITY> nistQualities,
            List<NW_AN2K_ALT_QUAL> segmentQualities, List<NW_AN2K_ALT_QUAL> fingerQualities)
        {
            try
            {
                if (imageData == null || imageLength <= 0 || imageLength > imageData.Length || width <= 0 || height <= 0 ||
                    bitsPerPixel <= 0 || pixelsPerMm <= 0 || impression < 0)
                {
                    throw new ArgumentException("NW_image2ETFStype_14: bad image, size, depth, resolution or impression");
                }
                Fields.Clear();
                string resolution = ((int)Math.Round(pixelsPerMm * 10)).ToString(CultureInfo.InvariantCulture);
                SetField(3, impression.ToString());
                SetField(4, source);
                SetField(5, Today());
                SetField(6, width.ToString());
                SetField(7, height.ToString());
                SetField(8, "2");
                SetField(9, resolution);
                SetField(10, resolution);
                SetField(11, compression);
                SetField(12, bitsPerPixel.ToString());
                SetField(13, fingerPosition);
                SetOptionalField(18, amputations);
                if (comment != null)
                {
                    SetField(20, comment);
                }
                SetOptionalField(21, segments);
                SetOptionalField(22, nistQualities);
                SetOptionalField(23, segmentQualities);
                SetOptionalField(24, fingerQualities);
                byte[] image = new byte[imageLength];
                Array.Copy(imageData, image, imageLength);
                Fields[999] = image;
                return NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR;
            }
            catch (Exception e)
            {
                return ErrorCode(e);
            }
        }
    }

    /// <summary>
    /// Type-4: a high-resolution greyscale fingerprint image in binary form. Its 18-byte
    /// big-endian header holds LEN (4), IDC, IMP, FGP (6: the position, then 255s), ISR, HLL
    /// (2), VLL (2) and GCA; the image follows.
    /// </summary>
    public class NW_AN2K_Type4_RECORD : NW_AN2K_RECORD
    {
        internal const int HeaderLength = 18;
        private byte impression, position, resolution, compression;
        private ushort width, height;
        private byte[] data;

        public NW_AN2K_Type4_RECORD() : base(4)
        {
        }

        internal override bool IsEmpty
        {
            get { return data == null; }
        }

        public int NW_image2ETFStype_4(byte[] imageData, int imageLength, int impression, string fingerPosition,
            int resolution, int width, int height, int compression)
        {
            try
            {
                if (imageData == null || imageLength <= 0 || imageLength > imageData.Length ||
                    !byte.TryParse(fingerPosition, NumberStyles.None, CultureInfo.InvariantCulture, out position) ||
                    impression < 0 || impression > 255 || resolution < 0 || resolution > 1 ||
                    width <= 0 || width > ushort.MaxValue || height <= 0 || height > ushort.MaxValue || compression < 0 || compression > 255)
                {
                    throw new ArgumentException("NW_image2ETFStype_4: bad image, position, impression, resolution, size or compression");
                }
                this.impression = (byte)impression;
                this.resolution = (byte)resolution;
                this.width = (ushort)width;
                this.height = (ushort)height;
                this.compression = (byte)compression;
                data = new byte[imageLength];
                Array.Copy(imageData, data, imageLength);
                return NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR;
            }
            catch (Exception e)
            {
                return ErrorCode(e);
            }
        }

        internal override byte[] Serialize()
        {
            byte[] record = new byte[HeaderLength + data.Length];
            uint length = (uint)record.Length;
            byte[] header =
            {
                (byte)(length >> 24), (byte)(length >> 16), (byte)(length >> 8), (byte)length,
                (byte)Idc, impression, position, 255, 255, 255, 255, 255, resolution,
                (byte)(width >> 8), (byte)width, (byte)(height >> 8), (byte)height, compression
            };
            header.CopyTo(record, 0);
            data.CopyTo(record, HeaderLength);
            return record;
        }
    }
}
