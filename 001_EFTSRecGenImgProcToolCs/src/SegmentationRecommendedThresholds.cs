namespace EFTSRecGen_ImgProcTool_Cs
{
    /// <summary>
    /// Minimum percentages and the allowed inclination range, in degrees from -35 to 35, used to
    /// accept a segmented finger.
    /// </summary>
    class SegmentationRecommendedThresholds
    {
        public static int GB_PATTERN_COMPLETENESS_MIN_THRESH = 85;
        public static int GB_PATTERN_VALIDITY_MIN_THRESH = 75;
        public static int GB_PATTERN_QUALITY_MIN_THRESH = 70;
        public static int GB_PATTERN_INCLINATION_MAX_THRESH = 35;
        public static int GB_PATTERN_INCLINATION_MIN_THRESH = -35;
    }
}
