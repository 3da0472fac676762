using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using AN2K_NET_WRAPPER;

namespace PelteLio
{
    /// <summary>
    /// P/Invoke declarations for IXMEZA.dll, internal so callers go through the public wrapper
    /// classes.
    /// </summary>
    internal class IXMEZAdll_NetWrapper
    {
		/// <summary>
		/// Structure to report USB Scanner check for the CalviNex customer supplied license.
		/// </summary>
		public struct IXMEZA_LICENSE_USB_SCANNER_CHECK
		{
			/// <summary>
			/// 1 if the customer has a valid software license and CalviNex FingerPrint USB Scanner has been detected. 0 if either the software license is not valid or the CalviNex FingerPrint USB Scanner is not detected.
			/// </summary>
			public Int32 Result;
			/// <summary>
			/// Diagnostic specific to failure to detect CalviNex FingerPrint USB scanners. 0 if no USB errors ; 1 USB driver error ; 2 CalviNex FingerPrint USB scanner not detected by USB driver.
			/// </summary>
			public UInt32 UsbDriverErrorCodeDetail;
		};

		/// <summary>
		/// The native side keeps this pointer after the call, so the buffer must stay allocated and
		/// must not move for as long as 1000 dpi processing is used; IXMEZA_Globals holds it for
		/// that reason.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("IXMEZA.dll")]
		public static extern void IXMEZA_SetRotationBuffer1000DPI(
				IntPtr RotationBuffer,
				UInt32 RotationBufferSize
				);
		
		/// <summary>
		/// IXMEZA_Slap4_MissingFingers.
		/// PURPOSE: This function allows to define the finger missing from the slap job to segment and enhance. This function needs to be call only when required to overwrite the default external paramters related to fin id specified into the input image.
		/// </summary>
		/// <param name="MissingFingerMask">Packed bit mask indicating finger that should be generated as black frame. Bit 0 : index finger Bit 1 : middle finger Bit 2 : ring finger Bit 3 : littel finger</param>
		[System.Runtime.InteropServices.DllImport("IXMEZA.dll")]
		public static extern void IXMEZA_Slap4_MissingFingers(
				Byte MissingFingerMask
				);

