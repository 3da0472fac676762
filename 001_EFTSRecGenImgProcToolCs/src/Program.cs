/*
 * Builds one ANSI/NIST transaction in memory, adds fingerprint records to it, saves its bytes to
 * EFTS_Record.bin and prints a dump of that file made by an external tool. Slaps become Type-14
 * records through ProcessSlap, rolled fingers become Type-4 records through ProcessRoll, and an
 * amputation list becomes a Type-2 record; each is inserted into the one NW_AN2K_ANSI_NIST object
 * Anst. A failed structure build, left or right slap, Type-2 creation or insert prints a message,
 * waits for input and returns before the file is written. The left ring finger is treated as
 * missing: it is listed in record 2 and has no rolled record.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Collections.Generic;
using AN2K_NET_WRAPPER;
using EFTSRecGen_ImgProcTool_Cs;

namespace EFTSRecGen_ImgProcTool_Cs
{
    class Program
    {
        /// <summary>
        /// Ignores args; every input path and setting is fixed in code. Each step prints a banner,
        /// produces a record and inserts it. Every early return comes before File.WriteAllBytes, so
        /// a run stopped by a fatal error writes nothing to disk.
        /// </summary>
        static void Main(string[] args)
        {
            // Receives each insert and create return code; those calls report failure through this
            // integer rather than by throwing.
            int ret;
            byte[] EFTS_record;
            NW_AN2K_Type14_RECORD t14;
            NW_AN2K_Type2_RECORD t2;
            NW_AN2K_Type4_RECORD t4;
            // Holds the amputation entries for record 2. It is cleared again just before use, so
            // only the entries added there reach NW_CreateETFStype_2.
            List<NW_AN2K_FING_AMP> list = new List<NW_AN2K_FING_AMP>();

            Console.WriteLine("\t\tEFTSRecGen_ImgProcTool C#\n");
            
            Console.WriteLine("Create ANSI NIST structure...");
            // All later records go into this object, and its Buffer is what ends up on disk. The
            // constructor signals failure by leaving Buffer null instead of throwing, so the null
            // check below, not a try block, catches it.
            NW_AN2K_ANSI_NIST Anst = new NW_AN2K_ANSI_NIST(NW_AN2K_VERSIONS.NW_VERSION_0400, "ImgProcTool CS",2, "Destination", "CalviNex", "000001", null, 19.69F,
                                                        19.69F, null);

            if (Anst.Buffer == null)
            {
                Console.WriteLine("Error: Create_ANSI_NIST exception: " + NW_AN2K_ERRORS.NW_AN2K_DLL_EXCEPTION_STRING);
                // Console.Read hands back one character per call, and ENTER on Windows queues a
                // carriage return and a line feed, so two reads hold the window open until the
                // user presses ENTER.
                Console.Read();
                Console.Read();
                return;
            }
            Console.WriteLine("Ansi_NIST structure succesfully created...");

            Console.WriteLine();
            Console.WriteLine();

            Console.WriteLine("*************************************");
            Console.WriteLine("Processing LEFT SLAP: ring is missing");
            Console.WriteLine("*************************************");
 
            
            // This placeholder is replaced when ProcessLeftSlap succeeds; if that call throws,
            // Main returns at once, so the placeholder never reaches an insert.
            t14 = new NW_AN2K_Type14_RECORD();
            try
            {
                // The banner says the ring finger is absent from this image. The same finger is
                // listed as unable to print in record 2 and gets no rolled record below.
                t14 = ProcessSlap.ProcessLeftSlap();
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception in processing left slap. Message:");
                Console.WriteLine(e.Message);
                Console.Read();
                return;
            }

            // Passing the current num_records as the position puts each record after the ones
            // already present, so Type-14 and Type-4 records appear in the order of the steps in
            // Main. Record 2 is the one exception and is inserted at a fixed position.
            ret = Anst.NW_insert_ANSI_NIST_record_ETFS(t14, Anst.num_records);
            // Any code other than NO_ERROR is fatal. The extra message is printed only for the
            // wrapper's exception code, whose text the wrapper keeps in the static
            // NW_AN2K_DLL_EXCEPTION_STRING rather than in an exception object.
            if (ret != NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
            {
                Console.WriteLine("Cannot insert record 14: error code = " + ret);
                if (ret == NW_AN2K_ERRORS.NW_AN2K_DLL_EXCEPTION)
                {
                    Console.WriteLine("Exception message: " + NW_AN2K_ERRORS.NW_AN2K_DLL_EXCEPTION_STRING);
                }
                Console.Read();
                return;
            }
            Console.WriteLine("Left slap record 14 stored...");

            Console.WriteLine();
            Console.WriteLine();



            Console.WriteLine("*************************************");
            Console.WriteLine("Processing RIGHT SLAP");
            Console.WriteLine("*************************************");


            // A right slap failure ends the run just like the left one; only the two-thumbs step
            // below is allowed to fail.
            try
            {
                // ProcessRemainingSlaps serves both the right slap and the two-thumbs slap, and
                // the ObjectIDValues code passed in tells it which one this call is for.
                t14 = ProcessSlap.ProcessRemainingSlaps(ObjectIDValues.RightSlap);
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception in processing right slap. Message:");
                Console.WriteLine(e.Message);
                Console.Read();
                return;
            }

            ret = Anst.NW_insert_ANSI_NIST_record_ETFS(t14, Anst.num_records);
            if (ret != NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
            {
                Console.WriteLine("Cannot insert record 14: error code = " + ret);
                if (ret == NW_AN2K_ERRORS.NW_AN2K_DLL_EXCEPTION)
                {
                    Console.WriteLine("Exception message: " + NW_AN2K_ERRORS.NW_AN2K_DLL_EXCEPTION_STRING);
                }
                Console.Read();
                return;
            }
            Console.WriteLine("Right slap record 14 stored...");

            Console.WriteLine();
            Console.WriteLine();

            Console.WriteLine("*************************************");
            Console.WriteLine("Processing TWO THUMBS SLAP");
            Console.WriteLine("*************************************");
 

            try
            {
                // This failure is only reported and does not stop the run; the file then has
                // no thumbs record.
                t14 = ProcessSlap.ProcessRemainingSlaps(ObjectIDValues.TwoThSlap);
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception in processing two thumbs slap. Message:");
                Console.WriteLine(e.Message);
                // Clearing t14 is what makes the insert below skip. Without it, t14 would still
                // refer to the right slap record and that record would be inserted a second time.
                t14 = null;
            }

            if (t14 != null)
            {
                // An insert failure here is still fatal, even though a processing failure in this
                // step was not.
                ret = Anst.NW_insert_ANSI_NIST_record_ETFS(t14, Anst.num_records);
                if (ret != NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
                {
                    Console.WriteLine("Cannot insert record 14: error code = " + ret);
                    if (ret == NW_AN2K_ERRORS.NW_AN2K_DLL_EXCEPTION)
                    {
                        Console.WriteLine("Exception message: " + NW_AN2K_ERRORS.NW_AN2K_DLL_EXCEPTION_STRING);
                    }
                    Console.Read();
                    return;
                }
                Console.WriteLine("2 thumbs slap record 14 stored...");
            }

            Console.WriteLine();
            Console.WriteLine();



            Console.WriteLine("*************************************");
            Console.WriteLine("Creating Record 2 for amputation list");
            Console.WriteLine("*************************************");
            
            
            t2 = new NW_AN2K_Type2_RECORD();
            list.Clear();
            // This is the only amputation entry: the left ring finger with the unable-to-print
            // code, matching the left slap taken without that finger.
            NW_AN2K_FING_AMP AmputatedLeft = new NW_AN2K_FING_AMP(NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_LEFT_RING, NW_AN2K_AMPUTATION_CODES.NW_UNABLE_TO_PRINT);
            list.Add(AmputatedLeft);

            // Fills t2 from the amputation list and three fixed identifier strings. Failure comes
            // back as a return code, which is checked the same way as the inserts.
            ret = t2.NW_CreateETFStype_2("CalviNex", "DactyScan84", "00000001", list);
            if (ret != NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
            {
                Console.WriteLine("Cannot create record 2: error code = " + ret);
                if (ret == NW_AN2K_ERRORS.NW_AN2K_DLL_EXCEPTION)
                {
                    Console.WriteLine("Exception message: " + NW_AN2K_ERRORS.NW_AN2K_DLL_EXCEPTION_STRING);
                }
                Console.Read();
                return;
            }
            Console.WriteLine("Record 2 for storing amputation list created...");

            // Unlike every other insert, this one uses fixed position 1. Record 2 is built after
            // the Type-14 records, but it lands ahead of them, directly after the record at
            // position 0.
            ret = Anst.NW_insert_ANSI_NIST_record_ETFS(t2, 1);
            if (ret != NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
            {
                Console.WriteLine("Cannot insert record 2: error code = " + ret);
                if (ret == NW_AN2K_ERRORS.NW_AN2K_DLL_EXCEPTION)
                {
                    Console.WriteLine("Exception message: " + NW_AN2K_ERRORS.NW_AN2K_DLL_EXCEPTION_STRING);
                }
                Console.Read();
                return;
            }
            Console.WriteLine("Record 2 stored...");
                        
            Console.WriteLine();
            Console.WriteLine();



            Console.WriteLine("*************************************");
            Console.WriteLine("     Processing Roll Left Thumb");
            Console.WriteLine("*************************************");


            // Every rolled-finger step follows this pattern: a fresh empty Type-4 record, a
            // ProcessRolledFingers call with a sample path and its finger position, then an
            // insert. The catch only prints the message and does not return. If processing throws,
            // this empty record is what reaches the insert, and the insert's return code decides
            // whether the run stops.
            t4 = new NW_AN2K_Type4_RECORD();
            try
            {
                // The path from FileNameGlobals and the position constant must name the same
                // finger; nothing here checks that they agree.
                t4 = ProcessRoll.ProcessRolledFingers(FileNameGlobals.LEFT_THUMB_F_NAME, NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_LEFT_THUMB);
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception in processing Roll Left Thumb. Message:");
                Console.WriteLine(e.Message);
            }

            // num_records is read again at each insert, so each rolled record lands after the
            // previous one. The left thumb therefore follows record 2 and the slap records already
            // in place.
            ret = Anst.NW_insert_ANSI_NIST_record_ETFS(t4, Anst.num_records);
            if (ret != NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
            {
                Console.WriteLine("Cannot insert record 4: error code = " + ret);
                if (ret == NW_AN2K_ERRORS.NW_AN2K_DLL_EXCEPTION)
                {
                    Console.WriteLine("Exception message: " + NW_AN2K_ERRORS.NW_AN2K_DLL_EXCEPTION_STRING);
                }
                Console.Read();
                return;
            }
            Console.WriteLine("Rolled Left Thumb record 4 stored...");



            Console.WriteLine();
            Console.WriteLine();



            Console.WriteLine("*************************************");
            Console.WriteLine("     Processing Roll Left Index");
            Console.WriteLine("*************************************");

                        
            t4 = new NW_AN2K_Type4_RECORD();
            try
            {
                t4 = ProcessRoll.ProcessRolledFingers(FileNameGlobals.LEFT_INDEX_F_NAME, NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_LEFT_INDEX);
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception in processing Roll Left Index. Message:");
                Console.WriteLine(e.Message);
            }

            ret = Anst.NW_insert_ANSI_NIST_record_ETFS(t4, Anst.num_records);
            if (ret != NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
            {
                Console.WriteLine("Cannot insert record 4: error code = " + ret);
                if (ret == NW_AN2K_ERRORS.NW_AN2K_DLL_EXCEPTION)
                {
                    Console.WriteLine("Exception message: " + NW_AN2K_ERRORS.NW_AN2K_DLL_EXCEPTION_STRING);
                }
                Console.Read();
                return;
            }
            Console.WriteLine("Rolled Left Index record 4 stored...");


            Console.WriteLine();
            Console.WriteLine();

            Console.WriteLine("*************************************");
            Console.WriteLine("     Processing Roll Left Middle");
            Console.WriteLine("*************************************");
 
            t4 = new NW_AN2K_Type4_RECORD();
            try
            {
                t4 = ProcessRoll.ProcessRolledFingers(FileNameGlobals.LEFT_MIDDLE_F_NAME, NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_LEFT_MIDDLE);
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception in processing Roll Left Middle. Message:");
                Console.WriteLine(e.Message);
            }

            ret = Anst.NW_insert_ANSI_NIST_record_ETFS(t4, Anst.num_records);
            if (ret != NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
            {
                Console.WriteLine("Cannot insert record 4: error code = " + ret);
                if (ret == NW_AN2K_ERRORS.NW_AN2K_DLL_EXCEPTION)
                {
                    Console.WriteLine("Exception message: " + NW_AN2K_ERRORS.NW_AN2K_DLL_EXCEPTION_STRING);
                }
                Console.Read();
                return;
            }
            Console.WriteLine("Rolled Left Middle record 4 stored...");



            Console.WriteLine();
            Console.WriteLine();

            // The left hand goes from middle straight to little. There is no rolled left ring
            // step, which agrees with its amputation entry in record 2.
            Console.WriteLine("*************************************");
            Console.WriteLine("     Processing Roll Left Little");
            Console.WriteLine("*************************************");

            t4 = new NW_AN2K_Type4_RECORD();
            try
            {
                t4 = ProcessRoll.ProcessRolledFingers(FileNameGlobals.LEFT_LITTLE_F_NAME, NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_LEFT_LITTLE);
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception in processing Roll Left Little. Message:");
                Console.WriteLine(e.Message);
            }

            ret = Anst.NW_insert_ANSI_NIST_record_ETFS(t4, Anst.num_records);
            if (ret != NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
            {
                Console.WriteLine("Cannot insert record 4: error code = " + ret);
                if (ret == NW_AN2K_ERRORS.NW_AN2K_DLL_EXCEPTION)
                {
                    Console.WriteLine("Exception message: " + NW_AN2K_ERRORS.NW_AN2K_DLL_EXCEPTION_STRING);
                }
                Console.Read();
                return;
            }
            Console.WriteLine("Rolled Left Little record 4 stored...");



            Console.WriteLine();
            Console.WriteLine();

            Console.WriteLine("*************************************");
            Console.WriteLine("     Processing Roll Right Thumb");
            Console.WriteLine("*************************************");

            // The right hand gets all five rolled fingers, thumb to little. That makes nine rolled
            // steps in all, four for the left hand and five for the right, each adding one Type-4
            // record when its insert succeeds.
            t4 = new NW_AN2K_Type4_RECORD();
            try
            {
                t4 = ProcessRoll.ProcessRolledFingers(FileNameGlobals.RIGHT_THUMB_F_NAME, NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_RIGHT_THUMB);
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception in processing Roll Right Thumb. Message:");
                Console.WriteLine(e.Message);
            }

            ret = Anst.NW_insert_ANSI_NIST_record_ETFS(t4, Anst.num_records);
            if (ret != NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
            {
                Console.WriteLine("Cannot insert record 4: error code = " + ret);
                if (ret == NW_AN2K_ERRORS.NW_AN2K_DLL_EXCEPTION)
                {
                    Console.WriteLine("Exception message: " + NW_AN2K_ERRORS.NW_AN2K_DLL_EXCEPTION_STRING);
                }
                Console.Read();
                return;
            }
            Console.WriteLine("Rolled Right Thumb record 4 stored...");


           

            Console.WriteLine();
            Console.WriteLine();

            Console.WriteLine("*************************************");
            Console.WriteLine("     Processing Roll Right Index");
            Console.WriteLine("*************************************");

            t4 = new NW_AN2K_Type4_RECORD();
            try
            {
                t4 = ProcessRoll.ProcessRolledFingers(FileNameGlobals.RIGHT_INDEX_F_NAME, NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_RIGHT_INDEX);
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception in processing Roll Right Index. Message:");
                Console.WriteLine(e.Message);
            }

            ret = Anst.NW_insert_ANSI_NIST_record_ETFS(t4, Anst.num_records);
            if (ret != NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
            {
                Console.WriteLine("Cannot insert record 4: error code = " + ret);
                if (ret == NW_AN2K_ERRORS.NW_AN2K_DLL_EXCEPTION)
                {
                    Console.WriteLine("Exception message: " + NW_AN2K_ERRORS.NW_AN2K_DLL_EXCEPTION_STRING);
                }
                Console.Read();
                return;
            }
            Console.WriteLine("Rolled Right Index record 4 stored...");



            Console.WriteLine();
            Console.WriteLine();

            Console.WriteLine("*************************************");
            Console.WriteLine("     Processing Roll Right Middle");
            Console.WriteLine("*************************************");

            
            t4 = new NW_AN2K_Type4_RECORD();
            try
            {
                t4 = ProcessRoll.ProcessRolledFingers(FileNameGlobals.RIGHT_MIDDLE_F_NAME, NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_RIGHT_MIDDLE);
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception in processing Roll Right Middle. Message:");
                Console.WriteLine(e.Message);
            }

            ret = Anst.NW_insert_ANSI_NIST_record_ETFS(t4, Anst.num_records);
            if (ret != NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
            {
                Console.WriteLine("Cannot insert record 4: error code = " + ret);
                if (ret == NW_AN2K_ERRORS.NW_AN2K_DLL_EXCEPTION)
                {
                    Console.WriteLine("Exception message: " + NW_AN2K_ERRORS.NW_AN2K_DLL_EXCEPTION_STRING);
                }
                Console.Read();
                return;
            }
            Console.WriteLine("Rolled Right Middle record 4 stored...");



            Console.WriteLine();
            Console.WriteLine();

            Console.WriteLine("*************************************");
            Console.WriteLine("     Processing Roll Right Ring");
            Console.WriteLine("*************************************");
 

            t4 = new NW_AN2K_Type4_RECORD();
            try
            {
                t4 = ProcessRoll.ProcessRolledFingers(FileNameGlobals.RIGHT_RING_F_NAME, NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_RIGHT_RING);
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception in processing Roll Right Ring. Message:");
                Console.WriteLine(e.Message);
            }

            ret = Anst.NW_insert_ANSI_NIST_record_ETFS(t4, Anst.num_records);
            if (ret != NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
            {
                Console.WriteLine("Cannot insert record 4: error code = " + ret);
                if (ret == NW_AN2K_ERRORS.NW_AN2K_DLL_EXCEPTION)
                {
                    Console.WriteLine("Exception message: " + NW_AN2K_ERRORS.NW_AN2K_DLL_EXCEPTION_STRING);
                }
                Console.Read();
                return;
            }
            Console.WriteLine("Rolled Right Ring record 4 stored...");



            Console.WriteLine();
            Console.WriteLine();

            Console.WriteLine("*************************************");
            Console.WriteLine("     Processing Roll Right Little");
            Console.WriteLine("*************************************");


            t4 = new NW_AN2K_Type4_RECORD();
            try
            {
                t4 = ProcessRoll.ProcessRolledFingers(FileNameGlobals.RIGHT_LITTLE_F_NAME, NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_RIGHT_LITTLE);
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception in processing Roll Right Little. Message:");
                Console.WriteLine(e.Message);
            }

            ret = Anst.NW_insert_ANSI_NIST_record_ETFS(t4, Anst.num_records);
            if (ret != NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
            {
                Console.WriteLine("Cannot insert record 4: error code = " + ret);
                if (ret == NW_AN2K_ERRORS.NW_AN2K_DLL_EXCEPTION)
                {
                    Console.WriteLine("Exception message: " + NW_AN2K_ERRORS.NW_AN2K_DLL_EXCEPTION_STRING);
                }
                Console.Read();
                return;
            }
            Console.WriteLine("Rolled Right Little record 4 stored...");



            Console.WriteLine();
            Console.WriteLine();



            // Buffer is read only after every insert, so it holds the complete transaction.
            // WriteAllBytes saves it to EFTS_Record.bin in the working directory, replacing any
            // file of that name.
            EFTS_record = Anst.Buffer;
            File.WriteAllBytes("EFTS_Record.bin", EFTS_record);
            // The external tool is named without a directory, so it must be found by the normal
            // executable search when the process starts. If it cannot be found, Start throws and
            // Main ends with an unhandled exception after the file has already been written.
            Process anst = new Process();
            anst.StartInfo.FileName = "an2ktool.exe";
            // The argument names the file just written, so the tool reads the same bytes that were
            // saved.
            anst.StartInfo.Arguments = "-print all EFTS_Record.bin";
            // Shell execution has to be off for .NET to allow redirecting standard output, which
            // the next line requests.
            anst.StartInfo.UseShellExecute = false;
            anst.StartInfo.RedirectStandardOutput = true;
            anst.Start();

            StreamReader reader = anst.StandardOutput;
            // ReadToEnd blocks until the tool closes its output, so the whole dump is in hand
            // before it is echoed and saved to ansi_nist.txt, which is overwritten if present.
            string output = reader.ReadToEnd();
            Console.WriteLine(output);
            File.WriteAllText("ansi_nist.txt", output);

            // Close frees the Process object's resources after the output has been read; it does
            // not end the tool itself.
            anst.Close();

            Console.WriteLine("End of operation: press ENTER to exit");
            // These reads hold the console open on input, so the printed dump stays visible before
            // Main returns.
            Console.Read();
            Console.Read();
            Console.Read();

        }
    }
    
}
