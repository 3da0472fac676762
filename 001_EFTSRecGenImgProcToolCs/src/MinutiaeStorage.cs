/*
 * Shared per-finger storage for minutia lists, keyed by a slot number derived from a
 * finger-position string.
 */
using System.Collections.Generic;
using LFS_NET_WRAPPER;
using AN2K_NET_WRAPPER;

namespace EFTSRecGen_ImgProcTool_Cs
{
    class MinutiaeStorage
    {
        /// <summary>
        /// Ten slots, one per finger, indexed by GetIndexFromFingerID; each slot is null until a
        /// list is assigned.
        /// </summary>
        public static List<NW_LFS_MINUTIA>[] MinVector = new List<NW_LFS_MINUTIA>[10];
        public static int GBMinComparisonScore = 24;

        /// <summary>
        /// Maps a finger position to a slot: left index to little give 0–3, right index to little
        /// give 4–7, and the thumbs give 8 and 9. Rolled and plain thumb IDs share a slot, so
        /// PLAIN_LEFT_THUMB gives 8, the same as LEFT_THUMB.
        /// </summary>
        public static int GetIndexFromFingerID(string FingID)
        {
            if (FingID == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_LEFT_INDEX) return 0;
            if (FingID == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_LEFT_MIDDLE) return 1;
            if (FingID == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_LEFT_RING) return 2;
            if (FingID == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_LEFT_LITTLE) return 3;
            if (FingID == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_RIGHT_INDEX) return 4;
            if (FingID == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_RIGHT_MIDDLE) return 5;
            if (FingID == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_RIGHT_RING) return 6;
            if (FingID == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_RIGHT_LITTLE) return 7;
            if ((FingID == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_LEFT_THUMB) || (FingID == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_PLAIN_LEFT_THUMB)) return 8;
            if ((FingID == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_RIGHT_THUMB) || (FingID == NW_AN2K_FINGER_POSITIONS.NW_ETFS_14_FGP_PLAIN_RIGHT_THUMB)) return 9;

            // Any other value gives -1, which callers must check before indexing MinVector.
            return -1;

        }
    }
}
