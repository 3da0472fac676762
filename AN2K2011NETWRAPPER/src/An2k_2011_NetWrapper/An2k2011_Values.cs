/*
 * Values that the typed records write into fields and read back from them. Dates and GMT times are
 * stored as plain numbers and checked only when converted to or from their fixed text forms. The
 * list subfield classes implement An2k2011_Subfield, whose Items and Read are the only link
 * between a class and its field layout. Read must therefore expect items in exactly the order
 * Items writes them. The interface members are implemented explicitly, so only SetList and GetList
 * in this namespace use them.
 */
using System;
using System.Globalization;
using AN2K_NET_WRAPPER;

namespace An2k_2011_NetWrapper
{
    /// <summary>A date, written YYYYMMDD.</summary>
    public class An2k2011_Date
    {
        public int Year { get; set; }
        public int Month { get; set; }
        public int Day { get; set; }

        public An2k2011_Date()
        {
        }

        /// <summary>
        /// Nothing is checked here. An impossible date is rejected only when ToText writes it.
        /// </summary>
        public An2k2011_Date(int year, int month, int day)
        {
            Year = year;
            Month = month;
            Day = day;
        }

        /// <summary>Reads a YYYYMMDD date; anything else gives NW_AN2K_DLL_BAD_PARAMETER.</summary>
        public int Parse(string yyyymmdd)
        {
            // The length check rules out shorter forms that the pattern might otherwise accept. A
            // day that does not exist in its month, such as day 30 of month 2, fails. On failure
            // the properties keep their earlier values.
            DateTime date;
            if (yyyymmdd == null || yyyymmdd.Length != 8 ||
                !DateTime.TryParseExact(yyyymmdd, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                return NW_AN2K_ERRORS.NW_AN2K_DLL_BAD_PARAMETER;
            Year = date.Year;
            Month = date.Month;
            Day = date.Day;
            return NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR;
        }

        internal string ToText()
        {
            DateTime check;
            // The text is built and then parsed back as a check, so month 13 or day 0 throws
            // instead of being written.
            string text = Year.ToString("D4") + Month.ToString("D2") + Day.ToString("D2");
            if (!DateTime.TryParseExact(text, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out check))
                throw new ArgumentException("not a date: " + text);
            return text;
        }

        /// <summary>
        /// Null or bad text throws ArgumentException, which the record GetInfo methods catch.
        /// </summary>
        internal static An2k2011_Date FromText(string text)
        {
            An2k2011_Date date = new An2k2011_Date();
            if (date.Parse(text) != NW_AN2K_ERRORS.NW_AN2K_DLL_NO_ERROR)
                throw new ArgumentException("not a date: " + text);
            return date;
        }
    }

    /// <summary>Greenwich mean time, written YYYYMMDDhhmmssZ.</summary>
    public class An2k2011_Gmt
    {
        public int Year { get; set; }
        public int Month { get; set; }
        public int Day { get; set; }
        public int hour { get; set; }
        public int minute { get; set; }
        public int second { get; set; }

        internal string ToText()
        {
            // The DateTime constructor throws for out-of-range parts. The hours are written in
            // 24-hour form and a literal Z is appended.
            return new DateTime(Year, Month, Day, hour, minute, second).ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture) + "Z";
        }

        internal static An2k2011_Gmt FromText(string text)
        {
            // The trailing Z must be present, otherwise ParseExact throws FormatException.
            DateTime t = DateTime.ParseExact(text, "yyyyMMddHHmmss'Z'", CultureInfo.InvariantCulture);
            An2k2011_Gmt gmt = new An2k2011_Gmt();
            gmt.Year = t.Year;
            gmt.Month = t.Month;
            gmt.Day = t.Day;
            gmt.hour = t.Hour;
            gmt.minute = t.Minute;
            gmt.second = t.Second;
            return gmt;
        }
    }

    /// <summary>
    /// One subfield of a list field (APS, PPC, AMP, SEG, NQM, SQM, FQM, PQM, ASEG): the items it
    /// writes, and the values read back from them.
    /// </summary>
    internal interface An2k2011_Subfield
    {
        /// <summary>
        /// Returns one string per item, in the order the field stores them.
        /// </summary>
        string[] Items();

