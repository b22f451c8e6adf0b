/*
 * Saves and restores the app's alarm clocks, countdowns, stopwatches, stickers, reminders and
 * clocks, plus the PowerPointCountdown and ShutdownPC settings, using a ClocksData folder under
 * the application's base directory. The static lists in AllClocks are the staging area in both
 * directions. SaveClocks copies each live item in the App collections into a serializable data
 * object in the matching AllClocks list, then hands that list to SerializeSave, which writes it to
 * its own file with BinaryFormatter. GetClocks does the reverse in two phases. First SerializeGet
 * replaces each AllClocks member from its file, and only after all eight reads are the App
 * collections rebuilt from AllClocks. File names are the keys that tie each save call, load call
 * and AllClocks member together.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Cute_Timer.Code.Mode;
using Cute_Timer.Controls;

namespace Cute_Timer.Code
{
    /// <summary>
    /// Holds no state of its own. Everything it reads or writes lives in the static App
    /// collections, the static AllClocks members and the files on disk.
    /// </summary>
    public class ClocksIO
    {
        /// <summary>
        /// Rebuilds each AllClocks list from the matching App collection and writes it out straight
        /// away, kind by kind, in a fixed order: alarms, countdowns, stopwatches, PowerPoint,
        /// shutdown, stickers, reminders, clocks. The single catch around the whole body discards
        /// any exception. If one mapping throws, for example because a Fontfamily is null and
        /// ToString fails, the method stops there. Files for the kinds already handled are
        /// rewritten, and the later ones are left as they were.
        /// </summary>
        public static void SaveClocks()
        {
            try
            {
                // The same static list is reused on every save. Without this Clear, each call
                // would append another copy of every alarm, and the file would grow with
                // duplicates.
                AllClocks.AlarmClocks.Clear();
                // Each AlarmClockItem is flattened into a new AlarmClockDataType. The live item
                // itself is never written, which keeps the serialized graph to plain data fields.
                foreach (AlarmClockItem new_clock in App.AlarmClocks)
                {
                    AlarmClockDataType a = new AlarmClockDataType();

                    // Both _name and ClockName are carried over. ClockName lands in the data
                    // object's Name field, and GetClocks maps Name back to ClockName.
                    a._name = new_clock._name;
                  

                    a.Name =new_clock.ClockName;
                    a.dAlarm = new_clock.dAlarm;
                    a.AlarmSoundFromHardDrive = new_clock.AlarmSoundFromHardDrive;
                    a.AlarmSoundFile = new_clock.AlarmSoundFile;
                    // M2S turns the media color into the stored form, and GetClocks turns it back
                    // with S2M. The two converters must stay inverses of each other, or colors
                    // change on every save and load cycle.
                    a.PanelColor = ColorConverters.M2S(new_clock.PanelColor);
                    a.FontColor = ColorConverters.M2S(new_clock.FontColor);
                    // Only the font family's string form is kept. GetClocks rebuilds it with new
                    // FontFamily(text), so anything the string form doesn't carry is not restored.
                    a.Fontfamily = new_clock.Fontfamily.ToString();
                    // The item's SelectStyle is stored under SelectType for alarms, countdowns,
                    // stopwatches and clocks. Reminders use SelectStyle on both sides instead.
                    a.SelectType = new_clock.SelectStyle;
                    a.CloseFloatWin = new_clock.CloseFloatWin;
                    a.FloatWinLeft = new_clock.FloatWinLeft;
                    a.FloatWinTop = new_clock.FloatWinTop;
                    a.FloatWinWidth = new_clock.FloatWinWidth;
                    a.FloatWinHeight = new_clock.FloatWinHeight;
                    a.FloatWinOpacity = new_clock.FloatWinOpacity;
                    // The item's FloatWinStayOnTop is stored as StayOnTop, and GetClocks maps it
                    // back the other way.
                    a.StayOnTop = new_clock.FloatWinStayOnTop;
                    AllClocks.AlarmClocks.Add(a);
                }
                // The name passed here must match a case label in SerializeSave, because that
                // label is what picks AllClocks.AlarmClocks as the list to write.
                SerializeSave("AlarmClocks.txt");

                // Same pattern as the alarms: clear the staging list, refill it from
                // App.CountdownClocks, then write it.
                AllClocks.CountdownClocks.Clear();
                foreach (CountdownClockItem new_clock in App.CountdownClocks)
                {
                    CountdownClockDataType a = new CountdownClockDataType();
                    a._name = new_clock._name;
                    a.Name = new_clock.ClockName;
                    // Hours, Minutes and Seconds are filled from the item's SavedHours,
                    // SavedMinutes and SavedSeconds, not from its running values. A countdown
                    // saved as 1:30:00 is written with Hours 1, Minutes 30, Seconds 0, whatever it
                    // currently shows. GetClocks then loads those values into the item's Hours,
                    // Minutes and Seconds.
                    a.Hours = new_clock.SavedHours;
                    a.Minutes = new_clock.SavedMinutes;
                    a.Seconds = new_clock.SavedSeconds;
                    a.AlarmSoundFromHardDrive = new_clock.AlarmSoundFromHardDrive;
                    a.AlarmSoundFile = new_clock.AlarmSoundFile;
                    a.PanelColor = ColorConverters.M2S(new_clock.PanelColor);
                    a.FontColor = ColorConverters.M2S(new_clock.FontColor);
                    a.Fontfamily = new_clock.Fontfamily.ToString();
                    // OnZero is stored with the countdown and restored as is by GetClocks.
                    a.OnZero = new_clock.OnZero;
                    a.SelectType = new_clock.SelectStyle;
                    a.CloseFloatWin = new_clock.CloseFloatWin;
                    a.FloatWinLeft = new_clock.FloatWinLeft;
                    a.FloatWinTop = new_clock.FloatWinTop;
                    a.FloatWinWidth = new_clock.FloatWinWidth;
                    a.FloatWinHeight = new_clock.FloatWinHeight;
                    a.FloatWinOpacity = new_clock.FloatWinOpacity;
                    a.StayOnTop = new_clock.FloatWinStayOnTop;
                    // The saved values are also stored in their own fields, so after loading, both
                    // the item's Hours/Minutes/Seconds and its Saved* fields hold the same
                    // numbers.
                    a.SavedHours = new_clock.SavedHours;
                    a.SavedMinutes = new_clock.SavedMinutes;
                    a.SavedSeconds = new_clock.SavedSeconds;
                    AllClocks.CountdownClocks.Add(a);
                }
                SerializeSave("CountdownClocks.txt");

                // Stopwatches keep their start values and SavedStopwatch. No sound or OnZero
                // settings are stored for them.
                AllClocks.Stopwatches.Clear();
                foreach (StopwatchItem new_clock in App.Stopwatches)
                {
                    StopwatchDataType a = new StopwatchDataType();
                    a._name = new_clock._name;
                    a.Name = new_clock.ClockName;
                    a.StartHours = new_clock.StartHours;
                    a.StartMinutes = new_clock.StartMinutes;
                    a.StartSeconds = new_clock.StartSeconds;
                    a.PanelColor = ColorConverters.M2S(new_clock.PanelColor);
                    a.FontColor = ColorConverters.M2S(new_clock.FontColor);
                    a.Fontfamily = new_clock.Fontfamily.ToString();
                    a.SelectType = new_clock.SelectStyle;
                    a.CloseFloatWin = new_clock.CloseFloatWin;
                    a.FloatWinLeft = new_clock.FloatWinLeft;
                    a.FloatWinTop = new_clock.FloatWinTop;
                    a.FloatWinWidth = new_clock.FloatWinWidth;
                    a.FloatWinHeight = new_clock.FloatWinHeight;
                    a.FloatWinOpacity = new_clock.FloatWinOpacity;
                    a.StayOnTop = new_clock.FloatWinStayOnTop;
                    // SavedStopwatch is copied directly, so its type must be serializable for the
                    // Stopwatches.txt write to succeed.
                    a.SavedStopwatch = new_clock.SavedStopwatch;
                    AllClocks.Stopwatches.Add(a);
                }
                SerializeSave("Stopwatches.txt");

                // PowerPointCountdown and ShutdownPC are not rebuilt from any App collection here.
                // Whatever objects AllClocks holds at this moment, usually those set by GetClocks
                // or by other code, are written as they are.
                SerializeSave("PowerPointCountdown.txt");

                SerializeSave("ShutdownPC.txt");

                // Stickers have no _name field. The item's _Name is stored as Name, and GetClocks
                // copies it back into _Name.
                AllClocks.Stickers.Clear();
                foreach (StickerItem new_clock in App.Stickers)
                {
                    StickerDataType a = new StickerDataType();
                    a.Name = new_clock._Name;
                    a.DisplayText = new_clock.DisplayText;
                    a.FileName = new_clock.FileName;
                    a.SelectType = new_clock.SelectType;
                    a.StyleName = new_clock.StyleName;
                    // Stickers store a single background color through M2S. There is no panel
                    // color, font color or font family for them.
                    a.BackgroundColor = ColorConverters.M2S(new_clock.BackgroundColor);
                    a.CloseFloatWin = new_clock.CloseFloatWin;
                    a.FloatWinLeft = new_clock.FloatWinLeft;
                    a.FloatWinTop = new_clock.FloatWinTop;
                    a.FloatWinWidth = new_clock.FloatWinWidth;
                    a.FloatWinHeight = new_clock.FloatWinHeight;
                    a.FloatWinOpacity = new_clock.FloatWinOpacity;
                    a.StayOnTop = new_clock.FloatWinStayOnTop;
                    AllClocks.Stickers.Add(a);
                }
                SerializeSave("Stickers.txt");

                // Reminders are copied field for field, and unlike the other kinds their property
                // names match on both sides. That includes ClockName, SelectStyle, Fontcolor and
                // FloatWinStayOnTop, which other kinds rename.
                AllClocks.Reminders.Clear();
                foreach (ReminderItem new_clock in App.Reminders)
                {
                    ReminderDataType a = new ReminderDataType();
                    a._name = new_clock._name;
                    a.ClockName = new_clock.ClockName;
                    a.TimeFormat = new_clock.TimeFormat;
                    a.ShowIDName = new_clock.ShowIDName;
                    a.ShowTimeCaption = new_clock.ShowTimeCaption;
                    a.StopCountingOnZero = new_clock.StopCountingOnZero;
                    a.ShowMessage = new_clock.ShowMessage;
                    a.EnableSound = new_clock.EnableSound;
                    a.EnableActions = new_clock.EnableActions;
                    // The schedule fields that follow (once, minutely, hourly, daily, weekly,
                    // monthly, yearly) are all stored together, whichever run type is selected.
                    a.reminderRunType = new_clock.reminderRunType;
                    a.OnceRunAtTime = new_clock.OnceRunAtTime;
                    a.OnceRunOnDate = new_clock.OnceRunOnDate;
                    a.MinutelyEveryMinutes = new_clock.MinutelyEveryMinutes;

                    a.HourlyEveryHour = new_clock.HourlyEveryHour;
                    a.HourlyEveryMinute = new_clock.HourlyEveryMinute;
                    a.HourlyEverySecond = new_clock.HourlyEverySecond;
                    a.DailyEveryDays = new_clock.DailyEveryDays;
                    a.DailyAtTime = new_clock.DailyAtTime;

                    a.WeeklyEveryWeeks = new_clock.WeeklyEveryWeeks;
                    a.WeeklyAtTime = new_clock.WeeklyAtTime;
                    a.WeeklyWeekDays = new_clock.WeeklyWeekDays;
                    a.MonthlyEveryMonths = new_clock.MonthlyEveryMonths;
                    a.MonthlyAtTime = new_clock.MonthlyAtTime;
                    a.OnDateOfMonth = new_clock.OnDateOfMonth;
                    a.MonthlyDateType = new_clock.MonthlyDateType;
                    a.YearlyEveryYears = new_clock.YearlyEveryYears;
                    a.YearlyAtTime = new_clock.YearlyAtTime;

                    a.OnDateOfYear = new_clock.OnDateOfYear;
                    // YearlyMonthlyList and WeeklyWeekDays are assigned as the item's own values,
                    // so their types have to serialize with the list.
                    a.YearlyMonthlyList = new_clock.YearlyMonthlyList;
                    a.StartAfterTimeType = new_clock.StartAfterTimeType;
                    a.StartAfterTime = new_clock.StartAfterTime;
                    a.StartAfterDate = new_clock.StartAfterDate;

                    // StartClickTime and the start-after settings are written unchanged. Nothing
                    // here recalculates them against the current time.
                    a.StartClickTime = new_clock.StartClickTime;
                    a.strShowMessage = new_clock.strShowMessage;
                    a.BeforeMessage = new_clock.BeforeMessage;
                    a.AfterMessage = new_clock.AfterMessage;
                    a.ReminderBefore = new_clock.ReminderBefore;
                    a.ReminderBeforeTimeType = new_clock.ReminderBeforeTimeType;

                    a.ReminderBeforeTime = new_clock.ReminderBeforeTime;
                    // Along with settings, progress fields such as AlreadyReminderBefore,
                    // reminderStatus and TotalSeconds are stored, and GetClocks writes them back
                    // without change.
                    a.AlreadyReminderBefore = new_clock.AlreadyReminderBefore;
                    a.ReminderAfter = new_clock.ReminderAfter;
                    a.ReminderAfterTimeType = new_clock.ReminderAfterTimeType;
                    a.ReminderAfterTime = new_clock.ReminderAfterTime;
                    a.ReminderAfterRepeatTime = new_clock.ReminderAfterRepeatTime;
                    a.AlarmSoundFromHardDrive = new_clock.AlarmSoundFromHardDrive;
                    a.AlarmSoundFile = new_clock.AlarmSoundFile;
                    a.PanelColor = ColorConverters.M2S(new_clock.PanelColor);
                    a.Fontcolor = ColorConverters.M2S(new_clock.Fontcolor);
                    a.Fontfamily = new_clock.Fontfamily.ToString();
                    a.SelectStyle = new_clock.SelectStyle;
                    a.CloseFloatWin = new_clock.CloseFloatWin;
                    a.FloatWinLeft = new_clock.FloatWinLeft;
                    a.FloatWinTop = new_clock.FloatWinTop;
                    a.FloatWinWidth = new_clock.FloatWinWidth;
                    a.FloatWinHeight = new_clock.FloatWinHeight;
                    a.FloatWinOpacity = new_clock.FloatWinOpacity;
                    a.FloatWinStayOnTop = new_clock.FloatWinStayOnTop;
                    // ActionType, ShutdownPCType and the Apps value go in with the reminder. Every
                    // type reachable from them must be marked serializable, or BinaryFormatter
                    // throws and SerializeSave reports the error.
                    a.ActionType = new_clock.ActionType;
                    a.ShutdownPCType = new_clock.ShutdownPCType;
                    a.Apps = new_clock.Apps;
                    a.reminderStatus = new_clock.reminderStatus;
                    a.TotalSeconds = new_clock.TotalSeconds;
                    AllClocks.Reminders.Add(a);
                }
                SerializeSave("Reminders.txt");

                // Clocks store their time zone choice: timeZoneType, DefinedTimeZone and
                // DefinedTimeOffSet. They also store the display options TimeFormat, ShowID,
                // ShowTimeCaption, ShortYear and hourFormat.
                AllClocks.Clocks.Clear();
                foreach (ClockItem new_clock in App.Clocks)
                {
                    ClockDataType a = new ClockDataType();
                    a._name = new_clock._name;
                    a.Name = new_clock.ClockName;
                    a.timeZoneType = new_clock.timeZoneType;
                    a.DefinedTimeZone = new_clock.DefinedTimeZone;
                    a.DefinedTimeOffSet = new_clock.DefinedTimeOffSet;
                    a.TimeFormat = new_clock.TimeFormat;
                    a.ShowID = new_clock.ShowID;
                    a.ShowTimeCaption = new_clock.ShowTimeCaption;
                    a.ShortYear = new_clock.ShortYear;
                    a.hourFormat = new_clock.hourFormat;
                    a.PanelColor = ColorConverters.M2S(new_clock.PanelColor);
                    a.FontColor = ColorConverters.M2S(new_clock.FontColor);
                    a.Fontfamily = new_clock.Fontfamily.ToString();
                    a.SelectType = new_clock.SelectStyle;
                    a.CloseFloatWin = new_clock.CloseFloatWin;
                    a.FloatWinLeft = new_clock.FloatWinLeft;
                    a.FloatWinTop = new_clock.FloatWinTop;
                    a.FloatWinWidth = new_clock.FloatWinWidth;
                    a.FloatWinHeight = new_clock.FloatWinHeight;
                    a.FloatWinOpacity = new_clock.FloatWinOpacity;
                    a.StayOnTop = new_clock.FloatWinStayOnTop;
                    AllClocks.Clocks.Add(a);
                }
                // This is the last write. Reaching it means every earlier block finished without
                // throwing.
                SerializeSave("Clocks.txt");
            }
            catch { }
        }

        /// <summary>
        /// Writes one AllClocks member to ClocksData/clocktype under the base directory, choosing
        /// the member by the file name. Any exception is caught and shown in full in a message box,
        /// so SaveClocks goes on to the next kind. The finally block closes the stream whether or
        /// not the write succeeded.
        /// </summary>
        static void SerializeSave(string clocktype)
        {
            Stream stream = null;
            try
            {
                BinaryFormatter bf = new BinaryFormatter();
                // CreateDirectory does nothing when the folder already exists. Calling it on every
                // save just makes sure the folder is there before the FileStream opens a file
                // inside it.
                Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "ClocksData");
                // The path is built by plain concatenation of the base directory, "ClocksData/"
                // and the name. SerializeGet builds the same path when reading, so changing the
                // folder name means changing both places.
                stream = new FileStream(AppDomain.CurrentDomain.BaseDirectory + "ClocksData/" + clocktype, FileMode.OpenOrCreate,
                FileAccess.Write, FileShare.Write);
                // A name with no matching case still opens or creates the file but serializes
                // nothing into it.
                switch (clocktype)
                {
                    case "AlarmClocks.txt":
                        // BinaryFormatter writes the whole object graph of the list. Every element
                        // type and every type stored in its fields must be marked serializable, or
                        // Serialize throws partway through the file.
                        bf.Serialize(stream, AllClocks.AlarmClocks);
                        break;
                    case "CountdownClocks.txt":
                        bf.Serialize(stream, AllClocks.CountdownClocks);
                        break;
                    case "Stopwatches.txt":
                        bf.Serialize(stream, AllClocks.Stopwatches);
                        break;
                    case "PowerPointCountdown.txt":
                        // This member is a single PPTDataType object rather than a list, and
                        // SerializeGet casts it back that way.
                        bf.Serialize(stream, AllClocks.PowerPointCountdown);
                        break;
                    case "ShutdownPC.txt":
                        bf.Serialize(stream, AllClocks.ShutdownPC);
                        break;
                    case "Stickers.txt":
                        bf.Serialize(stream, AllClocks.Stickers);
                        break;
                    case "Reminders.txt":
                        bf.Serialize(stream, AllClocks.Reminders);
                        break;
                    case "Clocks.txt":
                        bf.Serialize(stream, AllClocks.Clocks);
                        break;
                }
            }
            catch (Exception ex)
            {
                // ex.ToString() shows the exception type, message and stack trace to the user. The
                // exception does not reach SaveClocks.
                System.Windows.MessageBox.Show(ex.ToString());
            }
            finally
            {
                // The stream is still null if CreateDirectory or the FileStream constructor threw.
                // This check keeps finally from calling Close on null.
                if (stream != null)
                {
                    stream.Close();
                }
            }
        }

        /// <summary>
        /// Loads every file into AllClocks first, then clears and refills App.AlarmClocks,
        /// CountdownClocks, Stopwatches, Stickers, Reminders and Clocks from it. A kind whose file
        /// is missing or unreadable keeps whatever AllClocks already held, and its App collection
        /// is rebuilt from that. PowerPointCountdown and ShutdownPC end up only in AllClocks. If
        /// any mapping throws, the outer catch discards the exception. The collection being rebuilt
        /// stays partly filled, and the later kinds keep their previous App contents.
        /// </summary>
        public static void GetClocks()
        {
            try
            {
                // All eight reads run before any App collection is touched. A read failure never
                // leaves an App collection cleared by itself, because SerializeGet swallows its
                // own errors.
                SerializeGet("AlarmClocks.txt");

                SerializeGet("CountdownClocks.txt");

                SerializeGet("Stopwatches.txt");

                SerializeGet("PowerPointCountdown.txt");

                SerializeGet("ShutdownPC.txt");

                SerializeGet("Stickers.txt");

                SerializeGet("Reminders.txt");

                // The PowerPointCountdown.txt and ShutdownPC.txt loads above only set the
                // AllClocks members. No loop below turns them into App items.
                SerializeGet("Clocks.txt");

                // Each rebuild clears its App collection first, so calling GetClocks again
                // replaces the items instead of adding to them.
                App.AlarmClocks.Clear();
                foreach (AlarmClockDataType new_clock in AllClocks.AlarmClocks)
                {
                    AlarmClockItem a = new AlarmClockItem();
                    a._name = new_clock._name;
                    a.ClockName = new_clock.Name;
                    a.dAlarm = new_clock.dAlarm;
                    a.AlarmSoundFromHardDrive = new_clock.AlarmSoundFromHardDrive;

                    a.AlarmSoundFile = new_clock.AlarmSoundFile;
                    // S2M reverses the M2S conversion done in SaveClocks. A stored value it cannot
                    // parse throws here and ends the whole load through the outer catch.
                    a.PanelColor =  ColorConverters.S2M(new_clock.PanelColor);

                    a.FontColor = ColorConverters.S2M(new_clock.FontColor);

                    // The font family is rebuilt from its saved string. FontFamily's constructor
                    // throws on a null string, which would also end the load at this item.
                    a.Fontfamily = new System.Windows.Media.FontFamily(new_clock.Fontfamily);
                    a.SelectStyle = new_clock.SelectType;
                    a.CloseFloatWin = new_clock.CloseFloatWin;
                    a.FloatWinLeft = new_clock.FloatWinLeft;
                    a.FloatWinTop = new_clock.FloatWinTop;
                    a.FloatWinWidth = new_clock.FloatWinWidth;
                    a.FloatWinHeight = new_clock.FloatWinHeight;
                    a.FloatWinOpacity = new_clock.FloatWinOpacity;
                    a.FloatWinStayOnTop = new_clock.StayOnTop;
                    App.AlarmClocks.Add(a);
                }

                // Countdowns are rebuilt from the stored values. As traced in SaveClocks, Hours
                // and SavedHours come back equal, and the same goes for the minute and second
                // pairs.
                App.CountdownClocks.Clear();
                foreach (CountdownClockDataType new_clock in AllClocks.CountdownClocks)
                {
                    CountdownClockItem a = new CountdownClockItem();
                    a._name = new_clock._name;
                    a.ClockName = new_clock.Name;
                    a.Hours = new_clock.Hours;
                    a.Minutes = new_clock.Minutes;
                    a.Seconds = new_clock.Seconds;
                    a.AlarmSoundFromHardDrive = new_clock.AlarmSoundFromHardDrive;
                    a.AlarmSoundFile = new_clock.AlarmSoundFile;
                    a.PanelColor = ColorConverters.S2M(new_clock.PanelColor);

                    a.FontColor = ColorConverters.S2M(new_clock.FontColor);

                    a.Fontfamily = new System.Windows.Media.FontFamily(new_clock.Fontfamily);
                    a.SelectStyle = new_clock.SelectType;
                    a.CloseFloatWin = new_clock.CloseFloatWin;
                    a.FloatWinLeft = new_clock.FloatWinLeft;
                    a.FloatWinTop = new_clock.FloatWinTop;
                    a.FloatWinWidth = new_clock.FloatWinWidth;
                    a.FloatWinHeight = new_clock.FloatWinHeight;
                    // OnZero is restored between the window fields here, in a different order from
                    // the save block. The fields still correspond one to one.
                    a.OnZero = new_clock.OnZero;
                    a.FloatWinOpacity = new_clock.FloatWinOpacity;
                    a.FloatWinStayOnTop = new_clock.StayOnTop;
                    a.SavedHours = new_clock.SavedHours;
                    a.SavedMinutes = new_clock.SavedMinutes;
                    a.SavedSeconds = new_clock.SavedSeconds;
                    App.CountdownClocks.Add(a);
                }

                // Stopwatches are restored with their start values and SavedStopwatch, mirroring
                // the save block.
                App.Stopwatches.Clear();
                foreach (StopwatchDataType new_clock in AllClocks.Stopwatches)
                {
                    StopwatchItem a = new StopwatchItem();
                    a._name = new_clock._name;
                    a.ClockName = new_clock.Name;
                    a.StartHours = new_clock.StartHours;
                    a.StartMinutes = new_clock.StartMinutes;
                    a.StartSeconds = new_clock.StartSeconds;
                    a.PanelColor = ColorConverters.S2M(new_clock.PanelColor);

                    a.FontColor = ColorConverters.S2M(new_clock.FontColor);

                    a.Fontfamily = new System.Windows.Media.FontFamily(new_clock.Fontfamily);
                    a.SelectStyle = new_clock.SelectType;
                    a.CloseFloatWin = new_clock.CloseFloatWin;
                    a.FloatWinLeft = new_clock.FloatWinLeft;
                    a.FloatWinTop = new_clock.FloatWinTop;
                    a.FloatWinWidth = new_clock.FloatWinWidth;
                    a.FloatWinHeight = new_clock.FloatWinHeight;
                    a.FloatWinOpacity = new_clock.FloatWinOpacity;
                    a.FloatWinStayOnTop = new_clock.StayOnTop;
                    a.SavedStopwatch = new_clock.SavedStopwatch;
                    App.Stopwatches.Add(a);
                }

                // Stickers copy Name back into _Name and restore only a background color, matching
                // what SaveClocks wrote.
                App.Stickers.Clear();
                foreach (StickerDataType new_clock in AllClocks.Stickers)
                {
                    StickerItem a = new StickerItem();
                    a._Name = new_clock.Name;
                    a.DisplayText = new_clock.DisplayText;
                    a.FileName = new_clock.FileName;
                    a.BackgroundColor = ColorConverters.S2M(new_clock.BackgroundColor);

                    a.StyleName = new_clock.StyleName;
                    a.SelectType = new_clock.SelectType;
                    a.CloseFloatWin = new_clock.CloseFloatWin;
                    a.FloatWinLeft = new_clock.FloatWinLeft;
                    a.FloatWinTop = new_clock.FloatWinTop;
                    a.FloatWinWidth = new_clock.FloatWinWidth;
                    a.FloatWinHeight = new_clock.FloatWinHeight;
                    a.FloatWinOpacity = new_clock.FloatWinOpacity;
                    a.FloatWinStayOnTop = new_clock.StayOnTop;
                    App.Stickers.Add(a);
                }
                // Reminders are rebuilt field for field from the data objects.
                App.Reminders.Clear();
                foreach (ReminderDataType new_clock in AllClocks.Reminders)
                {
                    // The assignments below cover the same fields as the save block but in a
                    // different order, with reminderRunType, TotalSeconds, CloseFloatWin and
                    // reminderStatus set last. A field added to one block has to be added to the
                    // other too, or it is silently lost on the round trip.
                    ReminderItem a = new ReminderItem();
                    a._name = new_clock._name;
                    a.ClockName = new_clock.ClockName;
                    a.TimeFormat = new_clock.TimeFormat;
                    a.ShowIDName = new_clock.ShowIDName;
                    a.ShowTimeCaption = new_clock.ShowTimeCaption;
                    a.StopCountingOnZero = new_clock.StopCountingOnZero;
                    a.ShowMessage = new_clock.ShowMessage;
                    a.EnableSound = new_clock.EnableSound;
                    a.EnableActions = new_clock.EnableActions;



                    a.OnceRunAtTime = new_clock.OnceRunAtTime;
                    a.OnceRunOnDate = new_clock.OnceRunOnDate;
                    a.MinutelyEveryMinutes = new_clock.MinutelyEveryMinutes;

                    a.HourlyEveryHour = new_clock.HourlyEveryHour;
                    a.HourlyEveryMinute = new_clock.HourlyEveryMinute;
                    a.HourlyEverySecond = new_clock.HourlyEverySecond;
                    a.DailyEveryDays = new_clock.DailyEveryDays;
                    a.DailyAtTime = new_clock.DailyAtTime;

                    a.WeeklyEveryWeeks = new_clock.WeeklyEveryWeeks;
                    a.WeeklyAtTime = new_clock.WeeklyAtTime;
                    a.WeeklyWeekDays = new_clock.WeeklyWeekDays;
                    a.MonthlyEveryMonths = new_clock.MonthlyEveryMonths;
                    a.MonthlyAtTime = new_clock.MonthlyAtTime;
                    a.OnDateOfMonth = new_clock.OnDateOfMonth;

                    a.MonthlyDateType = new_clock.MonthlyDateType;

                    a.YearlyEveryYears = new_clock.YearlyEveryYears;
                    a.YearlyAtTime = new_clock.YearlyAtTime;
                    a.OnDateOfYear = new_clock.OnDateOfYear;
                    a.YearlyMonthlyList = new_clock.YearlyMonthlyList;
                    
                    a.StartAfterTimeType = new_clock.StartAfterTimeType;
                    a.StartAfterTime = new_clock.StartAfterTime;
                    a.StartAfterDate = new_clock.StartAfterDate;
                    a.StartClickTime = new_clock.StartClickTime;
                    a.strShowMessage = new_clock.strShowMessage;
                    a.BeforeMessage = new_clock.BeforeMessage;
                    a.AfterMessage = new_clock.AfterMessage;
                    a.ReminderBefore = new_clock.ReminderBefore;
                    a.ReminderBeforeTimeType = new_clock.ReminderBeforeTimeType;
                    a.ReminderBeforeTime = new_clock.ReminderBeforeTime;
                    a.AlreadyReminderBefore = new_clock.AlreadyReminderBefore;
                    a.ReminderAfter = new_clock.ReminderAfter;
                    a.ReminderAfterTimeType = new_clock.ReminderAfterTimeType;
                    a.ReminderAfterTime = new_clock.ReminderAfterTime;
                    a.ReminderAfterRepeatTime = new_clock.ReminderAfterRepeatTime;
                    a.AlarmSoundFromHardDrive = new_clock.AlarmSoundFromHardDrive;
                    a.AlarmSoundFile = new_clock.AlarmSoundFile;
                    a.PanelColor = ColorConverters.S2M(new_clock.PanelColor);

                    a.Fontcolor = ColorConverters.S2M(new_clock.Fontcolor);

                    a.Fontfamily = new System.Windows.Media.FontFamily(new_clock.Fontfamily);
                    a.SelectStyle = new_clock.SelectStyle;
                    a.FloatWinLeft = new_clock.FloatWinLeft;
                    a.FloatWinTop = new_clock.FloatWinTop;
                    a.FloatWinWidth = new_clock.FloatWinWidth;
                    a.FloatWinHeight = new_clock.FloatWinHeight;
                    a.FloatWinOpacity = new_clock.FloatWinOpacity;
                    a.FloatWinStayOnTop = new_clock.FloatWinStayOnTop;
                    a.ActionType = new_clock.ActionType;
                    a.ShutdownPCType = new_clock.ShutdownPCType;
                    a.Apps = new_clock.Apps;
                    // reminderRunType is assigned here after all the schedule fields. The save
                    // block stores it before them.
                    a.reminderRunType = new_clock.reminderRunType;
                   a.TotalSeconds = new_clock.TotalSeconds;
                    a.CloseFloatWin = new_clock.CloseFloatWin;
                    a.reminderStatus = new_clock.reminderStatus;
                    App.Reminders.Add(a);
                }

                // Clocks are the final kind rebuilt. Reaching the end of this loop means every App
                // collection was refreshed.
                App.Clocks.Clear();
                    foreach (ClockDataType new_clock in AllClocks.Clocks)
                    {
                        ClockItem a = new ClockItem();
                        a._name = new_clock._name;
                        a.ClockName = new_clock.Name;
                        a.hourFormat = new_clock.hourFormat;
                        a.TimeFormat = new_clock.TimeFormat;
                        a.ShowID = new_clock.ShowID;
                        a.ShowTimeCaption = new_clock.ShowTimeCaption;
                        a.ShortYear = new_clock.ShortYear;
                        a.timeZoneType = new_clock.timeZoneType;
                        a.DefinedTimeZone = new_clock.DefinedTimeZone;
                        a.DefinedTimeOffSet = new_clock.DefinedTimeOffSet;
                        a.PanelColor = ColorConverters.S2M(new_clock.PanelColor);

                        a.FontColor = ColorConverters.S2M(new_clock.FontColor);

                        a.Fontfamily = new System.Windows.Media.FontFamily(new_clock.Fontfamily);
                        a.SelectStyle = new_clock.SelectType;
                        a.CloseFloatWin = new_clock.CloseFloatWin;
                        a.FloatWinLeft = new_clock.FloatWinLeft;
                        a.FloatWinTop = new_clock.FloatWinTop;
                        a.FloatWinWidth = new_clock.FloatWinWidth;
                        a.FloatWinHeight = new_clock.FloatWinHeight;
                        a.FloatWinOpacity = new_clock.FloatWinOpacity;
                        a.FloatWinStayOnTop = new_clock.StayOnTop;
                        App.Clocks.Add(a);
                    }
            }
            catch { }
        }

        /// <summary>
        /// Reads one file and replaces the matching AllClocks member with what it deserializes. If
        /// the file does not exist, nothing changes. If deserializing or casting fails, the
        /// exception is discarded and the member keeps its previous value. A name with no matching
        /// case does nothing.
        /// </summary>
        static void SerializeGet(string clocktype)
        {
            switch (clocktype)
            {
                case "AlarmClocks.txt":
                    // The literal path in File.Exists equals the base directory plus "ClocksData/"
                    // plus clocktype only because the literal repeats the case label. Renaming a
                    // file means editing the case label, this literal and the name used by the
                    // callers.
                    if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "ClocksData/AlarmClocks.txt"))
                    {
                        try
                        {
                            BinaryFormatter bf = new BinaryFormatter();
                            Stream stream = File.OpenRead(AppDomain.CurrentDomain.BaseDirectory + "ClocksData/" + clocktype);
                            // The cast must match the type SerializeSave wrote for this file. A
                            // file holding anything else throws InvalidCastException, which is
                            // swallowed, so the list stays unchanged.
                            AllClocks.AlarmClocks = (List<AlarmClockDataType>)bf.Deserialize(stream);
                            stream.Close();
                        }
                        catch { }
                    }
                    break;
                case "CountdownClocks.txt":
                    if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "ClocksData/CountdownClocks.txt"))
                    {
                        try
                        {
                            BinaryFormatter bf = new BinaryFormatter();
                            Stream stream = File.OpenRead(AppDomain.CurrentDomain.BaseDirectory + "ClocksData/" + clocktype);
                            // Same check, read and cast as the alarm case, here for the countdown
                            // list.
                            AllClocks.CountdownClocks = (List<CountdownClockDataType>)bf.Deserialize(stream);
                            stream.Close();
                        }
                        catch { }
                    }
                    break;

                case "Stopwatches.txt":
                    if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "ClocksData/Stopwatches.txt"))
                    {
                        try
                        {
                            BinaryFormatter bf = new BinaryFormatter();
                            Stream stream = File.OpenRead(AppDomain.CurrentDomain.BaseDirectory + "ClocksData/" + clocktype);
                            // Loads the stopwatch list in the same way. A failed read leaves
                            // AllClocks.Stopwatches as it was.
                            AllClocks.Stopwatches = (List<StopwatchDataType>)bf.Deserialize(stream);
                            stream.Close();
                        }
                        catch { }
                    }
                    break;

                case "PowerPointCountdown.txt":
                    if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "ClocksData/PowerPointCountdown.txt"))
                    {
                        try
                        {
                            BinaryFormatter bf = new BinaryFormatter();
                            Stream stream = File.OpenRead(AppDomain.CurrentDomain.BaseDirectory + "ClocksData/" + clocktype);
                            // This file holds a single PPTDataType, not a list, so the cast is to
                            // the object type.
                            AllClocks.PowerPointCountdown = (PPTDataType)bf.Deserialize(stream);
                            stream.Close();
                        }
                        catch { }

                    }
                    break;

                case "ShutdownPC.txt":
                    if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "ClocksData/ShutdownPC.txt"))
                    {
                        try
                        {
                            BinaryFormatter bf = new BinaryFormatter();
                            Stream stream = File.OpenRead(AppDomain.CurrentDomain.BaseDirectory + "ClocksData/" + clocktype);
                            // ShutdownPC is also a single object, cast to ShutdownPCDataType.
                            AllClocks.ShutdownPC = (ShutdownPCDataType)bf.Deserialize(stream);
                            stream.Close();
                        }
                        catch { }
                    }
                    break;

                case "Stickers.txt":
                    if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "ClocksData/Stickers.txt"))
                    {
                        try
                        {
                            BinaryFormatter bf = new BinaryFormatter();
                            Stream stream = File.OpenRead(AppDomain.CurrentDomain.BaseDirectory + "ClocksData/" + clocktype);
                            // Stickers load the same way as the other lists, and GetClocks then
                            // maps them back into StickerItem objects.
                            AllClocks.Stickers = (List<StickerDataType>)bf.Deserialize(stream);
                            stream.Close();
                        }
                        catch { }
                    }
                    break;
                case "Reminders.txt":
                    if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "ClocksData/Reminders.txt"))
                    {
                        try
                        {
                            BinaryFormatter bf = new BinaryFormatter();
                            Stream stream = File.OpenRead(AppDomain.CurrentDomain.BaseDirectory + "ClocksData/" + clocktype);
                            // The reminder list is replaced as a whole. GetClocks then copies
                            // every stored field, including progress flags, back into ReminderItem
                            // objects.
                            AllClocks.Reminders = (List<ReminderDataType>)bf.Deserialize(stream);
                            stream.Close();
                        }
                        catch { }
                    }
                    break;
                case "Clocks.txt":
                    if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "ClocksData/Clocks.txt"))
                    {
                        try
                        {
                            BinaryFormatter bf = new BinaryFormatter();
                            Stream stream = File.OpenRead(AppDomain.CurrentDomain.BaseDirectory + "ClocksData/" + clocktype);
                            // Clocks.txt is the last file GetClocks reads, and its list is the
                            // last one mapped back into App.Clocks.
                            AllClocks.Clocks = (List<ClockDataType>)bf.Deserialize(stream);
                            stream.Close();
                        }
                        catch { }
                    }
                    break;
            }
        }
    }
}
