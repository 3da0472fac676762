/*
 * Holds the 500 and 1000 dpi input size limits and one process-wide pointer and size for a 1000
 * dpi rotation buffer, and converts between IXMEZA hand/finger codes and AN2K finger position
 * strings. The FingerID properties of the segment classes use GetAn2kFingPos and
 * SetHandFingFromAn2kFingerPos, which are near inverses. Both plain thumb positions read back as
 * the non-plain thumb position. Any pair or string they do not know maps to unknown or undefined.
 */
using System;
using AN2K_NET_WRAPPER;

namespace PelteLio
{
	public class IXMEZA_Globals
	{
		// maximum image size constants
		public const int MAX_INPUT_SIZE_X_500 = 2520;
		public const int MAX_INPUT_SIZE_Y_500 = 2520;
		/// <summary>
		/// Derived as twice the 500 dpi limit: 2520 * 2 = 5040 pixels per side, and likewise for Y.
		/// </summary>
		public const int MAX_INPUT_SIZE_X_1000 = MAX_INPUT_SIZE_X_500 * 2;
		public const int MAX_INPUT_SIZE_Y_1000 = MAX_INPUT_SIZE_Y_500 * 2;

		// 1000 Dpi routines support
        public static IntPtr RotationBuffer1000Dpi = IntPtr.Zero;
        /// <summary>
        /// Starts at 0 with the pointer at IntPtr.Zero. Both are static, so one buffer and one size
        /// are shared by every caller in the process.
        /// </summary>
        public static UInt32 RotationBufferSize = 0;
	}

 	/// <summary>
 	/// Converts between IXMEZA hand and finger codes and AN2K finger position strings.
 	/// </summary>
 	public class IXMEZA_Utils
    {
		/// <summary>
		/// Returns the ID of the AN2K finger position according to the finger IXMEZA hand and finger ID
		/// </summary>
		/// <param name="Hand">IXMEZA hand code: IXMEZA_HAND_LEFT or IXMEZA_HAND_RIGHT</param>
		/// <param name="Finger">IXMEZA finger: IXMEZA_FINGER_THUMB ... IXMEZA_FINGER_LITTLE</param>
		/// <returns>An2k position ID: see NW_AN2K_FINGER_POSITIONS</returns>
		public static string GetAn2kFingPos(UInt32 Hand, UInt32 Finger)
		{
			// A zero finger or hand code returns unknown before either hand is tested. Codes above
			// 2 for hand or above 5 for finger fall through both blocks to the final return.
			if ((Finger == 0) || (Hand == 0))
			{
                return NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_UNKNOWN;
			}
			
			// Right hand is tested first. A finger code outside 1 to 5 leaves the inner chain
			// without returning and reaches the left-hand test, which fails, so the result is
			// unknown.
			if (Hand == IXMEZA_HandConstants.IXMEZA_HAND_RIGHT)
			{
				if (Finger == IXMEZA_FingerConstants.IXMEZA_FINGER_THUMB)
				{
				      return NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_RIGHT_THUMB;
				}
				else if (Finger == IXMEZA_FingerConstants.IXMEZA_FINGER_INDEX)
				{
				      return NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_RIGHT_INDEX;
				}
				else if (Finger == IXMEZA_FingerConstants.IXMEZA_FINGER_MIDDLE)
				{
				      return NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_RIGHT_MIDDLE;
				}
				else if (Finger == IXMEZA_FingerConstants.IXMEZA_FINGER_RING)
				{
				      return NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_RIGHT_RING;
				}
				else if (Finger == IXMEZA_FingerConstants.IXMEZA_FINGER_LITTLE)
				{
				      return NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_RIGHT_LITTLE;
				}
			}
			
			// Only reached when the hand is not right, or when the right-hand chain found no
			// matching finger.
			if (Hand == IXMEZA_HandConstants.IXMEZA_HAND_LEFT)
			{
				if (Finger == IXMEZA_FingerConstants.IXMEZA_FINGER_THUMB)
				{
				      return NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_LEFT_THUMB;
				}
				else if (Finger == IXMEZA_FingerConstants.IXMEZA_FINGER_INDEX)
				{
				      return NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_LEFT_INDEX;
				}
				else if (Finger == IXMEZA_FingerConstants.IXMEZA_FINGER_MIDDLE)
				{
				      return NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_LEFT_MIDDLE;
				}
				else if (Finger == IXMEZA_FingerConstants.IXMEZA_FINGER_RING)
				{
				      return NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_LEFT_RING;
				}
				else if (Finger == IXMEZA_FingerConstants.IXMEZA_FINGER_LITTLE)
				{
				      return NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_LEFT_LITTLE;
				}
			}
            return NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_UNKNOWN;
		}

