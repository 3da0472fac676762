using System;

namespace PelteLio
{
    /// <summary>
    /// Bits of the diagnostic word returned by IXMEZA_ProcessImage; several can be set at once,
    /// so test each with a mask.
    /// </summary>
    public class IXMEZA_DiagConstants
    {

        // segmentation failure diagnostic

        public const UInt32 IXMEZA_SEGMENTATION_FAIL_LEFT_RIGHT_HAND_MIX = 0x00000001;
        /// <summary>
        /// Bit 1, tested as 0x0002 by NW_IXMEZA_SegmentationFailureDiagnostic.
        /// </summary>
        public const UInt32 IXMEZA_SEGMENTATION_FAIL_INCOMPLETE_SLAP = 0x00000002;
        public const UInt32 IXMEZA_SEGMENTATION_FAIL_AMBIGUOUS_SLAP = 0x00000004;
    }
}
