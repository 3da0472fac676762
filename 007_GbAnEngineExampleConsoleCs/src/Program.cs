/*
 * Builds an ANSI/NIST transaction in memory through the wrapper libraries, then serializes it,
 * saves it to a file and parses it back into a new Type-1 record. The transaction gets a custom
 * Type-2 record, two Type-4 records built two different ways, a Type-14 record and a Type-15
 * record. Each wrapper call returns an integer code that is compared with the wrapper's no-error
 * value. Every later step sits inside the else branch of the previous check, so the first failing
 * call is reported through ShowError and Main then runs to its end without doing any further work.
 * The two static counters, idc and positionInAnsiNist, are shared by every record step and advance
 * each time they are used.
 */
using System;

namespace GbAnEngineExample_Console_Cs
{
    /// <summary>
    /// Holds the two shared counters, the error reporter and the whole example flow, which runs in
    /// Main.
    /// </summary>
    class GbAnEngineExample_Console_Cs
    {
        /// <summary>
        /// Next IDC handed to a record. Each record's Create receives idc++, so the current value
        /// is passed and then incremented, even when that Create fails. On a full run the Type-2
        /// record gets 0, the binary Type-4 record 1, the second Type-4 record 2, Type-14 gets 3
        /// and Type-15 gets 4.
        /// </summary>
        public static int idc = 0;
        /// <summary>
        /// Position for the next InsertRecord call, starting at 1. Each insert passes
        /// positionInAnsiNist++, so on a full run the records land at positions 1 to 5 in this
        /// order: Type-2, binary Type-4, Type-4, Type-14, Type-15.
        /// </summary>
        public static int positionInAnsiNist = 1;

        /// <summary>
        /// Prints the failing call's name and its code. It adds the wrapper's stored exception text
        /// only when the code equals the DLL-exception value. It then blocks on console input so
        /// the message stays on screen before control returns to the nested branch that called it.
        /// </summary>
        public static void ShowError(int RetVal, string FunctionName)
        {
            Console.WriteLine("Function " + FunctionName + " returned " + RetVal);
            if (RetVal == AN2K_NET_WRAPPER.NW_AN2K_ERRORS.NW_AN2K_DLL_EXCEPTION)
                Console.WriteLine("Exception Text: " + AN2K_NET_WRAPPER.NW_AN2K_ERRORS.NW_AN2K_DLL_EXCEPTION_STRING);
            // The two reads mean the user must press Enter twice before Main continues and falls
            // out of its nested else blocks to the end.
            Console.ReadLine();
            Console.ReadLine();
        }

