using System;
using System.Collections.Generic;
using System.Linq;
using PelteLio;
using System.Runtime.InteropServices;

namespace RENMEVIO
{
    /// <summary>
    /// This is the main class of the fingerprint image processing.
    /// It holds all the methods and properties necessary to process an
    /// image to extract the fingerprints based on the specified processing parameters.
    /// </summary>
    public class NW_IXMEZA_ProcessImage
    {
        //These buffers can be set for the customer to use preallocated buffers for 
        //processing instead of dynamic allocation

        public static IntPtr ProcessImageTemporaryBuffer = IntPtr.Zero;
        /// <summary>
        /// These static pointers are shared by every instance. A nonzero value makes all later
        /// processing calls use that buffer and never free it; the caller owns it until the pointer
        /// is reset to IntPtr.Zero.
        /// </summary>
        public static IntPtr ProcessImageBufferForImage = IntPtr.Zero;
        /// <summary>
        /// There is one slot per segment descriptor, matching the 4 descriptors built for each
        /// native call. Slots left at zero are allocated and freed inside each call.
        /// </summary>
        public static IntPtr[] ProcessImageBuffersForSegment = new IntPtr[4] { IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero };

        protected NW_IXMEZA_InputData FinImg_Input;

        /// <summary>
        /// This constructor creates the object without input parameters,
        /// they can be set later through InputToSet
        /// </summary>
        public NW_IXMEZA_ProcessImage()
        {
        }

        /// <summary>
        /// This method has to be invoked before processing any fingerprint
        /// image to provide buffer to the SLAP segmentation algorithm for its execution
        /// </summary>
        public static void NW_IXMEZA_SetProcessImageTemporaryBuffer(IntPtr buf)
        {
            IxmeZaNetLogger.LogString("NW_IXMEZA_SetProcessImageTemporaryBuffer", "called");
            // Setting a pointer does not free any previous buffer, because the wrapper never owns
            // caller-provided memory.
            ProcessImageTemporaryBuffer = buf;
        }

        /// <summary>
        /// This method may be invoked before processing any fingerprint
        /// image to provide buffer that will receive the image
        /// with extracted fingerprints
        /// </summary>
        public static void NW_IXMEZA_SetProcessImageBufferForImage(IntPtr buf)
        {
            IxmeZaNetLogger.LogString("NW_IXMEZA_SetProcessImageBufferForImage", "called");
            ProcessImageBufferForImage = buf;

        }

        /// <summary>
        /// This method may be invoked before processing any fingerprint
        /// image to provide separate buffers for the extracted fingerprint
        /// regions
        /// </summary>
        public static void NW_IXMEZA_SetProcessImageBufferForSegmentsBuffers(IntPtr segBuf1, IntPtr segBuf2, IntPtr segBuf3, IntPtr segBuf4)
        {
            IxmeZaNetLogger.LogString("NW_IXMEZA_SetProcessImageBufferForSegmentsBuffers", "called");
            // The slot order matches the segment descriptor order, so buffer n receives segment n.
            ProcessImageBuffersForSegment[0] = segBuf1;
            ProcessImageBuffersForSegment[1] = segBuf2;
            ProcessImageBuffersForSegment[2] = segBuf3;
            ProcessImageBuffersForSegment[3] = segBuf4;
        }

        /// <summary>
        /// This method, if invoked just before the call to Process(), allows the user to specify
        /// if some fingers are actually amputated from the hand
        /// It is effective only in the case of SLAP images
        /// </summary>
        /// <param name="MissingFingerMask">
        /// This byte variable indicates which fingers are amputated in the hands. Each bit corresponds to a finger:
        /// 0x01 = Right Thumb present
        /// 0x02 = Right Index finger present
        /// 0x04 = Right Middle finger present
        /// 0x08 = Right Ring finger present
        /// 0x10 = Right Pinky finger present
        /// 0x20 = Left Thumb present
        /// 0x40 = Left Index Finger present
        /// 0x80 = Left Middle finger present
        /// If any of these fingers is present (not amputated), it has to be passed in the mask, if amputated,
        /// means if it is not present, the corresponding bit has to be set to 0 in the mask
        /// All remaining bits have to be 0.
        /// </param>
        public void NW_IXMEZA_Slap4_MissingFingers(byte MissingFingerMask)
        {
            // This forwards directly to the native library. Each bit set in the mask marks that
            // finger as present.
            IXMEZAdll_NetWrapper.IXMEZA_Slap4_MissingFingers(MissingFingerMask);
        }

        /// <summary>
        /// This method is used after a call to Process() to know if there are
        /// found some non degraded segments (i.e. sufficiently rolled/plain segments)
        /// within the image. If a counter returned value is 0, it indicates that there are
        /// no valuable segments in the image and hence the system should collect the
        /// finger sample again                                                                                                            
        /// It is effective only in the case of Rolled Patterns
        /// </summary>
        /// <returns>This method returns the number of segments with rolled/plain pattern found in the image</returns>
        public int NW_IXMEZA_GetFingerprintCounter()
        {
            // The count is only meaningful after a processing call.
            return IXMEZAdll_NetWrapper.IXMEZA_GetFingerprintCounter();
        }

        /// <summary>
        /// This method is used after a call to Process() to check if any of the segmented fingers
        /// is rotated by 180 degree, i.e. if fingers are put down on the reader by the user with right 
        /// hand upside and palm on the left
        /// It is effective only in the case ROLLED images
        /// </summary>
        /// <param name="Probability">This parameter returns the level of reliability of the provided input count number in
        /// percent 0-100
        /// </param>
        /// <param name="PatternDiagnostic">
        /// This parameter has to be 0 at the moment, it is subject to later revisions
        /// </param>
        public void NW_IXMEZA_CheckFingerRotation180Degree(out int Probability, out byte PatternDiagnostic)
        {
            IXMEZAdll_NetWrapper.IXMEZA_CheckFingerRotation180Degree(out Probability, out PatternDiagnostic);
        }            

