using System;

namespace RENMEVIO
{
    /// <summary>
    /// Defines the list of possible print type that could be processed by the Calvinex algorithm.
    /// </summary>
    public class NW_IXMEZA_IMAGE_TYPES
    {
        /// <summary>
        /// Flat 4 fingers print image. Four fingers on the left hand.
        /// </summary>
        public static uint NW_IXMEZA_INPUT_IMAGE_TYPE_LEFT_HAND_4 = 0x00000001;

        /// <summary>
        /// Flat 4 fingers print image. Four fingers on the right hand.
        /// </summary>
        public static uint NW_IXMEZA_INPUT_IMAGE_TYPE_RIGHT_HAND_4 = 0x00000002;

        /// <summary>
        /// Flat thumb print image. Includes both thumbs left and right.
        /// </summary>
        public static uint NW_IXMEZA_INPUT_IMAGE_TYPE_THUMBS_2 = 0x00000003;

        /// <summary>
        /// Flat Single finger image. One finger. Finger id may be provided.
        /// </summary>
        public static uint NW_IXMEZA_INPUT_IMAGE_TYPE_SINGLE_FINGER = 0x00000004;

        /// <summary>
        /// Flat left index middle two-fingers pair. Returned fingers are tagged using the stored corresponding external information.
        /// </summary>
        public static uint NW_IXMEZA_INPUT_IMAGE_TYPE_LEFT_HAND_2 = 0x00000005;

        /// <summary>
        /// Flat right index middle two-fingers pair. Returned fingers are tagged using the stored corresponding external information.
        /// </summary>
        public static uint NW_IXMEZA_INPUT_IMAGE_TYPE_RIGHT_HAND_2 = 0x00000006;

        /// <summary>
        /// Left Palm print image. The right part of the palm is connected to the hand.
        /// </summary>
        public static uint NW_IXMEZA_INPUT_IMAGE_TYPE_LEFT_HAND_HALF_PALM = 0x00000007;

        /// <summary>
        /// Right Palm print image. The right part of the palm is connected to the hand.
        /// </summary>
        public static uint NW_IXMEZA_INPUT_IMAGE_TYPE_RIGHT_HAND_HALF_PALM = 0x00000008;

        /// <summary>
        /// Left Full Palm print image. Both sides of the palm are connected to the hand.
        /// </summary>
        public static uint NW_IXMEZA_INPUT_IMAGE_TYPE_LEFT_HAND_WRITER_PALM = 0x00000009;

        /// <summary>
        /// Right Full Palm print image. Both sides of the palm are connected to the hand.
        /// </summary>
        public static uint NW_IXMEZA_INPUT_IMAGE_TYPE_RIGHT_HAND_WRITER_PALM = 0x0000000A;

        /// <summary>
        /// Flat single significant finger impression (fields, fingertip or level 3 AFIS format).
        /// </summary>
        public static uint NW_IXMEZA_INPUT_IMAGE_TYPE_SINGLE_FINGER_FLAT = 0x0000000B;

        /// <summary>
        /// Right thenar image. Four finger joints on the right hand.
        /// </summary>
        public static uint NW_IXMEZA_INPUT_IMAGE_TYPE_RIGHT_HAND_ROLLED_THENAR = 0x0000000C;

        /// <summary>
        /// Left thenar image. Four finger joints on the left hand.
        /// </summary>
        public static uint NW_IXMEZA_INPUT_IMAGE_TYPE_LEFT_HAND_ROLLED_THENAR = 0x0000000D;

        /// <summary>
        /// Rolled single joint finger. Finger Id may be provided.
        /// </summary>
        public static uint NW_IXMEZA_INPUT_IMAGE_TYPE_ROLLED_JOINT_FINGER_FV1 = 0x0000000E;

        /// <summary>
        /// Flat single joint finger, segmenting finger #1.
        /// </summary>
        public static uint NW_IXMEZA_INPUT_IMAGE_TYPE_FLAT_JOINT_FINGER_FV2 = 0x0000000F;

        /// <summary>
        /// Flat single joint finger, segmenting finger #2.
        /// </summary>
        public static uint NW_IXMEZA_INPUT_IMAGE_TYPE_FLAT_JOINT_FINGER_FV3 = 0x00000010;

        /// <summary>
        /// Flat single joint finger, segmenting finger #3.
        /// </summary>
        public static uint NW_IXMEZA_INPUT_IMAGE_TYPE_FLAT_JOINT_FINGER_FV4 = 0x00000011;

        /// <summary>
        /// Rolled Fingertip.
        /// </summary>
        public static uint NW_IXMEZA_INPUT_IMAGE_TYPE_ROLLED_TIP = 0x00000012;

        /// <summary>
        /// Left Palm print image. The media commissura area is hidden by the wrist.
        /// </summary>
        public static uint NW_IXMEZA_INPUT_IMAGE_TYPE_LEFT_HAND_HALF_PALM_UPPER = 0x00000013;

        /// <summary>
        /// Right Palm print image. The media commissura area is hidden by the wrist.
        /// </summary>
        public static uint NW_IXMEZA_INPUT_IMAGE_TYPE_RIGHT_HAND_HALF_PALM_UPPER = 0x00000014;

    }
}
