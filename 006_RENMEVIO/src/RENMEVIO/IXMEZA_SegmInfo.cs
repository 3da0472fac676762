using System;
using System.Linq;
using AN2K_NET_WRAPPER;

namespace RENMEVIO
{    
    /// <summary>
    /// Bits of MissingDeltaMask from IXMEZA_GetMissingDeltaNumber; a delta on both sides sets
    /// 0x03.
    /// </summary>
    public class NW_IXMEZA_DeltaMasks
    {
	    /*0x01:  Missing delta left. If present both bit0 and bit1 are set) */
	    public const UInt32 LeftDelta = 0x00000001;
	    /*0x02:  Missing delta right. If present both bit0 and bit1 are set) */
	    public const UInt32 RightDelta = 0x00000002;
	    /*0x04: (unknow position delta) delta is at center of the segment, this bit is set. In the two deltas and 0 delta cases the function deducts automatically which delta to discard from the segment */
	    public const UInt32 UnknownDelta = 0x00000004;
        
    }

    
    /// <summary>
    /// This class describes an input resulting of the segmentation algoritm.
    /// </summary>
    public class NW_IXMEZA_SEGMENT_IMAGE_EXTERNAL_INFO
    {
        /// <summary>
        /// Hand and finger start at 0, so FingerID returns the unknown position until they are set.
        /// </summary>
        public NW_IXMEZA_SEGMENT_IMAGE_EXTERNAL_INFO()
        {
            Finger = 0;
            Hand   = 0;
            FCX    = 0;
            FCY    = 0;
        }

        /// <summary>
        /// Containes hand and finger attirbute. Identifies the segment property in terms of AN2K finger position identifier.
        /// </summary>
	    public UInt32 Hand;

        /// <summary>
        /// Containes hand and finger attirbute. Identifies the segment property in terms of AN2K finger position identifier.
        /// </summary>
        public UInt32 Finger;
        
        /// <summary>
        /// Identifies the segment property in terms of the AN2K finger position identifier.
        /// </summary>
        public String FingerID { 
            // Derived from Hand and Finger each time it is read; nothing is stored separately.
            get { return PelteLio.IXMEZA_Utils.GetAn2kFingPos(Hand, Finger); }
            // Setting an unmapped string clears both Hand and Finger to undefined.
            set { PelteLio.IXMEZA_Utils.SetHandFingFromAn2kFingerPos(value, out Hand, out Finger); } 
        }

        /// <summary>
        /// Identifies and store the finger center x coordinate.
        /// </summary>
        public UInt32 FCX;

        /// <summary>
        /// Identifies and store the finger center x coordinate.
        /// </summary>
        public UInt32 FingerCenterX {
            get { return FCX; }
            set { FCX = value;}
        }

        /// <summary>
        /// Identifies and store the finger center y coordinate.
        /// </summary>
        public UInt32 FCY;

        /// <summary>
        /// Identifies and store the finger center y coordinate.
        /// </summary>
        public UInt32 FingerCenterY {
            get { return FCY; }
            set { FCY = value;}
        }
    }

    /// <summary>
    /// Structure storing outputs of the segmentation algoritm.
    /// </summary>
    public class NW_IXMEZA_SEGMENT_IMAGE_DESCRIPTOR
    {
        /// <summary>
        /// Frame stays null until it is filled after processing; SegmentImagePtr returns null until
        /// then.
        /// </summary>
        public NW_IXMEZA_SEGMENT_IMAGE_DESCRIPTOR()
        {
            Finger = 0;
            Hand = 0;
            FCX = 0;
            FCY = 0;
            Frame = null;
            mm2Size = 0;
            SegInclination = 0;
            SegPatternCompletness = 0;
            SegPatternValidity = 0;
            SegQuality = 0;
            SegBoundingBoxB = 0;
            SegBoundingBoxL = 0;
            SegBoundingBoxR = 0;
            SegBoundingBoxT = 0;

        }

        /// <summary>
        /// Containes hand. Identifies the segment property in terms of AN2K finger position identifier.
        /// </summary>
        public UInt32 Hand;

        /// <summary>
        /// Containes finger. Identifies the finger property.
        /// </summary>
        public UInt32 Finger;

        /// <summary>
        /// Gets the segment finger id in terms of AN2K finger position code.
        /// </summary>
        public String FingerID
        {
            get { return PelteLio.IXMEZA_Utils.GetAn2kFingPos(Hand, Finger); }
        }

        /// <summary>
        /// Center X coordinate of a segmentation.
        /// </summary>
        public UInt32 FCX;

        /// <summary>
        /// Returns the center X coordinate of a segmentation.
        /// </summary>
        public UInt32 FingerCenterX
        {
            get { return FCX; }
        }

        /// <summary>
        /// Center Y coordinate of a segmentation.
        /// </summary>
        public UInt32 FCY;