        /// <summary>
        /// This constructor should serve to initialize the processing
        /// options with the input image parameters
        /// </summary>
        /// <param name="Inp"> input image properties that have to be set before the image processing</param>
        public NW_IXMEZA_ProcessImage(NW_IXMEZA_InputData Inp)
        {
            // A null input is rejected here, so the output getters can only see null input through
            // the parameterless constructor.
            if (null == Inp)
            {
                throw new Exception("NW_IXMEZA_ProcessImage consturctor exception: Inp parameter cannot be null");
            }
            // The reference is stored, not a copy. Later changes to the object, including the
            // option added by the fast-path getter, affect this instance.
            FinImg_Input = Inp;
        }
        /// <summary>
        /// This property should be used after a call to Process() to obtain the results of the
        /// image processing
        /// </summary>
        public NW_IXMEZA_OutputData OutputAfterProcess
        {
            // Each read of this property runs the full native processing again. It allocates and
            // frees its unmanaged buffers on every call and returns a new output object.
            get
            {
                IxmeZaNetLogger.LogString("OutputAfterProcess", "called");
                // This guard covers objects built with the parameterless constructor that never
                // had InputToSet assigned.
                if (FinImg_Input == null) //In the case this method gets executed when FinImg_Input is not properly initialized, it shows an exception
                {
                    IxmeZaNetLogger.LogString("OutputAfterProcess", "exception FinImg_Input null");
                    throw new Exception("OutputAfterProcess exception: Input parameters are set to null, try setting them again");
                }
                IxmeZaNetLogger.LogString("OutputAfterProcess", "1");
                // The size limit depends on the 1000 dpi option, 5040 pixels per side for print
                // images and 2520 otherwise. This check happens before any allocation, so a
                // rejected size leaks nothing.
                if ((FinImg_Input.SegmentationOption & NW_IXMEZA_SEGMENTATION_OPTIONS.NW_IXMEZA_1000DPI_PRINT_IMAGE_PROCESSING) != 0) //If the image is higher resolution (print image with 1000dpi)
                {
                    //check if the input image size is not exceeding the maximum resolution for print images (5040x5040)
                    if ((FinImg_Input.ImageSizeX > IXMEZA_Globals.MAX_INPUT_SIZE_X_1000) || (FinImg_Input.ImageSizeY > IXMEZA_Globals.MAX_INPUT_SIZE_Y_1000))//If it is and it's higher resolution than allowed, it shows an exception
                    {
                        IxmeZaNetLogger.LogString("OutputAfterProcess", "Input ImageSizeX or ImageSizeY overhead, 1000 dpi");
                        throw new Exception("OutputAfterProcess exception: Input ImageSizeX or ImageSizeY exceeds limits, try setting them again");
                    }
                }
                else
                {
                    //check if the input image size is not exceeding the maximum resolution for standard images (2520x2520)
                    if ((FinImg_Input.ImageSizeX > IXMEZA_Globals.MAX_INPUT_SIZE_X_500) || (FinImg_Input.ImageSizeY > IXMEZA_Globals.MAX_INPUT_SIZE_Y_500)) //If it is and it's higher resolution than allowed, it shows an exception
                    {
                        IxmeZaNetLogger.LogString("OutputAfterProcess", "Input ImageSizeX or ImageSizeY overhead, 500 dpi");
                        throw new Exception("OutputAfterProcess exception: Input ImageSizeX or ImageSizeY exceeds limits, try setting them again");
                    }
                
                }
                IxmeZaNetLogger.LogString("OutputAfterProcess", "2");

                IntPtr InpImg = IntPtr.Zero; //This pointer will be used in low level code to receive the inut image
                if (ProcessImageBufferForImage == IntPtr.Zero) //If there was no buffer provided for the input image, allocate one
                {
                    IxmeZaNetLogger.LogString("OutputAfterProcess", "InpImg allocation");
                    // The size comes from the length of ImageFrame, not from ImageSizeX *
                    // ImageSizeY. A buffer set through NW_IXMEZA_SetProcessImageBufferForImage
                    // must hold at least ImageFrame.Length bytes.
                    InpImg = Marshal.AllocHGlobal(FinImg_Input.ImageFrame.Length); 
                }
                else //If the customer provided a buffer for the input image, copy it's pointer to a local pointer to be used in low level code
                {
                    IxmeZaNetLogger.LogString("OutputAfterProcess", "InpImg copied");
                    InpImg = ProcessImageBufferForImage;
                }
                    
                    // Allocation failures here surface as an exception, so this check only catches
                    // a zero caller pointer, which the branch above never selects.
                    if (InpImg == IntPtr.Zero) //If the allocation failed to allocate a buffer, it shows the exceptuion
                    {
                        IxmeZaNetLogger.LogString("OutputAfterProcess", "InpImg null, not enough memory");
                        throw new Exception("OutputAfterProcess exception: Not enough memory");
                    }

                IxmeZaNetLogger.LogString("OutputAfterProcess", "3");
                // The caller's frame is copied into unmanaged memory and the native call works on
                // that copy. OutputFrame is later read back from the same buffer, so any changes
                // the native call makes there show up in the output.
                Marshal.Copy(FinImg_Input.ImageFrame, 0, InpImg, FinImg_Input.ImageFrame.Length); //At this point the image sent in the imput was copied in unmanaged memory

                IxmeZaNetLogger.LogString("OutputAfterProcess", "4");
                IntPtr TempBuf = IntPtr.Zero; //This will be used for the low level temporary buffer
                if (ProcessImageTemporaryBuffer == IntPtr.Zero) //If not buffer was provided by the customer for this purpose, allocate one
                {
                    IxmeZaNetLogger.LogString("OutputAfterProcess", "TempBuffer alloc");
                    // The same byte count is passed as the last argument of IXMEZA_ProcessImage.
                    // A buffer set through NW_IXMEZA_SetProcessImageTemporaryBuffer is assumed
                    // to be at least this large.
                    TempBuf = Marshal.AllocHGlobal(GBTempBuffConstants.IXMEZA_MEMORY_BUFFER_SIZE);
                }
                else//Otherwise copy the customer's address for the buffer defined in a local pointer for use in low level code
                {
                    IxmeZaNetLogger.LogString("OutputAfterProcess", "TempBuffer copied");
                    TempBuf = ProcessImageTemporaryBuffer;
                }

                    if (TempBuf == IntPtr.Zero) //If the allocation or buffer address copy failed, free the previously allocated memory
                    {
                        IxmeZaNetLogger.LogString("OutputAfterProcess", "TempBuffer null, not enough memory");
                        // Only buffers allocated in this getter are freed here. A nonzero static
                        // pointer means the buffer belongs to the caller and must stay alive after
                        // the call.
                        if (ProcessImageBufferForImage == IntPtr.Zero)
                        {
                            Marshal.FreeHGlobal(InpImg);
                        }
                        throw new Exception("OutputAfterProcess exception: TempBuffer, Not enough memory"); //And throw an exception
                    }
                IxmeZaNetLogger.LogString("OutputAfterProcess", "5");
                // The array holds 4 descriptors, matching the 4 static segment buffer slots.
                IXMEZA_SEGMENT_IMAGE_DESCRIPTOR[] SegmentImageList = new IXMEZA_SEGMENT_IMAGE_DESCRIPTOR[4];  //Allocation of the 4 required image descriptors to allow the segments to be stored

                if (SegmentImageList == null)
                {
                    if (ProcessImageBufferForImage == IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(InpImg);
                    }
                    if (ProcessImageTemporaryBuffer == IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(TempBuf);
                    }
                    IxmeZaNetLogger.LogString("OutputAfterProcess", "SegmentImageList null, not enough memory");
                    throw new Exception("OutputAfterProcess exception: SegmentImageList, Not enough memory"); //And throw an exception
                }

                IxmeZaNetLogger.LogString("OutputAfterProcess", "6");
                for (Int32 i = 0; i < 4; i++) //Initialization of the 4 segment image descriptors
                {
                    SegmentImageList[i] = new IXMEZA_SEGMENT_IMAGE_DESCRIPTOR();
                    // Segment image buffers are only needed when full segment data is requested.
                    // With the preliminary-data option the descriptors keep a zero
                    // SegmentImagePtr, and the cleanup loops below skip them under the same
                    // condition.
                    if ((FinImg_Input.SegmentationOption & NW_IXMEZA_SEGMENTATION_OPTIONS.NW_IXMEZA_FAST_PROCESSING_PRELIMINARY_SEGMENT_DATA) == 0)
                    {
                        IntPtr LocalBuf = IntPtr.Zero;
                        if (ProcessImageBuffersForSegment[i] == IntPtr.Zero) //If the customer provided no buffers for the 4 segment images, the buffers will be allocated dynamically
                        {
                            IxmeZaNetLogger.LogString("OutputAfterProcess", "ProcessImageBuffersForSegment alloc, index "+i.ToString());
                            // Each segment buffer holds SegmentImageSizeX * SegmentImageSizeY
                            // bytes, for example 500 * 500 = 250000. Caller-supplied segment
                            // buffers must be at least that large.
                            LocalBuf = Marshal.AllocHGlobal((Int32)(FinImg_Input.SegmentImageSizeX * FinImg_Input.SegmentImageSizeY));
                        }
                        else //otherwise the provided returning buffer pointer is copied, and the caller will have to free the memory on its side
                        {
                            IxmeZaNetLogger.LogString("OutputAfterProcess", "ProcessImageBuffersForSegment copied, index " + i.ToString());
                            LocalBuf = ProcessImageBuffersForSegment[i];
                        }
                        SegmentImageList[i].SegmentImagePtr = LocalBuf;
                        if (SegmentImageList[i].SegmentImagePtr == IntPtr.Zero) //If allocation or buffer address copy failed, free all previously allocated buffers
                        {
                            IxmeZaNetLogger.LogString("OutputAfterProcess", "SegmentImagePtr null, not enough memory, index " + i.ToString());
                            // Only indexes below i have been filled, so the rollback stops at i.
                            // The slot that just came back zero has nothing to free.
                            for (Int32 j = 0; j < i; j++)
                            {
                                if (ProcessImageBuffersForSegment[j] == IntPtr.Zero) //Free only the buffers that are allocated by this method, do not free ones defined by the customer
                                {
                                    Marshal.FreeHGlobal(SegmentImageList[j].SegmentImagePtr);
                                }
                            }
                            if (ProcessImageBufferForImage == IntPtr.Zero)
                            {
                                Marshal.FreeHGlobal(InpImg);
                            }
                            if (ProcessImageTemporaryBuffer == IntPtr.Zero)
                            {
                                Marshal.FreeHGlobal(TempBuf);
                            }

                            throw new Exception("OutputAfterProcess exception: Not enough memory"); //And throw exception
                        }
                    }
                }

                IxmeZaNetLogger.LogString("OutputAfterProcess", "7");

                //Allocation of the external info buffer
                PelteLio.IXMEZA_SEGMENT_IMAGE_EXTERNAL_INFO[] ExternalInfoList = null;
                UInt32 ExternalInfoCount = 0; //0 is meant that no external info data buffer was provided
                if (FinImg_Input.ExternalInfoList != null)
                {
                    // The managed list is copied field by field into the interop struct array, and
                    // its length is passed as the count. A null list sends a null array with a
                    // count of 0.
                    ExternalInfoCount = (UInt32)FinImg_Input.ExternalInfoList.Count;
                    ExternalInfoList = new IXMEZA_SEGMENT_IMAGE_EXTERNAL_INFO[ExternalInfoCount];
                    
                    if (ExternalInfoList == null)
                    {
                        if ((FinImg_Input.SegmentationOption & NW_IXMEZA_SEGMENTATION_OPTIONS.NW_IXMEZA_FAST_PROCESSING_PRELIMINARY_SEGMENT_DATA) == 0)
                        {
                            for (Int32 i = 0; i < 4; i++) //Free only the buffers that are allocated by this method, do not free ones defined by the customer
                            {
                                if (ProcessImageBuffersForSegment[i] == IntPtr.Zero)
                                {
                                    Marshal.FreeHGlobal(SegmentImageList[i].SegmentImagePtr);
                                }
                            }
                        }
                        IxmeZaNetLogger.LogString("OutputAfterProcess", "ExternalInfoList null, not enough memory");
                        if (ProcessImageBufferForImage == IntPtr.Zero)
                        {
                            Marshal.FreeHGlobal(InpImg);
                        }
                        if (ProcessImageTemporaryBuffer == IntPtr.Zero)
                        {
                            Marshal.FreeHGlobal(TempBuf);
                        }
                        throw new Exception("OutputAfterProcess exception: Not enough memory"); //And throw an exception
                    }
                    //Fill the allocated buffer with the managed info buffer
                    for (Int32 index = 0; index < (Int32)ExternalInfoCount; ++index)
                    {
                        ExternalInfoList[index].FingerCenterX = FinImg_Input.ExternalInfoList[index].FingerCenterX;
                        ExternalInfoList[index].FingerCenterY = FinImg_Input.ExternalInfoList[index].FingerCenterY;
                        ExternalInfoList[index].Finger = FinImg_Input.ExternalInfoList[index].Finger;
                        ExternalInfoList[index].Hand = FinImg_Input.ExternalInfoList[index].Hand;
                    }
                }


                IxmeZaNetLogger.LogString("OutputAfterProcess", "8");
                UInt32 SegmentNum, DiagnosticCode;
                // There are always 4 segment descriptors, so the native call is assumed never to
                // report more than 4 segments. SegmentNum indexes SegmentImageList in the loop
                // below.
                Int32 ProcessingResult = IXMEZAdll_NetWrapper.IXMEZA_ProcessImage(InpImg,
                    FinImg_Input.ImageSizeX,
                    FinImg_Input.ImageSizeY,
                    FinImg_Input.ImageType,
                    FinImg_Input.SegmentationOption,
                    SegmentImageList,
                    FinImg_Input.SegmentImageSizeX,
                    FinImg_Input.SegmentImageSizeY,
                    out SegmentNum,
                    out DiagnosticCode,
                    ExternalInfoList,
                    ExternalInfoCount,
                    TempBuf,
                    GBTempBuffConstants.IXMEZA_MEMORY_BUFFER_SIZE);
                IxmeZaNetLogger.LogString("OutputAfterProcess", "9");
                // On a native error every buffer this getter allocated is released before
                // throwing. Caller-owned buffers are left untouched.
                if (ProcessingResult != NW_IXMEZA_ErrorCodes.NW_IXMEZA_NO_ERROR) //If the low level function returned an error, free the previously allocated buffers and throw an exception
                {
                    IxmeZaNetLogger.LogString("OutputAfterProcess", "IXMEZA_ProcessImage returned "+ ProcessingResult);
                    if ((FinImg_Input.SegmentationOption & NW_IXMEZA_SEGMENTATION_OPTIONS.NW_IXMEZA_FAST_PROCESSING_PRELIMINARY_SEGMENT_DATA) == 0)
                    {
                        for (Int32 i = 0; i < 4; i++) //Free only the buffers that are allocated by this method, do not free ones defined by the customer
                        {
                            if (ProcessImageBuffersForSegment[i] == IntPtr.Zero)
                            {
                                Marshal.FreeHGlobal(SegmentImageList[i].SegmentImagePtr);
                            }
                        }
                    }
                    if (ProcessImageBufferForImage == IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(InpImg);
                    }
                    if (ProcessImageTemporaryBuffer == IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(TempBuf);
                    }

                    throw new Exception("OutputAfterProcess exception: Low level IXMEZA_ProcessImage() function returned " + ProcessingResult); //And throw an exception
                }
                IxmeZaNetLogger.LogString("OutputAfterProcess", "10");
                NW_IXMEZA_OutputData ObjToReturn = new NW_IXMEZA_OutputData();
                ObjToReturn.Diag = new NW_IXMEZA_SegmentationFailureDiagnostic(DiagnosticCode);
                ObjToReturn.Segment_Number = SegmentNum;
                // When SegmentNum is 0, Segment_List is not assigned, so it keeps whatever default
                // NW_IXMEZA_OutputData gives it.
                if (SegmentNum != 0) //If some segments were found, allocate their descriptors in managed memory and initialize their values from the allocated buffers
                {
                    IxmeZaNetLogger.LogString("OutputAfterProcess", "11");
                    ObjToReturn.Segment_List = new List<NW_IXMEZA_SEGMENT_IMAGE_DESCRIPTOR>();
                    if (ObjToReturn.Segment_List == null)
                    {
                        IxmeZaNetLogger.LogString("OutputAfterProcess", "ObjToReturn.Segment_List null, not enough memory");
                        if ((FinImg_Input.SegmentationOption & NW_IXMEZA_SEGMENTATION_OPTIONS.NW_IXMEZA_FAST_PROCESSING_PRELIMINARY_SEGMENT_DATA) == 0)
                        {
                            for (Int32 i = 0; i < 4; i++) //Free only the buffers that are allocated by this method, do not free ones defined by the customer
                            {
                                if (ProcessImageBuffersForSegment[i] == IntPtr.Zero)
                                {
                                    Marshal.FreeHGlobal(SegmentImageList[i].SegmentImagePtr);
                                }
                            }
                        }
                        if (ProcessImageBufferForImage == IntPtr.Zero)
                        {
                            Marshal.FreeHGlobal(InpImg);
                        }
                        if (ProcessImageTemporaryBuffer == IntPtr.Zero)
                        {
                            Marshal.FreeHGlobal(TempBuf);
                        }

                        throw new Exception("OutputAfterProcess exception: Not enough memory"); //And throw an exception
                    }
                    IxmeZaNetLogger.LogString("OutputAfterProcess", "12");
                    // Only the first SegmentNum descriptors are read. The remaining ones keep the
                    // values set in the initialization loop.
                    for (Int32 i = 0; i < (Int32)SegmentNum; i++) //Initialize the values of the segment descriptors
                    {
                        NW_IXMEZA_SEGMENT_IMAGE_DESCRIPTOR SegDesc = new NW_IXMEZA_SEGMENT_IMAGE_DESCRIPTOR();
                        SegDesc.FCX = SegmentImageList[i].FingerCenterX;
                        SegDesc.FCY = SegmentImageList[i].FingerCenterY;
                        SegDesc.SegBoundingBoxB = SegmentImageList[i].BoundingBoxB;
                        SegDesc.SegBoundingBoxL = SegmentImageList[i].BoundingBoxL;
                        SegDesc.SegBoundingBoxR = SegmentImageList[i].BoundingBoxR;
                        SegDesc.SegBoundingBoxT = SegmentImageList[i].BoundingBoxT;
                        SegDesc.Finger = SegmentImageList[i].Finger;
                        SegDesc.Hand = SegmentImageList[i].Hand;
                        SegDesc.SegInclination = SegmentImageList[i].Inclination;
                        SegDesc.SegPatternCompletness = SegmentImageList[i].PatternCompleteness;
                        SegDesc.SegPatternValidity = SegmentImageList[i].PatternValidity;
                        SegDesc.SegQuality = SegmentImageList[i].Quality;
                        SegDesc.mm2Size = SegmentImageList[i].Size;
                        if ((FinImg_Input.SegmentationOption & NW_IXMEZA_SEGMENTATION_OPTIONS.NW_IXMEZA_FAST_PROCESSING_PRELIMINARY_SEGMENT_DATA) == 0)
                        {
                            // Each segment frame is copied into a new managed array, because the
                            // unmanaged segment buffers are freed before the getter returns.
                            SegDesc.Frame = new Byte[FinImg_Input.SegmentImageSizeX * FinImg_Input.SegmentImageSizeY];
                            Marshal.Copy(SegmentImageList[i].SegmentImagePtr, SegDesc.Frame, 0, (Int32)(FinImg_Input.SegmentImageSizeX * FinImg_Input.SegmentImageSizeY));
                        }
                        else
                            SegDesc.Frame = null;
                        ObjToReturn.Segment_List.Add(SegDesc);
                    }
                    IxmeZaNetLogger.LogString("OutputAfterProcess", "13");
                }
                IxmeZaNetLogger.LogString("OutputAfterProcess", "14");
                //Allocate the input image size in managed memory and initialize its contents from the unmanaged allocated buffer
                ObjToReturn.OutputFrame = new Byte[FinImg_Input.ImageFrame.Length];
                if (ObjToReturn.OutputFrame == null)
                {
                    IxmeZaNetLogger.LogString("OutputAfterProcess", "ObjToReturn.OutputFrame null, not enough memory");
                    if ((FinImg_Input.SegmentationOption & NW_IXMEZA_SEGMENTATION_OPTIONS.NW_IXMEZA_FAST_PROCESSING_PRELIMINARY_SEGMENT_DATA) == 0)
                    {
                        for (Int32 i = 0; i < 4; i++) //Free only the buffers that are allocated by this method, do not free ones defined by the customer
                        {
                            if (ProcessImageBuffersForSegment[i] == IntPtr.Zero)
                            {
                                Marshal.FreeHGlobal(SegmentImageList[i].SegmentImagePtr);
                            }
                        }
                    }
                    if (ProcessImageBufferForImage == IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(InpImg);
                    }
                    if (ProcessImageTemporaryBuffer == IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(TempBuf);
                    }
                    throw new Exception("OutputAfterProcess exception: memory allocation failed"); //And throw an exception
                }
                IxmeZaNetLogger.LogString("OutputAfterProcess", "15");
                Marshal.Copy(InpImg, ObjToReturn.OutputFrame, 0, FinImg_Input.ImageFrame.Length); //Copy the buffer data from unmanaged memory in managed memory
                //At this point all unmanaged code buffers aren't needed anymore and can be freed
                IxmeZaNetLogger.LogString("OutputAfterProcess", "16");
                // This is the normal release path. It uses the same ownership rule as the error
                // paths: free only the pointers whose static counterpart is zero.
                if ((FinImg_Input.SegmentationOption & NW_IXMEZA_SEGMENTATION_OPTIONS.NW_IXMEZA_FAST_PROCESSING_PRELIMINARY_SEGMENT_DATA) == 0) 
                {
                    for (Int32 i = 0; i < 4; i++) //Free only the buffers that are allocated by this method, do not free ones defined by the customer
                    {
                        if (ProcessImageBuffersForSegment[i] == IntPtr.Zero)
                        {
                            Marshal.FreeHGlobal(SegmentImageList[i].SegmentImagePtr);
                        }
                    }
                }
                if (ProcessImageBufferForImage == IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(InpImg);
                }
                if (ProcessImageTemporaryBuffer == IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(TempBuf);
                }
                IxmeZaNetLogger.LogString("OutputAfterProcess", "17");
                return ObjToReturn;
            }
        }

