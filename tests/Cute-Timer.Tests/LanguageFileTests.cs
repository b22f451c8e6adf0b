/*
 * Checks each shipped language file against the en-US file and against the text equalities the
 * program relies on. LanguageFiles finds every Language_*.xaml file in the Languages folder, and
 * xUnit runs ComparedKeysHoldEqualTexts once for each file name. Read turns a file into a
 * dictionary from each root child's x:Key to its text. The test then demands four things: the same
 * key set as en-US, equal texts for every row of EqualPairs, the numbered TimeFormat texts, the
 * month words, plus the two style names written as their own keys.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Cute_Timer.Tests
{
    /// <summary>
    /// Every language file the program ships holds the keys of the en-US file. The code stores
    /// the text of one key and later compares it with the text of another, so these pairs must
    /// hold the same text in every file.
    /// </summary>
    public class LanguageFileTests
    {
        /// <summary>
        /// Each row pairs a key with the key whose text it must equal. Because a key can appear in
        /// several rows, whole groups must share one text: EveryMinutely, every_hour, DailyI,
        /// WIN6COMBO1 and SETUP_Word_StartAtTimeAndDate must all equal SpecificTime. A key absent
        /// from every file, en-US included, passes the key-set check but makes the lookup below
        /// throw KeyNotFoundException.
        /// </summary>
        private static readonly string[,] EqualPairs =
        {
            // ReminderSetupWin and ReminderItem
            { "ReminderSetup.txtBeforeReminder2", "Icon_Second" },
            { "ReminderSetup.txtBeforeReminder3", "Icon_Minute" },
            { "ReminderSetup.txtBeforeReminder4", "Icon_Hour" },
            { "ReminderSetup.txtBeforeReminder5", "Icon_Day" },
            { "ReminderSetup.txtBeforeReminder6", "Icon_Week" },
            { "ReminderSetup.txtRepeatReminder1", "Icon_Unlimited" },
            { "ReminderSetup.TimeFormat1", "Icon_YMDHMS" },
            { "ReminderSetup.TimeFormat2", "Icon_MDHMS" },
            { "ReminderSetup.TimeFormat3", "Icon_DHMS" },
            { "ReminderSetup.TimeFormat4", "Icon_HMS" },
            { "ReminderSetup.TimeFormat5", "Icon_MS" },
            { "ReminderSetup.TimeFormat6", "Icon_S" },
            // ActionsSetupWin and DoReminder
            { "ActionAfterCountdownFails", "Icon_RunApps" },
            { "ActionAfterCountdownSucceeds", "Icon_Shutdown" },
            { "Shutdown", "Icon_ShutDown" },
            { "Restart", "Icon_Restart" },
            { "LogOff", "Icon_LogOff" },
            { "LockComputer", "Icon_LockPC" },
            { "TurnOffMonitor", "Icon_TurnOffMonitor" },
            { "WindowNormal", "wsNormal" },
            { "WindowMaximized", "wsMaximized" },
            { "WindowMinimize", "wsMinimized" },
            { "WindowHidden", "wsHide" },
            // ShutdownPC and ShutdownPCWin
            { "ShutdownPCActionOne", "Shutdown" },
            { "ShutdownPCActionTwo", "Restart" },
            { "ShutdownPCActionThree", "Logoff" },
            { "ShutdownPCActionFour", "Screenlock" },
            { "ShutdownPCActionFive", "Turnoffmonitor" },
            // The start types of the schedule controls and the ones CheckNextRun compares with
            { "EveryMinutely", "SpecificTime" },
            { "EveryHourly", "WackUpComputerTime" },
            { "EveryDaily", "HourBegins" },
            { "EveryWeekly", "DayBegins" },
            { "EveryMonthly", "WeekBegins" },
            { "Everyyearly", "MonthBegins" },
            { "StartInNDays", "YearBegins" },
            { "StartInNHours", "GeneratorWindowStarts" },
            { "SpecificTimeToday", "WindowStartsOrCopied" },
            { "every_hour", "SpecificTime" },
            { "every_day", "WackUpComputerTime" },
            { "every_week", "HourBegins" },
            { "every_month", "DayBegins" },
            { "every_3months", "WeekBegins" },
            { "every_6months", "MonthBegins" },
            { "every_year", "YearBegins" },
            { "panel_combobox", "GeneratorWindowStarts" },
            { "DailyI", "SpecificTime" },
            { "Weekly", "SundayAtMidnight" },
            { "Monthly", "MonthBegins" },
            { "Yearly", "YearBegins" },
            { "IsWorkdays", "GeneratorWindowStarts" },
            { "IsNonWorkdays", "WindowStartsOrCopied" },
            { "TimeModel_RefreshStarAfterTimeTypeWeeksValue", "SpecificTime" },
            { "TimeModel_RefreshStarAfterTimeTypeHoursValue", "MonthBegins" },
            { "TimeModel_RefreshStarAfterTimeTypeMinutesValue", "YearBegins" },
            { "TimeModel_RefreshStarAfterTimeTypeSecondsValue", "GeneratorWindowStarts" },
            { "TimeModel_RefreshStarAfterTimeTypeWhatAboutNowValue", "WindowStartsOrCopied" },
            { "WIN6COMBO1", "SpecificTime" },
            { "WIN6COMBO2", "YearBegins" },
            { "WIN6COMBO3", "GeneratorWindowStarts" },
            { "WIN6COMBO4", "WindowStartsOrCopied" },
            { "SETUP_Word_StartAtTimeAndDate", "SpecificTime" },
            { "SETUP_Word_StartAfterProgramLaunch", "GeneratorWindowStarts" },
            { "SETUP_Word_StartAfterCurrentTime", "WindowStartsOrCopied" },
            // MonthlySelect's day-of-month list and CheckNextRun
            { "WIN6MONTHDATE1", "OnExactDateOfTheMonth" },
            { "WIN6DOTW", "SundayOfTheMonth" },
            { "WIN6DOTW2", "MondayOfTheMonth" },
            { "WIN6DOTW3", "TuesdayOfTheMonth" },
            { "WIN6DOTW4", "WednesdayOfTheMonth" },
            { "WIN6COMBO5", "ThursdayOfTheMonth" },
            { "WIN6COMBO6", "FridayOfTheMonth" },
            { "WIN6COMBO7", "SaturdayOfTheMonth" },
        };

        /// <summary>
        /// Each month name is checked against its Word_ key, so January must equal Word_January.
        /// </summary>
        private static readonly string[] Months =
        {
            "January", "February", "March", "April", "May", "June", "July", "August", "September", "October", "November", "December"
        };

        public static IEnumerable<object[]> LanguageFiles()
        {
            // Files are looked for in a Languages folder under the process's startup path, so they
            // must be present there when the tests run. A missing folder makes GetFiles throw, and
            // a folder with no matching files yields no test cases at all.
            return Directory.GetFiles(Path.Combine(System.Windows.Forms.Application.StartupPath, "Languages"), "Language_*.xaml")
                .Select(f => new object[] { Path.GetFileName(f) });
        }

        private static Dictionary<string, string> Read(string file)
        {
            XNamespace x = "http://schemas.microsoft.com/winfx/2006/xaml";
            // Element text includes all descendant text. ToDictionary throws on a repeated x:Key.
            // It also throws when an element has no x:Key, since the key is then null. Either case
            // fails the test before any assertion runs.
            return XDocument.Load(Path.Combine(System.Windows.Forms.Application.StartupPath, "Languages", file)).Root.Elements()
                .ToDictionary(e => (string)e.Attribute(x + "Key"), e => e.Value);
        }

        [Theory]
        [MemberData(nameof(LanguageFiles))]
        public void ComparedKeysHoldEqualTexts(string file)
        {
            Dictionary<string, string> texts = Read(file);
            // Both key lists are sorted, so the order of entries in the files does not matter. The
            // en-US file is read again for every file, including for itself.
            Assert.Equal(Read("Language_en-US.xaml").Keys.OrderBy(k => k), texts.Keys.OrderBy(k => k));
            for (int i = 0; i < EqualPairs.GetLength(0); i++)
            {
                // The message names the failing pair, for example "Shutdown = Icon_ShutDown",
                // which a bare true/false result would not.
                Assert.True(texts[EqualPairs[i, 0]] == texts[EqualPairs[i, 1]], EqualPairs[i, 0] + " = " + EqualPairs[i, 1]);
            }
            for (int n = 1; n <= 10; n++)
            {
                // If TimeFormat reads X, then TimeFormat_3 must be exactly X(3), with no space
                // before the bracket, and so on up to TimeFormat_10.
                Assert.Equal(texts["TimeFormat"] + "(" + n + ")", texts["TimeFormat_" + n]);
            }
            foreach (string month in Months)
            {
                Assert.Equal(texts[month], texts["Word_" + month]);
            }
            // The texts of these two keys must equal the keys themselves. SimpleStyle is also the
            // default value of the Themes setting.
            Assert.Equal("SimpleStyle", texts["SimpleStyle"]);
            Assert.Equal("FullColorfulStyle", texts["FullColorfulStyle"]);
        }
    }
}