		/// <summary>
		/// IXMEZA_ProcessImage.
		/// PURPOSE: This routine allows to process a print image file to obtain single finger print images (segmentation). It allows to deal with the most typical print types that could be fulfilled during a print acquisition session: - up to four-fingers slap of the right or of the left hand - thumb slap (two or four fingers) - 10-print or 2-print prints
		/// </summary>
		/// <param name="InputImage">Buffer uncompressed image.</param>
		/// <param name="InputSizeX">Horizontal size of the input image.</param>
		/// <param name="InputSizeY">Vertical size of the input image.</param>
		/// <param name="InputImageType">Images type identifier (slap4, thumb4, flat single finger, rolled tip, ...).</param>
		/// <param name="ImageProcessingOption">Packed bit mask constraining the routine during its operation: - IXMEZA_HALO_LATENT_ELIMINATION = bit 0: activate the halo latent removal correction algortihm. - IXMEZA_SEGMENT_VERTICAL_ROTATION = bit 1: if set print is processed by algorithm considering the finger direction on the platen with the main print direction along the vertical (rolled print). if not set the print is processed considering main finger print direction along the horizontal (flat print). - IXMEZA_PALM_PRINT_IMAGE_DELETE_FINGER_SEGMENTS = bit 2 (not relevant to footprints) Define if routine should consider image print as a palm print (More specifically as a handprint). Flat impression shall be segmented as flat finger impression. - IXMEZA_PALM_PRINT_IMAGE_QUALITY_CALCULATION = bit 3. Implies IXMEZA_PALM_PRINT_IMAGE_DELETE_FINGER_SEGMENTS. Do not apply to footprint. - IXMEZA_1000DPI_PRINT_IMAGE_PROCESSING = bit 4. assume print image resolution is twice 500 dpi default value. - IXMEZA_FAST_PROCESSING_SEGMENT_NUMBER_ONLY = bit 5. Do not apply to footprint. Do not apply to Palm print. Do not apply to single finger. work only on slap4, thumbs flat, single finger export 3 segment centered on thredhold 128 GFR format not activated. No other services allowed, in this mode required for fast access Segment number resulting of image processing processing. Do not apply to footprint. - IXMEZA_DISABLE_LEFT_RIGHT_HAND_MIXUP_CHECK = bit 6. Activate a verification step to detect wether left and right handprint has been presented in the reverse order. - IXMEZA_FAST_PROCESSING_PRELIMINARY_DATA = bit 7: defines a fast processing mode where: - the finger id is assumed to be unknown (all segment are assumed to originate from left middle, the most typical. Do not apply to footprint. Do not apply to Palm print. Do not apply to single finger. subject to normal mode optimization work only on slap4, thumbs flat, single finger Segment image safely built on finger location. Low resolution GFR blank. of the end application configuration. The following services are not relevant.
		/// - IXMEZA_ALLOW_INCOMPLETE_SLAP_SEGMENTS_DATA_GENERATION= bit 8: in speed optimize mode it activate the segmentation of all the finger in slap, including the one that are not completely processed (case 4 finger slap while some of them are missing from the input buffer). if not activated, incomplete slap will not be segmented. the print type stores in the detailed segment data may not match with the real print type.
		/// - IXMEZA_REFINE_DRY_FINGERPRINT_IMAGE = bit 9: considers a dry fingerprint image refinement step
		/// - IXMEZA_REFINE_WET_FINGERPRINT_IMAGE = bit 10: considers a wet fingerprint image refinement step
		/// - IXMEZA_REFINE_FINGERPRINT_CONTRAST_AND_CLEAN_BACKGROUND = bit 11: considers a contrast and background refinement step
		/// - IXMEZA_REFINE_DRY_FINGERPRINT_IMAGE_AGE_CREASES_UNTOUCHED = bit 12: improve the refinement effect for old fingerprints
		/// - IXMEZA_PAPER_CARD_INK_PRINT = bit 13: not used
		/// - IXMEZA_JOINT_FINGER_IS_THUMB = bit 14: perform the check of missing joints for thumb pass as input of IXMEZA_ProcessImage function
		/// - IXMEZA_SEGMENT_IMAGE_AS_BOUNDING_BOX = bit 15: segmented fingers are generated as a bounding box (with oversampling of a factor 1.5)
		/// </param>
		/// <param name="SegmentImageList">[input/output] Buffer where the segmented images and the detailed information are stored. If set as null nothing is stored while the function is fully performed. Store the segmented/processed images and correspoding data computed by the function (must be pre allocated by the MML, see definition in the current header). This argument maybe set as NULL when performing speed optimized segmentation (to get only segmented finger number)</param>
		/// <param name="SegmentImageSizeX">Horizontal size of the buffer frames in the segmented image list. See table below for sizes Segment image selection sizes See IXMEZA_SEGMENT_IMAGE_DESCRIPTOR.FRAME for frames generated</param>
		/// <param name="SegmentImageSizeY">Vertical size of the buffer frames in the segmented image list. See table below for sizes Segment image selection sizes See IXMEZA_SEGMENT_IMAGE_DESCRIPTOR.FRAME for frames generated</param>
		/// <param name="DetectedSegmentImageNumber">Segment number resulting of image processing processing. Store the number of segmented finger effectively stored in the structure pointed by the SegmentImageList argument</param>
		/// <param name="DetectionFailureDiagnostic">[output] Word where different possible failures in the input print data configuration are reported (if the input print image was supplying wrong finger data configuration) = 0 if no problem detected = bit 0 : left hand right hand mix up = bit 1 : incomplete slap = bit 2 : messed up detection ( less than four segment in a slap4)</param>
		/// <param name="ExternalInfoList">[input/output].Information on external info/mm2 for processed finger prints External information List used: - as an input: specify fingers involved in the specific print type pass in input. Allows them to select the mm2 to use. - as an output: communicates external info required for correct segmentation and tranformation of the single finger image that the function was generating. (in case the input print was missing some external info (as externalInfolist or mm2list) these will be returned here. This argument may be null if only the segmented image list is required. Absolutely recommended in order to exploit most of the algorithms features.</param>
		/// <param name="ExternalInfoListSize">size of list pointed by ExternalInfoList. Must be at least Segment_Number</param>
		/// <param name="TempBuffer">temporary data used by segmentation algorithm. Allow reuse of temporary memory set by MML. Must point either to a memory buffer with minimum size as defined by the type with units above. or NULL</param>
		/// <param name="TempBufferSize">size of TempBuffer buffer (can not be 0 if TemBuffer is not NULL)</param>
		/// <returns>NO_ERROR if no error. err code if a warning or a serious error reported.</returns>
		[System.Runtime.InteropServices.DllImport("IXMEZA.dll")]
		public static extern int IXMEZA_ProcessImage(
				IntPtr InputImage,
				UInt32 InputSizeX,
				UInt32 InputSizeY,
				UInt32 InputImageType,
				UInt32 ImageProcessingOption,
				[In, Out]IXMEZA_SEGMENT_IMAGE_DESCRIPTOR[] SegmentImageList,
				UInt32 SegmentImageSizeX,
				UInt32 SegmentImageSizeY,
				out UInt32 DetectedSegmentImageNumber,
				out UInt32 DetectionFailureDiagnostic,
				[In, Out]IXMEZA_SEGMENT_IMAGE_EXTERNAL_INFO[] ExternalInfoList,
				UInt32 ExternalInfoListSize,
				IntPtr TempBuffer,
				UInt32 TempBufferSize
				);

