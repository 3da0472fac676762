using System;

namespace GBNFIQ_NET_WRAPPER
{
    public class NW_GBNFIQ_ImageQuality_Info_InputData
    {
        /// <summary>
        /// Input fingerprint image. Fp image is 8bit greyscale in row major order, starting from 
        /// the top-left corner.
        /// </summary>
        public Byte[] Frame;
        /// <summary>
        /// Width times Height must not exceed Frame.Length; extra bytes at the end are copied but
        /// not read as pixels.
        /// </summary>
        public int Width;
        public int Height;
    }
}
