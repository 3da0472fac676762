/*
 * Holds one binary image record of Types 3 to 6 and converts it to bytes and back. Create checks
 * and stores the caller's values, and ToBytes packs them behind the 18-byte header. Parse reads
 * the same layout from a buffer, so a parsed record writes back byte for byte, because ToBytes
 * recomputes LEN as 18 plus the image length. Copy gives a shallow clone whose Positions and Data
 * arrays are the same objects as the original's.
 */
using System;
using AN2K_NET_WRAPPER;

namespace An2k_Engine_Net_Wrapper
{
    /// <summary>
    /// A binary image record of Types 3 to 6: an 18-byte big-endian header, LEN (4), IDC, IMP, FGP
    /// (6), ISR, HLL (2), VLL (2) and GCA, then the image.
    /// </summary>
    public class An2kEngineNw_BinaryRecord : An2kEngineNw_Record
    {
        internal const int HeaderLength = 18;
        internal byte Impression, Resolution, Compression;
        internal byte[] Positions = new byte[6];
        internal ushort Width, Height;
        internal byte[] Data;

        public int Create(uint recordType, int idc, int imp, byte[] fgp, int isr, int hll, int vll, int gca, byte[] data)
        {
            // Every value must fit its header slot: one byte for IDC, IMP and GCA, ISR as 0 or 1,
            // two bytes for HLL and VLL (1 to 65535) and exactly six FGP bytes; an empty image is
            // refused too. On refusal nothing has been assigned yet, so the record keeps its old
            // values.
            if (recordType < 3 || recordType > 6 || idc < 0 || idc > 255 || imp < 0 || imp > 255 || fgp == null || fgp.Length != 6 ||
                isr < 0 || isr > 1 || hll <= 0 || hll > ushort.MaxValue || vll <= 0 || vll > ushort.MaxValue || gca < 0 || gca > 255 ||
                data == null || data.Length == 0)
                return NW_AN2K_ERRORS.NW_AN2K_DLL_BAD_PARAMETER;
            RecordType = (int)recordType;
            Idc = idc;
            Impression = (byte)imp;
            // The arrays are cloned, so later changes to the caller's arrays do not reach the
            // record.
            Positions = (byte[])fgp.Clone();
            Resolution = (byte)isr;
            Width = (ushort)hll;
            Height = (ushort)vll;
            Compression = (byte)gca;
            Data = (byte[])data.Clone();
            return NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR;
        }

        internal override byte[] ToBytes()
        {
            // Example: a 1000-byte image gives LEN 1018, written big-endian as 00 00 03 FA.
            uint length = (uint)(HeaderLength + Data.Length);
            byte[] header =
            {
                (byte)(length >> 24), (byte)(length >> 16), (byte)(length >> 8), (byte)length, (byte)Idc, Impression,
                Positions[0], Positions[1], Positions[2], Positions[3], Positions[4], Positions[5], Resolution,
                (byte)(Width >> 8), (byte)Width, (byte)(Height >> 8), (byte)Height, Compression
            };
            byte[] bytes = new byte[HeaderLength + Data.Length];
            header.CopyTo(bytes, 0);
            Data.CopyTo(bytes, HeaderLength);
            return bytes;
        }

        internal override An2kEngineNw_Record Copy()
        {
            return (An2kEngineNw_Record)MemberwiseClone();
        }

        /// <summary>Reads the binary record of the type at start; its length is its LEN.</summary>
        internal void Parse(byte[] buffer, int start, int recordType, out int length)
        {
            // LEN is read only when the whole header lies in the buffer; otherwise 0 forces the
            // error below. A first LEN byte of 128 or more shifts into the sign bit, so LEN comes
            // out negative and also fails.
            length = start + HeaderLength <= buffer.Length ? buffer[start] << 24 | buffer[start + 1] << 16 | buffer[start + 2] << 8 | buffer[start + 3] : 0;
            if (length <= HeaderLength || start + length > buffer.Length)
                throw new ArgumentException("the Type-" + recordType + " record at byte " + start + " is cut short or has no valid LEN");
            RecordType = recordType;
            Idc = buffer[start + 4];
            Impression = buffer[start + 5];
            Positions = new byte[6];
            Array.Copy(buffer, start + 6, Positions, 0, 6);
            Resolution = buffer[start + 12];
            Width = (ushort)(buffer[start + 13] << 8 | buffer[start + 14]);
            Height = (ushort)(buffer[start + 15] << 8 | buffer[start + 16]);
            Compression = buffer[start + 17];
            // A record of 18 bytes or fewer was refused above, so Data always holds at least one
            // byte here.
            Data = new byte[length - HeaderLength];
            Array.Copy(buffer, start + HeaderLength, Data, 0, Data.Length);
        }
    }
}
