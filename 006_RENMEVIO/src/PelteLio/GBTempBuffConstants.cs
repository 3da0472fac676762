using System;

namespace PelteLio
{
    /// <summary>
    /// Bytes to allocate for the TempBuffer argument of IXMEZA_ProcessImage.
    /// </summary>
    public class GBTempBuffConstants
    {
        // Memory Buffers Size
        public const Int32 IXMEZA_MEMORY_BUFFER_SIZE = 21708951; // 0x143E897
    }
}
