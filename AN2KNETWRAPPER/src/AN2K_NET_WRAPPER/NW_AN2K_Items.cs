namespace AN2K_NET_WRAPPER
{
    /// <summary>
    /// One subfield of a list field, such as AMP or SEG: the items it writes.
    /// </summary>
    internal interface NW_AN2K_SUBFIELD
    {
        string[] Items();
    }

    /// <summary>
    /// One amputated or unprintable finger: FGP and amputation code (an AMP subfield).
    /// </summary>
    public class NW_AN2K_FING_AMP : NW_AN2K_SUBFIELD
    {
        public string fing_id;
        public string amp_code;

        public NW_AN2K_FING_AMP(string fing_id, string amp_code)
        {
            this.fing_id = fing_id;
            this.amp_code = amp_code;
        }

        string[] NW_AN2K_SUBFIELD.Items()
        {
            return new[] { fing_id, amp_code };
        }
    }

    /// <summary>
    /// The NFIQ of one finger (an NQM subfield).
    /// </summary>
    public class NW_AN2K_FING_QUALITY : NW_AN2K_SUBFIELD
    {
        public string fing_id;
        public byte quality;

        public NW_AN2K_FING_QUALITY(string fing_id, byte quality)
        {
            this.fing_id = fing_id;
            this.quality = quality;
        }

        string[] NW_AN2K_SUBFIELD.Items()
        {
            return new[] { fing_id, quality.ToString() };
        }
    }

    /// <summary>
    /// A quality from another algorithm (an SQM or FQM subfield): the value, the vendor
    /// identification written as four hexadecimal digits, and the product code.
    /// </summary>
    public class NW_AN2K_ALT_QUAL : NW_AN2K_SUBFIELD
    {
        public string fing_id;
        public byte quality;
        public ushort vendor_id;
        public ushort algorithm_id;

        public NW_AN2K_ALT_QUAL(string fing_id, byte quality, ushort vendor_id, ushort algorithm_id)
        {
            this.fing_id = fing_id;
            this.quality = quality;
            this.vendor_id = vendor_id;
            this.algorithm_id = algorithm_id;
        }

        string[] NW_AN2K_SUBFIELD.Items()
        {
            return new[] { fing_id, quality.ToString(), vendor_id.ToString("X4"), algorithm_id.ToString() };
        }
    }

    /// <summary>
    /// The box of one finger in a slap image, in pixels (a SEG subfield).
    /// </summary>
    public class NW_AN2K_FING_SEGMENT : NW_AN2K_SUBFIELD
    {
        public string fing_id;
        public short left;
        public short right;
        public short top;
        public short bottom;

        public NW_AN2K_FING_SEGMENT(string fing_id, short left, short right, short top, short bottom)
        {
            this.fing_id = fing_id;
            this.left = left;
            this.right = right;
            this.top = top;
            this.bottom = bottom;
        }

        string[] NW_AN2K_SUBFIELD.Items()
        {
            return new[] { fing_id, left.ToString(), right.ToString(), top.ToString(), bottom.ToString() };
        }
    }
}
