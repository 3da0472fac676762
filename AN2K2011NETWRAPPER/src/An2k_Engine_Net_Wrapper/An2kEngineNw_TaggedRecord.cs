/*
 * Models a tagged ANSI/NIST record as a sorted map from field number to field. Each field is a
 * list of subfields of string items, or raw bytes for the image field 999. Fields are built with
 * CreateFromValues, or with CreateEmpty and then InsertSubfield, and go into a record through
 * InsertField or the internal Set; InsertField needs the record's CreateEmpty first, since
 * RecordType 0 is refused. ToBytes joins items with US and subfields with RS and hands the
 * numbered values to NW_AN2K_RECORD.Tagged, while Parse splits a buffer back into the same fields.
 * Items set through the public and Set paths pass An2kEngineNw_Record.Text, but Parse stores
 * whatever the bytes hold.
 */
using System;
using System.Collections.Generic;
using System.Text;
using AN2K_NET_WRAPPER;

namespace An2k_Engine_Net_Wrapper
{
    /// <summary>
    /// One subfield of a tagged field: its items.
    /// </summary>
    public class An2kEngineNw_SubfieldForTaggedRecord
    {
        /// <summary>
        /// Items are kept in order; an item may be empty, as when a parsed value has two separators
        /// in a row.
        /// </summary>
        internal List<string> Items = new List<string>();

        public int CreateFromValues(string[] values)
        {
            try
            {
                if (values == null || values.Length == 0)
                    throw new ArgumentException("CreateFromValues: no values");
                // Every value goes through Text first, and any exception it throws becomes an
                // error code through ErrorCode. Items is replaced only after all values pass, so a
                // refused call keeps the old items.
                foreach (string value in values)
                    An2kEngineNw_Record.Text(value);
                Items = new List<string>(values);
                return NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR;
            }
            catch (Exception e)
            {
                return An2kEngineNw_Record.ErrorCode(e);
            }
        }

        public int GetValuesFromItems(out string[] values)
        {
            // ToArray gives a new array, so changing the returned values leaves the subfield as it
            // was.
            values = Items.ToArray();
            return NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR;
        }
    }

    /// <summary>
    /// One field of a tagged record: its subfields, or the bytes of an image field (x.999).
    /// </summary>
    public class An2kEngineNw_FieldForTaggedRecord
    {
        internal const int ImageField = 999;
        internal int RecordType, FieldNumber;
        internal List<An2kEngineNw_SubfieldForTaggedRecord> Subfields = new List<An2kEngineNw_SubfieldForTaggedRecord>();
        internal byte[] Data;

        /// <summary>A field of one subfield whose items are the values.</summary>
        public int CreateFromValues(int recordType, int fieldNumber, string[] values)
        {
            An2kEngineNw_SubfieldForTaggedRecord subfield = new An2kEngineNw_SubfieldForTaggedRecord();
            // CreateEmpty runs before the values are checked and clears the field, so a refused
            // value list still leaves this field empty under its new record type and number.
            int ret = CreateEmpty(recordType, fieldNumber);
            if (ret == NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
                ret = subfield.CreateFromValues(values);
            return ret == NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR ? InsertSubfield(subfield) : ret;
        }

        /// <summary>A field with no subfield yet.</summary>
        public int CreateEmpty(int recordType, int fieldNumber)
        {
            // Field numbers run from 1 to 999 (ImageField); 0, negatives and anything above 999
            // are refused.
            if (recordType <= 0 || fieldNumber <= 0 || fieldNumber > ImageField)
                return NW_AN2K_ERRORS.NW_AN2K_DLL_BAD_PARAMETER;
            RecordType = recordType;
            FieldNumber = fieldNumber;
            Subfields = new List<An2kEngineNw_SubfieldForTaggedRecord>();
            // Clearing Data turns a reused image field back into a subfield field.
            Data = null;
            return NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR;
        }

        public int InsertSubfield(An2kEngineNw_SubfieldForTaggedRecord subfield)
        {
            // FieldNumber 0 means CreateEmpty never succeeded on this field. The subfield object
            // itself is stored, not a copy, and the same one may be added more than once.
            if (subfield == null || subfield.Items.Count == 0 || FieldNumber == 0)
                return NW_AN2K_ERRORS.NW_AN2K_DLL_BAD_PARAMETER;
            Subfields.Add(subfield);
            return NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR;
        }

        public An2kEngineNw_SubfieldForTaggedRecord[] GetSubfields()
        {
            return Subfields.ToArray();
        }

        /// <summary>The items of the first subfield.</summary>
        public int GetValuesFromItems(out string[] values)
        {
            // A field with no subfields, such as an image field holding only Data, gives an empty
            // array and an error code.
            if (Subfields.Count == 0)
            {
                values = new string[0];
                return NW_AN2K_ERRORS.NW_AN2K_DLL_BAD_PARAMETER;
            }
            return Subfields[0].GetValuesFromItems(out values);
        }

        internal byte[] Value()
        {
            // An image field's bytes are returned as they are, with no separators added.
            if (Data != null)
                return Data;
            string[] subfields = new string[Subfields.Count];
            for (int i = 0; i < subfields.Length; i++)
                subfields[i] = string.Join(((char)An2kEngineNw_Record.US).ToString(), Subfields[i].Items.ToArray());
            return Encoding.ASCII.GetBytes(string.Join(((char)An2kEngineNw_Record.RS).ToString(), subfields));
        }

        internal static An2kEngineNw_FieldForTaggedRecord FromValue(int recordType, int fieldNumber, byte[] value)
        {
            An2kEngineNw_FieldForTaggedRecord field = new An2kEngineNw_FieldForTaggedRecord();
            field.RecordType = recordType;
            field.FieldNumber = fieldNumber;
            if (fieldNumber == ImageField)
            {
                // The image field keeps the given array itself, without splitting or copying it,
                // because image bytes may hold separator values.
                field.Data = value;
                return field;
            }
            // ASCII decoding turns every byte above 127 into '?'. An empty value splits into one
            // subfield with one empty item.
            string text = Encoding.ASCII.GetString(value);
            foreach (string subfield in text.Split((char)An2kEngineNw_Record.RS))
                field.Subfields.Add(Subfield(subfield.Split((char)An2kEngineNw_Record.US)));
            return field;
        }

        internal static An2kEngineNw_SubfieldForTaggedRecord Subfield(string[] items)
        {
            An2kEngineNw_SubfieldForTaggedRecord subfield = new An2kEngineNw_SubfieldForTaggedRecord();
            subfield.Items = new List<string>(items);
            return subfield;
        }
    }