        /// <summary>
        /// This property is the same as OutputAfterProcess but has to be used
        /// after a call to ProcessFast method
        /// </summary>
        public NW_IXMEZA_OutputData OutputAfterFastProcess
        {
            // Each read runs native processing in segment-count-only mode. Only Diag and
            // Segment_Number are filled in. No segment frames or output frame are returned.
            get
            {
                IxmeZaNetLogger.LogString("OutputAfterFastProcess", "1");
                if (FinImg_Input == null) //In the case this method gets executed when FinImg_Input is not properly initialized, it shows an exception
                {
                    throw new Exception("OutputAfterProcess exception: Input parameters are set to null, try setting them again");
                }
                if ((FinImg_Input.SegmentationOption & NW_IXMEZA_SEGMENTATION_OPTIONS.NW_IXMEZA_1000DPI_PRINT_IMAGE_PROCESSING) != 0) //if the image is higher resolution (print image with 1000dpi)
                {
                    //check if the input image size is not exceeding the maximum resolution for print images (5040x5040)
                    if ((FinImg_Input.ImageSizeX > IXMEZA_Globals.MAX_INPUT_SIZE_X_1000) || (FinImg_Input.ImageSizeY > IXMEZA_Globals.MAX_INPUT_SIZE_Y_1000))//If it is higher resolution than allowed, it shows an exception
                    {
                        IxmeZaNetLogger.LogString("OutputAfterFastProcess", "Input ImageSizeX or ImageSizeY, 1000 dpi");
                        throw new Exception("OutputAfterProcess exception: Input ImageSizeX or ImageSizeY exceeds limits, try setting them again");
                    }
                }
                else
                {
                    //check if the input image size is not exceeding the maximum resolution for standard images (2520x2520)
                    if ((FinImg_Input.ImageSizeX > IXMEZA_Globals.MAX_INPUT_SIZE_X_500) || (FinImg_Input.ImageSizeY > IXMEZA_Globals.MAX_INPUT_SIZE_Y_500))
                    {
                        IxmeZaNetLogger.LogString("OutputAfterFastProcess", "Input ImageSizeX or ImageSizeY, 500 dpi");
                        throw new Exception("OutputAfterProcess exception: Input ImageSizeX or ImageSizeY exceeds limits, try setting them again");
                    }
                }
                IxmeZaNetLogger.LogString("OutputAfterFastProcess", "2");
                IntPtr InpImg = IntPtr.Zero; //This pointer will be used in low level code to receive the input image
                if (ProcessImageBufferForImage == IntPtr.Zero) //If there was no buffer provided for the input image, allocate one
                {
                    IxmeZaNetLogger.LogString("OutputAfterFastProcess", "InpImg allocation");
                    InpImg = Marshal.AllocHGlobal(FinImg_Input.ImageFrame.Length);
                }
                else
                {
                    IxmeZaNetLogger.LogString("OutputAfterFastProcess", "InpImg copied");
                    InpImg = ProcessImageBufferForImage;
                }
                    
                    if (InpImg == IntPtr.Zero) //If the allocation failed to allocate a buffer, it shows the exceptuion
                    {
                        IxmeZaNetLogger.LogString("OutputAfterFastProcess", "InpImg null, not enough memory");
                        throw new Exception("OutputAfterFastProcess exception: Not enough memory");
                    }
                    
                IxmeZaNetLogger.LogString("OutputAfterFastProcess", "3");
                Marshal.Copy(FinImg_Input.ImageFrame, 0, InpImg, FinImg_Input.ImageFrame.Length); //At this point the image sent in the imput was copied in unmanaged memory
                IxmeZaNetLogger.LogString("OutputAfterFastProcess", "4");
                IntPtr TempBuf = IntPtr.Zero; //This will be used for the low level temporary buffer
                if (ProcessImageTemporaryBuffer == IntPtr.Zero) //If not buffer was provided by the customer for this purpose, allocate one
                {
                    IxmeZaNetLogger.LogString("OutputAfterFastProcess", "TempBuffer alloc");
                    TempBuf = Marshal.AllocHGlobal(GBTempBuffConstants.IXMEZA_MEMORY_BUFFER_SIZE);
                }
                else //Otherwise copy the customer's address for the buffer defined in a local pointer for use in low level code
                {
                    IxmeZaNetLogger.LogString("OutputAfterFastProcess", "TempBuffer copied");
                    TempBuf = ProcessImageTemporaryBuffer;
                }
 
                    if (TempBuf == IntPtr.Zero) //If the allocation or buffer address copy failed, free the previously allocated memory
                    {
                        IxmeZaNetLogger.LogString("OutputAfterFastProcess", "TempBuffer null, not enough memory");
                        if (ProcessImageBufferForImage == IntPtr.Zero)
                        {
                            Marshal.FreeHGlobal(InpImg);
                        }
                        throw new Exception("OutputAfterFastProcess exception: TempBuffer, Not enough memory"); //And throw an exception
                    }
                    
                IxmeZaNetLogger.LogString("OutputAfterFastProcess", "5");
                // The descriptors get no image buffers here, because the count-only mode does not
                // write segment images.
                IXMEZA_SEGMENT_IMAGE_DESCRIPTOR[] SegmentImageList = new IXMEZA_SEGMENT_IMAGE_DESCRIPTOR[4];  //Allocation of the 4 required image descriptors to allow the segments to be stored

                if (SegmentImageList == null)
                {
                    IxmeZaNetLogger.LogString("OutputAfterFastProcess", "SegmentImageList null, not enough memory");
                    if (ProcessImageBufferForImage == IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(InpImg);
                    }
                    if (ProcessImageTemporaryBuffer == IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(TempBuf);
                    }
                    throw new Exception("OutputAfterFastProcess exception: Not enough memory"); //And throw an exception
                }
                //Add the option for faster processing, only number of segments will be given; the input keeps its own options
                UInt32 FastSegmentationOption = FinImg_Input.SegmentationOption | NW_IXMEZA_SEGMENTATION_OPTIONS.NW_IXMEZA_FAST_PROCESSING_SEGMENT_NUMBER_ONLY;

                IxmeZaNetLogger.LogString("OutputAfterFastProcess", "6");
                UInt32 SegmentNum, DiagnosticCode;
                Int32 ProcessingResult = IXMEZAdll_NetWrapper.IXMEZA_ProcessImage(InpImg,
                    FinImg_Input.ImageSizeX,
                    FinImg_Input.ImageSizeY,
                    FinImg_Input.ImageType,
                    FastSegmentationOption,
                    SegmentImageList, //These will not be used in this case but need not to be null
                    FinImg_Input.SegmentImageSizeX,
                    FinImg_Input.SegmentImageSizeY,
                    out SegmentNum,
                    out DiagnosticCode,
                    null,
                    0,
                    TempBuf,
                    GBTempBuffConstants.IXMEZA_MEMORY_BUFFER_SIZE);
                IxmeZaNetLogger.LogString("OutputAfterFastProcess", "7");

                // Only the image and temporary buffers can be owned by this getter in fast mode,
                // so only those two are released.
                if (ProcessingResult != NW_IXMEZA_ErrorCodes.NW_IXMEZA_NO_ERROR) //If the low level function returned an error, free the previously allocated buffers and throw an exception
                {
                    IxmeZaNetLogger.LogString("OutputAfterFastProcess", "IXMEZA_ProcessImage() returned " + ProcessingResult);
                    if (ProcessImageBufferForImage == IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(InpImg);
                    }
                    
                    if (ProcessImageTemporaryBuffer == IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(TempBuf);
                    }
                    throw new Exception("OutputAfterFastProcess exception: Low level IXMEZA_ProcessImage() function returned " + ProcessingResult); //And throw an exception
                }
                IxmeZaNetLogger.LogString("OutputAfterFastProcess", "8");
                NW_IXMEZA_OutputData ObjToReturn = new NW_IXMEZA_OutputData();
                if (ObjToReturn == null)
                {
                    IxmeZaNetLogger.LogString("OutputAfterFastProcess", "ObjToReturn null, not enough memory");
                    if (ProcessImageBufferForImage == IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(InpImg);
                    }
                    if (ProcessImageTemporaryBuffer == IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(TempBuf);
                    }
                    throw new Exception("OutputAfterFastProcess exception: ObjToReturn null, not enough memory");
                }

                IxmeZaNetLogger.LogString("OutputAfterFastProcess", "9");
                ObjToReturn.Diag = new NW_IXMEZA_SegmentationFailureDiagnostic(DiagnosticCode);
                IxmeZaNetLogger.LogString("OutputAfterFastProcess", "10");
                ObjToReturn.Segment_Number = SegmentNum;
                
                if (ProcessImageBufferForImage == IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(InpImg);
                }
                if (ProcessImageTemporaryBuffer == IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(TempBuf);
                }
                IxmeZaNetLogger.LogString("OutputAfterFastProcess", "11");
                return ObjToReturn;
            }
        }
        /// <summary>
        /// This property has to be used to pass input values to the image
        /// processing algorithm
        /// </summary>
        public NW_IXMEZA_InputData InputToSet
        {
            set
            {
                // A null value is rejected, so once an input is set, FinImg_Input never goes back
                // to null.
                if (null == value)
                {
                    throw new Exception("InputToSet property set exception: value to set cannot be null");
                }
                FinImg_Input = value;
            }
        }
        /// <summary>
        /// This method allocates the memory for the rotation buffer used in the vector 
        /// rotation to speed up the processing for the case of 1000 dpi images
        /// </summary>
        /// <param name="RotationBufferSize">Size of the buffer that will be allocated for the rotation buffer</param>
        public int NW_IXMEZA_SetRotationBuffer1000DPI(UInt32 RotationBufferSize)
        {
            try
            {
                // The cast to Int32 means sizes above Int32.MaxValue become negative and make
                // AllocHGlobal throw. The catch below turns that into a wrapped exception, and the
                // earlier buffer then stays in place.
                IntPtr NewRotationBuffer = Marshal.AllocHGlobal((Int32)RotationBufferSize);
                // Any earlier buffer is freed, so repeated calls replace the buffer rather than
                // stacking them.
                if (IXMEZA_Globals.RotationBuffer1000Dpi != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(IXMEZA_Globals.RotationBuffer1000Dpi);
                }
                IXMEZA_Globals.RotationBuffer1000Dpi = NewRotationBuffer;

                if (IXMEZA_Globals.RotationBuffer1000Dpi == IntPtr.Zero)
                {
                    return NW_IXMEZA_ErrorCodes.NW_IXMEZA_ERROR_NO_MEMORY;
                }
                // The size is recorded and handed to the native library only after the allocation
                // is known to be nonzero.
                IXMEZA_Globals.RotationBufferSize = RotationBufferSize;
                IXMEZAdll_NetWrapper.IXMEZA_SetRotationBuffer1000DPI(IXMEZA_Globals.RotationBuffer1000Dpi, IXMEZA_Globals.RotationBufferSize);
                return NW_IXMEZA_ErrorCodes.NW_IXMEZA_NO_ERROR;
            }
            catch (Exception e)
            {
                // Only the message is kept in the wrapped exception. The original stack trace and
                // inner exception are dropped.
                throw new Exception("NW_IXMEZA_SetRotationBuffer1000DPI exception: " + e.Message);
            }
        }

