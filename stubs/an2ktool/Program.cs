/*
 * Prints every field of every record of an ANSI/NIST file, walking the records in the order that
 * the Type-1 record's 1.003 field lists them. Tagged records are split on the GS, RS and US
 * separators. Records of Types 3 to 8 are all read with the one 18-byte binary header. A record
 * that does not fit, or bytes left over after the listed records, end the run with exit code 1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace An2kTool
{
    /// <summary>
    /// A small stand-in for the an2ktool program that 001 runs after saving its EFTS file. It is
    /// written from what 001 needs: "an2ktool -print all FILE" lists every field of every record of
    /// an ANSI/NIST file in the traditional encoding. Tagged fields print as "T.NNN = value", with
    /// subfields split by " | " and items by ","; binary records print their header values and the
    /// length of their image. The record types come from 1.003 CNT, because image bytes can hold
    /// the separator bytes.
    /// </summary>
    class Program
    {
        const byte FS = 0x1C, GS = 0x1D, RS = 0x1E, US = 0x1F;

        static int Main(string[] args)
        {
            if (args.Length != 3 || args[0] != "-print" || args[1] != "all")
            {
                Console.Error.WriteLine("usage: an2ktool -print all <file>");
                return 1;
            }
            try
            {
                Print(File.ReadAllBytes(args[2]), Console.Out);
                return 0;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("an2ktool: " + args[2] + ": " + e.Message);
                return 1;
            }
        }

        static void Print(byte[] file, TextWriter output)
        {
            int position = 0;
            List<int> types = new List<int>();
            types.Add(1);
            for (int index = 0; index < types.Count; index++)
            {
                int type = types[index];
                output.WriteLine("Record " + (index + 1) + ": Type-" + type);
                if (type >= 3 && type <= 8)
                {
                    position += PrintBinary(file, position, type, output);
                    continue;
                }
                int length;
                List<KeyValuePair<int, byte[]>> fields = ReadTagged(file, position, type, out length);
                byte[] contents = null;
                foreach (KeyValuePair<int, byte[]> field in fields)
                {
                    output.WriteLine(type + "." + field.Key.ToString("000") + " = " + Show(field.Key, field.Value));
                    if (field.Key == 3 && contents == null)
                        contents = field.Value;
                }
                if (type == 1)
                {
                    // 1.003 CNT: after its first subfield, one subfield of type and IDC per record
                    if (contents == null)
                    {
                        throw new InvalidDataException("the Type-1 record has no 1.003 CNT");
                    }
                    List<byte[]> entries = Split(contents, RS);
                    for (int i = 1; i < entries.Count; i++)
                    {
                        types.Add(int.Parse(Encoding.ASCII.GetString(Split(entries[i], US)[0])));
                    }
                }
                position += length;
            }
            if (position != file.Length)
            {
                throw new InvalidDataException((file.Length - position) + " bytes follow the records that CNT lists");
            }
        }

        /// <summary>A tagged record: its fields, from "T.001:LEN" on, up to its FS.</summary>
        static List<KeyValuePair<int, byte[]>> ReadTagged(byte[] file, int start, int type, out int length)
        {
            string prefix = type + ".001:";
            int digits = start + prefix.Length;
            if (file.Length < digits || Encoding.ASCII.GetString(file, start, prefix.Length) != prefix)
            {
                throw new InvalidDataException("record at byte " + start + " does not start with " + prefix);
            }
            int end = Array.IndexOf(file, GS, digits);
            if (end < 0 || !int.TryParse(Encoding.ASCII.GetString(file, digits, end - digits), out length) ||
                length < prefix.Length + 2 || start + length > file.Length || file[start + length - 1] != FS)
            {
                throw new InvalidDataException("the LEN of the Type-" + type + " record at byte " + start + " does not fit the file");
            }
            List<KeyValuePair<int, byte[]>> fields = new List<KeyValuePair<int, byte[]>>();
            int recordEnd = start + length - 1;
            for (int p = start; p < recordEnd;)
            {
                int colon = Array.IndexOf(file, (byte)':', p, recordEnd - p);
                string[] tag = colon < 0 ? new string[0] : Encoding.ASCII.GetString(file, p, colon - p).Split('.');
                int number;
                if (tag.Length != 2 || tag[0] != type.ToString() || !int.TryParse(tag[1], out number))
                {
                    throw new InvalidDataException("bad field tag at byte " + p);
                }
                // the image field is the last one, and its bytes may hold separators
                int valueEnd = number == 999 ? recordEnd : Array.IndexOf(file, GS, colon + 1, recordEnd - colon - 1);
                valueEnd = valueEnd < 0 ? recordEnd : valueEnd;
                fields.Add(new KeyValuePair<int, byte[]>(number, Copy(file, colon + 1, valueEnd - colon - 1)));
                p = valueEnd + 1;
            }
            return fields;
        }

        /// <summary>A binary record of Types 3 to 8: the 18-byte header of the image types, then the image.</summary>
        static int PrintBinary(byte[] file, int start, int type, TextWriter output)
        {
            if (start + 18 > file.Length)
            {
                throw new InvalidDataException("the Type-" + type + " record at byte " + start + " is cut short");
            }
            int length = file[start] << 24 | file[start + 1] << 16 | file[start + 2] << 8 | file[start + 3];
            if (length < 18 || start + length > file.Length)
            {
                throw new InvalidDataException("the LEN of the Type-" + type + " record at byte " + start + " does not fit the file");
            }
            string[] positions = new string[6];
            for (int i = 0; i < positions.Length; i++)
            {
                positions[i] = file[start + 6 + i].ToString();
            }
            string[] names = { "LEN", "IDC", "IMP", "FGP", "ISR", "HLL", "VLL", "GCA", "DATA" };
            string[] values =
            {
                length.ToString(), file[start + 4].ToString(), file[start + 5].ToString(),
                string.Join(",", positions), file[start + 12].ToString(),
                (file[start + 13] << 8 | file[start + 14]).ToString(), (file[start + 15] << 8 | file[start + 16]).ToString(),
                file[start + 17].ToString(), "<binary data, " + (length - 18) + " bytes>"
            };
            for (int i = 0; i < names.Length; i++)
            {
                output.WriteLine(type + "." + (i + 1).ToString("000") + " " + names[i] + " = " + values[i]);
            }
            return length;
        }

        static string Show(int number, byte[] value)
        {
            bool binary = number == 999;
            foreach (byte b in value)
            {
                binary = binary || b > 127 || (b < 32 && b != RS && b != US);
            }
            if (binary)
            {
                return "<binary data, " + value.Length + " bytes>";
            }
            List<byte[]> subfields = Split(value, RS);
            string[] shown = new string[subfields.Count];
            for (int s = 0; s < shown.Length; s++)
            {
                List<byte[]> items = Split(subfields[s], US);
                string[] texts = new string[items.Count];
                for (int i = 0; i < texts.Length; i++)
                {
                    texts[i] = Encoding.ASCII.GetString(items[i]);
                }
                shown[s] = string.Join(",", texts);
            }
            return string.Join(" | ", shown);
        }

        static List<byte[]> Split(byte[] value, byte separator)
        {
            List<byte[]> parts = new List<byte[]>();
            int from = 0;
            for (int i = 0; i <= value.Length; i++)
            {
                if (i == value.Length || value[i] == separator)
                {
                    parts.Add(Copy(value, from, i - from));
                    from = i + 1;
                }
            }
            return parts;
        }

        static byte[] Copy(byte[] value, int from, int count)
        {
            byte[] part = new byte[count];
            Array.Copy(value, from, part, 0, count);
            return part;
        }
    }
}