        /// <summary>
        /// IXMEZA_GetFingerprintCounter.
        /// </summary>
        /// <returns>Returns the number of project-wise finger print id produced so far (i.e. after starting the software initialization, allows certain high level projet to count the number of fingers printed.</returns>
        [System.Runtime.InteropServices.DllImport("IXMEZA.dll")]
        public static extern Int32 IXMEZA_GetFingerprintCounter();


        /// <summary>
        /// IXMEZA_CheckFingerRotation180Degree
        /// the function checks if the finger should be rotated of 180 degrees to have the central fingerprint joint pointing upward
        /// This shouldn't be used with the following image types.
        ///      IXMEZA_INPUT_IMAGE_TYPE_RIGHT_HAND_HALF_PALM
        ///      IXMEZA_INPUT_IMAGE_TYPE_LEFT_HAND_HALF_PALM
        /// </summary>
        /// <param name="Probability">[out]range from -100 to 100: The sign is relative to the joint direction (sign plus), loop direction (sign minus)</param>
        /// <param name="PatternDiagnostic">[out]set to 1 if algorithm can't make a sure decision or the input image is of type paLM. Set to 0 if result and probability are normal.</param>
        [System.Runtime.InteropServices.DllImport("IXMEZA.dll")]
        public static extern void IXMEZA_CheckFingerRotation180Degree(
                out Int32 Probability,
                out Byte PatternDiagnostic
                );

        /// <summary>
        ///IXMEZA_SetInternalParameterValue.
        /// </summary>
        /// <param name="ParameterType">[in] ID of data type IXMEZA_PMT_MIN_SEGMENT_DRY_QUALITY: internal support that will reject any segment below the histo equalize quality value. The parameter type ID is IXMEZA_PMT_MIN_SEGMENT_DRY_QUALITY. The parameter values is an integer is a range from 0 up to 100.</param>
        /// <param name="ParameterValue">[in] ID of data type IXMEZA_PMT_MIN_SEGMENT_DRY_QUALITY: internal support that will reject any segment below the histo equalize quality value. The parameter type ID is IXMEZA_PMT_MIN_SEGMENT_DRY_QUALITY. The parameter values is an integer is a range from 0 up to 100.</param>
        [System.Runtime.InteropServices.DllImport("IXMEZA.dll")]
        public static extern void IXMEZA_SetInternalParameterValue(Int32 ParameterType,
                                                                     Int32 ParameterValue);
		
		/// <summary>
		/// IXMEZA_GetLicenseInfo.
		/// PURPOSE: to check the existence of a software license and of a USB scanner.
		/// </summary>
		/// <param name="ScannerBasedLicense">[in/out]The data arguments stores the license check output. refer to IXMEZA_LICENSE_USB_SCANNER_CHECK</param>
		[System.Runtime.InteropServices.DllImport("IXMEZA.dll")]
		public static extern void IXMEZA_GetLicenseInfo(ref IXMEZAdll_NetWrapper.IXMEZA_LICENSE_USB_SCANNER_CHECK ScannerBasedLicense);