        /// <summary>
        /// Takes the items in the order Items writes them. Too few items makes the indexing throw.
        /// </summary>
        void Read(string[] items);
    }

    /// <summary>One application profile (APS): organization, profile name and version.</summary>
    public class An2k2011_ApplicationProfile : An2k2011_Subfield
    {
        public string AppProfOrg { get; set; }
        public string AppProfName { get; set; }
        public string AppProfVer { get; set; }

        string[] An2k2011_Subfield.Items()
        {
            // The items are organization, name and version. A null property becomes a null item.
            return new string[] { AppProfOrg, AppProfName, AppProfVer };
        }

        void An2k2011_Subfield.Read(string[] items)
        {
            AppProfOrg = items[0];
            AppProfName = items[1];
            AppProfVer = items[2];
        }
    }

    /// <summary>Print position descriptors (PPD): decimal finger position and finger image code.</summary>
    public class An2k2011_PrintPositionDescriptors
    {
        public int DecimalFingerPosition { get; set; }
        public string FingerImageCode { get; set; }
    }

    /// <summary>One print position coordinate (PPC): view code, location of segment and its box.</summary>
    public class An2k2011_PrintPositionCoordinates : An2k2011_Subfield
    {
        public string FullFingerViewCode { get; set; }
        public string LocationOfSegment { get; set; }
        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
        public int Bottom { get; set; }

        public An2k2011_PrintPositionCoordinates(string fullFingerViewCode, string locationOfSegment, int left, int right, int top, int bottom)
        {
            FullFingerViewCode = fullFingerViewCode;
            LocationOfSegment = locationOfSegment;
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
        }

        public An2k2011_PrintPositionCoordinates()
        {
        }

        string[] An2k2011_Subfield.Items()
        {
            // The view code and location come first, then the left, right, top and bottom bounds
            // as decimal text.
            return new string[] { FullFingerViewCode, LocationOfSegment, Left.ToString(), Right.ToString(), Top.ToString(), Bottom.ToString() };
        }

        void An2k2011_Subfield.Read(string[] items)
        {
            FullFingerViewCode = items[0];
            LocationOfSegment = items[1];
            Left = An2k2011_Fields.Int(items[2]);
            Right = An2k2011_Fields.Int(items[3]);
            Top = An2k2011_Fields.Int(items[4]);
            Bottom = An2k2011_Fields.Int(items[5]);
        }
    }

    /// <summary>One amputated or bandaged position (AMP) and its code, XX or UP.</summary>
    public class An2k2011_AmputatedBandagedCode : An2k2011_Subfield
    {
        public int Position { get; set; }
        public string Code { get; set; }

        public An2k2011_AmputatedBandagedCode(int position, string code)
        {
            Position = position;
            Code = code;
        }

        public An2k2011_AmputatedBandagedCode()
        {
        }

        string[] An2k2011_Subfield.Items()
        {
            // The position comes first, as decimal text, then the code.
            return new string[] { Position.ToString(), Code };
        }

        void An2k2011_Subfield.Read(string[] items)
        {
            Position = An2k2011_Fields.Int(items[0]);
            Code = items[1];
        }
    }

    /// <summary>One finger segment position (SEG): the finger and its box.</summary>
    public class An2k2011_FingerSegmentPosition : An2k2011_Subfield
    {
        public int Position { get; set; }
        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
        public int Bottom { get; set; }

        public An2k2011_FingerSegmentPosition(int position, int left, int right, int top, int bottom)
        {
            Position = position;
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
        }

        public An2k2011_FingerSegmentPosition()
        {
        }

        string[] An2k2011_Subfield.Items()
        {
            // The finger position, then left, right, top and bottom.
            return new string[] { Position.ToString(), Left.ToString(), Right.ToString(), Top.ToString(), Bottom.ToString() };
        }

        void An2k2011_Subfield.Read(string[] items)
        {
            Position = An2k2011_Fields.Int(items[0]);
            Left = An2k2011_Fields.Int(items[1]);
            Right = An2k2011_Fields.Int(items[2]);
            Top = An2k2011_Fields.Int(items[3]);
            Bottom = An2k2011_Fields.Int(items[4]);
        }
    }

