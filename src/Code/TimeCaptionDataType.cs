using System.Windows;

namespace Cute_Timer.Code
{
    /// <summary>
    /// What CaptionAndTime shows: the visibility of its parts S1…S12 and rec, and the caption (C)
    /// and time (T) texts of its seven columns. CaptionAndTime takes a new instance on every
    /// change, so the properties raise no change notification.
    /// </summary>
    public class TimeCaptionDataType
    {
        public Visibility S1Visible { get; set; }
        public Visibility S2Visible { get; set; }
        public Visibility S3Visible { get; set; }
        public Visibility S4Visible { get; set; }
        public Visibility S5Visible { get; set; }
        public Visibility S6Visible { get; set; }
        public Visibility S7Visible { get; set; }
        public Visibility S8Visible { get; set; }
        public Visibility S9Visible { get; set; }
        public Visibility S10Visible { get; set; }
        public Visibility S11Visible { get; set; }
        public Visibility S12Visible { get; set; }
        public Visibility RecVisible { get; set; }

        public string C1 { get; set; }
        public string C2 { get; set; }
        public string C3 { get; set; }
        public string C4 { get; set; }
        public string C5 { get; set; }
        public string C6 { get; set; }
        public string C7 { get; set; }

        public string T1 { get; set; }
        public string T2 { get; set; }
        public string T3 { get; set; }
        public string T4 { get; set; }
        public string T5 { get; set; }
        public string T6 { get; set; }
        public string T7 { get; set; }
    }
}