        /// <summary>
        /// IXMEZA_GetMissingDeltaNumber.
        /// PURPOSE: Get the number of available segmentation wing delta with regarding to the segment require size. Since slap4 contains only 4 deltas the algorithm can be required to locate up to 2 additional deltas as the inter digital area. This fucntion is used after a segmentation to let the high level layer discover where the delta are located.
        /// NOTE: Only applicable to a slap4, flat or rolled print.
        /// </summary>
        /// <param name="SegmentIndex">[input] Segmentation index. Index of the segment in the output array.</param>
        /// <param name="MissingDeltaNumber">[output]Number of deltas. 0 meaning one delta located in the center ot the segment. 1 one missing at each side of the segment (input index is required as in input to check wether the deltas are left or right). 2 two missing deltas at each side of the input segmentation index.</param>
        /// <param name="MissingDeltaMask">[output] packed mask 0x01 : Missing delta left (if present both bit0 and bit1 are set). 0x02 : Missing delta right (if present both bit0 and bit1 are set). 0x04 : unknow position delta (if delats is at center of the segment, this bit is set). In the two deltas and 0 delta cases the function deducts automatically which delta to discard from the segment.</param>
        /// <returns>0 if no additional deltas are necessary. 1 if 1 additional delta is requested. 2 if 2 additional deltas are requested. Funciton can return 1 and return masj type 0x03 meaning that 1 out of the 2 delta segments is located at the center of the selection.</returns>
        [System.Runtime.InteropServices.DllImport("IXMEZA.dll")]
        public static extern Int32 IXMEZA_GetMissingDeltaNumber(Int32 SegmentIndex,
                                                                  out Int32 MissingDeltaNumber,
                                                                  out UInt32 MissingDeltaMask);

        /// <summary>
        /// IXMEZA_GetRolledFingerprintTopCornerFillingPercent
        /// </summary>
        /// <param name="LeftTopCornerFillingPercent">[out]returned value 100 fill, 0 empty</param>
        /// <param name="RightTopCornerFillingPercent">[out]returned value 100 fill, 0 empty</param>
        /// <returns>0</returns>
        [System.Runtime.InteropServices.DllImport("IXMEZA.dll")]
        public static extern Int32 IXMEZA_GetRolledFingerprintTopCornerFillingPercent(
                out Int32 LeftTopCornerFillingPercent,
        	    out Int32 RightTopCornerFillingPercent
        );

        /// <summary>
        /// IXMEZA_GetFullFingerMedialProximalJointBoundingBox
        /// </summary>
        /// <param name="FingerIndex">[in]Index of the finger for which data is requested. (0..3 slap 4; 0..1 thumb;single value for one finger)</param>
        /// <param name="MedialJoint_BoundingBoxL">[out]Left of the medial joint bounding box in pixel.</param>
        /// <param name="MedialJoint_BoundingBoxR">[out]Right of the medial joint bounding box in pixel.</param>
        /// <param name="MedialJoint_BoundingBoxT">[out]Top of the medial joint bounding box in pixel.</param>
        /// <param name="MedialJoint_BoundingBoxB">[out]Bottom of the medial joint bounding box in pixel</param>
        /// <param name="MedialJoint_Completeness">[out]Quality of the segment containing the medial joint in [%]. In percent option 0 sets the value to 100[%] if the joint is visible and 0 if the joint is hard to see. 1 value between 0 and 100 indicates high clarity and 100 very poor clarity. If 0 is returned, the joint was not found at all.</param>
        /// <param name="ProximalJoint_BoundingBoxL">[out]Left of the proximal joint bounding box in pixel.</param>
        /// <param name="ProximalJoint_BoundingBoxR">[out]Right of the proximal joint bounding box in pixel.</param>
        /// <param name="ProximalJoint_BoundingBoxT">[out]Top of the proximal joint bounding box in pixel.</param>
        /// <param name="ProximalJoint_BoundingBoxB">[output]Bottom of the proximal joint bounding box in pixel</param>
        /// <param name="ProximalJoint_Completeness">[out]Quality of the segment containing the proximal joint in [%]. In percent option 0 sets the value to 100[%] if the joint is visible and 0 if the joint is hard to see. 1 value between 0 and 100 indicates high clarity and 100 very poor clarity. If 0 is returned, the joint was not found at all..</param>
        /// <returns>Boudning box of the fully reconstructed fingerprint: Left of the bounding box of the reconstructed fingerprint image in pixel.</returns>
        [System.Runtime.InteropServices.DllImport("IXMEZA.dll")]
        public static extern Int32 IXMEZA_GetFullFingerMedialProximalJointBoundingBox(
	            Int32 FingerIndex,
	            out Int32 MedialJoint_BoundingBoxL,
	            out Int32 MedialJoint_BoundingBoxR,
	            out Int32 MedialJoint_BoundingBoxT,
	            out Int32 MedialJoint_BoundingBoxB,
	            out Int32 MedialJoint_Completeness,
	            out Int32 ProximalJoint_BoundingBoxL,
	            out Int32 ProximalJoint_BoundingBoxR,
	            out Int32 ProximalJoint_BoundingBoxT,
	            out Int32 ProximalJoint_BoundingBoxB,
	            out Int32 ProximalJoint_Completeness
        );

