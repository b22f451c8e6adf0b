namespace Cute_Timer.Code
{
    /// <summary>
    /// Resource keys of the start-type entries that MinutelySelect lists; each constant is its
    /// own key in the language files.
    /// </summary>
    public static class StrKey
    {
        public const string EveryMinutely = "EveryMinutely";
        public const string EveryHourly = "EveryHourly";
        public const string EveryDaily = "EveryDaily";
        public const string EveryWeekly = "EveryWeekly";
        public const string EveryMonthly = "EveryMonthly";
        public const string Everyyearly = "Everyyearly";
        public const string StartInNDays = "StartInNDays";
        public const string StartInNHours = "StartInNHours";
        public const string SpecificTimeToday = "SpecificTimeToday";
    }

    /// <summary>
    /// Resource keys and file dialog values of the PowerPoint countdown. The positions and units
    /// are the keys PPTWin compares with; byMinute3 has a key of its own.
    /// </summary>
    public static class clsResources
    {
        public const string byMinute = "Minute";
        public const string bySecond = "Second";
        public const string byMinute3 = "byMinute3";
        public const string LeftTop = "UL";
        public const string RightTop = "UR";
        public const string LeftBottom = "BL";
        public const string RightBottom = "BR";
        public const string CUTETIMER_START = "CUTETIMER_START";
        public const string CUTETIMER_STOP = "CUTETIMER_STOP";
        public const string AudiosExt = ".mp3";
        public const string AduioFilter = "Audio Files (*.mp3, *.wma, *.wav) |*.MP3;*.WMA;*.WAV";
    }

    public static class ClsConstants
    {
        /// <summary>
        /// The file, under the program folder, that ClocksIO saves the PowerPoint countdown to.
        /// </summary>
        public const string PowerPointCountdownFile = @"ClocksData/PowerPointCountdown.txt";
    }

    /// <summary>
    /// Resource keys of the sticker item's show/hide button, read by name.
    /// </summary>
    public enum StringResources
    {
        ShowDesktopSticker,
        HideDesktopSticker
    }
}