    /// <summary>
    /// A tagged record: fields written "T.NNN:value" in ascending order, x.001 LEN first (it counts
    /// the whole record), x.002 IDC second (except in the Type-1 record), the image x.999 last.
    /// </summary>
    public class An2kEngineNw_TaggedRecord : An2kEngineNw_Record
    {
        /// <summary>
        /// A SortedDictionary hands ToBytes the fields in ascending number order, whatever order
        /// they were set in.
        /// </summary>
        internal SortedDictionary<int, An2kEngineNw_FieldForTaggedRecord> Fields = new SortedDictionary<int, An2kEngineNw_FieldForTaggedRecord>();

        /// <summary>Starts an empty record of the type; it writes field T.002 IDC itself.</summary>
        public int CreateEmpty(int recordType, int idc)
        {
            // IDC is limited to 0 to 99 because it is written as two digits: IDC 3 becomes "03".
            if (recordType <= 0 || idc < 0 || idc > 99)
                return NW_AN2K_ERRORS.NW_AN2K_DLL_BAD_PARAMETER;
            RecordType = recordType;
            Idc = idc;
            Fields = new SortedDictionary<int, An2kEngineNw_FieldForTaggedRecord>();
            // A Type-1 record gets no x.002 field.
            if (recordType != 1)
                Set(2, idc.ToString("00"));
            return NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR;
        }

        /// <summary>Puts the field into the record, in place of a field with the same number.</summary>
        public int InsertField(An2kEngineNw_FieldForTaggedRecord field)
        {
            // Fields 1 and 2 cannot be set this way, nor can a field of another record type or one
            // with neither subfields nor image bytes.
            if (field == null || RecordType == 0 || field.RecordType != RecordType || field.FieldNumber < 3 ||
                (field.Subfields.Count == 0 && field.Data == null))
                return NW_AN2K_ERRORS.NW_AN2K_DLL_BAD_PARAMETER;
            // A field with the same number is replaced. The field object is stored, not copied, so
            // later changes to it show in the record.
            Fields[field.FieldNumber] = field;
            return NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR;
        }

        /// <summary>The field with that number, or null when the record has none.</summary>
        public An2kEngineNw_FieldForTaggedRecord SearchField(int fieldNumber)
        {
            An2kEngineNw_FieldForTaggedRecord field;
            return Fields.TryGetValue(fieldNumber, out field) ? field : null;
        }

        /// <summary>Sets a field of one subfield; null items are refused.</summary>
        internal void Set(int fieldNumber, params string[] items)
        {
            SetSubfields(fieldNumber, new[] { items });
        }

        internal void SetSubfields(int fieldNumber, IEnumerable<string[]> subfields)
        {
            An2kEngineNw_FieldForTaggedRecord field = new An2kEngineNw_FieldForTaggedRecord();
            field.CreateEmpty(RecordType, fieldNumber);
            foreach (string[] items in subfields)
            {
                // Text runs on every item before anything is stored, so an item it refuses stops
                // the call with its exception and leaves the field as it was.
                foreach (string item in items)
                    Text(item);
                field.Subfields.Add(An2kEngineNw_FieldForTaggedRecord.Subfield(items));
            }
            // An empty subfield list stores nothing and keeps any existing field with that number.
            if (field.Subfields.Count > 0)
                Fields[fieldNumber] = field;
        }