		/// <summary>
		/// set the hand and finger relative values according to the finger AN2K position ID
		/// </summary>
		/// <param name="value">value: An2k position ID: see NW_AN2K_FINGER_POSITIONS.</param>
		/// <param name="Hand">out IXMEZA hand code: IXMEZA_HAND_LEFT or IXMEZA_HAND_RIGHT</param>
		/// <param name="Finger">out IXMEZA finger: IXMEZA_FINGER_THUMB ... IXMEZA_FINGER_LITTLE</param>
		public static void SetHandFingFromAn2kFingerPos(string value,
														out uint Hand,
														out uint Finger)
		{
		    // Uses string equality, so a null or unlisted value fails every test and ends at the
		    // undefined codes. Both out parameters are set on every path.
		    if (value == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_UNKNOWN)
		    {
				Hand = IXMEZA_HandConstants.IXMEZA_HAND_UNDEFINED;
				Finger = IXMEZA_FingerConstants.IXMEZA_FINGER_UNDEFINED;
		        return;
		    }

		    if (value == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_LEFT_INDEX)
		    {
				Hand = IXMEZA_HandConstants.IXMEZA_HAND_LEFT;
				Finger = IXMEZA_FingerConstants.IXMEZA_FINGER_INDEX;
		        return;
		    }

		    if (value == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_LEFT_LITTLE)
		    {
				Hand = IXMEZA_HandConstants.IXMEZA_HAND_LEFT;
				Finger = IXMEZA_FingerConstants.IXMEZA_FINGER_LITTLE;
		        return;
		    }

		    if (value == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_LEFT_MIDDLE)
		    {
				Hand = IXMEZA_HandConstants.IXMEZA_HAND_LEFT;
				Finger = IXMEZA_FingerConstants.IXMEZA_FINGER_MIDDLE;
		        return;
		    }

		    if (value == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_LEFT_RING)
		    {
				Hand = IXMEZA_HandConstants.IXMEZA_HAND_LEFT;
				Finger = IXMEZA_FingerConstants.IXMEZA_FINGER_RING;
		        return;
		    }

		    // The plain thumb position is folded into the same codes, so the plain/non-plain
		    // distinction is lost. The round trip through GetAn2kFingPos yields
		    // NW_ETFS_14_FGP_LEFT_THUMB rather than the plain value.
		    if ((value == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_LEFT_THUMB) ||
			    (value == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_PLAIN_LEFT_THUMB))
		    {
				Hand = IXMEZA_HandConstants.IXMEZA_HAND_LEFT;
				Finger = IXMEZA_FingerConstants.IXMEZA_FINGER_THUMB;
		        return;
		    }

		    if (value == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_RIGHT_INDEX)
		    {
				Hand = IXMEZA_HandConstants.IXMEZA_HAND_RIGHT;
				Finger = IXMEZA_FingerConstants.IXMEZA_FINGER_INDEX;
		        return;
		    }

		    if (value == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_RIGHT_LITTLE)
		    {
				Hand = IXMEZA_HandConstants.IXMEZA_HAND_RIGHT;
				Finger = IXMEZA_FingerConstants.IXMEZA_FINGER_LITTLE;
		        return;
		    }

		    if (value == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_RIGHT_MIDDLE)
		    {
				Hand = IXMEZA_HandConstants.IXMEZA_HAND_RIGHT;
				Finger = IXMEZA_FingerConstants.IXMEZA_FINGER_MIDDLE;
		        return;
		    }

		    if (value == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_RIGHT_RING)
		    {
				Hand = IXMEZA_HandConstants.IXMEZA_HAND_RIGHT;
				Finger = IXMEZA_FingerConstants.IXMEZA_FINGER_RING;
		        return;
		    }

		    // Same folding as the left thumb: the plain right thumb round-trips to
		    // NW_ETFS_14_FGP_RIGHT_THUMB.
		    if ((value == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_RIGHT_THUMB) ||
			    (value == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_PLAIN_RIGHT_THUMB))
		    {
				Hand = IXMEZA_HandConstants.IXMEZA_HAND_RIGHT;
				Finger = IXMEZA_FingerConstants.IXMEZA_FINGER_THUMB;
		        return;
		    }

			// Reached for null and for any string not listed above, including other AN2K
			// positions.
			Hand = IXMEZA_HandConstants.IXMEZA_HAND_UNDEFINED;
			Finger = IXMEZA_FingerConstants.IXMEZA_FINGER_UNDEFINED;
		}

 	}

}
