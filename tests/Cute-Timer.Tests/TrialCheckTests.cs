/*
 * Tests run CheckV.StartCheck against a data.ini file in the program's startup folder and against
 * the user settings. They then check the days left in CountingDays.Days and the three stored
 * dates, which ReadDataIni decrypts with DES. Each test starts with no data.ini and with
 * RegistrationKey and ActiveOnlineDate empty, because the constructor calls Dispose and xUnit
 * calls Dispose again afterwards.
 */
using System;
using System.IO;
using Cute_Timer.EvalVerstion;
using Cute_Timer.Properties;
using Xunit;

namespace Cute_Timer.Tests
{
    /// <summary>
    /// The trial check as the program runs it at start: CheckV.StartCheck with data.ini beside the
    /// program, encrypted with DES, and the registration key in the user settings.
    /// </summary>
    public class TrialCheckTests : IDisposable
    {
        private static readonly string DataIni = System.Windows.Forms.Application.StartupPath + @"\data.ini";

        /// <summary>
        /// Every test uses this same file, so clearing it here stops a file or key left from an
        /// earlier run from changing the result.
        /// </summary>
        public TrialCheckTests()
        {
            Dispose();
        }

        public void Dispose()
        {
            File.Delete(DataIni);
            Settings.Default.RegistrationKey = string.Empty;
            Settings.Default.ActiveOnlineDate = string.Empty;
            Settings.Default.Save();
        }

        /// <summary>
        /// The offset counts whole days from today's date; for example, -5 gives the date five days
        /// ago in the current culture's short date form.
        /// </summary>
        private static string Day(int fromToday)
        {
            return DateTime.Now.Date.AddDays(fromToday).ToShortDateString();
        }

        private static void WriteDataIni(int start, int current, int expired)
        {
            // The arguments go in the order start, current, expired, which is the same order
            // ReadDataIni returns.
            CheckV.SaveEval(Day(start), Day(current), Day(expired));
        }

        private static DateTime[] ReadDataIni()
        {
            // GetEval gives the fields still encrypted, so each one is decrypted and then parsed
            // as a date.
            WhiteboardNote eval = CheckV.GetEval();
            Assert.NotNull(eval);
            DES des = new DES();
            return new[]
            {
                Convert.ToDateTime(des.DecryptString(eval.StartDay)),
                Convert.ToDateTime(des.DecryptString(eval.CurrentDay)),
                Convert.ToDateTime(des.DecryptString(eval.ExpiredDay))
            };
        }

        [Fact]
        public void FirstRunStartsThirtyDaysAndWritesDataIni()
        {
            Assert.True(CheckV.StartCheck());
            Assert.Equal(30, CountingDays.Days);
            // On the first run, the expiry is stored as today plus 31 days, while 30 days are
            // reported.
            Assert.Equal(new[] { DateTime.Now.Date, DateTime.Now.Date, DateTime.Now.Date.AddDays(31) }, ReadDataIni());
        }

        [Fact]
        public void LaterDayCountsDownAndSavesToday()
        {
            WriteDataIni(-5, -1, 26);
            Assert.True(CheckV.StartCheck());
            Assert.Equal(25, CountingDays.Days);
            Assert.Equal(new[] { DateTime.Now.Date.AddDays(-5), DateTime.Now.Date, DateTime.Now.Date.AddDays(26) }, ReadDataIni());
        }

        [Fact]
        public void ExpiredTrialHasNoDaysLeft()
        {
            WriteDataIni(-40, -1, -9);
            Assert.True(CheckV.StartCheck());
            Assert.Equal(0, CountingDays.Days);
            // After expiry, the start day is overwritten with the expired day.
            Assert.Equal(new[] { DateTime.Now.Date.AddDays(-9), DateTime.Now.Date, DateTime.Now.Date.AddDays(-9) }, ReadDataIni());
        }

        [Fact]
        public void ClockSetBackBehindSavedDayCountsFromSavedDay()
        {
            // The saved current day is three days ahead of today, so 29 minus 3 gives 26 days
            // counted from that saved day.
            WriteDataIni(-2, 3, 29);
            Assert.True(CheckV.StartCheck());
            Assert.Equal(26, CountingDays.Days);
        }

        [Fact]
        public void SavedStartDayInFutureEndsTrial()
        {
            WriteDataIni(2, 0, 33);
            Assert.True(CheckV.StartCheck());
            Assert.Equal(0, CountingDays.Days);
            // The first stored date becomes the expiry date, which is today plus 33 days.
            Assert.Equal(DateTime.Now.Date.AddDays(33), ReadDataIni()[0]);
        }

        [Fact]
        public void UnreadableDataIniStartsTrialAgain()
        {
            // These lines are not encrypted text, so StartCheck starts a fresh 30-day trial.
            File.WriteAllText(DataIni, "not\nencrypted\ndates\n");
            Assert.True(CheckV.StartCheck());
            Assert.Equal(30, CountingDays.Days);
            Assert.Equal(DateTime.Now.Date.AddDays(31), ReadDataIni()[2]);
        }

        [Fact]
        public void KeyFailingTheKeyRuleKeepsTheTrial()
        {
            // This key is expected to fail, so 30 trial days remain, yet ActiveOnlineDate still
            // gets set.
            Settings.Default.RegistrationKey = "ABCDE12FGHIJ";
            Assert.True(CheckV.StartCheck());
            Assert.Equal(30, CountingDays.Days);
            Assert.False(string.IsNullOrEmpty(Settings.Default.ActiveOnlineDate));
        }
    }
}
