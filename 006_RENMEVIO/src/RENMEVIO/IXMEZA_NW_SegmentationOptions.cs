using System;
using System.Linq;

namespace RENMEVIO
{
    /// <summary>
    /// Defines the list of available segmentation options.
    /// </summary>
    public class NW_IXMEZA_SEGMENTATION_OPTIONS
    {
	    /// <summary>
        /// Activate the halo latent removal correction algortihm. Allows finger print latent removal.
	    /// </summary>
	    public static uint NW_IXMEZA_HALO_LATENT_ELIMINATION = 0x00000001;

	    /// <summary>
        /// Option to process rolled prints. Specify rolled print type (only unit in the natural vertical position will work properly when specifying this option).
	    /// </summary>
	    public static uint NW_IXMEZA_SEGMENT_VERTICAL_ROTATION = 0x00000002;
	
	    /// <summary>
        /// Option is required to launch segmentation on the palm print (the right part of the palm is visible and connexed to the hand).
	    /// </summary>
	    public static uint NW_IXMEZA_PALM_PRINT_IMAGE_DELETE_FINGER_SEGMENTS = 0x00000004;

	    /// <summary>
        /// Calculates the quality of a palm print image. Implies NW_IXMEZA_PALM_PRINT_IMAGE_DELETE_FINGER_SEGMENTS.
	    /// </summary>
	    public static uint NW_IXMEZA_PALM_PRINT_IMAGE_QUALITY_CALCULATION = 0x00000008;

	    /// <summary>
        /// Assumes the print image resolution is 1000 dpi, twice the 500 dpi default value.
	    /// </summary>
	    public static uint NW_IXMEZA_1000DPI_PRINT_IMAGE_PROCESSING = 0x00000010;

	    /// <summary>
        /// Fast processing mode that only computes the number of segments.
        /// Works only on slap4, flat thumbs and single finger; does not apply to palm prints or footprints.
	    /// </summary>
	    public static uint NW_IXMEZA_FAST_PROCESSING_SEGMENT_NUMBER_ONLY = 0x00000020;

	    /// <summary>
        /// Activate a verification step to detect whether left and right handprint has been presented in the reverse order. Useful to activate processing of l-hand and r-hand prints in the input buffer in a reverse order to check the segmentation.
	    /// </summary>
	    public static uint NW_IXMEZA_DISABLE_LEFT_RIGHT_HAND_MIXUP_CHECK = 0x00000040;
	
	    /// <summary>
        /// Fast processing mode where the finger id is assumed to be unknown (all segment are assumed to originate from left middle, the most typical).
	    /// </summary>
	    public static uint NW_IXMEZA_FAST_PROCESSING_PRELIMINARY_SEGMENT_DATA = 0x00000080;

	    /// <summary>
        /// In speed optimized mode, segments all the fingers in a slap, including those not completely processed (when only one or two or three fingers are available). If not set, incomplete slaps are not segmented.
	    /// </summary>
	    public static uint NW_IXMEZA_ALLOW_INCOMPLETE_SLAP_SEGMENTS_DATA_GENERATION = 0x00000100;

        /// <summary>
        /// Specify dry fingerprint refinement. Optimized for flat, rolled fingerprints, rolled thenal and rolled tips. 
        /// This option can be used with the NW_IXMEZA.REFINE_DRY_FINGERPRINT_IMAGE_AGE_CREASES_UNTOUCHED option on 
        /// old dry fingerprints to preserve creases.
        /// </summary>
        public static uint NW_IXMEZA_REFINE_DRY_FINGERPRINT_IMAGE         = 0x00000200;

        /// <summary>
        /// Considers a wet fingerprint image refinement step.
        /// </summary>
        public static uint NW_IXMEZA_REFINE_WET_FINGERPRINT_IMAGE         = 0x00000400;

        /// <summary>
        /// Considers a contrast and background refinement step.
        /// </summary>
        public static uint NW_IXMEZA_REFINE_FINGERPRINT_CONTRAST_AND_CLEAN_BACKGROUND = 0x00000800;

        /// <summary>
        /// Used in conjunction with the NW_IXMEZA_REFINE_DRY_FINGERPRINT_IMAGE to improve the refinement of old fingerprints, leaving age creases untouched.
        /// </summary>
        public static uint NW_IXMEZA_REFINE_DRY_FINGERPRINT_IMAGE_AGE_CREASES_UNTOUCHED = 0x00001000;

        /// <summary>
        /// Paper card ink print option. Not used.
        /// </summary>
        public static uint NW_IXMEZA_PAPER_CARD_INK_PRINT = 0x00002000;

        /// <summary>
        /// Perform the check of missing joints for thumb pass as input of IXMEZA_ProcessImage function.
        /// </summary>
        public static uint NW_IXMEZA_JOINT_FINGER_IS_THUMB = 0x00004000;

        /// <summary>
        /// If set the segmented images generated will be a verticalized bounding box surrounding the processed region, otherwise are verticalized segmented images keeping inclination and saw-tooth style edges.
        /// </summary>
        public static uint NW_IXMEZA_SEGMENT_IMAGE_AS_BOUNDING_BOX = 0x00008000;

    }

    /// <summary>
    /// Bit masks for missing fingers in slap 4. Used as an input for the IXMEZA_Slap4_MissingFingers().
    /// </summary>
    public class NW_IXMEZA_MISSING_FINGER_SLAP4
    {
        /// <summary>
        /// Bits may be OR-ed together, for example 0x01 | 0x08 = 0x09 marks both the index and the
        /// little finger as missing.
        /// </summary>
        public static Byte NW_IXMEZA_MISSING_FINGER_SLAP4_INDEX  = 0x01;
        public static Byte NW_IXMEZA_MISSING_FINGER_SLAP4_MIDDLE = 0x02;
        public static Byte NW_IXMEZA_MISSING_FINGER_SLAP4_RING   = 0x04;
        public static Byte NW_IXMEZA_MISSING_FINGER_SLAP4_LITTLE = 0x08;
    }

}
