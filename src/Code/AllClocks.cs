/*
 * Holds the program's clock data as static fields. Every piece of code that reaches AllClocks
 * therefore reads and changes the same shared lists and objects.
 */
using Cute_Timer.Code.Mode;
using System.Collections.Generic;


namespace Cute_Timer.Code
{
    public class AllClocks
    {
        public static List<AlarmClockDataType> AlarmClocks = new List<AlarmClockDataType>();
        public static List<CountdownClockDataType> CountdownClocks = new List<CountdownClockDataType>();
        public static List<StopwatchDataType> Stopwatches = new List<StopwatchDataType>();
        /// <summary>
        /// The PowerPoint countdown and the PC shutdown are single objects rather than lists, so
        /// there is only one of each here.
        /// </summary>
        public static PPTDataType PowerPointCountdown = new PPTDataType();
        public static ShutdownPCDataType ShutdownPC = new ShutdownPCDataType();
        public static List<StickerDataType> Stickers = new List<StickerDataType>();
        public static List<ReminderDataType> Reminders = new List<ReminderDataType>();
        public static List<ClockDataType> Clocks = new List<ClockDataType>();
    }
}