        /// <summary>
        /// This method frees the allocated rotation buffer
        /// </summary>
        public void NW_IXMEZA_ReleaseRotationBuffer1000DPI()
        {
            try
            {
                if (IXMEZA_Globals.RotationBuffer1000Dpi != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(IXMEZA_Globals.RotationBuffer1000Dpi);
                    // The pointer is reset to zero so that a later Set or Release call does not
                    // free it twice. RotationBufferSize is left unchanged.
                    IXMEZA_Globals.RotationBuffer1000Dpi = IntPtr.Zero;
                }
            }
            catch (Exception e)
            {
                throw new Exception("NW_IXMEZA_ReleaseRotationBuffer1000DPI exception: " + e.Message);
            }            
        }

        /// <summary>
        /// This method can be used to pass internal parameters to the image processing algorithm. 
        /// It is however not recommended, since it requires the knowledge of the meaning of the parameters types to use
        /// </summary>
        /// <param name="ParameterType">Parameter ID (related to the parameter type)</param>
        /// <param name="ParameterValue">Parameter value</param>
        public void NW_IXMEZA_SetInternalParameterValue(Int32 ParameterType, Int32 ParameterValue)
        {
            try
            {            
                IXMEZAdll_NetWrapper.IXMEZA_SetInternalParameterValue(ParameterType, ParameterValue);
            }
            catch (Exception e)
            {
                throw new Exception("IXMEZA_SetInternalParameterValue exception: " + e.Message);
            }            
        }
        /// <summary>
        /// This method is supposed to be used after the Open() method to check that the used debug 
        /// scanner's license is valid. If Open() succeeds, it is it is not needed to be check the license of the 
        /// scanner since it is already verified by the Open() method.
        /// </summary>
        /// <param name="ScannerBasedLicense"> This object will receive the result of the method execution</param>
        /// <returns></returns>
        public static int NW_IXMEZA_GetLicenseInfo(out NW_IXMEZA_LicenseUSBScannerCheck ScannerBasedLicense)
        {
            try
            {                
                // A zeroed struct is passed by ref, and the native call fills in Result and
                // UsbDriverErrorCodeDetail. The native return value is not checked, so success is
                // always reported unless an exception is thrown.
                IXMEZAdll_NetWrapper.IXMEZA_LICENSE_USB_SCANNER_CHECK ScanCheck = new IXMEZAdll_NetWrapper.IXMEZA_LICENSE_USB_SCANNER_CHECK();
                IXMEZAdll_NetWrapper.IXMEZA_GetLicenseInfo(ref ScanCheck);
                ScannerBasedLicense = new NW_IXMEZA_LicenseUSBScannerCheck();
                ScannerBasedLicense.Result = ScanCheck.Result;
                ScannerBasedLicense.UsbDriverErrorCodeDetail = ScanCheck.UsbDriverErrorCodeDetail;
                return NW_IXMEZA_ErrorCodes.NW_IXMEZA_NO_ERROR;
            }
            catch (Exception e)
            {
                // The out parameter must be assigned before throwing, so it is set to null on
                // failure.
                ScannerBasedLicense = null;
                throw new Exception("IXMEZA_GetLicenseInfo exception: " + e.Message);
            }            
        }
        /// <summary>
        /// This method can be used to obtain a code of the missing part of the
        /// delta core position for the case where none of the available ones were
        /// found in the segment
        /// </summary>
        /// <param name="SegmentIndex">Index of the segment from which to extract the delta number</param>
        /// <param name="MissingDeltaNumber">This parameter returns the number of area where the delta core is expected
        /// </param>
        /// <param name="MissingDeltaMask">This parameter will return codes of the missing delta areas
        /// </param>
        /// <returns>This method returns NW_IXMEZA_ERROR_NO_ERROR in the case the parameters requested are retrieved successfully
        /// It returns NW_IXMEZA_PARAMETER_APPLICABILITY_ERROR if the requested parameter is not applicable to the
        /// passed segment type (fingerprint or palmprint)
        /// </returns>
        public static int NW_IXMEZA_GetMissingDeltaNumber(Int32 SegmentIndex, out Int32 MissingDeltaNumber, out UInt32 MissingDeltaMask)
        {
            try
            {
                // The sentinel values are overwritten by the native out parameters. They are
                // assigned first only because C# requires out parameters to be set on every path.
                MissingDeltaNumber = -1;
                MissingDeltaMask = 0;
                return IXMEZAdll_NetWrapper.IXMEZA_GetMissingDeltaNumber(SegmentIndex, out MissingDeltaNumber, out MissingDeltaMask);
            }
            catch (Exception e)
            {
                throw new Exception("NW_IXMEZA_GetMissingDeltaNumber exception: " + e.Message);
            }
        }
        /// <summary>
        /// This method returns the percent filling of the input fingerprint, computed in 
        /// the upper corners of the fingerprint segmentation box 
        /// </summary>
        /// <param name="LeftTopCornerFillingPercent">This parameter will return the fingerprint filling percent in 
        /// the top left corner of the segmented fingerprint
        /// </param>
        /// <param name="RightTopCornerFillingPercent">This parameter will return the fingerprint filling percent in 
        /// the top right corner of the segmented fingerprint
        /// </param>
        /// <returns>This method returns NW_IXMEZA_ERROR_NO_ERROR in the case the parameters requested are retrieved successfully.
        /// It returns NW_IXMEZA_PARAMETER_APPLICABILITY_ERROR if the requested parameter is not applicable to the
        /// passed segment type (fingerprint or palmprint)
        /// </returns>
        public static int IXMEZA_GetRolledFingerprintTopCornerFillingPercent (out Int32 LeftTopCornerFillingPercent, out Int32 RightTopCornerFillingPercent)
{
            try
            {
                // -1 marks "not set", in case the native call throws before writing.
                LeftTopCornerFillingPercent = -1;
                RightTopCornerFillingPercent = -1;
                return IXMEZAdll_NetWrapper.IXMEZA_GetRolledFingerprintTopCornerFillingPercent(out LeftTopCornerFillingPercent, out RightTopCornerFillingPercent);
            }
            catch (Exception e)
            {
                throw new Exception("IXMEZA_GetRolledFingerprintTopCornerFillingPercent exception: " + e.Message);
            }            
        }
        /// <summary>
        /// This method returns the bounding box and completeness of medial and proximal joints of a specific finger in a supposedly 
        /// full fingerprint chart. This method is applicable inly to IXMEZA_FULL_FINGER_CHART
        /// </summary>
        /// <param name="FingerIndex">The input parameter to specify the index of the finger which is to be checked. Here 0
        /// corresponds to the right little finger and 9 to the left little finger (in SLAP as well as in full fingerprint charts)</param>
        /// <param name="MedialJoint_BoundingBoxL">This parameter returns the left coordinate of the bounding box of the medial finger joint of the input finger within the full fingerprint chart</param>
        /// <param name="MedialJoint_BoundingBoxR">This parameter returns the right coordinate of the bounding box of the medial finger joint of the input finger within the full fingerprint chart</param>
        /// <param name="MedialJoint_BoundingBoxT">This parameter returns the top coordinate of the bounding box of the medial finger joint of the input finger within the full fingerprint chart</param>
        /// <param name="MedialJoint_BoundingBoxB">This parameter returns the bottom coordinate of the bounding box of the medial finger joint of the input finger within the full fingerprint chart</param>
        /// <param name="MedialJoint_Completeness">This parameter returns the completeness of the imaged area of the medial finger joint of the input finger within the full fingerprint chart</param>
        /// <param name="ProximalJoint_BoundingBoxL">This parameter returns the left coordinate of the bounding box of the proximal finger joint of the input finger within the full fingerprint chart</param>
        /// <param name="ProximalJoint_BoundingBoxR">This parameter returns the right coordinate of the bounding box of the proximal finger joint of the input finger within the full fingerprint chart</param>
        /// <param name="ProximalJoint_BoundingBoxT">This parameter returns the top coordinate of the bounding box of the proximal finger joint of the input finger within the full fingerprint chart</param>
        /// <param name="ProximalJoint_BoundingBoxB">This parameter returns the bottom coordinate of the bounding box of the proximal finger joint of the input finger within the full fingerprint chart</param>
        /// <param name="ProximalJoint_Completeness">This parameter returns the completeness of the imaged area of the proximal finger joint of the input finger within the full fingerprint chart</param>
        /// <returns>This method returns NW_IXMEZA_ERROR_NO_ERROR in the case the parameters requested are retrieved successfully </returns>
        public static int IXMEZA_GetFullFingerMedialProximalJointBoundingBox(Int32 FingerIndex, out Int32 MedialJoint_BoundingBoxL, out Int32 MedialJoint_BoundingBoxR, out Int32 MedialJoint_BoundingBoxT, out Int32 MedialJoint_BoundingBoxB,
            out Int32 MedialJoint_Completeness, out Int32 ProximalJoint_BoundingBoxL, out Int32 ProximalJoint_BoundingBoxR, out Int32 ProximalJoint_BoundingBoxT, out Int32 ProximalJoint_BoundingBoxB, out Int32 ProximalJoint_Completeness)
        {
            try
            {
                // Every out parameter gets -1 first, to satisfy definite assignment on the path
                // through the catch block.
                MedialJoint_BoundingBoxL = -1;
                MedialJoint_BoundingBoxR = -1;
                MedialJoint_BoundingBoxT = -1;
                MedialJoint_BoundingBoxB = -1;
                MedialJoint_Completeness = -1;
                ProximalJoint_BoundingBoxL = -1;
                ProximalJoint_BoundingBoxR = -1;
                ProximalJoint_BoundingBoxT = -1;
                ProximalJoint_BoundingBoxB = -1;
                ProximalJoint_Completeness = -1;

                return IXMEZAdll_NetWrapper.IXMEZA_GetFullFingerMedialProximalJointBoundingBox(
                    FingerIndex, out MedialJoint_BoundingBoxL, out MedialJoint_BoundingBoxR, out MedialJoint_BoundingBoxT, out MedialJoint_BoundingBoxB,
                    out MedialJoint_Completeness, out ProximalJoint_BoundingBoxL, out ProximalJoint_BoundingBoxR, out ProximalJoint_BoundingBoxT, out ProximalJoint_BoundingBoxB, out ProximalJoint_Completeness);
            }
            catch (Exception e)
            {
                throw new Exception("IXMEZA_GetFullFingerMedialProximalJointBoundingBox exception: " + e.Message);
            }            
        }
        /// <summary>
        /// This method returns the bounding box of the interdigital area of a palmprint
        /// </summary>
        /// <param name="BoundingBoxL">This parameter returns the left coordinate of the bounding box of the inteddigital area within the palmprint</param>
        /// <param name="BoundingBoxR">This parameter returns the right coordinate of the bounding box of the inteddigital area within the palmprint</param>
        /// <param name="BoundingBoxT">This parameter returns the top coordinate of the bounding box of the inteddigital area within the palmprint</param>
        /// <param name="BoundingBoxB">This parameter returns the bottom coordinate of the bounding box of the inteddigital area within the palmprint</param>
        /// <param name="Completeness">This parameter returns the completeness of the imaged area compared to the full inteddigital area within the palmprint</param>
        /// <param name="Quality">This parameter returns the quality of extracted ridge details within the palmprint</param>
        /// <returns>This method returns NW_IXMEZA_ERROR_NO_ERROR in the case the parameters requested are retrieved successfully.
        /// It returns NW_IXMEZA_PARAMETER_APPLICABILITY_ERROR if the requested parameter is not applicable to the
        /// passed segment type (fingerprint or palmprint).
        /// </returns>
        public static int IXMEZA_GetPalmPrintInterdigitalAreaBoundingBox(out Int32 BoundingBoxL, out Int32 BoundingBoxR, out Int32 BoundingBoxT, out Int32 BoundingBoxB, out Int32 Completeness, out Int32 Quality)
        {
            try
            {
                // The defaults of -1 apply only to the exception path. On return, the native call
                // has written all six values.
                BoundingBoxL = -1;
                BoundingBoxR = -1;
                BoundingBoxT = -1;
                BoundingBoxB = -1;
                Completeness = -1;
                Quality = -1;

                return IXMEZAdll_NetWrapper.IXMEZA_GetPalmPrintInterdigitalAreaBoundingBox(out BoundingBoxL, out BoundingBoxR, out BoundingBoxT, out BoundingBoxB, out Completeness, out Quality);
            }
            catch (Exception e)
            {
                throw new Exception("IXMEZA_GetPalmPrintInterdigitalAreaBoundingBox exception: " + e.Message);
            }            
        }
        /// <summary>
        /// This method returns the bounding box of the upper phalanges area of a palmprint
        /// </summary>
        /// <param name="BoundingBoxL">This parameter returns the left coordinate of the bounding box of the upper phalanges area within the palmprint</param>
        /// <param name="BoundingBoxR">This parameter returns the right coordinate of the bounding box of the upper phalanges area within the palmprint</param>
        /// <param name="BoundingBoxT">This parameter returns the top coordinate of the bounding box of the upper phalanges area within the palmprint</param>
        /// <param name="BoundingBoxB">This parameter returns the bottom coordinate of the bounding box of the upper phalanges area within the palmprint</param>
        /// <param name="Completeness">This parameter returns the completeness of the imaged area compared to the full upper phalanges area within the palmprint</param>
        /// <param name="Quality">This parameter returns the quality of extracted ridge details within the palmprint</param>
        /// <returns>This method returns NW_IXMEZA_ERROR_NO_ERROR in the case the parameters requested are retrieved successfully.
        /// It returns NW_IXMEZA_PARAMETER_APPLICABILITY_ERROR if the requested parameter is not applicable to the
        /// passed segment type (fingerprint or palmprint).
        /// </returns>
        public static int IXMEZA_GetUpperPalmFingerPhalangesBoundingBox(out Int32 BoundingBoxL, out Int32 BoundingBoxR, out Int32 BoundingBoxT, out Int32 BoundingBoxB, out Int32 Completeness, out Int32 Quality)
        {
            try
            {
                // These are the same -1 placeholders used by the other palm-print query.
                BoundingBoxL = -1;
                BoundingBoxR = -1;
                BoundingBoxT = -1;
                BoundingBoxB = -1;
                Completeness = -1;
                Quality = -1;

                return IXMEZAdll_NetWrapper.IXMEZA_GetUpperPalmFingerPhalangesBoundingBox(out BoundingBoxL, out BoundingBoxR, out BoundingBoxT, out BoundingBoxB, out Completeness, out Quality);
            }
            catch (Exception e)
            {
                throw new Exception("IXMEZA_GetUpperPalmFingerPhalangesBoundingBox exception: " + e.Message);
            }            
        }
    }
}
