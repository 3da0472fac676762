/*
 * Type-1 record that also acts as the transaction. It keeps the other records in a list and
 * rewrites 1.003 CNT after Create and after every InsertRecord, so CNT always lists them in the
 * same order. WriteToBuffer emits Type-1 and then each record in that order. Create(byte[]) walks
 * CNT to split a buffer back into records. Typed Type-4, Type-14 and Type-15 records build and
 * read their fields, and 14 and 15 share the image helpers. Public methods return NW_AN2K error
 * codes instead of throwing. InsertRecord and WriteToBuffer refuse to work until one of the Create
 * methods has made RecordType 1.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using An2k_Engine_Net_Wrapper;
using AN2K_NET_WRAPPER;
using static An2k_2011_NetWrapper.An2k2011_Fields;

namespace An2k_2011_NetWrapper
{
    /// <summary>
    /// The Type-1 record of an ANSI/NIST-ITL 1-2011 transaction, and the transaction itself: the
    /// records inserted into it, listed with their types and IDCs in 1.003 CNT.
    /// </summary>
    public class An2k2011_Type1Record : An2kEngineNw_TaggedRecord
    {
        /// <summary>
        /// The list order is both the file order and the order of the entries in CNT.
        /// </summary>
        internal List<An2kEngineNw_Record> Records = new List<An2kEngineNw_Record>();

        /// <summary>
        /// Builds the Type-1 record: 1.002 VER 0500, 1.004 TOT, 1.005 DAT, 1.006 PRY, 1.007 DAI,
        /// 1.008 ORI, 1.009 TCN, 1.010 TCR, 1.011 NSR, 1.012 NTR, 1.013 DOM, 1.014 GMT, 1.015 DCS,
        /// 1.016 APS and 1.017 ANM. TCR, DOM, GMT, DCS, APS and ANM are left out when null, PRY
        /// when -1.
        /// </summary>
        public int Create(string tot, An2k2011_Date dat, int pry, string dai, string ori, string tcn, string tcr, float nsr, float ntr,
            string domainName, string domainVersion, An2k2011_Gmt gmt, int charSetIndex, string charSetName, string charSetVersion,
            An2k2011_ApplicationProfile[] aps, string dan, string oan)
        {
            // NSR and NTR must lie strictly between 0 and 100 because they are written as "00.00",
            // which has two integer digits. For example, 5 is written "05.00". PRY of -1 means
            // absent, and any other value must be 1 to 9.
            try
            {
                if (dat == null || nsr <= 0 || nsr >= 100 || ntr <= 0 || ntr >= 100 || (pry != -1 && (pry < 1 || pry > 9)))
                    throw new ArgumentException("Type-1: no date, a resolution out of range or a priority out of 1..9");
                CreateEmpty(1, 0);
                // VER is always written as "0500".
                Set(2, "0500");
                // TOT, DAI, ORI and TCN are required, so null or empty throws and the method
                // returns an error code.
                SetText(this, 4, tot);
                Set(5, dat.ToText());
                SetNumber(this, 6, pry, true);
                SetText(this, 7, dai);
                SetText(this, 8, ori);
                SetText(this, 9, tcn);
                SetText(this, 10, tcr, true);
                Set(11, nsr.ToString("00.00", CultureInfo.InvariantCulture));
                Set(12, ntr.ToString("00.00", CultureInfo.InvariantCulture));
                // The domain version becomes a second item only when it is given.
                if (domainName != null)
                    Set(13, domainVersion == null ? new[] { domainName } : new[] { domainName, domainVersion });
                if (gmt != null)
                    Set(14, gmt.ToText());
                // DCS is written only when a name is given, and charSetIndex is ignored otherwise.
                // The index is written with three digits, so 3 becomes "003".
                if (charSetName != null)
                    Set(15, charSetVersion == null ? new[] { charSetIndex.ToString("000"), charSetName } : new[] { charSetIndex.ToString("000"), charSetName, charSetVersion });
                SetList(this, 16, aps);
                if (dan != null || oan != null)
                    Set(17, dan, oan);
                // The list is reset so that a repeated Create starts an empty transaction.
                // UpdateContents then writes CNT with a count of 0.
                Records = new List<An2kEngineNw_Record>();
                UpdateContents();
                return NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR;
            }
            catch (Exception e)
            {
                // An exception from the helpers becomes the returned code. Fields set before the
                // failure stay in the record.
                return ErrorCode(e);
            }
        }

        /// <summary>
        /// Gives back what Create wrote, after the number of records that CNT lists (the Type-1
        /// record not counted).
        /// </summary>
        public int GetInfo(out int recordCount, out string tot, out An2k2011_Date dat, out int pry, out string dai, out string ori,
            out string tcn, out string tcr, out float nsr, out float ntr, out string domainName, out string domainVersion,
            out An2k2011_Gmt gmt, out int charSetIndex, out string charSetName, out string charSetVersion,
            out An2k2011_ApplicationProfile[] aps, out string dan, out string oan)
        {
            // Every out value gets its absent value first. The parsed values go into locals and
            // are copied out only after the try succeeds, so a failure returns only these
            // defaults.
            recordCount = pry = charSetIndex = -1;
            tot = dai = ori = tcn = tcr = domainName = domainVersion = charSetName = charSetVersion = dan = oan = null;
            dat = null;
            nsr = ntr = 0;
            gmt = null;
            aps = null;
            // DOM, DCS, ANM and GMT are fetched as raw values here and decoded only after the
            // required fields have parsed.
            string[][] dom = Get(13), dcs = Get(15), anm = Get(17);
            string gmtText = GetText(this, 14);
            int count = -1, priority = -1;
            string totText = null, daiText = null, oriText = null, tcnText = null, tcrText = null;
            An2k2011_Date date = null;
            float nsrValue = 0, ntrValue = 0;
            An2k2011_ApplicationProfile[] profiles = null;
            try
            {
                if (RecordType != 1)
                    throw new ArgumentException("Type-1: not created");
                // The first CNT subfield is "1" followed by the record count. Its second item is
                // the number of records other than Type-1.
                count = Int(Get(3)[0][1]);
                totText = GetText(this, 4);
                date = An2k2011_Date.FromText(GetText(this, 5));
                priority = GetNumber(this, 6);
                daiText = GetText(this, 7);
                oriText = GetText(this, 8);
                tcnText = GetText(this, 9);
                tcrText = GetText(this, 10);
                // Reads text such as "05.00" back as 5.
                nsrValue = float.Parse(GetText(this, 11), CultureInfo.InvariantCulture);
                ntrValue = float.Parse(GetText(this, 12), CultureInfo.InvariantCulture);
                profiles = GetList<An2k2011_ApplicationProfile>(this, 16);
            }
            catch (Exception e)
            {
                return ErrorCode(e);
            }
            recordCount = count;
            tot = totText;
            dat = date;
            pry = priority;
            dai = daiText;
            ori = oriText;
            tcn = tcnText;
            tcr = tcrText;
            nsr = nsrValue;
            ntr = ntrValue;
            domainName = dom == null ? null : dom[0][0];
            domainVersion = dom == null || dom[0].Length < 2 ? null : dom[0][1];
            gmt = gmtText == null ? null : An2k2011_Gmt.FromText(gmtText);
            // The three-digit index is turned back into a number, so "003" gives 3.
            charSetIndex = dcs == null ? -1 : Int(dcs[0][0]);
            charSetName = dcs == null ? null : dcs[0][1];
            charSetVersion = dcs == null || dcs[0].Length < 3 ? null : dcs[0][2];
            aps = profiles;
            dan = anm == null ? null : anm[0][0];
            oan = anm == null ? null : anm[0][1];
            return NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR;
        }

        /// <summary>1.003 CNT: "1" with the number of other records, then each record's type and IDC in file order.</summary>
        void UpdateContents()
        {
            List<string[]> contents = new List<string[]>();
            // For example, one Type-14 record with IDC 1 gives the subfields {"1","1"} and
            // {"14","01"}.
            contents.Add(new string[] { "1", Records.Count.ToString() });
            foreach (An2kEngineNw_Record record in Records)
                contents.Add(new string[] { record.RecordType.ToString(), record.Idc.ToString("00") });
            SetSubfields(3, contents);
        }

        /// <summary>
        /// Puts a copy of a created record at position (1 is the first after the Type-1 record):
        /// inserted before the record now there, or in its place when replace is true.
        /// </summary>
        public int InsertRecord(An2kEngineNw_Record record, int position, bool replace)
        {
            // Inserting allows one position past the end, which appends; replacing allows only
            // existing positions. With 2 records, insert takes positions 1 to 3 and replace takes
            // 1 to 2.
            int last = replace ? Records.Count : Records.Count + 1;
            // Type 0 marks a record that has not been created. Type-1 cannot be nested inside the
            // transaction.
            if (RecordType != 1 || record == null || record.RecordType == 0 || record.RecordType == 1 || position < 1 || position > last)
                return NW_AN2K_ERRORS.NW_AN2K_DLL_BAD_PARAMETER;
            // The list stores the record's Copy, not the caller's object.
            if (replace)
                Records[position - 1] = record.Copy();
            else
                Records.Insert(position - 1, record.Copy());
            // CNT is rebuilt after every change so it matches the list.
            UpdateContents();
            return NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR;
        }

        /// <summary>The whole transaction in the traditional encoding, or null before Create.</summary>
        public byte[] WriteToBuffer()
        {
            // Writes Type-1 first and then each record in list order, which is the order CNT lists
            // them.
            if (RecordType != 1)
                return null;
            MemoryStream file = new MemoryStream();
            byte[] type1 = ToBytes();
            file.Write(type1, 0, type1.Length);
            foreach (An2kEngineNw_Record record in Records)
            {
                byte[] bytes = record.ToBytes();
                file.Write(bytes, 0, bytes.Length);
            }
            return file.ToArray();
        }

        /// <summary>
        /// Reads a whole transaction. The image data may hold the separator bytes, so each record
        /// is split off by its LEN (4 binary bytes in Types 3 to 6, T.001 in tagged records), and
        /// its type comes from CNT.
        /// </summary>
        public int Create(byte[] buffer)
        {
            try
            {
                if (buffer == null)
                    throw new ArgumentException("no buffer");
                int length;
                // Type-1 is parsed from offset 0. Its length is where the first other record
                // begins.
                Parse(buffer, 0, 1, out length);
                List<An2kEngineNw_Record> records = new List<An2kEngineNw_Record>();
                int position = length;
                string[][] contents = Get(3);
                if (contents == null)
                    throw new ArgumentException("the Type-1 record has no CNT");
                // Starting at 1 skips the header subfield {"1", count}.
                for (int i = 1; i < contents.Length; i++)
                {
                    int type = Int(contents[i][0]);
                    if (type >= 3 && type <= 6)
                    {
                        // Types 3 to 6 are binary records. Type-4 gets its typed class so its
                        // GetInfo can be used, and the other types get the generic class.
                        An2kEngineNw_BinaryRecord binary = type == 4 ? new An2k2011_Type4Record() : new An2kEngineNw_BinaryRecord();
                        binary.Parse(buffer, position, type, out length);
                        records.Add(binary);
                    }
                    else
                    {
                        // Types 14 and 15 get their typed classes, and every other tagged type
                        // gets the generic tagged record.
                        An2kEngineNw_TaggedRecord tagged = type == 14 ? new An2k2011_Type14Record() : type == 15 ? new An2k2011_Type15Record() : new An2kEngineNw_TaggedRecord();
                        tagged.Parse(buffer, position, type, out length);
                        records.Add(tagged);
                    }
                    // Each record starts where the previous one ended, because the offset moves on
                    // by that record's parsed length.
                    position += length;
                }
                // The whole buffer must be used up and the count must match CNT's header. Trailing
                // bytes or a missing record both fail.
                if (position != buffer.Length || records.Count != Int(Get(3)[0][1]))
                    throw new ArgumentException("CNT does not list the records of the buffer");
                // The record list is replaced only after every record has parsed.
                Records = records;
                return NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR;
            }
            catch (Exception e)
            {
                return ErrorCode(e);
            }
        }
    }

    /// <summary>Type-4: a high-resolution greyscale fingerprint image of one finger position.</summary>
    public class An2k2011_Type4Record : An2kEngineNw_BinaryRecord
    {
        public int Create(int idc, int imp, byte fgp, int isr, int hll, int vll, int gca, byte[] data)
        {
            // FGP takes six bytes. The given position fills the first one and the other five are
            // 255, the unused marker.
            return Create(4, idc, imp, new byte[] { fgp, 255, 255, 255, 255, 255 }, isr, hll, vll, gca, data);
        }

        public int GetInfo(out int idc, out int imp, out byte fgp, out int isr, out int hll, out int vll, out int gca, out byte[] data)
        {
            idc = Idc;
            imp = Impression;
            fgp = Positions[0];
            isr = Resolution;
            hll = Width;
            vll = Height;
            gca = Compression;
            data = Data == null ? null : (byte[])Data.Clone();
            // The out values are filled even when the record is not Type-4, so the return code is
            // what tells whether they are valid.
            return RecordType == 4 ? NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR : NW_AN2K_ERRORS.NW_AN2K_DLL_BAD_PARAMETER;
        }
    }

    /// <summary>Type-14: a variable-resolution fingerprint image.</summary>
    public class An2k2011_Type14Record : An2kEngineNw_TaggedRecord
    {
        /// <summary>
        /// The 2011 Type-14 fields in order: IDC, IMP, SRC, FCD, HLL, VLL, SLC, THPS, TVPS, CGA (as a
        /// code: 0 NONE, 1 WSQ20, 2 JPEGB, 3 JPEGL, 4 JP2, 5 JP2L, 6 PNG), BPX, FGP, PPD (.014), PPC
        /// (.015), SHPS, SVPS, AMP, COM, SEG (.021), NQM (.022), SQM (.023), FQM (.024), ASEG (.025),
        /// SCF (.026), SIF (.027, Y when true), DMM (.030), FAP (.031) and the image.
        /// </summary>
        public int Create(int idc, int imp, string src, An2k2011_Date fcd, int hll, int vll, int slc, int thps, int tvps, int cga,
            int bpx, int fgp, An2k2011_PrintPositionDescriptors ppd, An2k2011_PrintPositionCoordinates[] ppc, int shps, int svps,
            An2k2011_AmputatedBandagedCode[] amp, string com, An2k2011_FingerSegmentPosition[] seg, An2k2011_NistQualityMetric[] nqm,
            An2k2011_FingerOrSegmentQualityMetric[] sqm, An2k2011_FingerOrSegmentQualityMetric[] fqm, An2k2011_AlternateSegmentPosition[] aseg,
            int scf, bool sif, string dmm, int fap, byte[] data)
        {
            try
            {
                // SetImageFields runs first because it calls CreateEmpty for Type-14 with this
                // IDC. The fields below are then added to that record.
                SetImageFields(this, 14, idc, imp, src, fcd, hll, vll, slc, thps, tvps, cga, bpx, fgp, shps, svps, amp, com, dmm, data);
                if (ppd != null)
                    Set(14, ppd.DecimalFingerPosition.ToString(), ppd.FingerImageCode);
                SetList(this, 15, ppc);
                SetList(this, 21, seg);
                SetList(this, 22, nqm);
                SetList(this, 23, sqm);
                SetList(this, 24, fqm);
                SetList(this, 25, aseg);
                // SCF and FAP are optional, so -1 leaves them out.
                SetNumber(this, 26, scf, true);
                // SIF is written only when true, as "Y". False leaves the field absent, and it
                // reads back as false.
                if (sif)
                    Set(27, "Y");
                SetNumber(this, 31, fap, true);
                return NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR;
            }
            catch (Exception e)
            {
                return ErrorCode(e);
            }
        }

        public int GetInfo(out int idc, out int imp, out string src, out An2k2011_Date fcd, out int hll, out int vll, out int slc,
            out int thps, out int tvps, out int cga, out int bpx, out int fgp, out An2k2011_PrintPositionDescriptors ppd,
            out An2k2011_PrintPositionCoordinates[] ppc, out int shps, out int svps, out An2k2011_AmputatedBandagedCode[] amp,
            out string com, out An2k2011_FingerSegmentPosition[] seg, out An2k2011_NistQualityMetric[] nqm,
            out An2k2011_FingerOrSegmentQualityMetric[] sqm, out An2k2011_FingerOrSegmentQualityMetric[] fqm,
            out An2k2011_AlternateSegmentPosition[] aseg, out int scf, out bool sif, out string dmm, out int fap, out byte[] data)
        {
            // Defaults are set first so that every out value is assigned even when the try fails
            // part way.
            idc = imp = hll = vll = slc = thps = tvps = cga = bpx = fgp = shps = svps = scf = fap = -1;
            src = com = dmm = null;
            fcd = null;
            ppd = null;
            ppc = null;
            amp = null;
            seg = null;
            nqm = null;
            sqm = fqm = null;
            aseg = null;
            sif = false;
            data = null;
            try
            {
                // Throws when the date, the image or a known compression is missing, and the catch
                // below handles it.
                GetImageFields(this, out idc, out imp, out src, out fcd, out hll, out vll, out slc, out thps, out tvps, out cga, out bpx,
                    out fgp, out shps, out svps, out amp, out com, out dmm, out data);
                string[][] descriptors = Get(14);
                if (descriptors != null)
                {
                    ppd = new An2k2011_PrintPositionDescriptors();
                    ppd.DecimalFingerPosition = Int(descriptors[0][0]);
                    ppd.FingerImageCode = descriptors[0][1];
                }
                ppc = GetList<An2k2011_PrintPositionCoordinates>(this, 15);
                seg = GetList<An2k2011_FingerSegmentPosition>(this, 21);
                nqm = GetList<An2k2011_NistQualityMetric>(this, 22);
                sqm = GetList<An2k2011_FingerOrSegmentQualityMetric>(this, 23);
                fqm = GetList<An2k2011_FingerOrSegmentQualityMetric>(this, 24);
                aseg = GetList<An2k2011_AlternateSegmentPosition>(this, 25);
                scf = GetNumber(this, 26);
                // Any value other than "Y", including an absent field, reads as false.
                sif = GetText(this, 27) == "Y";
                fap = GetNumber(this, 31);
                return NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR;
            }
            catch (Exception e)
            {
                // The message goes into the shared static exception string and BAD_PARAMETER is
                // returned.
                NW_AN2K_ERRORS.NW_AN2K_DLL_EXCEPTION_STRING = e.Message;
                return NW_AN2K_ERRORS.NW_AN2K_DLL_BAD_PARAMETER;
            }
        }
    }

    /// <summary>Type-15: a variable-resolution palmprint image.</summary>
    public class An2k2011_Type15Record : An2kEngineNw_TaggedRecord
    {
        /// <summary>
        /// The 2011 Type-15 fields in order: IDC, IMP, SRC, PCD, HLL, VLL, SLC, THPS, TVPS, CGA (as a
        /// code, see Type-14), BPX, FGP, SHPS, SVPS, AMP, COM, PQM (.024), DMM and the image.
        /// </summary>
        public int Create(int idc, int imp, string src, An2k2011_Date pcd, int hll, int vll, int slc, int thps, int tvps, int cga,
            int bpx, int fgp, int shps, int svps, An2k2011_AmputatedBandagedCode[] amp, string com,
            An2k2011_FingerOrSegmentQualityMetric[] pqm, string dmm, byte[] data)
        {
            try
            {
                // As with Type-14, the shared fields and CreateEmpty come first and PQM is added
                // to that record.
                SetImageFields(this, 15, idc, imp, src, pcd, hll, vll, slc, thps, tvps, cga, bpx, fgp, shps, svps, amp, com, dmm, data);
                SetList(this, 24, pqm);
                return NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR;
            }
            catch (Exception e)
            {
                return ErrorCode(e);
            }
        }

        public int GetInfo(out int idc, out int imp, out string src, out An2k2011_Date pcd, out int hll, out int vll, out int slc,
            out int thps, out int tvps, out int cga, out int bpx, out int fgp, out int shps, out int svps,
            out An2k2011_AmputatedBandagedCode[] amp, out string com, out An2k2011_FingerOrSegmentQualityMetric[] pqm,
            out string dmm, out byte[] data)
        {
            // Defaults first, so the out values are assigned on every path.
            idc = imp = hll = vll = slc = thps = tvps = cga = bpx = fgp = shps = svps = -1;
            src = com = dmm = null;
            pcd = null;
            amp = null;
            pqm = null;
            data = null;
            try
            {
                GetImageFields(this, out idc, out imp, out src, out pcd, out hll, out vll, out slc, out thps, out tvps, out cga, out bpx,
                    out fgp, out shps, out svps, out amp, out com, out dmm, out data);
                pqm = GetList<An2k2011_FingerOrSegmentQualityMetric>(this, 24);
                return NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR;
            }
            catch (Exception e)
            {
                // The message is kept in the shared static string and BAD_PARAMETER is returned.
                NW_AN2K_ERRORS.NW_AN2K_DLL_EXCEPTION_STRING = e.Message;
                return NW_AN2K_ERRORS.NW_AN2K_DLL_BAD_PARAMETER;
            }
        }
    }
}
