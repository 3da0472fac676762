using System;
using System.Runtime.InteropServices;

namespace QUATEDOR
{
    class Lanbevo_Net_DllWrapper
    {
        /// <summary>
        /// Every entry returns one of the status codes; LANBEVO.dll must be found at run time or
        /// the call throws.
        /// </summary>
        [DllImport("LANBEVO.dll", EntryPoint = "LANBEVO_Load")]
        public static extern int LANBEVO_Load();

        [DllImport("LANBEVO.dll", EntryPoint = "LANBEVO_GetImageQuality")]
        public static extern int LANBEVO_GetImageQuality(
           IntPtr ImagePtr, 
           int ImageWidth, 
           int ImageHeight, 
           out int ImageQuality);

        [DllImport("LANBEVO.dll", EntryPoint = "LANBEVO_Unload")]
        public static extern int LANBEVO_Unload();
     }
}
