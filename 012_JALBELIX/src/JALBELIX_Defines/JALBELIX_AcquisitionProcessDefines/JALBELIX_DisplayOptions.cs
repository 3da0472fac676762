/*
 * Three display options as bits 1, 2 and 4; a uint mask of 7 holds all three.
 */
namespace JALBELIX.JALBELIX_Defines.JALBELIX_AcquisitionProcessDefines {
    public class JALBELIX_DisplayOptions {
        public const uint JALBELIX_DO_CUSTOMIZED_CONTRAST = 1;
        public const uint JALBELIX_DO_CUSTOMIZED_COMPLETENESS = 2;
        public const uint JALBELIX_DO_FINAL_SCREEN = 4;
    }
}
