/*
 * xUnit tests that run the example console program and check the ANSI/NIST-ITL 1-2011 file it
 * writes. They also check that typed Type-14 and Record2 records give back through GetInfo what
 * Create stored, and that they refuse bad input. Several checks compare whole groups of values in
 * one Assert.Equal over object arrays, so a single failure shows every value of the group.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using AN2K_NET_WRAPPER;
using An2k_2011_NetWrapper;
using GbAnEngineExample_Console_Cs;
using Xunit;

namespace FingerprintTests
{
    /// <summary>007's ANSI/NIST-ITL 1-2011 transaction, and the typed and engine records it rests on.</summary>
    public class An2k2011Tests
    {
        [Fact]
        public void Engine007_Main_WritesTheTransactionAndParsesItBack()
        {
            // The program's Main runs with a new folder. The output must reach the closing prompt
            // and must not contain "Function " anywhere.
            string folder = TestImages.NewFolder();
            string printed = QualityTests.RunMain("GbAnEngineExampleConsoleCs", "GbAnEngineExample_Console_Cs.GbAnEngineExample_Console_Cs", folder);
            Assert.Contains("Press any key to close", printed);
            Assert.DoesNotContain("Function ", printed);

            byte[] file = File.ReadAllBytes(Path.Combine(folder, "TestAnsiNistNET.an2"));
            // CNT must open with subfield 1 and 5, then list one type and IDC pair per record:
            // Type-2 with IDC 00, two Type-4 records with IDC 01 and 02, Type-14 with IDC 03 and
            // Type-15 with IDC 04. The GS closes the field.
            Assert.Contains("1.003:1\u001F5\u001E2\u001F00\u001E4\u001F01\u001E4\u001F02\u001E14\u001F03\u001E15\u001F04\u001D", Encoding.ASCII.GetString(file));
            An2k2011_Type1Record read = new An2k2011_Type1Record();
            Assert.Equal(NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR, read.Create(file));
            // Reading the file and writing it back must give exactly the same bytes.
            Assert.Equal(file, read.WriteToBuffer());
            int count, pry, charSetIndex;
            string tot, dai, ori, tcn, tcr, domainName, domainVersion, charSetName, charSetVersion, dan, oan;
            float nsr, ntr;
            An2k2011_Date date;
            An2k2011_Gmt gmt;
            An2k2011_ApplicationProfile[] aps;
            Assert.Equal(NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR, read.GetInfo(out count, out tot, out date, out pry, out dai, out ori, out tcn, out tcr,
                out nsr, out ntr, out domainName, out domainVersion, out gmt, out charSetIndex, out charSetName, out charSetVersion, out aps, out dan, out oan));
            // Example of the expected values: count 5 matches the five CNT entries after the first
            // subfield, the date is 2013-01-29, TCR is absent and so null, and NSR is the float
            // 19.69. aps[1] is the second application profile.
            Assert.Equal(new object[] { 5, "TestTot", 2013, 1, 29, 8, null, 19.69F, "DV1.0.0.0", 57, "ASCII", "apv1", "OAN" },
                new object[] { count, tot, date.Year, date.Month, date.Day, pry, tcr, nsr, domainVersion, gmt.minute, charSetName, aps[1].AppProfVer, oan });

            // A copy cut 10 bytes short keeps its original LEN, which now runs past the end of the
            // buffer, and it must be refused.
            Assert.Equal(NW_AN2K_ERRORS.NW_AN2K_DLL_BAD_PARAMETER, new An2k2011_Type1Record().Create(file.Take(file.Length - 10).ToArray()));
        }

        [Fact]
        public void Type14_GetInfoGivesBackWhatCreateWroteAndLeavesOutTheOptionalFields()
        {
            var record = new An2k2011_Type14Record();
            var points = new[] { new An2k2011_PointOffset(5, 6), new An2k2011_PointOffset(7, 8), new An2k2011_PointOffset(9, 10) };
            // The -1 integers and null arrays mark optional fields that are left out. The image
            // bytes 28 to 31 have the values of the FS, GS, RS and US separators, so they test
            // that the image survives intact.
            Assert.Equal(NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR, record.Create(7, 2, "Src", new An2k2011_Date(2020, 12, 31), 3, 2, 1, 500, 500, 1, 8, 13,
                null, null, -1, 600, null, null, new[] { new An2k2011_FingerSegmentPosition(2, 1, 2, 3, 4) }, null,
                new[] { new An2k2011_FingerOrSegmentQualityMetric(2, 80, 0x1A2B, 9) }, null, new[] { new An2k2011_AlternateSegmentPosition(3, points) },
                -1, false, null, 20, new byte[] { 28, 29, 30, 31, 0, 255 }));

            int idc, imp, hll, vll, slc, thps, tvps, cga, bpx, fgp, shps, svps, scf, fap;
            string src, com, dmm;
            An2k2011_Date fcd;
            An2k2011_PrintPositionDescriptors ppd;
            An2k2011_PrintPositionCoordinates[] ppc;
            An2k2011_AmputatedBandagedCode[] amp;
            An2k2011_FingerSegmentPosition[] seg;
            An2k2011_NistQualityMetric[] nqm;
            An2k2011_FingerOrSegmentQualityMetric[] sqm, fqm;
            An2k2011_AlternateSegmentPosition[] aseg;
            bool sif;
            byte[] data;
            Assert.Equal(NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR, record.GetInfo(out idc, out imp, out src, out fcd, out hll, out vll, out slc, out thps,
                out tvps, out cga, out bpx, out fgp, out ppd, out ppc, out shps, out svps, out amp, out com, out seg, out nqm, out sqm, out fqm,
                out aseg, out scf, out sif, out dmm, out fap, out data));
            // FCD is compared as one number, yyyymmdd, so 2020-12-31 gives 20201231. The -1 values
            // come back for the optional fields that were left out.
            Assert.Equal(new object[] { 7, 2, "Src", 20201231, 3, 1, 8, 13, -1, 600, -1, 20, false },
                new object[] { idc, imp, src, fcd.Year * 10000 + fcd.Month * 100 + fcd.Day, hll, cga, bpx, fgp, shps, svps, scf, fap, sif });
            Assert.Equal(new object[] { null, null, null, null, null, null, null },
                new object[] { ppd, ppc, amp, com, nqm, fqm, dmm });
            Assert.Equal(new[] { 2, 80, 0x1A2B, 9 }, new[] { sqm[0].Position, sqm[0].Score, sqm[0].AlgorithmVendorId, sqm[0].AlgorithmProductCode });
            // Skip(1) checks only the second and third points of the alternate segment, (7,8) and
            // (9,10).
            Assert.Equal(new[] { 7, 8, 9, 10 }, aseg[0].Points.Skip(1).SelectMany(p => new[] { p.X, p.Y }));
            Assert.Equal(new byte[] { 28, 29, 30, 31, 0, 255 }, data);

            // This call differs from the one above in several arguments: CGA is 7 instead of 1,
            // SVPS and FAP are -1, and the segment and quality arrays are null. So the test shows
            // that the call is refused, not which argument causes the refusal.
            Assert.Equal(NW_AN2K_ERRORS.NW_AN2K_DLL_BAD_PARAMETER, new An2k2011_Type14Record().Create(7, 2, "Src", new An2k2011_Date(2020, 12, 31),
                3, 2, 1, 500, 500, 7, 8, 13, null, null, -1, -1, null, null, null, null, null, null, null, -1, false, null, -1, new byte[6]));
        }

        [Fact]
        public void Record2_RefusesAThirdPoliceEntryAndReadsNoImpossibleDate()
        {
            // Standard input is swapped for an empty reader, so any console read gets end of input
            // instead of waiting; the finally block restores it.
            TextReader input = Console.In;
            Console.SetIn(new StringReader(""));
            try
            {
                var entry = new GB_AN_ENGINE_EXAMPLE_PoliceRecordStruct { dor = new An2k2011_Date(2000, 5, 7), rsr = "Theft" };
                // Three police entries are refused as a bad parameter.
                Assert.Equal(NW_AN2K_ERRORS.NW_AN2K_DLL_BAD_PARAMETER, new GB_AN_ENGINE_EXAMPLE_Record2().Create(1, "Ann", "Lee",
                    new An2k2011_Date(1990, 1, 2), new An2k2011_Date(2010, 3, 4), "Fraud", new[] { entry, entry, entry }));

                var record = new GB_AN_ENGINE_EXAMPLE_Record2();
                // Create accepts month 13 in the birth date, and the error only shows up at
                // GetInfo.
                Assert.Equal(NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR, record.Create(1, "Ann", "Lee", new An2k2011_Date(1990, 13, 2),
                    new An2k2011_Date(2010, 3, 4), "Fraud", null));
                int idc;
                string name, surname, reason;
                An2k2011_Date dob, doc;
                GB_AN_ENGINE_EXAMPLE_PoliceRecordStruct[] police;
                Assert.NotEqual(NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR, record.GetInfo(out idc, out name, out surname, out dob, out doc, out reason, out police));
                // Even though GetInfo fails, the surname comes back filled in.
                Assert.Equal("Lee", surname);
            }
            finally
            {
                Console.SetIn(input);
            }
        }
    }
}
