/*
 * Takes a rolled fingerprint bitmap, prints its NFIQ quality and minutiae count, and matches its
 * minutiae against a list already held in MinutiaeStorage for the same finger position. It then
 * compresses the image losslessly as JPEG 2000 and wraps it in an ANSI/NIST Type-4 record.
 * MinutiaeStorage must already hold the stored minutiae for that finger before this runs. The
 * match result is only printed and never stops the record from being built. Failures in loading,
 * quality, extraction, index lookup or record creation are raised as exceptions.
 */
using System;
using System.Collections.Generic;
using AN2K_NET_WRAPPER;
using JPEG_NET_WRAPPER;
using GBNFIQ_NET_WRAPPER;
using LFS_NET_WRAPPER;
using BOZORTH_NET_WRAPPER;

namespace EFTSRecGen_ImgProcTool_Cs
{
    class ProcessRoll
    {
        /// <summary>
        /// FingerID is used twice, to find the stored minutiae and as the finger position written
        /// into the record; on any error the method throws instead of returning a record.
        /// </summary>
        public static NW_AN2K_Type4_RECORD ProcessRolledFingers(string FileName, string FingerID)
        {
            // This one-byte placeholder is replaced by the reader's frame, and the null check
            // below stops a reader that gives no frame.
            byte[] BmpArray = new byte[1];
            int tmpWidth;
            int tmpHeight;

            try
            {
                try
                {
                    NW_SOLRIRIA_BmpReader BmpReader = new NW_SOLRIRIA_BmpReader(FileName);
                    BmpArray = BmpReader.Buffer.Frame;
                    tmpWidth = BmpReader.Buffer.SizeX;
                    tmpHeight = BmpReader.Buffer.SizeY;
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                if (BmpArray == null)
                {
                    throw new Exception("Cannot load Image File for roll");
                }

                Console.WriteLine("Image Loaded...\nCalculating NIST Quality...");
                // The same raw frame, width and height go unchanged to the quality step, the
                // minutiae extraction and the encoder.
                NW_GBNFIQ_ImageQuality_Info_InputData IQA_AddData = new NW_GBNFIQ_ImageQuality_Info_InputData();
                IQA_AddData.Frame = BmpArray;
                IQA_AddData.Width = tmpWidth;
                IQA_AddData.Height = tmpHeight;
                NW_GBNFIQ_ImageQuality_Info GBNFIQ_Method;
                NW_GBNFIQ_ImageQuality_Info_OutputData OutputGBNFIQ;
                try
                {
                    GBNFIQ_Method = new NW_GBNFIQ_ImageQuality_Info(IQA_AddData);
                    OutputGBNFIQ = GBNFIQ_Method.NW_GBNFIQ_GetImageQuality();
                }
                catch (Exception e)
                {
                    throw e;
                }
                // This count comes from the quality step and is only printed; matching uses the
                // LFS list extracted below.
                Console.WriteLine("Num of min from GBNFIQ: " + OutputGBNFIQ.MinInfo.Count);
                Console.WriteLine("NFIQ Quality for finger " + FingerID + " is " + OutputGBNFIQ.NFIQ_Quality);

                NW_LFS_get_minutiae_InputData LFS_InputData = new NW_LFS_get_minutiae_InputData();
                LFS_InputData.Frame = BmpArray;
                LFS_InputData.Height = tmpHeight;
                LFS_InputData.Width = tmpWidth;
                // 500 dots per inch divided by 25.4 mm per inch gives about 19.69 pixels per mm,
                // and 8 bits per pixel means one byte per pixel.
                LFS_InputData.PixelPermm = 19.69; //500 dpi
                LFS_InputData.BitsPerPixel = 8;

                List<NW_LFS_MINUTIA> CurrentFingerMinutiae;
                try
                {
                    NW_LFS_get_minutiae LFS = new NW_LFS_get_minutiae(LFS_InputData);
                    CurrentFingerMinutiae = LFS.minutiae;
                }
                catch (Exception e)
                {
                    throw e;
                }
                Console.WriteLine("Num of min: " + CurrentFingerMinutiae.Count);

                // A negative index means the FingerID could not be mapped, so the method stops
                // here before indexing MinVector with it.
                int Index = MinutiaeStorage.GetIndexFromFingerID(FingerID);
                if (Index < 0)
                {
                    throw new Exception("Process roll minutiae searching: Some error occurred in FingerID Calculation");
                }

                List<NW_LFS_MINUTIA> StoredMinutiae = MinutiaeStorage.MinVector[Index];

                NW_BOZORTH_MatchScoreCalculator Calculator = new NW_BOZORTH_MatchScoreCalculator(CurrentFingerMinutiae, StoredMinutiae);
                int Score;

                try
                {
                    Score = Calculator.NW_boz_direct_call(200); // 200 è il g_cmd
                }
                catch (Exception e)
                {
                    throw e;
                }

                // The score must be strictly greater than the threshold, so a score equal to it
                // counts as low; both branches go on to build the record.
                if (Score > MinutiaeStorage.GBMinComparisonScore)
                {
                    Console.WriteLine("Comparison OK: sequence check successful for this image...");
                }
                else
                {
                    Console.WriteLine("Very Low matching score: verify that the roll image corresponds to the flat one...");
                }

                #region Compressing

                Console.WriteLine("Compressing image in JPEG2000 format...");

                // Width and height are cast to uint for the encoder, and the depth, rate and
                // algorithm are assigned before Encoded is read.
                NW_SOLRIRIA_JPX_Encode JPXEncoder = new NW_SOLRIRIA_JPX_Encode(BmpArray, (uint)tmpWidth, (uint)tmpHeight);
                JPXEncoder.BitPerPixel = NW_SOLRIRIA_PIXEL_DEPTH_DEFINITIONS.NW_SOLRIRIA_8_BITS_PER_PIXEL;
                JPXEncoder.CompressionRate = NW_SOLRIRIA_RATE_DEFINITIONS.NW_SOLRIRIA_RATE_LOSSLESS;
                JPXEncoder.CompressionAlgorithm = NW_SOLRIRIA_ALGORITHMS_DEFINITIONS.NW_SOLRIRIA_COMP_ALG_JPEG2000;



                byte[] Compressedimage = JPXEncoder.Encoded;
                // The record is labelled lossless JPEG 2000 by default, matching the rate above,
                // and the label changes to none below if encoding fails, so the label always
                // matches the stored bytes.
                int CompressionAlgorithm = NW_AN2K_COMP_ALGORITHMS.NW_BIN_COMP_JPEG2KL;

                // If Compressed image is NULL then an error occurred
                if (Compressedimage == null)
                {
                    Console.WriteLine("Errors in JPEG 2000 compression:");
                    Console.WriteLine(NW_SOLRIRIA_ERRORS.NW_SOLRIRIA_ERROR_EXCEPTION_STRING);
                    Console.WriteLine("Original image will be used for storage");
                    // The uncompressed frame is stored instead, and the record is labelled as
                    // uncompressed.
                    Compressedimage = BmpArray;
                    CompressionAlgorithm = NW_AN2K_COMP_ALGORITHMS.NW_BIN_COMP_NONE;
                }
                #endregion

                Console.WriteLine("Image compression performed");
                Console.WriteLine("");

                NW_AN2K_Type4_RECORD Rec4 = new NW_AN2K_Type4_RECORD();
                // The length passed is that of whichever buffer is stored, compressed or raw, and
                // the impression code marks the image as a live-scan rolled print.
                int SetResult = Rec4.NW_image2ETFStype_4(   Compressedimage,
                                                            Compressedimage.Length,
                                                            NW_AN2K_IMPRESSION_CODES.NW_ETFS_14_LIVE_SCAN_ROLLED,
                                                            FingerID, // Position
                                                            NW_AN2K_TYPE_4_RESOLUTION_PARAMETERS.NW_ETFS_TYPE4_MAX_RES_VAL,
                                                            tmpWidth,
                                                            tmpHeight,
                                                            CompressionAlgorithm);
                // Any result other than the no-error code aborts, so a caller never gets a partly
                // built record.
                if (SetResult != NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
                {
                    throw new Exception("Error in creation of Record 4");
                }

                return Rec4;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