        /// <summary>The subfields of a field, each as its items; null when the field is absent.</summary>
        internal string[][] Get(int fieldNumber)
        {
            An2kEngineNw_FieldForTaggedRecord field = SearchField(fieldNumber);
            if (field == null)
                return null;
            string[][] subfields = new string[field.Subfields.Count][];
            for (int i = 0; i < subfields.Length; i++)
                subfields[i] = field.Subfields[i].Items.ToArray();
            return subfields;
        }

        internal override byte[] ToBytes()
        {
            List<KeyValuePair<int, byte[]>> fields = new List<KeyValuePair<int, byte[]>>();
            foreach (KeyValuePair<int, An2kEngineNw_FieldForTaggedRecord> field in Fields)
                fields.Add(new KeyValuePair<int, byte[]>(field.Key, field.Value.Value()));
            return NW_AN2K_RECORD.Tagged(RecordType, fields);
        }

        internal override An2kEngineNw_Record Copy()
        {
            An2kEngineNw_TaggedRecord copy = (An2kEngineNw_TaggedRecord)MemberwiseClone();
            // The new map holds the same field objects. Adding or removing a field in one record
            // does not affect the other, but changing a field's subfields shows in both.
            copy.Fields = new SortedDictionary<int, An2kEngineNw_FieldForTaggedRecord>(Fields);
            return copy;
        }

        /// <summary>
        /// Reads the tagged record of the type at start: its length from T.001, then its fields up
        /// to its FS; the image field takes the rest of the record, since its bytes may hold
        /// separators.
        /// </summary>
        internal void Parse(byte[] buffer, int start, int recordType, out int length)
        {
            string prefix = recordType + ".001:";
            // The GS after the LEN digits is searched from start to the end of the buffer, not
            // only within this record.
            int digitsEnd = Array.IndexOf(buffer, GS, start);
            // Example: a 57-byte Type-2 record must begin with "2.001:", then "57" and a GS, and
            // its byte at start + 56 must be the FS. LEN must also be longer than the prefix and
            // must end inside the buffer.
            if (start + prefix.Length > buffer.Length || Encoding.ASCII.GetString(buffer, start, prefix.Length) != prefix || digitsEnd < 0 ||
                !int.TryParse(Encoding.ASCII.GetString(buffer, start + prefix.Length, digitsEnd - start - prefix.Length), out length) ||
                length <= prefix.Length || start + length > buffer.Length || buffer[start + length - 1] != FS)
                throw new ArgumentException("the Type-" + recordType + " record at byte " + start + " is cut short or has no valid LEN");
            RecordType = recordType;
            Fields = new SortedDictionary<int, An2kEngineNw_FieldForTaggedRecord>();
            int end = start + length - 1;
            // Fields are read from just after the GS that ends LEN up to, but not including, the
            // FS. Each step takes a "T.NNN:" tag and its value and moves past the GS that ends the
            // value.
            for (int p = digitsEnd + 1; p < end;)
            {
                int colon = Array.IndexOf(buffer, (byte)':', p, end - p);
                string[] tag = colon < 0 ? new string[0] : Encoding.ASCII.GetString(buffer, p, colon - p).Split('.');
                int number;
                // The tag must carry this record's type. Numbers below 2 are refused, so a second
                // LEN field fails, and field 1 never goes into Fields.
                if (tag.Length != 2 || tag[0] != recordType.ToString() || !int.TryParse(tag[1], out number) || number < 2)
                    throw new ArgumentException("bad field tag at byte " + p);
                // The image field runs to the FS. Any other field ends at the next GS, or at the
                // FS when no GS follows.
                int valueEnd = number == An2kEngineNw_FieldForTaggedRecord.ImageField ? end : Array.IndexOf(buffer, GS, colon + 1, end - colon - 1);
                valueEnd = valueEnd < 0 ? end : valueEnd;
                byte[] value = new byte[valueEnd - colon - 1];
                Array.Copy(buffer, colon + 1, value, 0, value.Length);
                // If a field number repeats, the later field replaces the earlier one.
                Fields[number] = An2kEngineNw_FieldForTaggedRecord.FromValue(recordType, number, value);
                p = valueEnd + 1;
            }
            string[][] idc = Get(2);
            // IDC comes from the first item of field 2. A field 2 that is not a number makes
            // int.Parse throw a FormatException rather than an ArgumentException.
            Idc = recordType == 1 || idc == null ? 0 : int.Parse(idc[0][0]);
        }
    }
}
