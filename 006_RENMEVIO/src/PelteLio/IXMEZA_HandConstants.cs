/*
 * Hand codes paired with finger codes; 0 maps to AN2K unknown.
 */
using System;

namespace PelteLio
{
    public class IXMEZA_HandConstants
    {
        // hand ID
		public const UInt32 IXMEZA_HAND_UNDEFINED			= 0;
		public const UInt32 IXMEZA_HAND_LEFT				= 1;
		public const UInt32 IXMEZA_HAND_RIGHT				= 2;
    }
}