    /// <summary>One NIST quality metric (NQM): the finger and its NFIQ.</summary>
    public class An2k2011_NistQualityMetric : An2k2011_Subfield
    {
        public int Position { get; set; }
        public int Score { get; set; }

        public An2k2011_NistQualityMetric(int position, int score)
        {
            Position = position;
            Score = score;
        }

        public An2k2011_NistQualityMetric()
        {
        }

        string[] An2k2011_Subfield.Items()
        {
            // The finger position, then its score.
            return new string[] { Position.ToString(), Score.ToString() };
        }

        void An2k2011_Subfield.Read(string[] items)
        {
            Position = An2k2011_Fields.Int(items[0]);
            Score = An2k2011_Fields.Int(items[1]);
        }
    }

    /// <summary>
    /// One quality metric of a finger, segment or palm (SQM, FQM, PQM): the position, the score,
    /// the algorithm vendor (written as four hexadecimal digits) and the product code.
    /// </summary>
    public class An2k2011_FingerOrSegmentQualityMetric : An2k2011_Subfield
    {
        public int Position { get; set; }
        public int Score { get; set; }
        public int AlgorithmVendorId { get; set; }
        public int AlgorithmProductCode { get; set; }

        public An2k2011_FingerOrSegmentQualityMetric(int position, int score, int algorithmVendorId, int algorithmProductCode)
        {
            Position = position;
            Score = score;
            AlgorithmVendorId = algorithmVendorId;
            AlgorithmProductCode = algorithmProductCode;
        }

        public An2k2011_FingerOrSegmentQualityMetric()
        {
        }

        string[] An2k2011_Subfield.Items()
        {
            // The vendor is written as four hexadecimal digits, so 0x1B becomes "001B", and Read
            // turns it back through FromHex.
            return new string[] { Position.ToString(), Score.ToString(), An2k2011_Fields.Hex(AlgorithmVendorId), AlgorithmProductCode.ToString() };
        }

        void An2k2011_Subfield.Read(string[] items)
        {
            Position = An2k2011_Fields.Int(items[0]);
            Score = An2k2011_Fields.Int(items[1]);
            AlgorithmVendorId = An2k2011_Fields.FromHex(items[2]);
            AlgorithmProductCode = An2k2011_Fields.Int(items[3]);
        }
    }

    /// <summary>One point of an alternate segment position.</summary>
    public class An2k2011_PointOffset
    {
        public int X { get; set; }
        public int Y { get; set; }

        public An2k2011_PointOffset(int x, int y)
        {
            X = x;
            Y = y;
        }
    }

    /// <summary>One alternate segment position (ASEG): the finger and the points of its outline.</summary>
    public class An2k2011_AlternateSegmentPosition : An2k2011_Subfield
    {
        public int Position { get; set; }
        public An2k2011_PointOffset[] Points { get; set; }

        public An2k2011_AlternateSegmentPosition(int position, An2k2011_PointOffset[] points)
        {
            Position = position;
            Points = points;
        }

        public An2k2011_AlternateSegmentPosition()
        {
        }

        /// <summary>The finger, the number of points, then each point's X and Y.</summary>
        string[] An2k2011_Subfield.Items()
        {
            // For example, 3 points give 8 items: the position, "3", and then x0, y0, x1, y1, x2,
            // y2.
            string[] items = new string[2 + 2 * Points.Length];
            items[0] = Position.ToString();
            items[1] = Points.Length.ToString();
            for (int k = 0; k < Points.Length; k++)
            {
                items[2 + 2 * k] = Points[k].X.ToString();
                items[3 + 2 * k] = Points[k].Y.ToString();
            }
            return items;
        }

        void An2k2011_Subfield.Read(string[] items)
        {
            Position = An2k2011_Fields.Int(items[0]);
            // The count item sets the array size. Items past 2 + 2 × count are ignored, and fewer
            // items than that makes the indexing throw.
            Points = new An2k2011_PointOffset[An2k2011_Fields.Int(items[1])];
            for (int k = 0; k < Points.Length; k++)
                Points[k] = new An2k2011_PointOffset(An2k2011_Fields.Int(items[2 + 2 * k]), An2k2011_Fields.Int(items[3 + 2 * k]));
        }
    }
}
