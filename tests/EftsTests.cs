/*
 * Draws ten synthetic fingers and writes three slap images and nine roll images into a Samples
 * subfolder, using the names 001 reads. It then runs 001's Main with PATH extended and checks the
 * EFTS_Record.bin and ansi_nist.txt that 001 writes. Records splits the file using the types CNT
 * lists and each record's length. The second test puts a different finger's pixels into one roll
 * and expects 001 to report the mismatch and still finish.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using JPEG_NET_WRAPPER;
using Xunit;

namespace FingerprintTests
{
    /// <summary>001: the EFTS file built from twelve sample scans.</summary>
    public class EftsTests
    {
        /// <summary>
        /// Every finger is drawn at this size, both in its slap and in its roll.
        /// </summary>
        const int FingerWidth = 280, FingerHeight = 420;
        /// <summary>
        /// Pairs each finger position with its roll file name. Position 9 has no roll, and it is
        /// also the finger left out of the left slap.
        /// </summary>
        static readonly (int fgp, string file)[] Rolls =
        {
            (6, "RollThumbLeft"), (7, "RollIndexLeft"), (8, "RollMiddleLeft"), (10, "RollLittleLeft"), (1, "RollThumbRIGHT"),
            (2, "RollIndexRIGHT"), (3, "RollMiddleRIGHT"), (4, "RollRingRIGHT"), (5, "RollLittleRIGHT")
        };

        /// <summary>
        /// Packs a finger's pixels, its size and the centre point at which TestImages.Slap should
        /// place it.
        /// </summary>
        static (byte[], int, int, int, int) At(byte[][] fingers, int fgp, int cx, int cy)
        {
            return (fingers[fgp], FingerWidth, FingerHeight, cx, cy);
        }

        /// <summary>
        /// Writes the twelve scans into a new folder, under the names 001 reads. Each finger is
        /// drawn once, placed in its slap and reused as its roll; swapRoll puts another finger
        /// into one roll.
        /// </summary>
        static string Samples(out byte[][] rolls, (int roll, int finger)? swapRoll = null)
        {
            string folder = TestImages.NewFolder();
            // Index 0 stays null, so fingers[k] is the finger for position k, from 1 to 10, and
            // each position is drawn from its own value 100 + k.
            byte[][] fingers = Enumerable.Range(0, 11).Select(k => k == 0 ? null : TestImages.Finger(FingerWidth, FingerHeight, 100 + k)).ToArray();
            // The file name is joined with a backslash, so these files are written to a
            // Windows-style path.
            void Write(string name, byte[] pixels, int width, int height) => TestImages.WriteBmp(Path.Combine(folder, "Samples\\" + name + ".bmp"), pixels, width, height);
            // the left slap's ring finger is missing; the others sit at 001's finger centres
            Write("LeftSlap", TestImages.Slap(1600, 1500, At(fingers, 10, 473, 971), At(fingers, 8, 1005, 654), At(fingers, 7, 1272, 787)), 1600, 1500);
            Write("RightSlap", TestImages.Slap(1600, 1500, At(fingers, 2, 300, 800), At(fingers, 3, 650, 650), At(fingers, 4, 1000, 650), At(fingers, 5, 1330, 800)), 1600, 1500);
            Write("2Thumbs", TestImages.Slap(1600, 1000, At(fingers, 6, 500, 500), At(fingers, 1, 1100, 500)), 1600, 1000);
            // Indexed by finger position like fingers, so that a Type-4 record's FGP byte can look
            // up its expected roll directly.
            rolls = new byte[11][];
            foreach (var (fgp, file) in Rolls)
            {
                // Only the roll named by swapRoll is drawn from another finger; every other roll
                // reuses its own finger.
                int drawn = swapRoll.HasValue && swapRoll.Value.roll == fgp ? swapRoll.Value.finger : fgp;
                // Each roll is an 800 × 750 image with the finger centred at 400, 375.
                rolls[fgp] = TestImages.Slap(800, 750, At(fingers, drawn, 400, 375));
                Write(file, rolls[fgp], 800, 750);
            }
            return folder;
        }

        static string Run001(string folder)
        {
            // The old PATH is kept so that the finally block can put it back even if Main throws.
            string path = Environment.GetEnvironmentVariable("PATH");
            try
            {
                // 001 starts an2ktool by name; the stand-in lies beside the tests
                Environment.SetEnvironmentVariable("PATH", AppDomain.CurrentDomain.BaseDirectory + Path.PathSeparator + path);
                // RunMain returns what 001 printed, and the tests count its lines.
                return QualityTests.RunMain("EFTSRecGenImgProcToolCs", "EFTSRecGen_ImgProcTool_Cs.Program", folder);
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }

        /// <summary>The records of a file in the traditional encoding, with their types from CNT.</summary>
        static List<(int type, byte[] bytes)> Records(byte[] file)
        {
            string type1 = Encoding.ASCII.GetString(file, 0, Array.IndexOf(file, (byte)0x1C) + 1);
            List<int> types = new List<int> { 1 };
            // The first CNT subfield (type 1 and a count) is skipped; each later one contributes
            // the type before its US.
            types.AddRange(type1.Split('\x1D').First(f => f.StartsWith("1.003:")).Substring(6).Split('\x1E').Skip(1).Select(s => int.Parse(s.Split('\x1F')[0])));
            var records = new List<(int, byte[])>();
            int position = 0;
            foreach (int type in types)
            {
                // Type-4 records begin with a 4-byte big-endian length; other records carry an
                // ASCII LEN after "type.001:".
                int length = type == 4
                    ? file[position] << 24 | file[position + 1] << 16 | file[position + 2] << 8 | file[position + 3]
                    : int.Parse(Encoding.ASCII.GetString(file, position + (type + ".001:").Length, Array.IndexOf(file, (byte)0x1D, position) - position - (type + ".001:").Length));
                records.Add((type, file.Skip(position).Take(length).ToArray()));
                position += length;
            }
            // The lengths must add up to the whole file, or the split is wrong.
            Assert.Equal(file.Length, position);
            return records;
        }

        [Fact]
        public void Efts001_Main_WritesTheRecordsAndTheListing()
        {
            string folder = Samples(out byte[][] rolls);
            string printed = Run001(folder);

            // 001 prints one "Comparison OK" for each of the nine rolls.
            Assert.Equal(9, printed.Split('\n').Count(l => l.StartsWith("Comparison OK")));
            byte[] file = File.ReadAllBytes(Path.Combine(folder, "EFTS_Record.bin"));
            string type1 = Encoding.ASCII.GetString(file, 0, Array.IndexOf(file, (byte)0x1C));
            // 13 records follow the Type-1: one Type-2, three Type-14 and nine Type-4, and the
            // Type-4 records have IDCs 04 to 12.
            Assert.Contains("1.003:1\x1F" + "13\x1E" + "2\x1F" + "00\x1E" + "14\x1F" + "01\x1E" + "14\x1F" + "02\x1E" + "14\x1F" + "03\x1E" +
                string.Join("\x1E", Enumerable.Range(4, 9).Select(i => "4\x1F" + i.ToString("00"))) + "\x1D", type1);

            // each Type-4 holds its roll, losslessly in JPEG 2000
            var type4 = Records(file).Where(r => r.type == 4).ToList();
            // Byte 6 of each Type-4 record is its FGP, and the records appear in the same order as
            // Rolls.
            Assert.Equal(Rolls.Select(r => r.fgp), type4.Select(r => (int)r.bytes[6]));
            foreach (var record in type4)
            {
                var decoded = new NW_SOLRIRIA_JPX_Decode(record.bytes.Skip(18).ToArray())
                { CompressionAlgorithm = NW_SOLRIRIA_ALGORITHMS_DEFINITIONS.NW_SOLRIRIA_COMP_ALG_JPEG2000 }.ImageDecoded;
                // Exact equality shows that each roll was stored losslessly.
                Assert.Equal(rolls[record.bytes[6]], decoded.RawImage);
            }

            string listing = File.ReadAllText(Path.Combine(folder, "ansi_nist.txt"));
            // 14 = the Type-1 plus the 13 records CNT lists.
            Assert.Equal(14, listing.Split('\n').Count(l => l.StartsWith("Record ")));
        }

        [Fact]
        public void Efts001_ARollOfAnotherFinger_IsReportedAndTheRunGoesOn()
        {
            // The roll for position 7 is drawn from finger 8's pixels.
            string folder = Samples(out byte[][] rolls, (roll: 7, finger: 8));
            string printed = Run001(folder);

            // Only the swapped roll scores low, and the other eight still compare OK.
            Assert.Equal(1, printed.Split('\n').Count(l => l.StartsWith("Very Low matching score")));
            Assert.Equal(8, printed.Split('\n').Count(l => l.StartsWith("Comparison OK")));
            // The listing still holds all 14 records, so the mismatch did not stop the run.
            Assert.Equal(14, File.ReadAllText(Path.Combine(folder, "ansi_nist.txt")).Split('\n').Count(l => l.StartsWith("Record ")));
        }
    }
}
