/*
 * Artefact cleaning depth levels, from 0 up to a maximum of 3 with 255 as a separate unlimited
 * value. Region marker flags occupy bits 4 to 7 of a byte, so they can be combined with OR.
 */
namespace JALBELIX.JALBELIX_Defines.JALBELIX_RollFunctionalityDefines
{
    public class JALBELIX_CleaningDepth
    {
        public const byte JALBELIX_ARTEFACT_CLEANING_DEPTH_ZERO = 0;
        public const byte JALBELIX_ARTEFACT_CLEANING_DEPTH_MAX = 3;
        public const byte JALBELIX_ARTEFACT_CLEANING_DEPTH_UNLIMITED = 255;
    }

    public class JALBELIX_ArtefactRegionMarkers
    {
        public const byte JALBELIX_ARTEFACT_REGION_WIPED_BORDER = 16;
        public const byte JALBELIX_ARTEFACT_REGION_MARKED_BORDER = 32;
        public const byte JALBELIX_ARTEFACT_REGION_WIPED = 64;
        public const byte JALBELIX_ARTEFACT_REGION_MARKED = 128;
    }
}
