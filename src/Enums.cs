/*
 * Declares the sets of choices used across the timer app: clock kinds, style sources, behavior at
 * zero, reminder repetition and status, run state, time-zone handling, hour format and launch
 * target kind.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Shell;
using Microsoft.Win32;
using Cute_Timer.Properties;
using System.Windows.Threading;
using System.Windows.Controls;

namespace Cute_Timer
{
    /// <summary>
    /// Every member has an explicit integer, so each value stays the same even if members are
    /// reordered.
    /// </summary>
    public enum ClockType
    {
        Alarm = 0,
        Clock = 1,
        CountdownTimer = 2,
        Stopwatch = 3,
        Sticker = 4,
        Reminder = 5,
        Non = 6,
    }

    public enum SelectStyleType
    {
        SelectFromTemplate = 0,
        SelectFromCustom = 1
    }

    public enum SelectStickerStyleType
    {
        SelectBackground = 0,
        SelectTemplate = 1
    }

    /// <summary>
    /// Members without explicit values are numbered from zero in declaration order, so inserting
    /// one shifts the values of those after it.
    /// </summary>
    public enum OnZeroAction
    {
        StopTimer,
        RestartTimer
    }

    public enum ReminderRunType
    {
        Once,
        Minutely,
        Hourly,
        Daily,
        Weekly,
        Monthly,
        Annually
    }

    public enum ReminderStatus
    {
        Start,
        Pause,
        Stop
    }

    public enum TimeStartPause
    {
        Start,
        Pause,
        Idle
    }

    public enum TimeZoneType
    {
        UseSystemTimeZone,
        UseDefinedTimeOffset,
        UseDefinedTimeZone

    }

    public enum HourFormat
    {
        Hours12,
        Hours24
    }

    public enum AppType
    {
        Application,
        Link
    }
}
