/*
 * Relative paths to sample bitmaps: three slap images and ten rolled-finger images, five per hand.
 * They have no drive or leading separator, so they resolve against the process working directory,
 * and the program must run from a folder that holds a Samples subfolder.
 */
namespace EFTSRecGen_ImgProcTool_Cs
{
    class FileNameGlobals
    {
        public static string LEFT_SLAP_F_NAME = "Samples\\LeftSlap.bmp";
        public static string RIGHT_SLAP_F_NAME = "Samples\\RightSlap.bmp";
        public static string TWO_THUMBS_F_NAME = "Samples\\2Thumbs.bmp";

        /// <summary>
        /// Program passes these rolled-finger paths to ProcessRoll.ProcessRolledFingers, each
        /// together with a finger position.
        /// </summary>
        public static string LEFT_THUMB_F_NAME = "Samples\\RollThumbLeft.bmp";
        public static string LEFT_INDEX_F_NAME = "Samples\\RollIndexLeft.bmp";
        public static string LEFT_MIDDLE_F_NAME = "Samples\\RollMiddleLeft.bmp";
        public static string LEFT_RING_F_NAME = "Samples\\RollRingLeft.bmp";
        public static string LEFT_LITTLE_F_NAME = "Samples\\RollLittleLeft.bmp";
        public static string RIGHT_THUMB_F_NAME = "Samples\\RollThumbRIGHT.bmp";
        public static string RIGHT_INDEX_F_NAME = "Samples\\RollIndexRIGHT.bmp";
        public static string RIGHT_MIDDLE_F_NAME = "Samples\\RollMiddleRIGHT.bmp";
        public static string RIGHT_RING_F_NAME = "Samples\\RollRingRIGHT.bmp";
        public static string RIGHT_LITTLE_F_NAME = "Samples\\RollLittleRIGHT.bmp";
    }
}
