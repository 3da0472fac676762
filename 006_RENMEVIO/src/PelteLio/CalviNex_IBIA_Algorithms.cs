/*
 * Holds the identifiers that SegmQuality passes to NW_AN2K_ALT_QUAL: GB_IBIA_IDENT as the owner
 * code and GB_QUALITY_ALG_ID as the quality algorithm.
 */
using System;

namespace PelteLio
{
    public class CalviNex_IBIA_Algorithms
    {
	    // IBIA constants
        public const UInt16 GB_IBIA_IDENT               = 0x0040;
        public const UInt16 GB_QUALITY_ALG_ID           = 0x0001;
        public const UInt16 GB_SEGMENTATION_ALG_ID      = 0x0002;
        public const UInt16 GB_WSQ_ALG_ID               = 0x0003;
        public const UInt16 GB_JPEG_ALG_ID              = 0x0004;
        public const UInt16 GB_JPEG2000_ALG_ID          = 0x0005;
   }
}
