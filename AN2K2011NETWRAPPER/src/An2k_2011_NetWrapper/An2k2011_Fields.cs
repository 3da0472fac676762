/*
 * Static helpers that convert typed values to and from the fields of a tagged record, and that the
 * typed records in this namespace call to build and read themselves. Numbers are written and
 * parsed in the invariant culture. Lists go through the An2k2011_Subfield interface, and
 * compression codes go through a fixed name table. Setters throw ArgumentException on bad input,
 * while getters return -1 or null for a field that is absent. SetImageFields and GetImageFields
 * handle the block that Types 14 and 15 share. Their callers run them first, add their own fields
 * afterwards, and catch the exceptions to return error codes.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using An2k_Engine_Net_Wrapper;

namespace An2k_2011_NetWrapper
{
    /// <summary>
    /// How the typed records write their values into fields and read them back. An optional value
    /// given as -1, null or false leaves its field out, and reads back so.
    /// </summary>
    internal static class An2k2011_Fields
    {
        /// <summary>Compression codes (CGA) by number: 0 NONE, 1 WSQ20, ... 6 PNG.</summary>
        static readonly string[] Compressions = { "NONE", "WSQ20", "JPEGB", "JPEGL", "JP2", "JP2L", "PNG" };

        /// <summary>
        /// Only -1 with optional set is skipped. Any other negative value throws, and so does -1
        /// when optional is false. For example, SetNumber(r, 16, -1, true) writes nothing, while
        /// SetNumber(r, 6, -1) throws.
        /// </summary>
        internal static void SetNumber(An2kEngineNw_TaggedRecord record, int field, int value, bool optional = false)
        {
            if (optional && value == -1)
                return;
            if (value < 0)
                throw new ArgumentException("field " + record.RecordType + "." + field + " takes no " + value);
            record.Set(field, value.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Returns -1 for an absent field, which mirrors the optional -1 on write. A field that is
        /// present but not numeric makes int.Parse throw FormatException.
        /// </summary>
        internal static int GetNumber(An2kEngineNw_TaggedRecord record, int field)
        {
            string text = GetText(record, field);
            return text == null ? -1 : int.Parse(text, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A null value is skipped only when optional is set. An empty string always throws, even
        /// for an optional field.
        /// </summary>
        internal static void SetText(An2kEngineNw_TaggedRecord record, int field, string value, bool optional = false)
        {
            if (optional && value == null)
                return;
            if (string.IsNullOrEmpty(value))
                throw new ArgumentException("field " + record.RecordType + "." + field + " needs a value");
            record.Set(field, value);
        }

        /// <summary>
        /// Returns only the first item of the first subfield; any further subfields or items are
        /// ignored.
        /// </summary>
        internal static string GetText(An2kEngineNw_TaggedRecord record, int field)
        {
            string[][] value = record.Get(field);
            return value == null ? null : value[0][0];
        }

        /// <summary>
        /// A null or empty list writes nothing, so the field stays absent. Each element becomes one
        /// subfield through its Items.
        /// </summary>
        internal static void SetList(An2kEngineNw_TaggedRecord record, int field, An2k2011_Subfield[] list)
        {
            if (list != null && list.Length > 0)
            {
                List<string[]> subfields = new List<string[]>();
                foreach (An2k2011_Subfield subfield in list)
                    subfields.Add(subfield.Items());
                record.SetSubfields(field, subfields);
            }
        }

        /// <summary>
        /// Each subfield is built with the parameterless constructor and then filled by Read, which
        /// is why T needs new(). An absent field gives null rather than an empty array, so a list
        /// written empty also reads back as null.
        /// </summary>
        internal static T[] GetList<T>(An2kEngineNw_TaggedRecord record, int field) where T : An2k2011_Subfield, new()
        {
            string[][] value = record.Get(field);
            if (value == null)
                return null;
            T[] list = new T[value.Length];
            for (int i = 0; i < value.Length; i++)
            {
                list[i] = new T();
                list[i].Read(value[i]);
            }
            return list;
        }

        /// <summary>
        /// Writes four uppercase hexadecimal digits, for example 255 gives "00FF". Larger values
        /// are not cut to four digits.
        /// </summary>
        internal static string Hex(int value)
        {
            return value.ToString("X4");
        }

        /// <summary>
        /// The inverse of Hex, so "00FF" gives 255. HexNumber accepts bare digits only, with no
        /// "0x" prefix.
        /// </summary>
        internal static int FromHex(string value)
        {
            return int.Parse(value, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
        }

        internal static int Int(string value)
        {
            return int.Parse(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The fields Types 14 and 15 share: IDC, IMP (.003), SRC (.004), capture date (.005), HLL,
        /// VLL, SLC, THPS, TVPS, CGA (.011), BPX (.012), FGP (.013), SHPS (.016), SVPS (.017), AMP
        /// (.018), COM (.020), DMM (.030) and the image (.999).
        /// </summary>
        internal static void SetImageFields(An2kEngineNw_TaggedRecord record, int type, int idc, int imp, string src, An2k2011_Date date,
            int hll, int vll, int slc, int thps, int tvps, int cga, int bpx, int fgp, int shps, int svps,
            An2k2011_AmputatedBandagedCode[] amp, string com, string dmm, byte[] data)
        {
            // These checks run before CreateEmpty, so a call rejected here leaves the record as it
            // was. cga must index Compressions, which means 0 to 6.
            if (date == null || data == null || data.Length == 0 || cga < 0 || cga >= Compressions.Length)
                throw new ArgumentException("Type-" + type + ": no capture date, no image or an unknown compression");
            // Any result other than no-error from CreateEmpty is reported as an IDC out of range.
            if (record.CreateEmpty(type, idc) != AN2K_NET_WRAPPER.NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
                throw new ArgumentException("Type-" + type + ": IDC " + idc + " is out of range");
            // The required numbers and texts use optional false, so -1, null or empty throws here.
            SetNumber(record, 3, imp);
            SetText(record, 4, src);
            // ToText throws for a day that does not exist in its month.
            record.Set(5, date.ToText());
            SetNumber(record, 6, hll);
            SetNumber(record, 7, vll);
            SetNumber(record, 8, slc);
            SetNumber(record, 9, thps);
            SetNumber(record, 10, tvps);
            // The index becomes the code name, for example 1 gives "WSQ20".
            record.Set(11, Compressions[cga]);
            SetNumber(record, 12, bpx);
            SetNumber(record, 13, fgp);
            SetNumber(record, 16, shps, true);
            SetNumber(record, 17, svps, true);
            SetList(record, 18, amp);
            SetText(record, 20, com, true);
            SetText(record, 30, dmm, true);
            // The image field is built on its own and stored in Fields under its own field number.
            // The caller's array is cloned before it is stored.
            An2kEngineNw_FieldForTaggedRecord image = new An2kEngineNw_FieldForTaggedRecord();
            image.CreateEmpty(type, An2kEngineNw_FieldForTaggedRecord.ImageField);
            image.Data = (byte[])data.Clone();
            record.Fields[image.FieldNumber] = image;
        }

        internal static void GetImageFields(An2kEngineNw_TaggedRecord record, out int idc, out int imp, out string src, out An2k2011_Date date,
            out int hll, out int vll, out int slc, out int thps, out int tvps, out int cga, out int bpx, out int fgp, out int shps, out int svps,
            out An2k2011_AmputatedBandagedCode[] amp, out string com, out string dmm, out byte[] data)
        {
            // A missing number field reads as -1 without throwing. A missing or bad date does
            // throw, because FromText rejects null.
            idc = GetNumber(record, 2);
            imp = GetNumber(record, 3);
            src = GetText(record, 4);
            date = An2k2011_Date.FromText(GetText(record, 5));
            hll = GetNumber(record, 6);
            vll = GetNumber(record, 7);
            slc = GetNumber(record, 8);
            thps = GetNumber(record, 9);
            tvps = GetNumber(record, 10);
            // Turns the code name back into its index, so "PNG" gives 6. An absent or unknown name
            // gives -1.
            cga = Array.IndexOf(Compressions, GetText(record, 11));
            bpx = GetNumber(record, 12);
            fgp = GetNumber(record, 13);
            shps = GetNumber(record, 16);
            svps = GetNumber(record, 17);
            amp = GetList<An2k2011_AmputatedBandagedCode>(record, 18);
            com = GetText(record, 20);
            dmm = GetText(record, 30);
            An2kEngineNw_FieldForTaggedRecord image = record.SearchField(An2kEngineNw_FieldForTaggedRecord.ImageField);
            data = image == null ? null : (byte[])image.Data.Clone();
            // All the out values are assigned before this throw, so callers that catch it still
            // see what was read.
            if (cga < 0 || data == null)
                throw new ArgumentException("Type-" + record.RecordType + ": unknown compression or no image");
        }
    }
}