        /// <summary>
        /// Returns the center Y coordinate of a segmentation.
        /// </summary>
        public UInt32 FingerCenterY
        {
            get { return FCY; }
        }

        /// <summary>
        /// Buffer storing the segmented image. Its size is corresdponds to the size selected in IXMEZA_ProcessImage parameter
        /// </summary>
        public Byte[] Frame;

        /// <summary>
        /// Pointer to the buffer storing the segmented image.
        /// </summary>
        public Byte[] SegmentImagePtr
        {
            get { return Frame; }
        }

        /// <summary>
        /// surface size mm² (x dpi/25.4)², 4 as default external dpi assumed
        /// </summary>
        public UInt32 mm2Size;

        /// <summary>
        /// Returns the segmentation surface in millimeter square unit.
        /// </summary>
        public UInt32 Size
        {
            get { return mm2Size; }
        }

        /// <summary>
        /// Returns the segment inclination in degrees, where unit means that the segment 
        /// is and has been rotated 1 degree right in the original image (i.e. generates a saw-tooth hyptenus on the right edge).
        /// </summary>
        public int SegInclination;

        /// <summary>
        /// Returns the segment inclination.
        /// </summary>
        public int Inclination
        {
            get { return SegInclination; }
        }


        /// <summary>
        /// Segment pattern validity in percent.
        /// </summary>
        public UInt32 SegPatternValidity;

        /// <summary>
        /// Returns the segment pattern validity. Return 0 between 0% and 100%. Higher the probability that a pattern was inside the segment, Lower the segment has the probability to be empty background.
        /// </summary>
        public UInt32 PatternValidity
        {
            get { return SegPatternValidity; }
        }

        /// <summary>
        /// Returns the segment pattern completeness in percent.
        /// </summary>
        public UInt32 SegPatternCompletness;

        /// <summary>
        /// Returns the segment pattern completeness in percent.
        /// </summary>
        public UInt32 PatternCompletness
        {
            get { return SegPatternCompletness; }
        }

        /// <summary>
        /// Returns the segmentation quality or -1 standing for N/A.
        /// </summary>
        public UInt32 SegQuality;

        /// <summary>
        /// Returns the segmentation quality or -1 standing for N/A.
        /// </summary>
        public NW_AN2K_ALT_QUAL SegmQuality
        {
            get 
            {
                // The cast to Byte keeps only the low 8 bits, so a SegQuality of 0xFFFFFFFF, the
                // -1 N/A value, becomes 255.
                return new NW_AN2K_ALT_QUAL(FingerID, (Byte)SegQuality, PelteLio.CalviNex_IBIA_Algorithms.GB_IBIA_IDENT, PelteLio.CalviNex_IBIA_Algorithms.GB_QUALITY_ALG_ID);
            }
        }

        /// <summary>
        /// Returns the left of the segmentation bounding box in pixels.
        /// </summary>
        public int SegBoundingBoxL;

        /// <summary>
        /// Returns the right of the segmentation bounding box in pixels.
        /// </summary>
        public int SegBoundingBoxR;

        /// <summary>
        /// Returns the top of the segmentation bounding box in pixels.
        /// </summary>
        public int SegBoundingBoxT;

        /// <summary>
        /// Returns the bottom of the segmentation bounding box in pixels.
        /// </summary>
        public int SegBoundingBoxB;

        /// <summary>
        /// Returns the segmentation position (Left, Right, Top, Bottom) properties.
        /// </summary>
        public NW_AN2K_FING_SEGMENT SegmBound
        {
            get
            {
                // The casts to short keep only the low 16 bits; every coordinate within the 5040
                // limit fits.
                return new NW_AN2K_FING_SEGMENT(FingerID, (short)SegBoundingBoxL, 
                                                                             (short)SegBoundingBoxR,
                                                                             (short)SegBoundingBoxT,
                                                                             (short)SegBoundingBoxB);
            }
        }

    }

    /// <summary>
    /// Structure to report USB Scanner check for the CalviNex customer supplied license.
    /// </summary>
    public class NW_IXMEZA_LicenseUSBScannerCheck
    {
        /// <summary>
        /// Result 0 means the license check has not succeeded, so a default object reads as not
        /// granted.
        /// </summary>
        public NW_IXMEZA_LicenseUSBScannerCheck()
        {
            Result = 0;
            UsbDriverErrorCodeDetail = 0;
        }

        /// <summary>
        /// 1 if the customer has a valid software license and CalviNex FingerPrint USB Scanner has been detected. 
        /// 0 if either the software license is not valid or the CalviNex FingerPrint USB Scanner is not detected.
        /// </summary>
	    public Int32 Result;

        /// <summary>
        /// Diagnostic specific to failure to detect CalviNex FingerPrint USB scanners. 
        /// 0 if no USB errors ; 1 USB driver error ; 2 CalviNex FingerPrint USB scanner not detected by USB driver.
        /// </summary>
        public UInt32 UsbDriverErrorCodeDetail;
    }

}
