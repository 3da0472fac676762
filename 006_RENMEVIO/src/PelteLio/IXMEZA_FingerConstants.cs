/*
 * Finger codes 1 to 5, thumb to little, that IXMEZA_Utils maps to AN2K positions; 0 means
 * undefined and maps to unknown.
 */
using System;

namespace PelteLio
{
    public class IXMEZA_FingerConstants
    {
        // finger ID
		public const UInt32 IXMEZA_FINGER_UNDEFINED			= 0;
		public const UInt32 IXMEZA_FINGER_THUMB				= 1;
		public const UInt32 IXMEZA_FINGER_INDEX				= 2;
		public const UInt32 IXMEZA_FINGER_MIDDLE				= 3;
		public const UInt32 IXMEZA_FINGER_RING				= 4;
		public const UInt32 IXMEZA_FINGER_LITTLE				= 5;
    }
}
