using System;
using PelteLio;

namespace RENMEVIO
{
    /// <summary>
    /// A class storing segmentation failure diagnostics.
    /// </summary>
    public class NW_IXMEZA_SegmentationFailureDiagnostic
    {
        /// <summary>
        /// Raw bit word from the native call; each property below tests a single bit.
        /// </summary>
        protected UInt32 DiagnosticWord;

        public NW_IXMEZA_SegmentationFailureDiagnostic()
        {
            DiagnosticWord = 0;
        }

        public NW_IXMEZA_SegmentationFailureDiagnostic(UInt32 DW)
        {
            DiagnosticWord = DW;
        }

        /// <summary>
        /// Returns true if algorithm detected left and right hand inversion in the input image.
        /// </summary>
        public bool NW_IXMEZA_SEGMENTATION_FAIL_LEFT_RIGHT_HAND_MIX
        {
            get
            {
                if ((DiagnosticWord & IXMEZA_DiagConstants.IXMEZA_SEGMENTATION_FAIL_LEFT_RIGHT_HAND_MIX) != 0)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Returns true if algorithm detected an incomplete slap (found less than the required finger segment number in the input image.
        /// </summary>
        public bool NW_IXMEZA_SEGMENTATION_FAIL_INCOMPLETE_SLAP
        {
            get
            {
                if ((DiagnosticWord & IXMEZA_DiagConstants.IXMEZA_SEGMENTATION_FAIL_INCOMPLETE_SLAP) != 0)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Returns true if algorithm could not decide on the number of segments to generate (less than four segments found in a slap4). 
        /// </summary>
        public bool NW_IXMEZA_SEGMENTATION_FAIL_AMBIGUOUS_SLAP
        {
            get
            {
                if ((DiagnosticWord & IXMEZA_DiagConstants.IXMEZA_SEGMENTATION_FAIL_AMBIGUOUS_SLAP) != 0)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Returns true if algorithm found no problem with the image being processed.
        /// </summary>
        public bool NW_RENMEVIO_NO_DIAG
        {
            get
            {
                // True only when no bit at all is set, including bits that no property here tests.
                if (DiagnosticWord == 0)
                    return true;
                else
                    return false;
            }
        }
    }
}
