/*
 * Reads a fixed-size raw image from a file, scores it with two separate quality analyzers and
 * prints the minutiae count and both quality values. Main runs the steps in order: load the
 * Lanbevo_Net library, read the file into a byte array, run NW_GBNFIQ_ImageQuality_Info on it,
 * pass the same array to LANBEVO_NET_GetImageQuality, print, then unload. Each failure goes to a
 * ManageError helper, which prints a message and waits for input before Main returns.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using GBNFIQ_NET_WRAPPER;
using Gbnfiq_Net_Wrapper_Utilities;
using QUATEDOR;


namespace GBNFIQ_Console_Cs
{
    class GBNFIQ_Example_Main
    {
        public class GBNFIQ_NET_ApplicationGlobals
        {
            /// <summary>
            /// Width and height in pixels; at one byte per pixel, as the pointer helper allocates,
            /// a full image is 500 × 500 = 250,000 bytes.
            /// </summary>
            public const int RawImageSizeX = 500;
            public const int RawImageSizeY = 500;
            /// <summary>
            /// A relative path, so it is resolved against the process's current working directory.
            /// </summary>
            public const string SampleFileName = "sample.raw";
        }


        /// <summary>
        /// The two known NW_GBNFIQ constants get readable text; any other code is printed as its
        /// raw number.
        /// </summary>
        private static void ManageError(int ErrorCode, string FunctionName)
        {
            if (ErrorCode == GBNFIQ_Constants.GBNFIQ_EMPTY_IMG)
            {
                Console.WriteLine("An error was detected in " + FunctionName + ": EMPTY IMAGE DETECTED");
            }
            else if (ErrorCode == GBNFIQ_Constants.GBNFIQ_TOO_FEW_MINUTIAE)
            {
                Console.WriteLine("An error was detected in " + FunctionName + ": TOO FEW MINUTIAE DETECTED");
            }
            else Console.WriteLine("Function " + FunctionName + " returned " + ErrorCode);

            // Console.Read blocks for input, so the message stays visible before the caller
            // returns.
            Console.WriteLine("Press any key to quit");
            Console.Read();
        }

        /// <summary>
        /// Overload for exceptions thrown by the analyzer object, which reports failure by throwing
        /// rather than by a return code.
        /// </summary>
        private static void ManageError(string excMessage, string FunctionName)
        {
            Console.WriteLine("Function " + FunctionName + " got exception: " + excMessage);

            Console.WriteLine("Press any key to quit");
            Console.Read();
        }

        /// <summary>
        /// For ERROR_EXCEPTION the detail text is read from the static Lanbevo_Net.ExceptionText.
        /// </summary>
        private static void ManageErrorNfiq2(int ErrorCode, string FunctionName)
        {
            if (ErrorCode == Lanbevo_Net_ReturnCodes.ERROR_PARAMETER)
            {
                Console.WriteLine("An error was detected in " + FunctionName + ": PARAMETER");
            }
            else if (ErrorCode == Lanbevo_Net_ReturnCodes.ERROR_EXCEPTION)
            {
                Console.WriteLine("An exception was detected in " + FunctionName + ": " + Lanbevo_Net.ExceptionText);
            }
            else Console.WriteLine("Function " + FunctionName + " returned " + ErrorCode);

            Console.WriteLine("Press any key to quit");
            Console.Read();
        }

        private static IntPtr GBNFIQ_NET_Example_Util_IntPtrFromRawFile(string rawFileName, int bmpSX, int bmpSY)
        {
            byte[] rawData = File.ReadAllBytes(rawFileName);

            IntPtr newFrame = Marshal.AllocHGlobal(bmpSX * bmpSY);
            Marshal.Copy(rawData, 0, newFrame, Math.Min(rawData.Length, bmpSX * bmpSY));

            return newFrame;
        }

        /// <summary>
        /// File.ReadAllBytes throws if the file is missing, and nothing in Main catches that, so it
        /// ends the program.
        /// </summary>
        private static byte[] GBNFIQ_NET_Example_Util_ByteArrayFromRawFile(string rawFileName, int bmpSX, int bmpSY)
        {
            byte[] rawData = File.ReadAllBytes(rawFileName);

            return rawData;
        }

        private static void PrintSection(string SectionName)
        {

            Console.WriteLine("///////////////////////////////////////////");
            Console.WriteLine("// " + SectionName);
            Console.WriteLine("///////////////////////////////////////////");

        }

        static void Main(string[] args)
        {
            // The library must be loaded before LANBEVO_NET_GetImageQuality is called; zero means
            // success.
            int errCode = Lanbevo_Net.LANBEVO_NET_Load();
            if (errCode != 0)
            {
                ManageErrorNfiq2(errCode, "GBNFIQ2_NET_Load");
                return;
            }

            PrintSection("LOAD IMAGE");
            byte[] rawBuffer = GBNFIQ_NET_Example_Util_ByteArrayFromRawFile(GBNFIQ_NET_ApplicationGlobals.SampleFileName,
                                                                                         GBNFIQ_NET_ApplicationGlobals.RawImageSizeX,
                                                                                         GBNFIQ_NET_ApplicationGlobals.RawImageSizeY);

            Console.WriteLine("Image loaded\n");

            PrintSection("CALCULATE MINUTIAE");
            // Height and Width must match the dimensions the raw file was produced with, or the
            // analyzer reads the bytes with the wrong layout.
            NW_GBNFIQ_ImageQuality_Info_InputData analyzerData = new NW_GBNFIQ_ImageQuality_Info_InputData();
            analyzerData.Frame = rawBuffer;
            analyzerData.Height = GBNFIQ_NET_ApplicationGlobals.RawImageSizeY;
            analyzerData.Width = GBNFIQ_NET_ApplicationGlobals.RawImageSizeX;

            NW_GBNFIQ_ImageQuality_Info analyzer = new NW_GBNFIQ_ImageQuality_Info(analyzerData);

            // Declared outside the try so it can be used afterwards; the catch returns, so later
            // lines run only when NW_GBNFIQ_GetImageQuality did not throw.
            NW_GBNFIQ_ImageQuality_Info_OutputData results = null;
            try
            {
                results = analyzer.NW_GBNFIQ_GetImageQuality();
            }
            catch (Exception exc)
            {
                ManageError(exc.Message, "NW_GBNFIQ_ImageQuality_Info");
                return;
            }

            Console.WriteLine("NW_GBNFIQ_ImageQuality_Info called\n");
           
            int nfiq2Quality;
            // Gets the same buffer and dimensions as the first analyzer; the score comes back
            // through the out parameter and is used only when errCode is zero.
            errCode = Lanbevo_Net.LANBEVO_NET_GetImageQuality(rawBuffer,
                                                              GBNFIQ_NET_ApplicationGlobals.RawImageSizeX,
                                                              GBNFIQ_NET_ApplicationGlobals.RawImageSizeY,
                                                              out nfiq2Quality);
            if (errCode != 0)
            {
                ManageErrorNfiq2(errCode, "GBNFIQ2_NET_GetImageQuality");
                return;
            }


            PrintSection("SHOW RESULTS");
            // MinInfo holds one entry per detected minutia, so its Count is the minutiae number.
            Console.WriteLine("Minutiae number = " + results.MinInfo.Count);
            Console.WriteLine("Image Quality = " + results.NFIQ_Quality);
            PrintSection("SHOW RESULTS NFIQ2");
            Console.WriteLine("nfiq2Quality = " + nfiq2Quality);
          
            // Releases what LANBEVO_NET_Load set up, after both analyzers have finished.
            errCode = Lanbevo_Net.LANBEVO_NET_Unload();
            if (errCode != 0)
            {
                ManageErrorNfiq2(errCode, "GBNFIQ2_NET_Unload");
                return;
            }

            Console.WriteLine("Press any key to quit\n");
            Console.Read();
        }
    }
}
