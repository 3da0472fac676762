/*
 * Turns slap scans into AN2K Type-14 fingerprint records. Each method reads a bitmap from a fixed
 * file name and segments it into per-finger images. Each segment is scored for NFIQ quality,
 * checked against segmentation thresholds on the console, and passed to minutiae extraction. The
 * whole slap is then WSQ-compressed, or stored raw if the encoder returns null, and packed with
 * the per-finger boundaries and qualities into the returned record. Both methods also write each
 * finger's minutiae into the shared MinutiaeStorage.MinVector at the slot given by
 * GetIndexFromFingerID, so readers of that vector see whichever call ran last for a finger.
 */
using System;
using System.Collections.Generic;
using System.IO;

using JPEG_NET_WRAPPER;
using AN2K_NET_WRAPPER;
using RENMEVIO;
using WSQPACK_NET_WRAPPER;
using GBNFIQ_NET_WRAPPER;
using LFS_NET_WRAPPER;


namespace EFTSRecGen_ImgProcTool_Cs
{
    /// <summary>
    /// Holds only static methods and keeps no state of its own; the only state shared between calls
    /// is MinutiaeStorage.MinVector.
    /// </summary>
    class ProcessSlap
    {
        /// <summary>
        /// Builds the record for the left four-finger slap, in which only three fingers are
        /// segmented: little, middle and index. The ring finger is declared in the amputation list
        /// instead. Segmentation is given a centre hint for each segmented finger, and the method
        /// throws unless exactly three segments come back.
        /// </summary>
        public static NW_AN2K_Type14_RECORD ProcessLeftSlap()
        {

            byte[] Image;
            int SizeX, SizeY;
            
            try
            {
                Image = new byte[1];

                try
                {
                    // The bitmap reader supplies the frame and its width and height. Any reader
                    // failure is rethrown as a plain Exception carrying only the reader's message.
                    NW_SOLRIRIA_BmpReader bmpReader = new NW_SOLRIRIA_BmpReader(FileNameGlobals.LEFT_SLAP_F_NAME);
                    Image = bmpReader.Buffer.Frame;
                    SizeX = bmpReader.Buffer.SizeX;
                    SizeY = bmpReader.Buffer.SizeY;
                }
                catch (Exception exception)
                {
                    throw new Exception(exception.Message);
                }

                // A reader that completes but yields no frame is turned into an error here, before
                // any segmentation work starts.
                if (Image == null)
                {
                  
                    throw new Exception("Cannot load Image File for left slap");
                }
                Console.WriteLine("Image Loaded...\nCalculating segmentation...");

                /* Define the External Diagnostic Structure */
                List<NW_IXMEZA_SEGMENT_IMAGE_EXTERNAL_INFO> SegmentationDiagnostic = new List<NW_IXMEZA_SEGMENT_IMAGE_EXTERNAL_INFO>();

                NW_IXMEZA_SEGMENT_IMAGE_EXTERNAL_INFO FingerDiagnostic;

                // Each expected finger gets one hint entry pairing its position code with a centre
                // from FingerCenterGlobals. The ring finger has no entry, matching its amputation
                // entry further down.
                FingerDiagnostic = new NW_IXMEZA_SEGMENT_IMAGE_EXTERNAL_INFO();
                FingerDiagnostic.FingerID = NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_LEFT_LITTLE;
                FingerDiagnostic.FingerCenterX = FingerCenterGlobals.LITTLE_CENTER_X;
                FingerDiagnostic.FingerCenterY = FingerCenterGlobals.LITTLE_CENTER_Y;

                SegmentationDiagnostic.Add(FingerDiagnostic);

                FingerDiagnostic = new NW_IXMEZA_SEGMENT_IMAGE_EXTERNAL_INFO();
                FingerDiagnostic.FingerID = NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_LEFT_MIDDLE;
                FingerDiagnostic.FingerCenterX = FingerCenterGlobals.MIDDLE_CENTER_X;
                FingerDiagnostic.FingerCenterY = FingerCenterGlobals.MIDDLE_CENTER_Y;

                SegmentationDiagnostic.Add(FingerDiagnostic);

                FingerDiagnostic = new NW_IXMEZA_SEGMENT_IMAGE_EXTERNAL_INFO();
                FingerDiagnostic.FingerID = NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_LEFT_INDEX;
                FingerDiagnostic.FingerCenterX = FingerCenterGlobals.INDEX_CENTER_X;
                FingerDiagnostic.FingerCenterY = FingerCenterGlobals.INDEX_CENTER_Y;

                SegmentationDiagnostic.Add(FingerDiagnostic);
                
                // The segmenter is told this is a left-hand four-finger image and receives the
                // hints, with halo/latent elimination and vertical rotation requested. Every
                // segment must come out at SEGM_SIZE_X by SEGM_SIZE_Y, and the loop relies on that
                // size when it hands segment buffers to NFIQ and LFS.
                NW_IXMEZA_InputData ProcessImageInput = new NW_IXMEZA_InputData(Image, (uint)SizeX, (uint)SizeY,
                        NW_IXMEZA_IMAGE_TYPES.NW_IXMEZA_INPUT_IMAGE_TYPE_LEFT_HAND_4, SegmentationDiagnostic,
                        NW_IXMEZA_SEGMENTATION_OPTIONS.NW_IXMEZA_HALO_LATENT_ELIMINATION |
                        NW_IXMEZA_SEGMENTATION_OPTIONS.NW_IXMEZA_SEGMENT_VERTICAL_ROTATION,
                        SegmentSizeGlobals.SEGM_SIZE_X, SegmentSizeGlobals.SEGM_SIZE_Y);


                NW_IXMEZA_ProcessImage processImage;
                NW_IXMEZA_OutputData ProcessImageOutput;
                try
                {
                    // Construction and the read of OutputAfterProcess share one try, so a failure
                    // in either goes straight to the outer handler.
                    processImage = new NW_IXMEZA_ProcessImage(ProcessImageInput);
                    //get the output 
                    ProcessImageOutput = processImage.OutputAfterProcess;
                }
                catch (Exception exception)
                {
                    throw (exception);
                }

                // Three segments is a hard requirement, because the record describes four fingers
                // as three segments plus one amputation entry. A result of two or four segments
                // stops the method here.
                if (ProcessImageOutput.Segment_List.Count != 3)
                {
                    throw new Exception("Detected segment number = " + ProcessImageOutput.Segment_List.Count.ToString() + ": should be 3");
                }

                // Create the fing_qual and seg_qual lists for the creation of Record 14

                List<NW_AN2K_FING_QUALITY> FingerQualityList = new List<NW_AN2K_FING_QUALITY>();
                // These three lists are filled in step, one entry per segment in Segment_List
                // order, so index j in each list refers to the same segment when they reach the
                // record builder.
                List<NW_AN2K_ALT_QUAL> AltSegmQualityList = new List<NW_AN2K_ALT_QUAL>();

                List<NW_AN2K_FING_SEGMENT> FingerSegmentList = new List<NW_AN2K_FING_SEGMENT>();

                for (int j = 0; j < ProcessImageOutput.Segment_List.Count; j++)
                {
           
                    // Segment j's buffer feeds both the NFIQ call and the minutiae extractor. Its
                    // dimensions are not read from the segment but taken from SegmentSizeGlobals,
                    // the same size requested from segmentation.
                    byte[] Segment = ProcessImageOutput.Segment_List[j].SegmentImagePtr;
                    NW_GBNFIQ_ImageQuality_Info_InputData ProcessNFIQInput = new NW_GBNFIQ_ImageQuality_Info_InputData();
                    ProcessNFIQInput.Frame = Segment;
                    ProcessNFIQInput.Height = (int)SegmentSizeGlobals.SEGM_SIZE_Y;
                    ProcessNFIQInput.Width = (int)SegmentSizeGlobals.SEGM_SIZE_X;

                    NW_GBNFIQ_ImageQuality_Info NFIQ_Info;
                    NW_GBNFIQ_ImageQuality_Info_OutputData ProcessNFIQOutput;

                    try
                    {
                        // The quality call returns an NFIQ score and a minutiae list; only the
                        // count of that list is used here, for the console.
                        NFIQ_Info = new NW_GBNFIQ_ImageQuality_Info(ProcessNFIQInput);
                        ProcessNFIQOutput = NFIQ_Info.NW_GBNFIQ_GetImageQuality();
                    }
                    catch (Exception exception)
                    {
                        throw (exception);
                    }

                    Console.WriteLine("Num of min from GBNFIQ: " + ProcessNFIQOutput.MinInfo.Count.ToString());

                    NW_AN2K_FING_QUALITY TempFingQuality;
                    // The NFIQ score is narrowed to a byte and paired with the finger ID the
                    // segmenter reported, not with the hint order. The quality entry therefore
                    // follows whichever finger the segmenter assigned to this segment.
                    TempFingQuality = new NW_AN2K_FING_QUALITY(ProcessImageOutput.Segment_List[j].FingerID,
                        (byte)ProcessNFIQOutput.NFIQ_Quality);

                    FingerQualityList.Add(TempFingQuality);

                    Console.WriteLine("NFIQ Quality for finger " + TempFingQuality.fing_id + " is " + TempFingQuality.quality);

                    // The segmenter's own quality value goes unchanged into the alternate-quality
                    // list, independent of the NFIQ result.
                    NW_AN2K_ALT_QUAL AltSegmQuality = ProcessImageOutput.Segment_List[j].SegmQuality;

                    // The diagnostics that follow only write to the console. A segment below the
                    // quality, validity or completeness minimum, or with an inclination outside
                    // the band, is still stored and still enters the record.
                    AltSegmQualityList.Add(AltSegmQuality);

                    ///////////////// Diagnostics for segment Quality ////////////////
                    if (AltSegmQuality.quality < SegmentationRecommendedThresholds.GB_PATTERN_QUALITY_MIN_THRESH)
                    {
                        Console.WriteLine("WARNING: Segmentation Quality = " + AltSegmQuality.quality);
                        Console.WriteLine("Should be >= " + SegmentationRecommendedThresholds.GB_PATTERN_QUALITY_MIN_THRESH);
                    }

                    string DiagSegmString = "";

                    // The prefix is chosen first and the value appended afterwards, so the value
                    // line always prints and gains WARNING only when under the minimum. The same
                    // test is repeated below to print the expected bound.
                    if (ProcessImageOutput.Segment_List[j].PatternValidity < SegmentationRecommendedThresholds.GB_PATTERN_VALIDITY_MIN_THRESH)
                    {
                        DiagSegmString = "WARNING: ";
                    }

                    DiagSegmString = DiagSegmString + "Segment pattern validity = " + ProcessImageOutput.Segment_List[j].PatternValidity;

                    Console.WriteLine(DiagSegmString);

                    if (ProcessImageOutput.Segment_List[j].PatternValidity < SegmentationRecommendedThresholds.GB_PATTERN_VALIDITY_MIN_THRESH)
                    {
                        Console.WriteLine("Should be >= " + SegmentationRecommendedThresholds.GB_PATTERN_VALIDITY_MIN_THRESH);
                    }

                    DiagSegmString = "";

                    if (ProcessImageOutput.Segment_List[j].PatternCompletness < SegmentationRecommendedThresholds.GB_PATTERN_COMPLETENESS_MIN_THRESH)
                    {
                        DiagSegmString = "WARNING: ";
                    }

                    DiagSegmString = DiagSegmString + "Segment pattern completness = " + ProcessImageOutput.Segment_List[j].PatternCompletness;

                    Console.WriteLine(DiagSegmString);

                    if (ProcessImageOutput.Segment_List[j].PatternCompletness < SegmentationRecommendedThresholds.GB_PATTERN_COMPLETENESS_MIN_THRESH)
                    {
                        Console.WriteLine("Should be >= " + SegmentationRecommendedThresholds.GB_PATTERN_COMPLETENESS_MIN_THRESH);
                    }

                    DiagSegmString = "";

                    // Inclination is the only check with two bounds. A value below MIN or above
                    // MAX is flagged, while a value equal to either bound passes.
                    if ((ProcessImageOutput.Segment_List[j].Inclination < SegmentationRecommendedThresholds.GB_PATTERN_INCLINATION_MIN_THRESH) ||
                        (ProcessImageOutput.Segment_List[j].Inclination > SegmentationRecommendedThresholds.GB_PATTERN_INCLINATION_MAX_THRESH)
                        )
                    {
                        DiagSegmString = "WARNING: ";
                    }

                    DiagSegmString = DiagSegmString + "Segment inclination = " + ProcessImageOutput.Segment_List[j].Inclination;

                    Console.WriteLine(DiagSegmString);

                    if ((ProcessImageOutput.Segment_List[j].Inclination < SegmentationRecommendedThresholds.GB_PATTERN_INCLINATION_MIN_THRESH) ||
                        (ProcessImageOutput.Segment_List[j].Inclination > SegmentationRecommendedThresholds.GB_PATTERN_INCLINATION_MAX_THRESH))
                    {
                        Console.WriteLine("Should be between " + SegmentationRecommendedThresholds.GB_PATTERN_INCLINATION_MIN_THRESH);
                        Console.WriteLine("and " + SegmentationRecommendedThresholds.GB_PATTERN_INCLINATION_MAX_THRESH);
                    }
                    //////////////////////////////////////////////////////////////////

                    NW_LFS_get_minutiae_InputData FingerMinutiaeInput = new NW_LFS_get_minutiae_InputData();
                    FingerMinutiaeInput.Frame = Segment;
                    FingerMinutiaeInput.Height = (int)SegmentSizeGlobals.SEGM_SIZE_Y;
                    FingerMinutiaeInput.Width = (int)SegmentSizeGlobals.SEGM_SIZE_X;
                    // 19.69 pixels per millimetre matches the 500 pixels per inch later given to
                    // WSQ (500 / 25.4 ≈ 19.69). The segment is described as 8 bits per pixel, like
                    // the whole slap.
                    FingerMinutiaeInput.PixelPermm = 19.69;
                    FingerMinutiaeInput.BitsPerPixel = 8;

                    NW_LFS_get_minutiae Fingerprints;
                    List<NW_LFS_MINUTIA> MinutiaeList;

                    try
                    {
                        Fingerprints = new NW_LFS_get_minutiae(FingerMinutiaeInput);
                        MinutiaeList = Fingerprints.minutiae;
                    }
                    catch (Exception exception)
                    {
                        // In this method extractor failures are rewrapped with an LFS_NET_WRAPPER
                        // prefix, and only the message of the original is kept.
                        throw new Exception("LFS_NET_WRAPPER exception: " + exception.Message);
                    }


                    Console.WriteLine("Num of min: " + MinutiaeList.Count.ToString());
                    
                    /////////////////////////////////////////////////////
                    int Index;

                    // The storage slot comes from the finger ID the segmenter reported. A negative
                    // index means that ID has no slot, and the whole method fails rather than
                    // storing the minutiae elsewhere.
                    Index = MinutiaeStorage.GetIndexFromFingerID(ProcessImageOutput.Segment_List[j].FingerID);

                    if (Index < 0)
                    {
                        throw new Exception("Process slap minutiae storage: Some error occurred in FingerID Calculation");
                    }

                    // This replaces any list already at the slot, so the vector holds the minutiae
                    // of the most recent call for each finger. The store happens before
                    // compression and record creation, so it remains even if those later steps
                    // throw.
                    MinutiaeStorage.MinVector[Index] = MinutiaeList;

                    Console.WriteLine("Minutiae stored at index " + Index);
                    /////////////////////////////////////////////////////

                    NW_AN2K_FING_SEGMENT fing_segm = ProcessImageOutput.Segment_List[j].SegmBound;

                    // The boundary is appended last in the iteration, keeping it at the same index
                    // as this segment's two quality entries.
                    FingerSegmentList.Add(fing_segm);

                    Console.WriteLine("");
                }

                ////////////////////////
               // Create the amp_list 

                Console.WriteLine("Creating Amputation list for left slap...");

                // The single amputation entry names the left ring finger with the unable-to-print
                // code. It is fixed in code, not derived from the scan.
                NW_AN2K_FING_AMP FingerAmputation = new NW_AN2K_FING_AMP(NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_LEFT_RING,
                    NW_AN2K_AMPUTATION_CODES.NW_UNABLE_TO_PRINT);

                if (FingerAmputation == null)
                {
                    throw new Exception(NW_AN2K_ERRORS.NW_AN2K_DLL_EXCEPTION_STRING);
                }

                List<NW_AN2K_FING_AMP> FingerAmputationList = new List<NW_AN2K_FING_AMP>();

                FingerAmputationList.Add(FingerAmputation);

                Console.WriteLine("Amputation list for left slap succesfully created");
                Console.WriteLine("");

                // Compress the image
                Console.WriteLine("Compressing image in WSQ format...");
                // Compression runs on the whole unsegmented slap with its original dimensions, not
                // on the fixed-size segments.
                NW_WSQPACK_Compress WSQCompression = new NW_WSQPACK_Compress(Image,SizeX,SizeY);

                WSQCompression.BitPerPixel = NW_WSQPACK_PIXEL_DEPTH_DEFINITIONS.NW_WSQPACK_8_BITS_PER_PIXEL;
                WSQCompression.CompressionRate = NW_WSQPACK_RATE_DEFINITIONS.NW_WSQPACK_RECOMMENDED;
                // 500 is the resolution tagged on the WSQ output, and the comment string carries
                // the left-four-finger position code.
                WSQCompression.ImageResolution = 500;
                WSQCompression.WSQComment = "Finger Slap # " + NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_LEFT_4_FING;
                
                byte[] CompressedImage = WSQCompression.Encoded;
                string CompressionAlgorithm = NW_AN2K_COMP_ALGORITHMS.NW_COMP_WSQ;
                // A null Encoded result is not treated as an error. The raw frame is stored
                // instead and the algorithm becomes none, so CompressedImage.Length below is the
                // raw frame size. This branch prints nothing, unlike its counterpart in
                // ProcessRemainingSlaps.
                if (CompressedImage == null)
                {
                    CompressedImage = Image;
                    CompressionAlgorithm = NW_AN2K_COMP_ALGORITHMS.NW_COMP_NONE;
                }

                Console.WriteLine("Image succesfully compressed");
                Console.WriteLine("");

                // Create the Record 14

                NW_AN2K_Type14_RECORD LeftSlapRecord = new NW_AN2K_Type14_RECORD();

                // The record receives the stored bytes and their length, the full slap size, 8
                // bits per pixel, 19.69 pixels per mm, and the algorithm chosen above. It also
                // gets a live-scan plain impression code, the device and description strings, the
                // left-four-finger position, the amputation list and the three per-segment lists.
                // The last argument is null.
                int rv = LeftSlapRecord.NW_image2ETFStype_14(CompressedImage, CompressedImage.Length,
                    SizeX, SizeY, 8, 19.69, CompressionAlgorithm,
                    NW_AN2K_IMPRESSION_CODES.NW_ETFS_14_LIVE_SCAN_PLAN, "CalviNex DS84",
                    "Finger Slap # " + NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_LEFT_4_FING,
                    NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_LEFT_4_FING,
                    FingerAmputationList, FingerSegmentList, FingerQualityList,
                    AltSegmQualityList, null);


                
                // Any return other than no-error is reported only by a generic message, without
                // the numeric code.
                if (rv != NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
                {
                    throw new Exception("Error in creation of Record 14");
                }


                return LeftSlapRecord;
                
            }
            catch (Exception exception)
            {
                throw exception;
            }

        }

        /// <summary>
        /// Builds the record for either the right four-finger slap or the two-thumb image.
        /// ObjectIDValues.RightSlap selects the right slap, and every other ObjectID falls to the
        /// thumbs path, so an unexpected ID is processed as thumbs rather than rejected. No centre
        /// hints or amputation list are used, and any segmenter diagnostic is fatal.
        /// </summary>
        public static NW_AN2K_Type14_RECORD ProcessRemainingSlaps(int ObjectID)
        {

            string ImageFileName;

            // The same RightSlap test is repeated for the segment type, the expected segment count
            // and the WSQ position code, so all four choices always name the same image kind.
            if (ObjectID == ObjectIDValues.RightSlap)
            {
                ImageFileName = FileNameGlobals.RIGHT_SLAP_F_NAME;
            }
            else
            {
                ImageFileName = FileNameGlobals.TWO_THUMBS_F_NAME;

            }

            byte[] Image;
            int SizeX;
            int SizeY;


            try
            {
                Image = new byte[1];

                try
                {
                    NW_SOLRIRIA_BmpReader bmpReader = new NW_SOLRIRIA_BmpReader(ImageFileName);
                    Image = bmpReader.Buffer.Frame;
                    SizeX = bmpReader.Buffer.SizeX;
                    SizeY = bmpReader.Buffer.SizeY;
                }
                catch (Exception exception)
                {
                    throw new Exception(exception.Message);
                }

                if (Image == null)
                {
                    throw new Exception("Cannot load Image File for slap");
                }
                Console.WriteLine("Image Loaded...\nCalculating segmentation...");

                 uint SegmentType;

                 // The right slap is segmented as four fingers; every other ID is segmented as two
                 // thumbs.
                 if (ObjectID==ObjectIDValues.RightSlap)
                 {
                     SegmentType = NW_IXMEZA_IMAGE_TYPES.NW_IXMEZA_INPUT_IMAGE_TYPE_RIGHT_HAND_4;


                 }
                 else
                 {
                     SegmentType = NW_IXMEZA_IMAGE_TYPES.NW_IXMEZA_INPUT_IMAGE_TYPE_THUMBS_2;
                 }

                 // The options and segment size match the left slap, so segments again come out at
                 // SEGM_SIZE_X by SEGM_SIZE_Y. Null replaces the hint list, so no finger centres
                 // are supplied.
                 NW_IXMEZA_InputData ProcessImageInput = new NW_IXMEZA_InputData(Image, (uint)SizeX, (uint)SizeY,
                        SegmentType, null,
                        NW_IXMEZA_SEGMENTATION_OPTIONS.NW_IXMEZA_HALO_LATENT_ELIMINATION |
                        NW_IXMEZA_SEGMENTATION_OPTIONS.NW_IXMEZA_SEGMENT_VERTICAL_ROTATION,
                        SegmentSizeGlobals.SEGM_SIZE_X, SegmentSizeGlobals.SEGM_SIZE_Y);


                NW_IXMEZA_ProcessImage processImage;
                NW_IXMEZA_OutputData ProcessImageOutput;
                try
                {
                    processImage = new NW_IXMEZA_ProcessImage(ProcessImageInput);
                    //get the output 
                    ProcessImageOutput = processImage.OutputAfterProcess;
                }
                catch (Exception exception)
                {
                    throw (exception);
                }

                int ExpNumOfSegments;
                ////////////// Segmentation Diagnostic ///////////

                if (ObjectID == ObjectIDValues.RightSlap)
                {
                    // The expected count follows the image type: 4 for the right slap, 2 for
                    // thumbs.
                    ExpNumOfSegments=4;
                }
                else
                {
                    ExpNumOfSegments=2;
                }

                // When the segmenter reports any diagnostic, the method never continues. Each set
                // flag prints a line, then it throws "Segmentation failed..." if the count is
                // wrong, or "Verify that segmentation result is correct..." if the count is right.
                // For example, an ambiguous-slap flag with 4 right-slap segments still ends in the
                // second exception.
                if (ProcessImageOutput.Diag.NW_RENMEVIO_NO_DIAG == false)
                {
                    if (ProcessImageOutput.Diag.NW_IXMEZA_SEGMENTATION_FAIL_LEFT_RIGHT_HAND_MIX)
                    {
                        Console.WriteLine("Possible left-right hand mix-up detected:");
                    }

                    if (ProcessImageOutput.Diag.NW_IXMEZA_SEGMENTATION_FAIL_INCOMPLETE_SLAP)
                    {
                        Console.WriteLine("Possible incomplete slap detected:");
                    }

                    if (ProcessImageOutput.Diag.NW_IXMEZA_SEGMENTATION_FAIL_AMBIGUOUS_SLAP)
                    {
                        Console.WriteLine("Ambiguous slap detected:");
                    }

                    if (ProcessImageOutput.Segment_List.Count != ExpNumOfSegments)
                    {
                        throw new Exception("Segmentation failed...");
                    }

                    throw new Exception("Verify that segmentation result is correct...");
                }


                
                // This check is reached only when no diagnostic was reported. A wrong count still
                // stops here with both numbers in the message, e.g. "Detected segment number = 3:
                // should be 4".
                if (ProcessImageOutput.Segment_List.Count != ExpNumOfSegments)
                {
                    throw new Exception("Detected segment number = " + ProcessImageOutput.Segment_List.Count.ToString() + ": should be " + ExpNumOfSegments);
                }

                // Create the fing_qual and seg_qual lists for the creation of Record 14

                List<NW_AN2K_FING_QUALITY> FingerQualityList = new List<NW_AN2K_FING_QUALITY>();
                List<NW_AN2K_ALT_QUAL> AltSegmQualityList = new List<NW_AN2K_ALT_QUAL>();

                List<NW_AN2K_FING_SEGMENT> FingerSegmentList = new List<NW_AN2K_FING_SEGMENT>();


                // This loop mirrors ProcessLeftSlap step for step: NFIQ score, segmenter quality,
                // console-only threshold checks, minutiae extraction and storage, then the
                // boundary, all appended in step to the three lists.
                for (int j = 0; j < ProcessImageOutput.Segment_List.Count; j++)
                {

                    byte[] Segment = ProcessImageOutput.Segment_List[j].SegmentImagePtr;
                    NW_GBNFIQ_ImageQuality_Info_InputData ProcessNFIQInput = new NW_GBNFIQ_ImageQuality_Info_InputData();
                    ProcessNFIQInput.Frame = Segment;
                    ProcessNFIQInput.Height = (int)SegmentSizeGlobals.SEGM_SIZE_Y;
                    ProcessNFIQInput.Width = (int)SegmentSizeGlobals.SEGM_SIZE_X;

                    NW_GBNFIQ_ImageQuality_Info NFIQ_Info;
                    NW_GBNFIQ_ImageQuality_Info_OutputData ProcessNFIQOutput;

                    try
                    {
                        NFIQ_Info = new NW_GBNFIQ_ImageQuality_Info(ProcessNFIQInput);
                        ProcessNFIQOutput = NFIQ_Info.NW_GBNFIQ_GetImageQuality();
                    }
                    catch (Exception exception)
                    {
                        throw (exception);
                    }

                    Console.WriteLine("Num of min from GBNFIQ: " + ProcessNFIQOutput.MinInfo.Count.ToString());

                    NW_AN2K_FING_QUALITY TempFingQuality;
                    // As in the left slap, the NFIQ score is narrowed to a byte and tied to the
                    // finger ID the segmenter reported.
                    TempFingQuality = new NW_AN2K_FING_QUALITY(ProcessImageOutput.Segment_List[j].FingerID,
                        (byte)ProcessNFIQOutput.NFIQ_Quality);

                    FingerQualityList.Add(TempFingQuality);

                    Console.WriteLine("NFIQ Quality for finger " + TempFingQuality.fing_id + " is " + TempFingQuality.quality);

                    NW_AN2K_ALT_QUAL AltSegmQuality = ProcessImageOutput.Segment_List[j].SegmQuality;

                    AltSegmQualityList.Add(AltSegmQuality);

                    ///////////////// Diagnostics for segment Quality ////////////////
                    if (AltSegmQuality.quality < SegmentationRecommendedThresholds.GB_PATTERN_QUALITY_MIN_THRESH)
                    {
                        Console.WriteLine("WARNING: Segmentation Quality = " + AltSegmQuality.quality);
                        Console.WriteLine("Should be >= " + SegmentationRecommendedThresholds.GB_PATTERN_QUALITY_MIN_THRESH);
                    }

                    string DiagSegmString = "";

                    if (ProcessImageOutput.Segment_List[j].PatternValidity < SegmentationRecommendedThresholds.GB_PATTERN_VALIDITY_MIN_THRESH)
                    {
                        DiagSegmString = "WARNING: ";
                    }

                    DiagSegmString = DiagSegmString + "Segment pattern validity = " + ProcessImageOutput.Segment_List[j].PatternValidity;

                    Console.WriteLine(DiagSegmString);

                    if (ProcessImageOutput.Segment_List[j].PatternValidity < SegmentationRecommendedThresholds.GB_PATTERN_VALIDITY_MIN_THRESH)
                    {
                        Console.WriteLine("Should be >= " + SegmentationRecommendedThresholds.GB_PATTERN_VALIDITY_MIN_THRESH);
                    }

                    DiagSegmString = "";

                    if (ProcessImageOutput.Segment_List[j].PatternCompletness < SegmentationRecommendedThresholds.GB_PATTERN_COMPLETENESS_MIN_THRESH)
                    {
                        DiagSegmString = "WARNING: ";
                    }

                    DiagSegmString = DiagSegmString + "Segment pattern completness = " + ProcessImageOutput.Segment_List[j].PatternCompletness;

                    Console.WriteLine(DiagSegmString);

                    if (ProcessImageOutput.Segment_List[j].PatternCompletness < SegmentationRecommendedThresholds.GB_PATTERN_COMPLETENESS_MIN_THRESH)
                    {
                        Console.WriteLine("Should be >= " + SegmentationRecommendedThresholds.GB_PATTERN_COMPLETENESS_MIN_THRESH);
                    }

                    DiagSegmString = "";

                    if ((ProcessImageOutput.Segment_List[j].Inclination < SegmentationRecommendedThresholds.GB_PATTERN_INCLINATION_MIN_THRESH) ||
                        (ProcessImageOutput.Segment_List[j].Inclination > SegmentationRecommendedThresholds.GB_PATTERN_INCLINATION_MAX_THRESH)
                        )
                    {
                        DiagSegmString = "WARNING: ";
                    }

                    DiagSegmString = DiagSegmString + "Segment inclination = " + ProcessImageOutput.Segment_List[j].Inclination;

                    Console.WriteLine(DiagSegmString);

                    if ((ProcessImageOutput.Segment_List[j].Inclination < SegmentationRecommendedThresholds.GB_PATTERN_INCLINATION_MIN_THRESH) ||
                        (ProcessImageOutput.Segment_List[j].Inclination > SegmentationRecommendedThresholds.GB_PATTERN_INCLINATION_MAX_THRESH))
                    {
                        Console.WriteLine("Should be between " + SegmentationRecommendedThresholds.GB_PATTERN_INCLINATION_MIN_THRESH);
                        Console.WriteLine("and " + SegmentationRecommendedThresholds.GB_PATTERN_INCLINATION_MAX_THRESH);
                    }
                    //////////////////////////////////////////////////////////////////

                    NW_LFS_get_minutiae_InputData FingerMinutiaeInput = new NW_LFS_get_minutiae_InputData();
                    FingerMinutiaeInput.Frame = Segment;
                    FingerMinutiaeInput.Height = (int)SegmentSizeGlobals.SEGM_SIZE_Y;
                    FingerMinutiaeInput.Width = (int)SegmentSizeGlobals.SEGM_SIZE_X;
                    // This uses the same 19.69 pixels per mm as the left slap, consistent with the
                    // 500 resolution given to WSQ.
                    FingerMinutiaeInput.PixelPermm = 19.69;
                    FingerMinutiaeInput.BitsPerPixel = 8;

                    NW_LFS_get_minutiae Fingerprints;
                    List<NW_LFS_MINUTIA> MinutiaeList;

                    try
                    {
                        Fingerprints = new NW_LFS_get_minutiae(FingerMinutiaeInput);
                        MinutiaeList = Fingerprints.minutiae;

                    }
                    catch (Exception exception)
                    {
                        // Unlike the left slap, extractor failures are rethrown as they are,
                        // without the LFS_NET_WRAPPER prefix.
                        throw (exception);
                    }

                    Console.WriteLine("Num of min: " + MinutiaeList.Count.ToString());


                    /////////////////////////////////////////////////////
                    int Index;

                    // A thumb or right finger whose ID has no slot aborts the call. A stored list
                    // replaces whatever an earlier call left at that slot.
                    Index = MinutiaeStorage.GetIndexFromFingerID(ProcessImageOutput.Segment_List[j].FingerID);

                    if (Index < 0)
                    {
                        throw new Exception("Process slap minutiae storage: Some error occurred in FingerID Calculation");
                    }

                    MinutiaeStorage.MinVector[Index] = MinutiaeList;

                    Console.WriteLine("Minutiae stored at index " + Index);
                    /////////////////////////////////////////////////////

                    NW_AN2K_FING_SEGMENT fing_segm = ProcessImageOutput.Segment_List[j].SegmBound;

                    FingerSegmentList.Add(fing_segm);

                    Console.WriteLine("");


                }


                // Compress the image

                String WSQImageName;

                // The position code chosen here becomes both the WSQ comment suffix and the
                // record's position argument, so both name the same image.
                if (ObjectID == ObjectIDValues.RightSlap)
                {
                    WSQImageName = NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_RIGHT_4_FING;
                }
                else
                {
                    WSQImageName = NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_2_THUMBS;
                }


                Console.WriteLine("Compressing image in WSQ format...");
                NW_WSQPACK_Compress WSQCompression = new NW_WSQPACK_Compress(Image, SizeX, SizeY);

                WSQCompression.BitPerPixel = NW_WSQPACK_PIXEL_DEPTH_DEFINITIONS.NW_WSQPACK_8_BITS_PER_PIXEL;
                WSQCompression.CompressionRate = NW_WSQPACK_RATE_DEFINITIONS.NW_WSQPACK_RECOMMENDED;
                WSQCompression.ImageResolution = 500;
                WSQCompression.WSQComment = "Finger Slap # " + WSQImageName;

                byte[] CompressedImage = WSQCompression.Encoded;
                string CompressionAlgorithm = NW_AN2K_COMP_ALGORITHMS.NW_COMP_WSQ;
                // On a null encoding this path prints the WSQPACK error string. It then falls back
                // to the raw frame with no compression, the same fallback the left slap uses
                // silently.
                if (CompressedImage == null)
                {
                    Console.WriteLine("Errors in WSQ compression:");
                    Console.WriteLine(NW_WSQPACK_ERRORS.NW_WSQPACK_ERROR_EXCEPTION_STRING);
                    Console.WriteLine("Original image will be used for storage");
                    CompressedImage = Image;
                    CompressionAlgorithm = NW_AN2K_COMP_ALGORITHMS.NW_COMP_NONE;
                }

                Console.WriteLine("Image compression performed");
                Console.WriteLine("");

                // Create the Record 14

                NW_AN2K_Type14_RECORD SlapRecord = new NW_AN2K_Type14_RECORD();

                int rv;

                // Compared with the left slap, the description argument is a fixed string, the
                // position is the code chosen above, and null is passed for the amputation list.
                rv = SlapRecord.NW_image2ETFStype_14(CompressedImage, CompressedImage.Length,
                   SizeX, SizeY, 8, 19.69, CompressionAlgorithm,
                   NW_AN2K_IMPRESSION_CODES.NW_ETFS_14_LIVE_SCAN_PLAN, "CalviNex DS84",
                   "XXXXXXX",
                   WSQImageName,
                   null,
                   FingerSegmentList, FingerQualityList,
                   AltSegmQualityList, null);
         

                

                // A failing return prints the wrapper's exception string when the code is
                // NW_AN2K_DLL_EXCEPTION. In every failing case it then throws with the numeric
                // code appended.
                if (rv != NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
                {
                    if (rv == NW_AN2K_ERRORS.NW_AN2K_DLL_EXCEPTION)
                    {
                        Console.WriteLine("Exception: " + NW_AN2K_ERRORS.NW_AN2K_DLL_EXCEPTION_STRING);
                    }

                    throw new Exception("Error in creation of Record 14: " + rv);
                }

                // This is reached only after the record is built without error; by now the loop
                // has already written every segment's minutiae into MinutiaeStorage.
                return SlapRecord;

            }
            catch (Exception exception)
            {
                throw exception;
            }

        }

    }
}
