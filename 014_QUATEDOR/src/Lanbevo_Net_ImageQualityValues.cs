/*
 * Quality scores run from 0 to 100, and 255 marks an image whose quality cannot be calculated.
 */
namespace QUATEDOR
{
    public class Lanbevo_Net_ImageQualityValues
    {
        public const int Range_Min = 0;
        public const int Range_Max = 100;
        public const int Range_CannotBeCalculated = 255;
    }
}
