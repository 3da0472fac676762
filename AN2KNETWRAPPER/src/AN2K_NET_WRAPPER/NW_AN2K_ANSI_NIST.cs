using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace AN2K_NET_WRAPPER
{
    /// <summary>
    /// An ANSI/NIST transaction: its Type-1 record, built by the constructor, followed by the
    /// records inserted into it. 1.003 CNT lists them, in file order, with their IDCs.
    /// </summary>
    public class NW_AN2K_ANSI_NIST
    {
        /// <summary>
        /// The records in file order, the Type-1 record first; null when the constructor failed.
        /// </summary>
        private readonly List<NW_AN2K_RECORD> records;

        /// <summary>
        /// Builds the Type-1 record in field order: 1.002 VER, 1.003 CNT, 1.004 TOT, 1.005 DAT
        /// (today), 1.006 PRY, 1.007 DAI, 1.008 ORI, 1.009 TCN, 1.010 TCR, 1.011 NSR, 1.012 NTR and
        /// 1.013 DOM. A null argument leaves its field out. It does not throw: on failure Buffer
        /// is null and NW_AN2K_ERRORS.NW_AN2K_DLL_EXCEPTION_STRING says why.
        /// </summary>
        public NW_AN2K_ANSI_NIST(string version, string transactionType, int priority, string destinationAgency,
            string originatingAgency, string controlNumber, string controlReference, float nativeScanningResolution,
            float nominalTransmittingResolution, string domainName)
        {
            try
            {
                if (version == null || version.Length != 4 || !AllDigits(version) || priority < 1 || priority > 9 ||
                    nativeScanningResolution <= 0 || nativeScanningResolution >= 100 ||
                    nominalTransmittingResolution <= 0 || nominalTransmittingResolution >= 100)
                {
                    throw new ArgumentException("NW_AN2K_ANSI_NIST: bad version, priority or resolution");
                }
                NW_AN2K_RECORD type1 = new NW_AN2K_RECORD(1);
                type1.SetField(2, version);
                SetOptional(type1, 4, transactionType);
                type1.SetField(5, NW_AN2K_RECORD.Today());
                type1.SetField(6, priority.ToString());
                SetOptional(type1, 7, destinationAgency);
                SetOptional(type1, 8, originatingAgency);
                SetOptional(type1, 9, controlNumber);
                SetOptional(type1, 10, controlReference);
                type1.SetField(11, nativeScanningResolution.ToString("00.00", CultureInfo.InvariantCulture));
                type1.SetField(12, nominalTransmittingResolution.ToString("00.00", CultureInfo.InvariantCulture));
                SetOptional(type1, 13, domainName);
                records = new List<NW_AN2K_RECORD>();
                records.Add(type1);
                UpdateContents();
            }
            catch (Exception e)
            {
                NW_AN2K_ERRORS.NW_AN2K_DLL_EXCEPTION_STRING = "NW_AN2K_ANSI_NIST: " + e.Message;
                records = null;
            }
        }

        private static bool AllDigits(string value)
        {
            foreach (char c in value)
            {
                if (!char.IsDigit(c))
                    return false;
            }
            return true;
        }

        private static void SetOptional(NW_AN2K_RECORD record, int field, string value)
        {
            if (value != null)
            {
                record.SetField(field, value);
            }
        }

        /// <summary>The number of records, the Type-1 record included.</summary>
        public int num_records
        {
            get { return records == null ? 0 : records.Count; }
        }

        /// <summary>The whole transaction in the traditional encoding, or null if the constructor failed.</summary>
        public byte[] Buffer
        {
            get
            {
                if (records == null)
                    return null;
                MemoryStream file = new MemoryStream();
                foreach (NW_AN2K_RECORD record in records)
                {
                    byte[] bytes = record.Serialize();
                    file.Write(bytes, 0, bytes.Length);
                }
                return file.ToArray();
            }
        }

        /// <summary>1.003 CNT: "1", the number of other records, then each record's type and IDC.</summary>
        private void UpdateContents()
        {
            List<string[]> contents = new List<string[]>();
            contents.Add(new string[] { "1", (records.Count - 1).ToString() });
            for (int i = 1; i < records.Count; i++)
            {
                contents.Add(new string[] { records[i].RecordType.ToString(), records[i].Idc.ToString("00") });
            }
            records[0].SetField(3, contents);
        }

        /// <summary>
        /// Inserts a copy of a filled Type-2, Type-4 or Type-14 record at index (1 to num_records).
        /// Its IDC is one more than the largest IDC before it, and the records after it that have
        /// that IDC or a larger one move up by one. Index 0, an index past the end, a Type-1 record
        /// and a record never filled are refused with NW_AN2K_DLL_BAD_PARAMETER.
        /// </summary>
        public int NW_insert_ANSI_NIST_record_ETFS(NW_AN2K_RECORD record, int index)
        {
            try
            {
                if (records == null || record == null || record.IsEmpty || record.RecordType == 1 || index < 1 || index > records.Count)
                {
                    throw new ArgumentException("NW_insert_ANSI_NIST_record_ETFS: no transaction, an empty or Type-1 record, or an index outside 1.." + num_records);
                }
                NW_AN2K_RECORD copy = record.Copy();
                copy.Idc = 0;
                for (int i = 1; i < index; i++)
                {
                    copy.Idc = Math.Max(copy.Idc, records[i].Idc + 1);
                }
                for (int i = index; i < records.Count; i++)
                {
                    if (records[i].Idc >= copy.Idc)
                    {
                        records[i].Idc++;
                    }
                }
                records.Insert(index, copy);
                UpdateContents();
                return NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR;
            }
            catch (Exception e)
            {
                return NW_AN2K_RECORD.ErrorCode(e);
            }
        }
    }
}
