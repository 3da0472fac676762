using System;
using System.Collections.Generic;

namespace RENMEVIO
{
    /// <summary>
    /// List of integer error codes that can be returned by CalviNex FINIMG. Assigned to IXMEZA_Result type.
    /// </summary>
    public class NW_IXMEZA_ErrorCodes
    {
        /// <summary>
        /// function was ended without any detected error.
        /// </summary>
        public static int NW_IXMEZA_NO_ERROR = 0;

        /// <summary>
        /// Function paramter value is wrong.
        /// </summary>
        public static int NW_IXMEZA_ERROR_PARAMETER = 1;

        /// <summary>
        /// Requested option is not available.
        /// </summary>
        public static int NW_IXMEZA_ERROR_UNAVAILABLE_OPTION = 2;

        /// <summary>
        /// Buffer memory size supplied to the function is wrong.
        /// </summary>
        public static int NW_IXMEZA_ERROR_NO_MEMORY = 3;

        /// <summary>
        /// CalviNex FingerPrint USB scanner or software license is absent. Segmentation will not work and program will exit.
        /// </summary>
        public static int NW_IXMEZA_ERROR_LICENSE_NOT_GRANTED = 4;
    }
}
