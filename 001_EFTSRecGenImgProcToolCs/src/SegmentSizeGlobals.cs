/*
 * A fixed 800 by 800 segment size in two mutable static fields.
 */
namespace EFTSRecGen_ImgProcTool_Cs
{
    class SegmentSizeGlobals
    {
        public static uint SEGM_SIZE_X = 800;
        public static uint SEGM_SIZE_Y = 800;
    }
}
