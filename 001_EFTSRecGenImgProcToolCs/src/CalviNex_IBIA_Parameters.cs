/*
 * Holds two mutable static ushort identifiers, GB_VendorID and GB_QualAlgID.
 */
namespace EFTSRecGen_ImgProcTool_Cs
{
    class CalviNex_IBIA_Parameters
    {
        public static ushort GB_VendorID = 0x0040;
        public static ushort GB_QualAlgID = 0x0001;
    }
}
