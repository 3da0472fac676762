/*
 * Integer codes Program passes to ProcessRemainingSlaps for the right-slap and two-thumbs steps.
 */
namespace EFTSRecGen_ImgProcTool_Cs
{
    class ObjectIDValues
    {
        public static int RightSlap=1;
        public static int TwoThSlap=2;
    }
}
