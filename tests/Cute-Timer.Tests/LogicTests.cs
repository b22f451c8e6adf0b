/*
 * Tests timing and scheduling logic. It covers StopWatchWrapper's starting offset, CheckNextRun's
 * public run-once and interval methods, and several private static helpers of CheckNextRun that
 * are reached by reflection through their names. Renaming a helper or changing its parameters
 * breaks these tests when they run, not when they build: GetMethod then returns null, or Invoke
 * throws.
 */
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
            // The wrapper reports its 90-minute offset plus whatever its inner watch has counted.
            // Reset clears only the counted part, so the offset remains.
            StopWatchWrapper watch = new StopWatchWrapper(TimeSpan.FromMinutes(90));
            Assert.True(watch.ElapsedTimeSpan >= TimeSpan.FromMinutes(90));
            watch.Start();
            // The 20 ms sleep makes the stopped value exceed the offset. The second read equalling
            // the first shows that a stopped watch no longer counts.
            System.Threading.Thread.Sleep(20);
            watch.Stop();
            TimeSpan stopped = watch.ElapsedTimeSpan;
            Assert.True(stopped > TimeSpan.FromMinutes(90));
            Assert.Equal(stopped, watch.ElapsedTimeSpan);
            watch.Reset();
            Assert.Equal(TimeSpan.FromMinutes(90), watch.ElapsedTimeSpan);
        }

        [Fact]
        public void RunOnceJoinsDateAndTimeOrGivesEmpty()
        {
            // The date comes first, then a space, then the time. An empty date or a null time
            // gives an empty string instead of a date.
            Assert.Equal("2026/12/13 10:30:00", CheckNextRun.RunOnce("10:30:00", "2026/12/13"));
            Assert.Equal(string.Empty, CheckNextRun.RunOnce("10:30:00", ""));
            Assert.Equal(string.Empty, CheckNextRun.RunOnce(null, "2026/12/13"));
        }

        [Fact]
        public void ZeroIntervalIsNotScheduled()
        {
            DateTime now = DateTime.Now;
            // An interval of 0 makes each Run method return null, whatever the other arguments
            // are.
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
            // The helper takes a date and the toggle names that WeeklySelect stores. 2 March 2026
            // is a Monday and 4 March 2026 a Wednesday, so only the Sunday and Wednesday dates
            // match.
            MethodInfo check = typeof(CheckNextRun).GetMethod("CheckNextRunWeekDay", BindingFlags.NonPublic | BindingFlags.Static);
            List<string> days = new List<string> { "SundayToggle", "WednesdayToggle" };
            // 1 March 2026 is a Sunday.
            Assert.True((bool)check.Invoke(null, new object[] { new DateTime(2026, 3, 1), days }));
            Assert.False((bool)check.Invoke(null, new object[] { new DateTime(2026, 3, 2), days }));
            Assert.True((bool)check.Invoke(null, new object[] { new DateTime(2026, 3, 4), days }));
        }

        [Fact]
        public void ReminderDatesFallInTheIntervalsWeekAndScanTheMonthsLastDay()
        {
            // Wednesday 18 March 2026, Fridays every 2 weeks at 18:00: this week's Friday comes first.
            DateTime now = new DateTime(2026, 3, 18, 14, 23, 0);
            TimeSpan twoWeeks = TimeSpan.FromDays(14);
            List<string> fridays = new List<string> { "FridayToggle" };
            Assert.Equal(new DateTime(2026, 3, 20, 18, 0, 0), Call("WeeklyStartAtDateTime", now, now, twoWeeks, fridays, "18:00:00"));
            // A future start on Friday 20 March after 18:00 runs one interval on, not one week.
            DateTime start = new DateTime(2026, 3, 20, 20, 0, 0);
            // The start at 20:00 on Friday 20 March falls after that day's 18:00 run. The next run
            // is therefore 20 March plus 14 days, which is Friday 3 April.
            Assert.Equal(new DateTime(2026, 4, 3, 18, 0, 0), Call("WeeklyCurrentTimeSmallerThanStartDateTime",
                start, "20:00:00", start.ToShortDateString(), twoWeeks, "18:00:00", fridays));
            // Scanning reaches the month's last day with a time of day attached: the third Wednesday.
            Assert.Equal(new List<DateTime> { new DateTime(2026, 3, 18) },
                Call("DateInstances", new DateTime(2026, 3, 31, 14, 23, 0), new DateTime(2026, 3, 31), DayOfWeek.Wednesday, 3));
        }

        private static object Call(string name, params object[] args)
        {
            // Arguments are passed in the helper's own order. A wrong count or type throws instead
            // of failing an assertion.
            return typeof(CheckNextRun).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);
        }
    }
}
