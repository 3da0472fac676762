/*
 * Builds an ANSI/NIST transaction through the wrapper's record classes and checks the bytes it
 * produces. Slap and Roll each build one image record, and Transaction inserts them in a fixed
 * order: the Type-1 first, three Type-14 appended, the Type-2 placed at index 1, and two Type-4
 * appended. Transaction is internal, so other tests can reuse the same file. The tests walk the
 * file record by record using CNT and each LEN, check where inserts are refused, and run
 * an2ktool's Main on the written file with Console.Out captured.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using AN2K_NET_WRAPPER;
using Xunit;

namespace FingerprintTests
{
    /// <summary>The ANSI/NIST records 001 builds, their insertion rules, and the an2ktool stand-in.</summary>
    public class An2kTests
    {
        /// <summary>
        /// Both codes are compared against every return value below, so a call that fails stops the
        /// test at the step that failed.
        /// </summary>
        const int NoError = NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR;
        const int BadParameter = NW_AN2K_ERRORS.NW_AN2K_DLL_BAD_PARAMETER;

        /// <summary>An image that holds every separator byte.</summary>
        static readonly byte[] Image = Enumerable.Range(0, 300).Select(i => (byte)(0x1A + i % 8)).ToArray();

        /// <summary>
        /// Whatever fgp is, the segment, NFIQ and alternate-quality entries all name position "7";
        /// the listing test looks for the "7,80,0040,1" that the alternate-quality entry produces.
        /// </summary>
        static NW_AN2K_Type14_RECORD Slap(string fgp)
        {
            var record = new NW_AN2K_Type14_RECORD();
            var segments = new List<NW_AN2K_FING_SEGMENT> { new NW_AN2K_FING_SEGMENT("7", 10, 200, 20, 300) };
            var nfiq = new List<NW_AN2K_FING_QUALITY> { new NW_AN2K_FING_QUALITY("7", 2) };
            var sqm = new List<NW_AN2K_ALT_QUAL> { new NW_AN2K_ALT_QUAL("7", 80, 0x0040, 1) };
            // The whole Image array goes in with its own length, which is why the tests can later
            // find those same 300 bytes intact in the file.
            Assert.Equal(NoError, record.NW_image2ETFStype_14(Image, Image.Length, 20, 15, 8, 19.69, NW_AN2K_COMP_ALGORITHMS.NW_COMP_WSQ,
                NW_AN2K_IMPRESSION_CODES.NW_ETFS_14_LIVE_SCAN_PLAN, "CalviNex DS84", "Finger Slap # " + fgp, fgp, null, segments, nfiq, sqm, null));
            return record;
        }

        /// <summary>
        /// 800 and 750 come back as the Type-4 HLL and VLL bytes checked in the first test:
        /// 3*256+32 is 800 and 2*256+238 is 750.
        /// </summary>
        static NW_AN2K_Type4_RECORD Roll(string fgp)
        {
            var record = new NW_AN2K_Type4_RECORD();
            Assert.Equal(NoError, record.NW_image2ETFStype_4(Image, Image.Length, NW_AN2K_IMPRESSION_CODES.NW_ETFS_14_LIVE_SCAN_ROLLED, fgp,
                NW_AN2K_TYPE_4_RESOLUTION_PARAMETERS.NW_ETFS_TYPE4_MAX_RES_VAL, 800, 750, NW_AN2K_COMP_ALGORITHMS.NW_BIN_COMP_JPEG2KL));
            return record;
        }

        /// <summary>Type-1, three Type-14 appended, a Type-2 at index 1 and two Type-4 appended, as 001 does.</summary>
        internal static NW_AN2K_ANSI_NIST Transaction()
        {
            // Buffer holds the serialised transaction; a null Buffer means the Type-1 record could
            // not be built, as the refusal test shows.
            var ansiNist = new NW_AN2K_ANSI_NIST(NW_AN2K_VERSIONS.NW_VERSION_0400, "ImgProcTool CS", 2, "Destination", "CalviNex", "000001", null, 19.69F, 19.69F, null);
            Assert.NotNull(ansiNist.Buffer);
            foreach (string fgp in new[] { "14", "13", "15" })
                Assert.Equal(NoError, ansiNist.NW_insert_ANSI_NIST_record_ETFS(Slap(fgp), ansiNist.num_records));
            var type2 = new NW_AN2K_Type2_RECORD();
            var amputations = new List<NW_AN2K_FING_AMP> { new NW_AN2K_FING_AMP(NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_LEFT_RING, NW_AN2K_AMPUTATION_CODES.NW_UNABLE_TO_PRINT) };
            Assert.Equal(NoError, type2.NW_CreateETFStype_2("CalviNex", "DactyScan84", "00000001", amputations));
            // Index 1 puts the Type-2 directly after the Type-1 and ahead of the slaps; CNT then
            // lists it second, with IDC 00.
            Assert.Equal(NoError, ansiNist.NW_insert_ANSI_NIST_record_ETFS(type2, 1));
            // The rolls are appended after everything else, so they are the last two records and
            // get IDCs 04 and 05.
            Assert.Equal(NoError, ansiNist.NW_insert_ANSI_NIST_record_ETFS(Roll("6"), ansiNist.num_records));
            Assert.Equal(NoError, ansiNist.NW_insert_ANSI_NIST_record_ETFS(Roll("7"), ansiNist.num_records));
            return ansiNist;
        }

        static string Ascii(byte[] bytes, int start, int count)
        {
            return Encoding.ASCII.GetString(bytes, start, count);
        }

        [Fact]
        public void Transaction_HasRecordLengthsContentsAndImagesAsBuilt()
        {
            NW_AN2K_ANSI_NIST ansiNist = Transaction();
            byte[] file = ansiNist.Buffer;
            // 1 Type-1 + 3 Type-14 + 1 Type-2 + 2 Type-4 = 7.
            Assert.Equal(7, ansiNist.num_records);

            // CNT lists the records in file order, with their IDCs.
            string type1 = Ascii(file, 0, Array.IndexOf(file, (byte)0x1C) + 1);
            // Fields of the Type-1 are separated by GS (0x1D), and the 6-character tag "1.003:" is
            // removed before the value is compared.
            string contents = type1.Split('\x1D').First(f => f.StartsWith("1.003:")).Substring(6);
            // The first subfield pairs record type 1 with the count of the records that follow it
            // (6). Each later subfield, separated by RS, gives a type and an IDC separated by US.
            Assert.Equal("1\x1F" + "6\x1E" + "2\x1F" + "00\x1E" + "14\x1F" + "01\x1E" + "14\x1F" + "02\x1E" + "14\x1F" + "03\x1E" + "4\x1F" + "04\x1E" + "4\x1F" + "05", contents);
            Assert.Contains("1.011:19.69\x1D", type1);

            // Each record's LEN is its length, and the last byte of a tagged record is FS.
            int position = 0;
            // This is the file order that CNT above promises, so each step has to land exactly on
            // the start of the next record.
            foreach (int type in new[] { 1, 2, 14, 14, 14, 4, 4 })
            {
                int length;
                if (type == 4)
                {
                    // A Type-4 record begins with its length as a 4-byte big-endian integer. For
                    // example, 00 00 01 3E is 318, which is 18 header bytes plus 300 image bytes.
                    length = file[position] << 24 | file[position + 1] << 16 | file[position + 2] << 8 | file[position + 3];
                    // IMP 1, then after the FGP byte: five unused FGPs, ISR 1, HLL 800, VLL 750, GCA 5
                    Assert.Equal(1, file[position + 5]);
                    Assert.Equal(new byte[] { 255, 255, 255, 255, 255, 1, 3, 32, 2, 238, 5 }, file.Skip(position + 7).Take(11));
                    // The image bytes follow the 18-byte header unchanged, so here the length
                    // minus 18 is exactly Image.Length.
                    Assert.Equal(Image, file.Skip(position + 18).Take(length - 18));
                }
                else
                {
                    string prefix = type + ".001:";
                    Assert.Equal(prefix, Ascii(file, position, prefix.Length));
                    int gs = Array.IndexOf(file, (byte)0x1D, position);
                    // A tagged record starts with "type.001:" and then its LEN in ASCII, up to the
                    // first GS after the record's start.
                    length = int.Parse(Ascii(file, position + prefix.Length, gs - position - prefix.Length));
                    Assert.Equal(0x1C, file[position + length - 1]);
                }
                position += length;
            }
            // If any LEN were off, the sum would not reach exactly the end of the file.
            Assert.Equal(file.Length, position);

            // The Type-4 records carry their positions and IDCs; the slap image survives whole.
            int roll = file.Length - 2 * (18 + Image.Length);
            // Bytes 4, 5 and 6 of a Type-4 record are its IDC, IMP and FGP: 4,1,6 for the first
            // roll and 5,1,7 for the second.
            Assert.Equal(new byte[] { 4, 1, 6 }, file.Skip(roll + 4).Take(3));
            Assert.Equal(new byte[] { 5, 1, 7 }, file.Skip(roll + 18 + Image.Length + 4).Take(3));
            byte[] slapTag = Encoding.ASCII.GetBytes("14.999:");
            // Image only holds bytes 0x1A through 0x21, none of which occur in the tag "14.999:".
            // A search for the tag therefore finds the first slap's image field and cannot match
            // inside image data.
            int image = Enumerable.Range(0, file.Length).First(i => file.Skip(i).Take(slapTag.Length).SequenceEqual(slapTag)) + slapTag.Length;
            Assert.Equal(Image, file.Skip(image).Take(Image.Length));
            // The FS straight after the 300 bytes shows the image is the record's last field,
            // stored raw even though it contains FS, GS, RS and US bytes.
            Assert.Equal(0x1C, file[image + Image.Length]);
        }

        [Fact]
        public void Insert_RefusesIndexZeroAnIndexPastTheEndAndAType1Record()
        {
            NW_AN2K_ANSI_NIST ansiNist = Transaction();
            // Index 0 belongs to the Type-1 and index num_records + 1 would leave a gap, so both
            // are refused, as are a record built with 1 and a Type-4 that was never filled.
            Assert.Equal(BadParameter, ansiNist.NW_insert_ANSI_NIST_record_ETFS(Roll("8"), 0));
            Assert.Equal(BadParameter, ansiNist.NW_insert_ANSI_NIST_record_ETFS(Roll("8"), ansiNist.num_records + 1));
            Assert.Equal(BadParameter, ansiNist.NW_insert_ANSI_NIST_record_ETFS(new NW_AN2K_RECORD(1), 1));
            Assert.Equal(BadParameter, ansiNist.NW_insert_ANSI_NIST_record_ETFS(new NW_AN2K_Type4_RECORD(), ansiNist.num_records));
            // None of the refused inserts changed the record count.
            Assert.Equal(7, ansiNist.num_records);

            // A Type-1 record that cannot be built leaves Buffer null and says why.
            var failed = new NW_AN2K_ANSI_NIST("04", "TOT", 2, "DAI", "ORI", "TCN", null, 19.69F, 19.69F, null);
            // The failed constructor leaves Buffer null instead of throwing.
            Assert.Null(failed.Buffer);
            // The reason is read from a static string on NW_AN2K_ERRORS, and it begins with the
            // name of the class that failed.
            Assert.StartsWith("NW_AN2K_ANSI_NIST", NW_AN2K_ERRORS.NW_AN2K_DLL_EXCEPTION_STRING);
        }

        [Fact]
        public void An2kTool_ListsEveryRecordsFields()
        {
            string path = Path.Combine(TestImages.NewFolder(), "EFTS_Record.bin");
            File.WriteAllBytes(path, Transaction().Buffer);
            // The original writer is kept so that the finally block can restore it even if Main
            // throws; otherwise later tests would print into this StringWriter.
            TextWriter output = Console.Out;
            StringWriter printed = new StringWriter();
            int exitCode;
            try
            {
                Console.SetOut(printed);
                exitCode = (int)Assembly.Load("an2ktool").GetType("An2kTool.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static)
                    .Invoke(null, new object[] { new[] { "-print", "all", path } });
            }
            finally
            {
                Console.SetOut(output);
            }
            string listing = printed.ToString();
            Assert.Equal(0, exitCode);
            // The tool prints one line starting with "Record " for each record, which makes 7 for
            // this transaction.
            Assert.Equal(7, listing.Split('\n').Count(l => l.StartsWith("Record ")));
            // In the listing, CNT is shown with commas in place of US and " | " in place of RS.
            Assert.Contains("1.003 = 1,6 | 2,00 | 14,01 | 14,02 | 14,03 | 4,04 | 4,05", listing);
            // This is the Type-2 amputation entry that Transaction adds.
            Assert.Contains("2.084 = 9,UP", listing);
            Assert.Contains("14.023 = 7,80,0040,1", listing);
            // Binary fields are summarised by their size, which here is Image.Length (300).
            Assert.Contains("14.999 = <binary data, 300 bytes>", listing);
            // Contains checks the whole listing, so this line matches the second roll, whose FGP
            // is 7.
            Assert.Contains("4.004 FGP = 7,255,255,255,255,255", listing);
        }
    }
}
