/*
 * Fixed X/Y coordinate pairs, held as mutable static unsigned fields, for the little, middle and
 * index fingers only.
 */
namespace EFTSRecGen_ImgProcTool_Cs
{
    class FingerCenterGlobals
    {
        public static uint LITTLE_CENTER_X = 473;
        public static uint LITTLE_CENTER_Y = 971;
	    public static uint MIDDLE_CENTER_X = 1005;
        public static uint MIDDLE_CENTER_Y = 654;
        public static uint INDEX_CENTER_X = 1272;
        public static uint INDEX_CENTER_Y = 787;
    }
}
