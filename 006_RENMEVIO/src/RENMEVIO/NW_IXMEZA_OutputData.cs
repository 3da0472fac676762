using System;
using System.Collections.Generic;
using System.Linq;

namespace RENMEVIO
{
    /// <summary>
    /// Used to describe output from the segmentation process.
    /// </summary>
    public class NW_IXMEZA_OutputData
    {
        /// <summary>
        /// [output] Number of relevant segments. Total number of edited segmented images present (relevant) in the segmentation descriptor list.
        /// </summary>
        public UInt32 Segment_Number;

        /// <summary>
        /// [input/output] Segmentation information. Store the segmented/processed images and corresponding data computed by the segmentation.
        /// </summary>
        public List<NW_IXMEZA_SEGMENT_IMAGE_DESCRIPTOR> Segment_List;

        /// <summary>
        /// [output] Bits where different possible failures in the input print data configuration are reported (if the input print image was supplying wrong finger data configuration).
        /// </summary>
        public NW_IXMEZA_SegmentationFailureDiagnostic Diag;

        /// <summary>
        /// [output] Buffer for picking up an output image.
        /// </summary>
        public Byte[] OutputFrame;
    }
}
