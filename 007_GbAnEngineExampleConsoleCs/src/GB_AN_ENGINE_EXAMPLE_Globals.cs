/*
 * Shared helpers for the example. One method fills a fixed 500 by 500 byte image with a repeating
 * ramp. A small holder pairs a date with a reason string, which the record 2 code writes to and
 * reads from its police-entry subfields.
 */
using AN2K_NET_WRAPPER;

namespace GbAnEngineExample_Console_Cs
{
    public class GbAnEngineExample_Console_Cs_Globals
    {
        public const int IMG_SX	             = 500;
        public const int IMG_SY	             = 500;

        public static int GB_AN_ENGINE_EXAMPLE_CreateImageBuffer(out byte [] imgBuff, out int pSx, out int pSy)
        {
            imgBuff = new byte[IMG_SX * IMG_SY];
            if (imgBuff == null)
            {
                pSx = -1;
                pSy = -1;
                return NW_AN2K_ERRORS.NW_AN2K_DLL_MEMORY;
            }
            pSx = IMG_SX;
	        pSy = IMG_SY;

	        byte val = 0;
	        // val is a byte, so it wraps from 255 back to 0 and pixel i holds i mod 256; for
	        // example, pixel 300 holds 44.
	        for(int i = 0; i < (IMG_SX * IMG_SY); i++, val++) imgBuff[i] = val;

	        return NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR;
        }
    }

    public class GB_AN_ENGINE_EXAMPLE_PoliceRecordStruct
    {
        public GB_AN_ENGINE_EXAMPLE_PoliceRecordStruct()
        {
            dor = new An2k_2011_NetWrapper.An2k2011_Date();
        }
        public An2k_2011_NetWrapper.An2k2011_Date	 dor;
	    public string  	                             rsr;
    }

}