        /// <summary>
        /// Runs the example as one deep chain of if/else blocks, repeating the same pattern for
        /// each record: create it, optionally read it back, then insert it. Only a chain in which
        /// every call succeeds reaches the write-to-buffer and reparse steps at the bottom.
        /// </summary>
        static void Main(string[] args)
        {
            Console.WriteLine("//////////////////////////////////////////////");
            Console.WriteLine("// CREATE ANSI NIST STRUCT");
            Console.WriteLine("//////////////////////////////////////////////");

            // This Type-1 object stands for the transaction itself. Every later record is inserted
            // into it, and at the end it produces the serialized byte array.
            An2k_2011_NetWrapper.An2k2011_Type1Record ansinistStruct = new An2k_2011_NetWrapper.An2k2011_Type1Record();

            // Date structure passed to the Type-1 Create call; its fields are set one by one after
            // construction.
            An2k_2011_NetWrapper.An2k2011_Date date = new An2k_2011_NetWrapper.An2k2011_Date();
            date.Year = 2013;
            date.Month = 1;
            date.Day = 29;

            // Two application profiles, each with its own name, organization and version strings,
            // are passed to Create together as one array. Both elements must be constructed first,
            // because new on an array of a class type leaves null entries.
            An2k_2011_NetWrapper.An2k2011_ApplicationProfile[] aps = new An2k_2011_NetWrapper.An2k2011_ApplicationProfile[2];
            aps[0] = new An2k_2011_NetWrapper.An2k2011_ApplicationProfile();
            aps[1] = new An2k_2011_NetWrapper.An2k2011_ApplicationProfile();
            aps[0].AppProfName = "apn0";
            aps[0].AppProfOrg = "apo0";
            aps[0].AppProfVer = "apv0";
            aps[1].AppProfName = "apn1";
            aps[1].AppProfOrg = "apo1";
            aps[1].AppProfVer = "apv1";

            // GMT structure for the header, with date and time fields set separately. Note that
            // the time fields use lower-case names.
            An2k_2011_NetWrapper.An2k2011_Gmt gmt = new An2k_2011_NetWrapper.An2k2011_Gmt();
            gmt.Year = 2014;
            gmt.Month = 2;
            gmt.Day = 21;
            gmt.hour = 9;
            gmt.minute = 57;
            gmt.second = 25;

            // Creates the header from literal strings and numbers, the date and GMT structures and
            // the profile array, with null passed in one slot. Only the returned code decides
            // whether the rest of the example runs.
            int retVal = ansinistStruct.Create(
                "TestTot", date, 8, "DestAg", "OrAg", "TCN1234", null, 19.69F, 19.69F, "DomName", "DV1.0.0.0", gmt, 0, "ASCII",
                "1.0", aps, "DAN", "OAN");
            Console.WriteLine("ansinistStruct.Create");

                if (retVal != AN2K_NET_WRAPPER.NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
                {
                    ShowError(retVal, "GB_AN2011_CreateAnsiNistStruct");
                }
                else
                {
                    // Out targets for reading the header back. GetInfo fills them in the order
                    // shown, and only retVal decides whether the next step runs.
                    string fileType, testType, sendingAgency, receivingAgency, tot, domainName, domainVersion, outCharSet, charSetVersion, sendingAgencyName, receivingAgencyName;
                    float topLeftLatitude, topLeftLongitude;
                    An2k_2011_NetWrapper.An2k2011_Date transactionDate;
                    int recordCount, idcStart, charSetIndex;
                    An2k_2011_NetWrapper.An2k2011_Gmt inHDST;
                    An2k_2011_NetWrapper.An2k2011_ApplicationProfile[] profiles;

                    retVal = ansinistStruct.GetInfo(out recordCount, out fileType, out transactionDate, out idcStart,
                        out testType, out sendingAgency, out receivingAgency,
                        out tot, out topLeftLatitude, out topLeftLongitude, out domainName, out domainVersion,
                        out inHDST, out charSetIndex, out outCharSet, out charSetVersion,
                        out profiles, out sendingAgencyName, out receivingAgencyName);

                    Console.WriteLine("ansinistStruct.GetInfo");
                    if (retVal != AN2K_NET_WRAPPER.NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
                    {
                        ShowError(retVal, "ansinistStruct.GetInfo");
                    }
                    else
                    {
            Console.WriteLine("///////////////////////////////////////////////////");
            Console.WriteLine("// CREATE CUSTOM TYPE-2 RECORD");
            Console.WriteLine("///////////////////////////////////////////////////");

            // doa and bd are two independent date objects handed to the custom Type-2 record. Each
            // has its year, month and day set separately.
            An2k_2011_NetWrapper.An2k2011_Date doa = new An2k_2011_NetWrapper.An2k2011_Date();
            An2k_2011_NetWrapper.An2k2011_Date bd = new An2k_2011_NetWrapper.An2k2011_Date();
            doa.Year = 1984;
            doa.Month = 2;
            doa.Day = 22;
            bd.Year = 2013;
            bd.Month = 10;
            bd.Day =11;

            // Two police-record entries go into the Type-2 record as one array. Each entry is
            // constructed before its dor date fields and its rsr text are assigned.
            GB_AN_ENGINE_EXAMPLE_PoliceRecordStruct[] prs = new GB_AN_ENGINE_EXAMPLE_PoliceRecordStruct[2];
            prs[0] = new GB_AN_ENGINE_EXAMPLE_PoliceRecordStruct();
            prs[0].dor.Year = 2000;
            prs[0].dor.Month = 5;
            prs[0].dor.Day = 7;
            prs[0].rsr = "Drug Possession";

            prs[1] = new GB_AN_ENGINE_EXAMPLE_PoliceRecordStruct();
            prs[1].dor.Year = 2009;
            prs[1].dor.Month = 7;
            prs[1].dor.Day = 27;
            prs[1].rsr = "Drug Dealing";

            // The custom Type-2 record takes idc++ as its first argument, so it receives IDC 0 and
            // idc becomes 1. The names, the two dates, the offense string and the entry array
            // follow.
            GB_AN_ENGINE_EXAMPLE_Record2 rec2 = new GB_AN_ENGINE_EXAMPLE_Record2();
            retVal = rec2.Create(
                idc++, "John", "Smith", doa, bd, "Robbery", prs
            );

            Console.WriteLine("rec2.Create");

            if (retVal != AN2K_NET_WRAPPER.NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
            {
                ShowError(retVal, "Create record 2");
            }
            else
            {
                // Inserts the Type-2 record at position 1, after which positionInAnsiNist becomes
                // 2. The false argument is the same in every InsertRecord call in this program.
                retVal = ansinistStruct.InsertRecord(rec2, positionInAnsiNist++, false);
                    Console.WriteLine("ansinistStruct.InsertRecord");
                    if (retVal != AN2K_NET_WRAPPER.NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
                    {
                        ShowError(retVal, "InsertRecord record 2");
                    }
                    else
                    {
            int rec2Idc;
            string fn, ln, offense;
            An2k_2011_NetWrapper.An2k2011_Date doa2, bd2;
            GB_AN_ENGINE_EXAMPLE_PoliceRecordStruct[] arrs;

            // Reads the Type-2 fields back after the insert, including the police-record array,
            // through out parameters. The following check looks only at the return code.
            retVal = rec2.GetInfo(
                out rec2Idc, out fn, out ln, out doa2, out bd2, out offense, out arrs);
                        Console.WriteLine("rec2.GetInfo");
                        if (retVal != AN2K_NET_WRAPPER.NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
                        {
                            ShowError(retVal, "GetInfo idc record 2");
                        }
                        else
                        {
            Console.WriteLine("/////////////////////////////////////////////////////////");
            Console.WriteLine("// CREATE TYPE-4 RECORD (USING BINARY RECORD CREATION)");
            Console.WriteLine("/////////////////////////////////////////////////////////");

            // Initalize fgp list to all single print variables.  The count of these must reflect the 
            // number of images passed into the binary record below.
            byte[] fgps = new byte[6];
            fgps[0] = 5;
            for (int i = 1; i < 6; i++)
                fgps[i] = 255;

            byte[] imageBuffer;
            int width, height;

            // The helper fills imageBuffer, width and height through out parameters. It is called
            // again before every image record, so each record gets a freshly produced buffer and
            // the earlier values are overwritten.
            retVal = GbAnEngineExample_Console_Cs_Globals.GB_AN_ENGINE_EXAMPLE_CreateImageBuffer(out imageBuffer, out width, out height);
            Console.WriteLine("GB_AN_ENGINE_EXAMPLE_CreateImageBuffer");
            if (retVal != AN2K_NET_WRAPPER.NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
            {
                ShowError(retVal, "GB_AN_ENGINE_EXAMPLE_CreateImageBuffer for type-4");
            }
            else
            {
            // Binary-record path: the generic record object is told its record type explicitly and
            // receives the six-entry fgps array together with the raw image. idc++ gives it IDC 1.
            An2k_Engine_Net_Wrapper.An2kEngineNw_BinaryRecord rec4Bin = new An2k_Engine_Net_Wrapper.An2kEngineNw_BinaryRecord();
            uint type = 4; // Type must match with the record type
            // Arguments are positional. The type comes first, then the IDC, the fgps array, the
            // width and height taken from the helper, and the image bytes, with literal zeros in
            // the remaining slots.
            retVal = rec4Bin.Create(type, idc++, 0, fgps, 0, width, height, 0, imageBuffer);
            Console.WriteLine("rec4Bin.Create");

            if (retVal != AN2K_NET_WRAPPER.NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
            {
                ShowError(retVal, "rec4Bin.Create");
            }
            else
            {
                // The binary record goes to position 2 through the same InsertRecord call used for
                // the typed records.
                retVal = ansinistStruct.InsertRecord(rec4Bin, positionInAnsiNist++, false);
                Console.WriteLine("InsertRecord record 4");
                if (retVal != AN2K_NET_WRAPPER.NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
                {
                    ShowError(retVal, "InsertRecord record 4");
                }
                else
                {
            Console.WriteLine("/////////////////////////////////////////////////////////");
            Console.WriteLine("// CREATE TYPE-4 RECORD  (USING TYPE-4 REC FUNCTIONS)");
            Console.WriteLine("/////////////////////////////////////////////////////////");
            // Builds a second Type-4 record through the dedicated Type-4 class. It takes a single
            // fgp byte instead of the six-entry array used by the binary path.
            An2k_2011_NetWrapper.An2k2011_Type4Record rec4An2011 = new An2k_2011_NetWrapper.An2k2011_Type4Record();
            byte fgp = 8;

            // A new buffer is produced here rather than reusing the one passed to the binary
            // record.
            retVal = GbAnEngineExample_Console_Cs_Globals.GB_AN_ENGINE_EXAMPLE_CreateImageBuffer(out imageBuffer, out width, out height);
            if (retVal != AN2K_NET_WRAPPER.NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
            {
                ShowError(retVal, "GB_AN_ENGINE_EXAMPLE_CreateImageBuffer for type-4 an2011");
            }
            else
            {
            // Gets IDC 2 and the new buffer's width and height. The literal zeros fill the same
            // kinds of slots as in the binary Create.
            retVal = rec4An2011.Create(idc++, 0, fgp, 0, width, height, 0, imageBuffer);
            Console.WriteLine("rec4An2011.Create");

            if (retVal != AN2K_NET_WRAPPER.NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
            {
                ShowError(retVal, "rec4An2011.Create");
            }
            else
            {
            int rec4Id, rec4Imp, rec4Isr, rec4Width, rec4Height, rec4Cp;
            byte rec4Fgp;
            byte[] rec4Bytes;

            // Reads every Type-4 field back, including the image bytes in rec4Bytes. The branch
            // depends only on retVal.
            retVal = rec4An2011.GetInfo(
                out rec4Id, out rec4Imp, out rec4Fgp, out rec4Isr,
                out rec4Width, out rec4Height, out rec4Cp, out rec4Bytes);

            Console.WriteLine("GetInfo record rec4An2011");
            if (retVal != AN2K_NET_WRAPPER.NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
            {
                ShowError(retVal, "GetInfo record rec4An2011");
            }
            else
            {
            // Inserted at position 3.
            retVal = ansinistStruct.InsertRecord(rec4An2011, positionInAnsiNist++, false);
            Console.WriteLine("InsertRecord record rec4An2011");
                if (retVal != AN2K_NET_WRAPPER.NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
                {
                    ShowError(retVal, "InsertRecord record rec4An2011");
                }
                else
                {
            Console.WriteLine("///////////////////////////////////////////////////");
            Console.WriteLine("// CREATE TYPE-14 RECORD");
            Console.WriteLine("///////////////////////////////////////////////////");

            An2k_2011_NetWrapper.An2k2011_Type14Record rec14 = new An2k_2011_NetWrapper.An2k2011_Type14Record();

            // A third fresh image buffer; its width and height become the Type-14 dimensions
            // below.
            retVal = GbAnEngineExample_Console_Cs_Globals.GB_AN_ENGINE_EXAMPLE_CreateImageBuffer(out imageBuffer, out width, out height);
            if (retVal != AN2K_NET_WRAPPER.NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
            {
                ShowError(retVal, "GB_AN_ENGINE_EXAMPLE_CreateImageBuffer for type-4");
            }
            else
            {

            // idc14 is a separate argument from the record IDC. Create receives idc++ (3) first
            // and then this value 0.
            int idc14 = 0;
            string srcAgency14 = "SrcAg14";
            An2k_2011_NetWrapper.An2k2011_Date captureDate14 = new An2k_2011_NetWrapper.An2k2011_Date(2013, 5, 6);
            // vdd and vln take the width and height just returned by the helper, so the record's
            // dimensions follow the buffer. The same variables are reassigned later for Type-15.
            int vdd = width;
            int vln = height;
            int impressionType14 = 1;
            // Scanning and fidelity resolution are both given as 500.
            int scanningPPI = 500;
            int fidelityPPI = 500;
            int scannerId = 0;
            int positionCode = 8;
            int quality = 19;
            // One descriptor with position 3 and the code string shown. The coordinate array below
            // carries the same string in its first entry.
            An2k_2011_NetWrapper.An2k2011_PrintPositionDescriptors printPosDesc = new An2k_2011_NetWrapper.An2k2011_PrintPositionDescriptors();
            printPosDesc.DecimalFingerPosition = 3; printPosDesc.FingerImageCode = "FV2";
            // Two print position coordinate entries, each built from two strings and four
            // integers.
            An2k_2011_NetWrapper.An2k2011_PrintPositionCoordinates[] ppcs = new An2k_2011_NetWrapper.An2k2011_PrintPositionCoordinates[2];
            ppcs[0] = new An2k_2011_NetWrapper.An2k2011_PrintPositionCoordinates("FV2", "NA", 11, 22, 30, 31);
            ppcs[1] = new An2k_2011_NetWrapper.An2k2011_PrintPositionCoordinates("NA", "DST", 12, 23, 32, 33);
            // Both values are -1 here and are reused unchanged for the Type-15 record.
            int originalImpressionType = -1;
            int originalViewingAngle = -1;

            // Two amputated/bandaged entries, each pairing a number with a two-letter code string.
            An2k_2011_NetWrapper.An2k2011_AmputatedBandagedCode[] abCodes = new An2k_2011_NetWrapper.An2k2011_AmputatedBandagedCode[2];
            abCodes[0] = new An2k_2011_NetWrapper.An2k2011_AmputatedBandagedCode(1, "XX");
            abCodes[1] = new An2k_2011_NetWrapper.An2k2011_AmputatedBandagedCode(2, "UP");
            string comment14 = "Com_14";

            // fingerSegments, nqms, fingerQualities and segQualities each hold two entries.
            // fingerQualities and segQualities are built from identical values but are separate
            // array objects.
            An2k_2011_NetWrapper.An2k2011_FingerSegmentPosition[] fingerSegments = new An2k_2011_NetWrapper.An2k2011_FingerSegmentPosition[2];
            fingerSegments[0] = new An2k_2011_NetWrapper.An2k2011_FingerSegmentPosition(7, 11, 22, 30, 31);
            fingerSegments[1] = new An2k_2011_NetWrapper.An2k2011_FingerSegmentPosition(8, 12, 23, 32, 33);

            An2k_2011_NetWrapper.An2k2011_NistQualityMetric[] nqms = new An2k_2011_NetWrapper.An2k2011_NistQualityMetric[2];
            nqms[0] = new An2k_2011_NetWrapper.An2k2011_NistQualityMetric(1, 3);
            nqms[1] = new An2k_2011_NetWrapper.An2k2011_NistQualityMetric(2, 4);

            An2k_2011_NetWrapper.An2k2011_FingerOrSegmentQualityMetric[] fingerQualities = new An2k_2011_NetWrapper.An2k2011_FingerOrSegmentQualityMetric[2];
            fingerQualities[0] = new An2k_2011_NetWrapper.An2k2011_FingerOrSegmentQualityMetric(1, 27, 3, 4);
            fingerQualities[1] = new An2k_2011_NetWrapper.An2k2011_FingerOrSegmentQualityMetric(2, 89, 13, 14);

            An2k_2011_NetWrapper.An2k2011_FingerOrSegmentQualityMetric[] segQualities = new An2k_2011_NetWrapper.An2k2011_FingerOrSegmentQualityMetric[2];
            segQualities[0] = new An2k_2011_NetWrapper.An2k2011_FingerOrSegmentQualityMetric(1, 27, 3, 4);
            segQualities[1] = new An2k_2011_NetWrapper.An2k2011_FingerOrSegmentQualityMetric(2, 89, 13, 14);

            // Each alternate segment position gets its own four-point list. Both lists hold the
            // points (0,0), (1,0), (1,1) and (0,1), but they are distinct arrays.
            An2k_2011_NetWrapper.An2k2011_AlternateSegmentPosition[] spas = new An2k_2011_NetWrapper.An2k2011_AlternateSegmentPosition[2];
            An2k_2011_NetWrapper.An2k2011_PointOffset[] poList = new An2k_2011_NetWrapper.An2k2011_PointOffset[4];
            poList[0] = new An2k_2011_NetWrapper.An2k2011_PointOffset(0, 0);
            poList[1] = new An2k_2011_NetWrapper.An2k2011_PointOffset(1, 0);
            poList[2] = new An2k_2011_NetWrapper.An2k2011_PointOffset(1, 1);
            poList[3] = new An2k_2011_NetWrapper.An2k2011_PointOffset(0, 1);
            spas[0] = new An2k_2011_NetWrapper.An2k2011_AlternateSegmentPosition(1, poList);

            An2k_2011_NetWrapper.An2k2011_PointOffset[] poList2 = new An2k_2011_NetWrapper.An2k2011_PointOffset[4];
            poList2[0] = new An2k_2011_NetWrapper.An2k2011_PointOffset(0, 0);
            poList2[1] = new An2k_2011_NetWrapper.An2k2011_PointOffset(1, 0);
            poList2[2] = new An2k_2011_NetWrapper.An2k2011_PointOffset(1, 1);
            poList2[3] = new An2k_2011_NetWrapper.An2k2011_PointOffset(0, 1);
            spas[1] = new An2k_2011_NetWrapper.An2k2011_AlternateSegmentPosition(2, poList2);

            // Final literal inputs: a compliance number, the compressed-image flag set to true, a
            // spectral data string and the flat finger combination value 40.
            int captureEquipmentCompliance = 3;
            bool compressedImage14 = true;
            string spectralData = "OBSERVED";
            int flatFgCombo = 40;

            // Create takes 28 positional arguments. Many of them are int, so swapping two of them
            // would still compile, which means their order must be checked against the wrapper by
            // hand. The first argument, idc++, gives this record IDC 3.
            retVal = rec14.Create(
                idc++,
                idc14,
                srcAgency14,
                captureDate14,
                vdd,
                vln,
                impressionType14,
                scanningPPI,
                fidelityPPI,
                scannerId,
                positionCode,
                quality,
                printPosDesc,
                ppcs,
                originalImpressionType,
                originalViewingAngle,
                abCodes,
                comment14,
                fingerSegments,
                nqms,
                fingerQualities,
                segQualities,
                spas,
                captureEquipmentCompliance,
                compressedImage14,
                spectralData,
                flatFgCombo,
                imageBuffer
            );

            Console.WriteLine("rec14.Create");

            if (retVal != AN2K_NET_WRAPPER.NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
            {
                ShowError(retVal, "rec14.Create");
            }
            else
            {
    // Out targets for the Type-14 read-back. GetInfo takes them in the same order as Create took
    // its inputs, so retFTC lands in the compliance slot and retCic in the compressed-image slot.
    int retRecIdc14,
        retIdc14,
        retVdd,
        retVln,
        retImpType,
        retScanPpi,
        retFidPpi,
        retScanId,
        retPos,
        retQual,
        retFTC,
        retOit,
        retOva;

    string
        retComm,
        retSrcAg;

    An2k_2011_NetWrapper.An2k2011_Date
        retCapDate;

    An2k_2011_NetWrapper.An2k2011_PrintPositionDescriptors
        retPPDs;

    An2k_2011_NetWrapper.An2k2011_PrintPositionCoordinates[]
        retPPC;

    An2k_2011_NetWrapper.An2k2011_AmputatedBandagedCode[]
        retABCodes;

    An2k_2011_NetWrapper.An2k2011_FingerSegmentPosition[]
        retFSPs;

    An2k_2011_NetWrapper.An2k2011_NistQualityMetric[]
        retNqms;

    An2k_2011_NetWrapper.An2k2011_FingerOrSegmentQualityMetric[]
        retFQMs, retSQMs;

    An2k_2011_NetWrapper.An2k2011_AlternateSegmentPosition[]
        retAsps;

    bool retCic;

    // retImage is declared here and reused by the Type-15 read-back, which overwrites it.
    byte[] retImage;

    string retSpectralData;
    int retFlatFgCombo;

    retVal = rec14.GetInfo(
        out retRecIdc14,
        out retIdc14,
        out retSrcAg,
        out retCapDate,
        out retVdd,
        out retVln,
        out retImpType,
        out retScanPpi,
        out retFidPpi,
        out retScanId,
        out retPos,
        out retQual,
        out retPPDs,
        out retPPC,
        out retOit,
        out retOva,
        out retABCodes,
        out retComm,
        out retFSPs,
        out retNqms,
        out retFQMs,
        out retSQMs,
        out retAsps,
        out retFTC,
        out retCic,
        out retSpectralData,
        out retFlatFgCombo,
        out retImage
    );

    Console.WriteLine("rec14.GetInfo");

    if (retVal != AN2K_NET_WRAPPER.NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
    {
        ShowError(retVal, "rec14.GetInfo");
    }
    else
    {
    // Inserted at position 4.
    retVal = ansinistStruct.InsertRecord(rec14, positionInAnsiNist++, false);
    Console.WriteLine("rec14.InsertRecord");

        if (retVal != AN2K_NET_WRAPPER.NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
        {
            ShowError(retVal, "InsertRecord record 14");
        }
        else
        {
            Console.WriteLine("///////////////////////////////////////////////////");
            Console.WriteLine("// CREATE TYPE-15 RECORD");
            Console.WriteLine("///////////////////////////////////////////////////");

            An2k_2011_NetWrapper.An2k2011_Type15Record rec15 = new An2k_2011_NetWrapper.An2k2011_Type15Record();

            // Fourth fresh image buffer, which supplies the Type-15 width and height.
            retVal = GbAnEngineExample_Console_Cs_Globals.GB_AN_ENGINE_EXAMPLE_CreateImageBuffer(out imageBuffer, out width, out height);
            if (retVal != AN2K_NET_WRAPPER.NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
            {
                ShowError(retVal, "GB_AN_ENGINE_EXAMPLE_CreateImageBuffer for type-4");
            }
            else
            {

            // idc15 is 10, while the record's own IDC taken from idc++ is 4.
            int idc15 = 10;
            string srcAgency15 = "SrcAg15";
            An2k_2011_NetWrapper.An2k2011_Date captureDate15 = new An2k_2011_NetWrapper.An2k2011_Date(2013, 5, 6);
            // These assign variables declared in the Type-14 block. They are still in scope
            // because this block is nested inside that one.
            vdd = width;
            vln = height;
            int slapImpressionType = 1;
            scanningPPI = 500;
            fidelityPPI = 500;
            scannerId = 0;
            positionCode = 8;
            quality = 21;
            originalImpressionType = -1;
            // A new variable is declared for the viewing angle, while originalImpressionType is
            // reused from the Type-14 block. Both hold -1.
            int originalViewAngle = -1;

            string comment15 = "Com_15";
            // Two quality metric entries; apart from their first numbers, their values are close
            // to those used for Type-14.
            An2k_2011_NetWrapper.An2k2011_FingerOrSegmentQualityMetric[] qualityMetrics15 = new An2k_2011_NetWrapper.An2k2011_FingerOrSegmentQualityMetric[2];
            qualityMetrics15[0] = new An2k_2011_NetWrapper.An2k2011_FingerOrSegmentQualityMetric(21, 27, 3, 4);
            qualityMetrics15[1] = new An2k_2011_NetWrapper.An2k2011_FingerOrSegmentQualityMetric(29, 89, 13, 15);

            // No amputated/bandaged codes are supplied for this record: null goes where Type-14
            // passed a two-entry array.
            An2k_2011_NetWrapper.An2k2011_AmputatedBandagedCode[] abCodes15 = null;

            string spectralData15 = "ASSISTED";

            // 19 positional arguments, taken in the same order as the shared fields of Type-14 but
            // without its segment, coordinate and combination inputs.
            retVal = rec15.Create(
                idc++,
                idc15,
                srcAgency15,
                captureDate15,
                vdd,
                vln,
                slapImpressionType,
                scanningPPI,
                fidelityPPI,
                scannerId,
                positionCode,
                quality,
                originalImpressionType,
                originalViewAngle,
                abCodes15,
                comment15,
                qualityMetrics15,
                spectralData15,
                imageBuffer
            );
            Console.WriteLine("rec15.Create");

            if (retVal != AN2K_NET_WRAPPER.NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
            {
                ShowError(retVal, "rec15.Create");
            }
            else
            {
    // Out targets for the Type-15 read-back, taken in the same order as Create's arguments.
    int retRecIdc15,
        retIdc15,
        retVdd15,
        retVln15,
        retSlapImpType,
        retScanPpi15,
        retFidPpi15,
        retScanId15,
        retPos15,
        retQual15,
        retOriginalImpressionType,
        retOriginalViewAngle;

    string
        retCom,
        retSrcAg15;

    An2k_2011_NetWrapper.An2k2011_Date
        retCapDate15;

    An2k_2011_NetWrapper.An2k2011_FingerOrSegmentQualityMetric[]
        retQms;

    An2k_2011_NetWrapper.An2k2011_AmputatedBandagedCode[]
        retAbCodes;

    string retSpectralData15;

    retVal = rec15.GetInfo(
        out retRecIdc15,
        out retIdc15,
        out retSrcAg15,
        out retCapDate15,
        out retVdd15,
        out retVln15,
        out retSlapImpType,
        out retScanPpi15,
        out retFidPpi15,
        out retScanId15,
        out retPos15,
        out retQual15,
        out retOriginalImpressionType,
        out retOriginalViewAngle,
        out retAbCodes,
        out retCom,
        out retQms,
        out retSpectralData15,
        out retImage
    );

    Console.WriteLine("rec15.GetInfo");

    if (retVal != AN2K_NET_WRAPPER.NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
    {
        ShowError(retVal, "rec15.GetInfo");
    }
    else
    {
    // Inserted at position 5, completing the five records in the transaction.
    retVal = ansinistStruct.InsertRecord(rec15, positionInAnsiNist++, false);

    Console.WriteLine("rec15.InsertRecord");

        if (retVal != AN2K_NET_WRAPPER.NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
        {
            ShowError(retVal, "InsertRecord record 15");
        }
        else
        {
            Console.WriteLine("//////////////////////////////////////////////");
            Console.WriteLine("// WRITE TO BUFFER");
            Console.WriteLine("//////////////////////////////////////////////");

            // Serializes the whole transaction, the Type-1 header plus the five inserted records,
            // into one byte array. This call has no separate code check.
            byte[] bufAppend = ansinistStruct.WriteToBuffer();
            Console.WriteLine("ansinistStruct.WriteToBuffer");

            // Writes to a relative path, so the file lands in the process's current working
            // directory. File.WriteAllBytes replaces any existing file with that name.
            System.IO.File.WriteAllBytes("TestAnsiNistNET.an2", bufAppend);

            // A second Type-1 object parses the same bytes, which checks that the serialized
            // buffer can be read back.
            An2k_2011_NetWrapper.An2k2011_Type1Record anToRead = new An2k_2011_NetWrapper.An2k2011_Type1Record();

            // This Create overload takes the serialized buffer instead of field values. Its return
            // code is the only result inspected.
            retVal = anToRead.Create(bufAppend);
            Console.WriteLine("anToRead.Create");
            if (retVal != AN2K_NET_WRAPPER.NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
            {
                ShowError(retVal, "An2k2011_Type1Record.Create");
            } 
            else
            {
                // The final pause is reached only when every step has succeeded. The failure paths
                // pause inside ShowError instead.
                Console.WriteLine("Press any key to close");
                Console.ReadLine();
            }
        }
    }
            }
            }
        }
    }
            }
            }
                }
            }
            }
            }
                }
            }
            }
                        }
                    }
            }
                    }
                }
        }
    }
}
