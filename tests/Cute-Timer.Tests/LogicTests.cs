using System;
using System.Collections.Generic;
using System.Reflection;
using Cute_Timer.Code.ReminderProcess;
using Cute_Timer.Code;
using Xunit;

namespace Cute_Timer.Tests
{
    public class LogicTests
    {
        [Fact]
        public void StopwatchCountsOnFromItsOffset()
        {
            StopWatchWrapper watch = new StopWatchWrapper(TimeSpan.FromMinutes(90));
            Assert.True(watch.ElapsedTimeSpan >= TimeSpan.FromMinutes(90));
            watch.Start();
            System.Threading.Thread.Sleep(20);
            watch.Stop();
            TimeSpan stopped = watch.ElapsedTimeSpan;
            Assert.True(stopped > TimeSpan.FromMinutes(90));
            Assert.Equal(stopped, watch.ElapsedTimeSpan);
            watch.Reset();
            Assert.Equal(TimeSpan.FromMinutes(90), watch.ElapsedTimeSpan);
            watch.ElapsedTimeSpan = TimeSpan.FromSeconds(5);
            Assert.Equal(TimeSpan.FromSeconds(5), watch.ElapsedTimeSpan);
        }

        [Fact]
        public void RunOnceJoinsDateAndTimeOrGivesEmpty()
        {
            Assert.Equal("2026/12/13 10:30:00", CheckNextRun.RunOnce("10:30:00", "2026/12/13"));
            Assert.Equal(string.Empty, CheckNextRun.RunOnce("10:30:00", ""));
            Assert.Equal(string.Empty, CheckNextRun.RunOnce(null, "2026/12/13"));
        }

        [Fact]
        public void ZeroIntervalIsNotScheduled()
        {
            DateTime now = DateTime.Now;
            Assert.Null(CheckNextRun.RunMinutely("x", 0, "", "", now));
            Assert.Null(CheckNextRun.RunHourly("x", 0, 0, 0, "", "", now));
            Assert.Null(CheckNextRun.RunDaily("x", 0, "", "", "", now));
            Assert.Null(CheckNextRun.RunWeekly("x", 0, "", null, "", "", now));
            Assert.Null(CheckNextRun.RunMonthly("x", 0, "", "", "", "", "", now));
            Assert.Null(CheckNextRun.RunYearly("x", 0, "", "", "", "", "", now));
        }

        [Fact]
        public void WeekDayMatchesTheNamesWeeklySelectStores()
        {
            MethodInfo check = typeof(CheckNextRun).GetMethod("CheckNextRunWeekDay", BindingFlags.NonPublic | BindingFlags.Static);
            List<string> days = new List<string> { "SundayToggle", "WednesdayToggle" };
            // 1 March 2026 is a Sunday.
            Assert.True((bool)check.Invoke(null, new object[] { new DateTime(2026, 3, 1), days }));
            Assert.False((bool)check.Invoke(null, new object[] { new DateTime(2026, 3, 2), days }));
            Assert.True((bool)check.Invoke(null, new object[] { new DateTime(2026, 3, 4), days }));
        }
    }
}