        /// <summary>
        /// IXMEZA_GetPalmPrintInterdigitalAreaBoundingBox
        /// </summary>
        /// <param name="BoundingBoxL">[out]Left of the bounding box of the interdigital area in pixel. Return 0 if the interdigital area is not defined.</param>
        /// <param name="BoundingBoxR">[out]Right of the bounding box of the interdigital area in pixel.</param>
        /// <param name="BoundingBoxT">[out]Top of the bounding box of the interdigital area in pixel.</param>
        /// <param name="BoundingBoxB">[out]Bottom of the bounding box of the interdigital area in pixel</param>
        /// <param name="Completeness">[out]Completeness of the interdigital segment in pixel. Value between 0 and 100 [%]. 0 if the interdigital area is not defined.</param>
        /// <param name="Quality">[out]Quality of the interdigital segment. Value between 0 and 100 [%]. 0 if the interdigital area is not defined.</param>
        /// <returns>
        /// 1 if error detected: In this case the interdigital area is not defined. 
        /// 0 if no error.
        /// </returns>
        [System.Runtime.InteropServices.DllImport("IXMEZA.dll")]
        public static extern Int32 IXMEZA_GetPalmPrintInterdigitalAreaBoundingBox(
	            out Int32 BoundingBoxL,
		        out Int32 BoundingBoxR,
		        out Int32 BoundingBoxT,
		        out Int32 BoundingBoxB,
		        out Int32 Completeness,
		        out Int32 Quality
        );

        /// <summary>
        /// IXMEZA_GetUpperPalmFingerPhalangesBoundingBox
        /// Gets the upper fingers bounding box for a palm print (only 15% of the middle area of the palm print is taken into account).
        /// </summary>
        /// <param name="BoundingBoxL">[out]Left of the bounding box of the upper fingers in pixel.</param>
        /// <param name="BoundingBoxR">[out]Right of the bounding box of the upper fingers in pixel.</param>
        /// <param name="BoundingBoxT">[out]Top of the bounding box of the upper fingers in pixel.</param>
        /// <param name="BoundingBoxB">[out]Bottom of the bounding box of the interdigital area in pixel</param>
        /// <param name="Completeness">[out]Completeness of the interdigital segment in pixel. Value between 0 and 100 [%]. 0 if the interdigital area is not defined.</param>
        /// <param name="Quality">[out]Quality of the interdigital segment. Value between 0 and 100 [%]. 0 if the interdigital area is not defined.</param>
        /// <returns>
        /// 1 if error detected: In this case the interdigital area is not defined. 
        /// 0 if no error.
        /// </returns>
        [System.Runtime.InteropServices.DllImport("IXMEZA.dll")]
        public static extern Int32 IXMEZA_GetUpperPalmFingerPhalangesBoundingBox(
                out Int32 BoundingBoxL,
                out Int32 BoundingBoxR,
                out Int32 BoundingBoxT,
                out Int32 BoundingBoxB,
                out Int32 Completeness,
                out Int32 Quality
        );

	}
}
