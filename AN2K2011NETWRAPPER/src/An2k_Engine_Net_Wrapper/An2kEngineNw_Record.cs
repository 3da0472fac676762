using System;
using AN2K_NET_WRAPPER;

namespace An2k_Engine_Net_Wrapper
{
    /// <summary>
    /// A record of an ANSI/NIST transaction in the traditional encoding: its type, its IDC and its
    /// bytes. FS ends a tagged record, GS a field, RS a subfield and US an item.
    /// </summary>
    public abstract class An2kEngineNw_Record
    {
        internal const byte FS = NW_AN2K_RECORD.FS, GS = NW_AN2K_RECORD.GS, RS = NW_AN2K_RECORD.RS, US = NW_AN2K_RECORD.US;

        /// <summary>0 until the record has been created.</summary>
        internal int RecordType;
        internal int Idc;

        /// <summary>The record as it is written into a transaction.</summary>
        internal abstract byte[] ToBytes();

        internal abstract An2kEngineNw_Record Copy();

        /// <summary>Text as the traditional encoding holds it: 7-bit ASCII with no separator.</summary>
        internal static byte[] Text(string value)
        {
            return NW_AN2K_RECORD.Text(value);
        }

        /// <summary>
        /// The code of a wrapper function that failed with the exception, whose text is kept: a bad
        /// argument gives NW_AN2K_DLL_BAD_PARAMETER, no memory NW_AN2K_DLL_MEMORY, any other
        /// exception NW_AN2K_DLL_EXCEPTION.
        /// </summary>
        internal static int ErrorCode(Exception e)
        {
            return NW_AN2K_RECORD.ErrorCode(e);
        }
    }
}
