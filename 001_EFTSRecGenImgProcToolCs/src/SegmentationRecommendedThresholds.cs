/*
 * Compile-time limits: minimums for completeness, validity and quality, and an inclination range
 * bounded by -35 and 35.
 */
namespace EFTSRecGen_ImgProcTool_Cs
{
    class SegmentationRecommendedThresholds
    {
        public const int GB_PATTERN_COMPLETENESS_MIN_THRESH = 85;
        public const int GB_PATTERN_VALIDITY_MIN_THRESH = 75;
        public const int GB_PATTERN_QUALITY_MIN_THRESH = 70;
        public const int GB_PATTERN_INCLINATION_MAX_THRESH = 35;
        public const int GB_PATTERN_INCLINATION_MIN_THRESH = -35;
    }
}
