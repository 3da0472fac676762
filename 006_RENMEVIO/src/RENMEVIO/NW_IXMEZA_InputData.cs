using System;
using System.Collections.Generic;

namespace RENMEVIO
{
    /// <summary>
    /// Used to describe inputs to the segmentation process.
    /// </summary>
    public class NW_IXMEZA_InputData
    {
        /// <summary>
        /// Raw pixel buffer; its length should be SizeX * SizeY, for example 1600 * 1500 =
        /// 2,400,000 bytes.
        /// </summary>
        protected Byte[] Frame;
        protected UInt32 SizeX, SizeY, Type, Option, SegSizeX, SegSizeY;

        protected List<NW_IXMEZA_SEGMENT_IMAGE_EXTERNAL_INFO> ExtInfList;

        /// <summary>
        /// The image array and the list are stored by reference, so later changes by the caller are
        /// seen here.
        /// </summary>
        public NW_IXMEZA_InputData(Byte[] Img, UInt32 SX, UInt32 SY, UInt32 T, List<NW_IXMEZA_SEGMENT_IMAGE_EXTERNAL_INFO> EIList, UInt32 SO, UInt32 SSX, UInt32 SSY)
        {
	        Frame = Img;
	        SizeX = SX;
	        SizeY = SY;
	        Type = T;
	        // Can be null when only the segmented images are needed.
	        ExtInfList = EIList;
	        Option = SO;
	        SegSizeX = SSX;
	        SegSizeY = SSY;
        }

        /// <summary>
        /// Gets or sets buffer uncompressed image.
        /// </summary>
        public Byte[] ImageFrame
        {
            get { return Frame; }
            set { Frame = value; }
        }

        /// <summary>
        /// Gets or sets the image size x in pixels.
        /// </summary>
        public UInt32 ImageSizeX
        {
            get { return SizeX; }
            set { SizeX = value; }
        }

        /// <summary>
        /// Gets or sets the image size y in pixels.
        /// </summary>
        public UInt32 ImageSizeY
        {
            get { return SizeY; }
            set { SizeY = value; }
        }

        /// <summary>
        /// Gets or sets the image type. Possible values are defined in NW_IXMEZA_IMAGE_TYPES class.
        /// </summary>
        public UInt32 ImageType
        {
            get { return Type; }
            set { Type = value; }
        }

        /// <summary>
        /// Gets or sets the information on external info/mm2 for processed finger prints
        /// External information List used: 
        /// (1) as an input: specify fingers involved in the specific print type pass in input. Allows them to select the mm2 to use. 
        /// (2) as an output: communicates external info required for correct segmentation and tranformation of the single finger image that the function was generating.
        /// (in case the input print was missing some external info (as externalInfolist or mm2list) these will be returned here.
        /// This argument may be null if only the segmented image list is required.
        /// </summary>
        public List<NW_IXMEZA_SEGMENT_IMAGE_EXTERNAL_INFO> ExternalInfoList
        {
            get { return ExtInfList; }
            set { ExtInfList = value; }
        }

        /// <summary>
        /// Gets or sets the packed bit mask constraining the routine during its operation. For exact values of the bit mask, see NW_IXMEZA_SEGMENTATION_OPTIONS.
        /// </summary>
        public UInt32 SegmentationOption
        {
            get { return Option; }
            set { Option = value; }
        }

        /// <summary>
        /// Gets or sets the horizontal size of the buffer frames in the segmented image list.
        /// </summary>
        public UInt32 SegmentImageSizeX
        {
            get { return SegSizeX; }
            set { SegSizeX = value; }
        }

        /// <summary>
        /// Gets or sets the vertical size of the buffer frames in the segmented image list.
        /// </summary>
        public UInt32 SegmentImageSizeY
        {
            get { return SegSizeY; }
            set { SegSizeY = value; }
        }
    }
}
