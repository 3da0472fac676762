using System.Collections.Generic;
using System.Linq;
using LFS_NET_WRAPPER;

namespace GBNFIQ_NET_WRAPPER
{
    public class NW_GBNFIQ_ImageQuality_Info_OutputData
    {
        /// <summary>
        /// Value from 1 (worst quality) to 5 (best quality)
        /// </summary>
        public int NFIQ_Quality;
        /// <summary>
        /// Holds only the minutiae reported by the library, so it can be empty.
        /// </summary>
        public List<NW_LFS_MINUTIA> MinInfo;
    }
}
