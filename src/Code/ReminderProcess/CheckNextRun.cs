/*
 * Computes the next time a reminder fires for once, minutely, hourly, daily, weekly, monthly and
 * yearly schedules, and returns it as text in the current culture's short date and long time
 * formats. Each public Run method first rejects an empty interval and then hands off to a private
 * helper for its kind of schedule. That helper picks a start point by comparing the start-type
 * string with entries in Application.Current.Resources. It steps from that point by the interval
 * with SpansAdd, and the weekly, monthly and yearly helpers then scan candidate days for an
 * allowed one. The class keeps no state of its own, but it reads DateTime.Now, the WPF
 * application's resource dictionary and App.WindowStartDateTime, so it needs a running
 * application.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace Cute_Timer.Code.ReminderProcess
{
  /// <summary>
  /// All members are static and work only from their arguments, the clock, the application
  /// resources and App.WindowStartDateTime, so calls do not depend on one another's order.
  /// </summary>
  public class CheckNextRun
  {
    #region Once One Time Run

    /// <summary>
    /// Joins the stored date and time into one string without parsing it, so the text comes back in
    /// whatever format the caller stored.
    /// </summary>
    public static string RunOnce(string OnceRunAtTime, string OnceRunOnDate)
    {
      // Either part missing gives an empty string, while the other Run methods signal an invalid
      // setting with null.
      if (string.IsNullOrEmpty(OnceRunAtTime) || string.IsNullOrEmpty(OnceRunOnDate)) return string.Empty;
      return OnceRunOnDate + @" " + OnceRunAtTime;
    }

    #endregion

    #region Minutely

    /// <summary>
    /// Fires every MinutelyEveryMinutes minutes counted from the chosen start point. The value is
    /// computed by GetNextRunTime and formatted as "short date long time".
    /// </summary>
    public static string RunMinutely(string StartAfterTimeType, int MinutelyEveryMinutes, string StartAfterTime,
      string StartAfterDate, DateTime _StartClickTime)
    {
      // Only zero is rejected, and a zero span would keep SpansAdd from ever reaching the current
      // time.
      if (MinutelyEveryMinutes == 0) return null;

      // The interval becomes a span of whole minutes; 90 minutes, for example, gives 1 hour 30
      // minutes.
      var nextRun = GetNextRunTime(StartAfterTimeType, new TimeSpan(0, MinutelyEveryMinutes, 0), DateTime.Now,
        StartAfterTime, StartAfterDate, _StartClickTime);

      // If the start type matches none of the helper's branches, the default DateTime comes back
      // and is formatted like any other value.
      return nextRun.ToShortDateString() + @" " + nextRun.ToLongTimeString();
    }

    #endregion

    #region Hourly

    /// <summary>
    /// Builds one span from hours, minutes and seconds, so 1, 30 and 0 fire every 90 minutes. It
    /// uses HourlyGetNextRunTime, whose first run for a future start is the start itself.
    /// </summary>
    public static string RunHourly(string StartAfterTimeType, int HourlyEveryHour, int HourlyEveryMinute,
      int HourlyEverySecond,
      string StartAfterTime, string StartAfterDate, DateTime _StartClickTime)
    {
      // The method gives up only when all three parts are zero, since only then is the combined
      // span empty.
      if (HourlyEveryHour == 0 && HourlyEveryMinute == 0 && HourlyEverySecond == 0) return null;

      // dtCurrentTime is DateTime.Now read once here. Helpers that read DateTime.Now again see a
      // moment that is the same or slightly later.
      var nextRun = HourlyGetNextRunTime(StartAfterTimeType,
        new TimeSpan(HourlyEveryHour, HourlyEveryMinute, HourlyEverySecond), DateTime.Now, StartAfterTime,
        StartAfterDate, _StartClickTime);

      return nextRun.ToShortDateString() + @" " + nextRun.ToLongTimeString();
    }

    #endregion

    #region Daily

    /// <summary>
    /// Fires every DailyEveryDays days at the clock time in DailyAtTime. The day count is turned
    /// into a span of whole days.
    /// </summary>
    public static string RunDaily(string StartAfterTimeType, int DailyEveryDays, string DailyAtTime,
      string StartAfterTime,
      string StartAfterDate, DateTime _StartClickTime)
    {
      // Zero or negative day counts return null before any span is built.
      if (DailyEveryDays <= 0) return null;

      // DailyAtTime is passed on as text and parsed later. Each parse is a time-only string, so it
      // gets today's date.
      var nextRun = DailyGetNextRunTime(StartAfterTimeType, new TimeSpan(DailyEveryDays, 0, 0, 0), DateTime.Now,
        DailyAtTime, StartAfterTime, StartAfterDate, _StartClickTime);

      return nextRun.ToShortDateString() + @" " + nextRun.ToLongTimeString();
    }

    #endregion

    #region Weekly

    /// <summary>
    /// WeeklyWeekDays holds the toggle names of the days allowed to fire. WeeklyAtTime is the clock
    /// time used on each of those days.
    /// </summary>
    public static string RunWeekly(string StartAfterTimeType, int WeeklyEveryWeeks, string WeeklyAtTime,
      System.Collections.Generic.List<string> WeeklyWeekDays,
      string StartAfterTime, string StartAfterDate, DateTime _StartClickTime)
    {
      // Zero or negative week counts return null.
      if (WeeklyEveryWeeks <= 0) return null;

      // A week interval is turned into whole days, so every 2 weeks becomes a span of 14 days.
      var nextRun = WeeklyGetNextRunTime(StartAfterTimeType, new TimeSpan(WeeklyEveryWeeks * 7, 0, 0, 0),
        DateTime.Now, WeeklyAtTime, WeeklyWeekDays, StartAfterTime, StartAfterDate, _StartClickTime);

      return nextRun.ToShortDateString() + @" " + nextRun.ToLongTimeString();
    }

    #endregion

    #region Monthly

    /// <summary>
    /// OnDateOfMonth is read as a day number for the exact-date type, or as which occurrence (1st,
    /// 2nd…) of a weekday for the weekday types. MonthlyDateType selects between them.
    /// </summary>
    public static string RunMonthly(string StartAfterTimeType, int MonthlyEveryMonths, string MonthlyAtTime,
      string OnDateOfMonth,
      string MonthlyDateType, string StartAfterTime, string StartAfterDate, DateTime _StartClickTime)
    {
      // Zero or negative month counts return null, so the monthly helpers only ever step forward.
      if (MonthlyEveryMonths <= 0) return null;

      // The interval stays a month count rather than a TimeSpan, because months differ in length
      // and are stepped with AddMonths.
      var nextRun = MonthlyGetNextRunTime(StartAfterTimeType, MonthlyEveryMonths, DateTime.Now, MonthlyAtTime,
        OnDateOfMonth, MonthlyDateType, StartAfterTime, StartAfterDate, _StartClickTime);
      return nextRun.ToShortDateString() + @" " + nextRun.ToLongTimeString();
    }

    #endregion

    #region Yearly

    /// <summary>
    /// Fires on day OnDateOfYear of the month named in YearlyMonthlyList, every YearlyEveryYears
    /// years, at YearlyAtTime.
    /// </summary>
    public static string RunYearly(string StartAfterTimeType, int YearlyEveryYears, string YearlyAtTime,
      string OnDateOfYear, string YearlyMonthlyList, string StartAfterTime, string StartAfterDate,
      DateTime _StartClickTime)
    {
      // Zero or negative year counts return null.
      if (YearlyEveryYears <= 0) return null;

      // The year count is passed as an integer and stepped with AddYears in
      // GetYearlyRunByStartDateTime.
      var nextRun = YearlyGetNextRunTime(StartAfterTimeType, YearlyEveryYears, DateTime.Now, YearlyAtTime,
        OnDateOfYear, YearlyMonthlyList, StartAfterTime, StartAfterDate, _StartClickTime);
      return nextRun.ToShortDateString() + @" " + nextRun.ToLongTimeString();
    }

    #endregion

    #region  get Next Run Time Methods

    /// <summary>
    /// Shared by the minutely schedule. The two start types that give an explicit time are handled
    /// here, and every other type goes to FromHourBeginToWindowStart. The result is a DateTime that
    /// the caller formats.
    /// </summary>
    private static DateTime GetNextRunTime(string StartAfterTimeType, TimeSpan span, DateTime dtCurrentTime,
      string StartAfterTime, string StartAfterDate, DateTime startClickTime)
    {
      var Nextrun = new DateTime();
      // Start types are compared as display strings taken from the application resources. If a key
      // is absent, ToString on the null lookup throws before any branch is chosen.
      if (StartAfterTimeType == Application.Current.Resources["SpecificTime"].ToString())
      {
        // The start date and time are joined and parsed with the current culture, so they must be
        // in a format that culture reads.
        if (DateTime.Compare(dtCurrentTime, Convert.ToDateTime(StartAfterDate + @" " + StartAfterTime)) < 0)
        {
          // With the start still ahead, the first run is one interval after it. A 09:00 start
          // every 15 minutes first fires at 09:15.
          Nextrun = Convert.ToDateTime(StartAfterDate + @" " + StartAfterTime).Add(span);
        }
        else
        {
          // Once the start has passed, stepping begins at the start itself. A 09:00 start every 15
          // minutes, checked at 09:40, gives 09:45.
          Nextrun = Convert.ToDateTime(StartAfterDate + @" " + StartAfterTime);
          Nextrun = SpansAdd(Nextrun, dtCurrentTime, span);
        }
      }
      else if (StartAfterTimeType == Application.Current.Resources["WackUpComputerTime"].ToString())
      {
        // This comparison parses StartAfterTime alone, which puts it on today's date, so
        // StartAfterDate is ignored when deciding whether the start is still ahead.
        if (DateTime.Compare(dtCurrentTime, Convert.ToDateTime(StartAfterTime)) < 0)
        {
          // The result is today at StartAfterTime plus one interval, whatever StartAfterDate
          // holds.
          Nextrun = Convert.ToDateTime(StartAfterTime).Add(span);
        }
        else
        {
          // Once that time of day has passed, stepping starts from the full start date and time.
          Nextrun = Convert.ToDateTime(StartAfterDate + @" " + StartAfterTime);
          Nextrun = SpansAdd(Nextrun, dtCurrentTime, span);
        }
      }
      else
      {
        // The remaining start types use the beginning of the current hour, day, week, month or
        // year, or the window or click time, as the base.
        Nextrun = FromHourBeginToWindowStart(StartAfterTimeType, span, dtCurrentTime, startClickTime);
      }

      return Nextrun;
    }

    /// <summary>
    /// Matches GetNextRunTime except in the two explicit-start branches, where a start still ahead
    /// is itself the first run and is not pushed one interval later.
    /// </summary>
    private static DateTime HourlyGetNextRunTime(string StartAfterTimeType, TimeSpan span, DateTime dtCurrentTime,
      string StartAfterTime, string StartAfterDate, DateTime startClickTime)
    {
      DateTime Nextrun;
      if (StartAfterTimeType == Application.Current.Resources["SpecificTime"].ToString())
      {
        if (DateTime.Compare(dtCurrentTime, Convert.ToDateTime(StartAfterDate + @" " + StartAfterTime)) < 0)
        {
          // A 09:00 start still in the future fires first at 09:00 here, where the minutely path
          // would give 09:00 plus the interval.
          Nextrun = Convert.ToDateTime(StartAfterDate + @" " + StartAfterTime);
        }
        else
        {
          Nextrun = Convert.ToDateTime(StartAfterDate + @" " + StartAfterTime);
          Nextrun = SpansAdd(Nextrun, dtCurrentTime, span);
        }
      }
      else if (StartAfterTimeType == Application.Current.Resources["WackUpComputerTime"].ToString())
      {
        if (DateTime.Compare(dtCurrentTime, Convert.ToDateTime(StartAfterTime)) < 0)
        {
          // Today at StartAfterTime, which is where the comparison above put it.
          Nextrun = Convert.ToDateTime(StartAfterTime);
        }
        else
        {
          Nextrun = Convert.ToDateTime(StartAfterDate + @" " + StartAfterTime);
          Nextrun = SpansAdd(Nextrun, dtCurrentTime, span);
        }
      }
      else
      {
        // Only this branch gives the hourly and minutely schedules the same result for the same
        // span.
        Nextrun = FromHourBeginToWindowStart(StartAfterTimeType, span, dtCurrentTime, startClickTime);
      }

      return Nextrun;
    }

    /// <summary>
    /// Returns a day on the interval grid, with the DailyAtTime clock time added. Each start-type
    /// branch first finds a midnight on the grid, then adds the time of day. A start type with no
    /// branch here gives the default DateTime.
    /// </summary>
    private static DateTime DailyGetNextRunTime(string StartAfterTimeType, TimeSpan span, DateTime dtCurrentTime,
      string DailyAtTime, string StartAfterTime, string StartAfterDate, DateTime _StartClickTime)
    {
      var Nextrun = new DateTime();
      if (StartAfterTimeType == Application.Current.Resources["SpecificTime"].ToString())
      {
        // The explicit start is compared as a full date and time against now.
        if (DateTime.Compare(dtCurrentTime, Convert.ToDateTime(StartAfterDate + @" " + StartAfterTime)) < 0)
        {
          // Both strings are time-only and are parsed onto today, so only their clock times are
          // compared. A start at 07:00 with a daily time of 08:00 fires on the start date at
          // 08:00. A start at 09:00 moves to the start date plus the interval.
          if (DateTime.Compare(Convert.ToDateTime(StartAfterTime), Convert.ToDateTime(DailyAtTime)) < 0)
            Nextrun = Convert.ToDateTime(StartAfterDate + @" " + DailyAtTime);
          else
            Nextrun = Convert.ToDateTime(Convert.ToDateTime(StartAfterDate).Date.Add(span).ToShortDateString() + @" " +
                                         DailyAtTime);
        }
        else
        {
          // The time is re-parsed through the short date string so the start date carries
          // DailyAtTime. SpansAdd then steps whole intervals until the result is at or after now.
          // Example: every 2 days at 08:00, checked three days after the start at 09:00, gives day
          // 0, day 2, then day 4 at 08:00.
          Nextrun = Convert.ToDateTime(Convert.ToDateTime(StartAfterDate).Date.ToShortDateString() + @" " +
                                       DailyAtTime);
          // Unlike the anchored branches below, this already carries the time of day, so nothing
          // is added afterwards.
          Nextrun = SpansAdd(Nextrun, dtCurrentTime, span);
        }
      }
      else if (StartAfterTimeType == Application.Current.Resources["SundayAtMidnight"].ToString())
      {
        // For a week anchor, the base is the most recent Sunday at midnight. periodEnd marks
        // the next Sunday, where the count starts again.
        Nextrun = SundayAtMidnight();
        var periodEnd = Nextrun.AddDays(7);
        // Base and today are compared by date only. The base from SundayAtMidnight keeps the
        // sub-second part of DateTime.Now, so its time part is not exactly zero.
        if (Nextrun.Date == DateTime.Now.Date)
        {
          // The daily time is parsed onto today. If it has already passed, today's run is over and
          // the next is one interval on.
          if (DateTime.Compare(Convert.ToDateTime(DailyAtTime), DateTime.Now) < 0) Nextrun = Nextrun.Add(span);
        }
        else
        {
          // Steps to the first grid day at or after today's midnight. Example: a Sunday base,
          // every 3 days, checked on Thursday gives Sunday, Wednesday, then Saturday.
          Nextrun = SpansAdd(Nextrun, dtCurrentTime.Date, span);
          // Once past the week's end, the count restarts from the next Sunday, moved by the span
          // less one day. For every 3 days, that is the Tuesday after it.
          if (Nextrun >= periodEnd)
            Nextrun = periodEnd.Add(span).AddHours(-24);
          // A grid day that lands on today, when today's time has already gone by, moves on one
          // more interval.
          if (Nextrun.Date == DateTime.Now.Date && DateTime.Compare(Convert.ToDateTime(DailyAtTime), DateTime.Now) < 0)
            Nextrun = Nextrun.Add(span);
        }

        // Every base above is a midnight, so adding the parsed clock time gives the run moment.
        // Example: Saturday plus 09:00:00.
        var cDateAt = Convert.ToDateTime(DailyAtTime);
        Nextrun = Nextrun.Add(new TimeSpan(cDateAt.Hour, cDateAt.Minute, cDateAt.Second));
      }
      else if (StartAfterTimeType == Application.Current.Resources["MonthBegins"].ToString())
      {
        // Same steps as the Sunday branch, with the first of the current month as base and the
        // first of the next month as the restart point.
        Nextrun = new DateTime(dtCurrentTime.Year, dtCurrentTime.Month, 1, 0, 0, 0);
        var periodEnd = Nextrun.AddMonths(1);

        // This is true only on the first of the month.
        if (Nextrun.Date == DateTime.Now.Date)
        {
          if (DateTime.Compare(Convert.ToDateTime(DailyAtTime), DateTime.Now) < 0) Nextrun = Nextrun.Add(span);
        }
        else
        {
          Nextrun = SpansAdd(Nextrun, dtCurrentTime.Date, span);
          if (Nextrun >= periodEnd)
            Nextrun = periodEnd.Add(span).AddHours(-24);
          if (Nextrun.Date == DateTime.Now.Date && DateTime.Compare(Convert.ToDateTime(DailyAtTime), DateTime.Now) < 0)
            Nextrun = Nextrun.Add(span);
        }

        var cDateAt = Convert.ToDateTime(DailyAtTime);
        Nextrun = Nextrun.Add(new TimeSpan(cDateAt.Hour, cDateAt.Minute, cDateAt.Second));
      }
      else if (StartAfterTimeType == Application.Current.Resources["YearBegins"].ToString())
      {
        // Same steps with 1 January of the current year as base and the next 1 January as the
        // restart point.
        Nextrun = new DateTime(dtCurrentTime.Year, 1, 1, 0, 0, 0);
        var periodEnd = Nextrun.AddYears(1);

        if (Nextrun.Date == DateTime.Now.Date)
        {
          if (DateTime.Compare(Convert.ToDateTime(DailyAtTime), DateTime.Now) < 0) Nextrun = Nextrun.Add(span);
        }
        else
        {
          Nextrun = SpansAdd(Nextrun, dtCurrentTime.Date, span);
          if (Nextrun >= periodEnd)
            Nextrun = periodEnd.Add(span).AddHours(-24);
          if (Nextrun.Date == DateTime.Now.Date && DateTime.Compare(Convert.ToDateTime(DailyAtTime), DateTime.Now) < 0)
            Nextrun = Nextrun.Add(span);
        }

        var cDateAt = Convert.ToDateTime(DailyAtTime);
        Nextrun = Nextrun.Add(new TimeSpan(cDateAt.Hour, cDateAt.Minute, cDateAt.Second));
      }
      else if (StartAfterTimeType == Application.Current.Resources["GeneratorWindowStarts"].ToString())
      {
        // Counting starts at midnight of App.WindowStartDateTime's date. This branch has no period
        // end, so the grid runs on without restarting.
        Nextrun = App.WindowStartDateTime.Date;

        if (Nextrun.Date == DateTime.Now.Date)
        {
          if (DateTime.Compare(Convert.ToDateTime(DailyAtTime), DateTime.Now) < 0) Nextrun = Nextrun.Add(span);
        }
        else
        {
          // Steps from the window-start date to the first grid day at or after today's midnight.
          Nextrun = SpansAdd(Nextrun, dtCurrentTime.Date, span);

          if (Nextrun.Date == DateTime.Now.Date && DateTime.Compare(Convert.ToDateTime(DailyAtTime), DateTime.Now) < 0)
            Nextrun = Nextrun.Add(span);
        }

        var cDateAt = Convert.ToDateTime(DailyAtTime);
        Nextrun = Nextrun.Add(new TimeSpan(cDateAt.Hour, cDateAt.Minute, cDateAt.Second));
      }
      else if (StartAfterTimeType == Application.Current.Resources["WindowStartsOrCopied"].ToString())
      {
        // Counts from the date of the click or copy, at midnight; the daily time is added at the end.
        Nextrun = _StartClickTime.Date;

        // True only when the click or copy happened today, in which case today is a run day if its
        // time is still ahead.
        if (Nextrun.Date == DateTime.Now.Date)
        {
          if (DateTime.Compare(Convert.ToDateTime(DailyAtTime), DateTime.Now) < 0) Nextrun = Nextrun.Add(span);
        }
        else
        {
          // Steps from the click date, so runs stay on the click date's interval grid.
          Nextrun = SpansAdd(Nextrun, dtCurrentTime.Date, span);

          if (Nextrun.Date == DateTime.Now.Date && DateTime.Compare(Convert.ToDateTime(DailyAtTime), DateTime.Now) < 0)
            Nextrun = Nextrun.Add(span);
        }

        // The date-only base gets the daily clock time here, as in the other anchored branches.
        var cDateAt = Convert.ToDateTime(DailyAtTime);
        Nextrun = Nextrun.Add(new TimeSpan(cDateAt.Hour, cDateAt.Minute, cDateAt.Second));
      }

      // Unmatched start types, such as those for hour or day beginnings, return the default
      // DateTime.
      return Nextrun;
    }

    /// <summary>
    /// Returns the next allowed weekday at WeeklyAtTime inside a week that lies on the
    /// week-interval grid. The grid is counted from the start point chosen by the start type.
    /// </summary>
    private static DateTime WeeklyGetNextRunTime(string StartAfterTimeType, TimeSpan span, DateTime dtCurrentTime,
      string WeeklyAtTime, List<string> WeeklyWeekDays, string StartAfterTime, string StartAfterDate,
      DateTime _StartClickTime)
    {
      var Nextrun = new DateTime();
      // An explicit start returns at once, and the two cases differ by whether the start lies
      // ahead.
      if (StartAfterTimeType == Application.Current.Resources["SpecificTime"].ToString())
      {
        var StartAfterDateTime = Convert.ToDateTime(StartAfterDate + @" " + StartAfterTime);
        if (DateTime.Compare(dtCurrentTime, StartAfterDateTime) < 0)
        {
          // With the start still ahead, the search begins in the start's own week and not from
          // today.
          Nextrun = WeeklyCurrentTimeSmallerThanStartDateTime(StartAfterDateTime, StartAfterTime, StartAfterDate, span,
            WeeklyAtTime, WeeklyWeekDays);
        }
        else
        {
          // Once the start has passed, the grid is counted from the start's Sunday up to today.
          Nextrun = WeeklyStartAtDateTime(Convert.ToDateTime(StartAfterDate + @" " + StartAfterTime), dtCurrentTime,
            span, WeeklyWeekDays, WeeklyAtTime);
        }

        return Nextrun;
      }

      if (StartAfterTimeType == Application.Current.Resources["MonthBegins"].ToString())
      {
        Nextrun = new DateTime(dtCurrentTime.Year, dtCurrentTime.Month, 1, 0, 0, 0);
        var periodEnd = Nextrun.AddMonths(1);
        // The grid is counted from the first of the current month.
        Nextrun = WeeklyStartAtDateTime(Nextrun, dtCurrentTime, span, WeeklyWeekDays, WeeklyAtTime);
        // A run found on or after the next month's first is replaced by a search that treats that
        // first as both grid origin and current time, so the count restarts there.
        if (Nextrun.Date >= periodEnd.Date)
          Nextrun = WeeklyStartAtDateTime(periodEnd, periodEnd, span, WeeklyWeekDays, WeeklyAtTime);
      }
      else if (StartAfterTimeType == Application.Current.Resources["YearBegins"].ToString())
      {
        Nextrun = new DateTime(dtCurrentTime.Year, 1, 1, 0, 0, 0);
        var periodEnd = Nextrun.AddYears(1);
        Nextrun = WeeklyStartAtDateTime(Nextrun, dtCurrentTime, span, WeeklyWeekDays, WeeklyAtTime);
        if (Nextrun.Date >= periodEnd.Date)
          Nextrun = WeeklyStartAtDateTime(periodEnd, periodEnd, span, WeeklyWeekDays, WeeklyAtTime);
      }
      else if (StartAfterTimeType == Application.Current.Resources["GeneratorWindowStarts"].ToString())
      {
        // Midnight of the window-start date is the grid origin. WeeklyStartAtDateTime then moves
        // back to that date's Sunday.
        Nextrun = App.WindowStartDateTime.Date;
        Nextrun = WeeklyStartAtDateTime(Nextrun, dtCurrentTime, span, WeeklyWeekDays, WeeklyAtTime);
      }
      else if (StartAfterTimeType == Application.Current.Resources["WindowStartsOrCopied"].ToString())
      {
        // The click time keeps its time of day here, and WeeklyStartAtDateTime strips it by taking
        // the Sunday at midnight.
        Nextrun = _StartClickTime;
        Nextrun = WeeklyStartAtDateTime(Nextrun, dtCurrentTime, span, WeeklyWeekDays, WeeklyAtTime);
      }

      return Nextrun;
    }

    /// <summary>
    /// Maps each start type to a start date and time, then lets GetMonthlyRunByStartDateTime find
    /// the run. Start types with no branch here return the default DateTime.
    /// </summary>
    private static DateTime MonthlyGetNextRunTime(string StartAfterTimeType, int MonthlyEveryMonths,
      DateTime dtCurrentTime, string MonthlyAtTime, string OnDateOfMonth, string MonthlyDateType,
      string StartAfterTime, string StartAfterDate, DateTime _StartClickTime)
    {
      var Nextrun = new DateTime();
      if (StartAfterTimeType == Application.Current.Resources["SpecificTime"].ToString())
      {
        Nextrun = GetMonthlyRunByStartDateTime(StartAfterDate, StartAfterTime, dtCurrentTime, MonthlyAtTime,
          MonthlyEveryMonths, OnDateOfMonth, MonthlyDateType);
      }
      else if (StartAfterTimeType == Application.Current.Resources["YearBegins"].ToString())
      {
        // The base reads DateTime.Now here, which the public caller also used for dtCurrentTime.
        var dtStartTime = new DateTime(DateTime.Now.Year, 1, 1, 0, 0, 0);
        var currendYearEnd = dtStartTime.AddYears(1);
        // The start is turned into text and back, with "00:00:00" as its time, because the shared
        // method takes strings.
        Nextrun = GetMonthlyRunByStartDateTime(dtStartTime.ToShortDateString(), "00:00:00", dtCurrentTime, MonthlyAtTime,
          MonthlyEveryMonths, OnDateOfMonth, MonthlyDateType);
        // A result past the end of this year is searched again with next 1 January as the start,
        // so the month count restarts each year.
        if (Nextrun > currendYearEnd.Date)
        {
          Nextrun = GetMonthlyRunByStartDateTime(currendYearEnd.ToShortDateString(), "00:00:00", dtCurrentTime,
            MonthlyAtTime, MonthlyEveryMonths, OnDateOfMonth, MonthlyDateType);
        }
      }
      else if (StartAfterTimeType == Application.Current.Resources["GeneratorWindowStarts"].ToString())
      {
        // Only the date of App.WindowStartDateTime is used, so the time string passed along is
        // midnight in the current culture's format.
        var dtStartTime = App.WindowStartDateTime.Date;
        Nextrun = GetMonthlyRunByStartDateTime(dtStartTime.ToShortDateString(), dtStartTime.ToLongTimeString(),
          dtCurrentTime, MonthlyAtTime, MonthlyEveryMonths, OnDateOfMonth, MonthlyDateType);
      }
      else if (StartAfterTimeType == Application.Current.Resources["WindowStartsOrCopied"].ToString())
      {
        // The click moment keeps its time of day, so a run on the click date must fall after that
        // time.
        var dtStartTime = _StartClickTime;
        Nextrun = GetMonthlyRunByStartDateTime(dtStartTime.ToShortDateString(), dtStartTime.ToLongTimeString(),
          dtCurrentTime, MonthlyAtTime, MonthlyEveryMonths, OnDateOfMonth, MonthlyDateType);
      }

      return Nextrun;
    }

    /// <summary>
    /// Chooses the start point for the yearly schedule and passes it on as text to
    /// GetYearlyRunByStartDateTime. Only three start types have a branch. The rest give the default
    /// DateTime.
    /// </summary>
    private static DateTime YearlyGetNextRunTime(string StartAfterTimeType, int YearlyEveryYears,
      DateTime dtCurrentTime, string YearlyAtTime, string OnDateOfYear, string YearlyMonthlyList,
      string StartAfterTime, string StartAfterDate, DateTime _StartClickTime)
    {
      var Nextrun = new DateTime();
      // An explicit start is passed on unchanged as its date and time strings.
      if (StartAfterTimeType == Application.Current.Resources["SpecificTime"].ToString())
      {
        Nextrun = GetYearlyRunByStartDateTime(StartAfterDate, StartAfterTime, dtCurrentTime, YearlyAtTime,
          YearlyEveryYears, OnDateOfYear, YearlyMonthlyList);
      }
      else if (StartAfterTimeType == Application.Current.Resources["GeneratorWindowStarts"].ToString())
      {
        // The time of day is dropped, so the start is midnight of the window-start date.
        var dtStartTime = App.WindowStartDateTime.Date;
        Nextrun = GetYearlyRunByStartDateTime(dtStartTime.ToShortDateString(), dtStartTime.ToLongTimeString(),
          dtCurrentTime, YearlyAtTime, YearlyEveryYears, OnDateOfYear, YearlyMonthlyList);
      }
      else if (StartAfterTimeType == Application.Current.Resources["WindowStartsOrCopied"].ToString())
      {
        var dtStartTime = _StartClickTime;
        Nextrun = GetYearlyRunByStartDateTime(dtStartTime.ToShortDateString(), dtStartTime.ToLongTimeString(),
          dtCurrentTime, YearlyAtTime, YearlyEveryYears, OnDateOfYear, YearlyMonthlyList);
      }

      return Nextrun;
    }

    #endregion

    #region  Hour Begins

    /// <summary>
    /// Builds an interval grid anchored at the start of the current hour, day, week, month or year,
    /// or at the window-start or click time. It returns the first grid point at or after now. The
    /// calendar-period anchors restart the grid when the period ends.
    /// </summary>
    private static DateTime FromHourBeginToWindowStart(string StartAfterTimeType, TimeSpan span, DateTime dtCurrentTime,
      DateTime _startclicktime)
    {
      var Nextrun = new DateTime();
      DateTime periodEnd;
      // Example: now 10:52, span 25 minutes. The steps go 10:00, 10:25, 10:50, 11:15. That passes
      // 11:00, so the result becomes 11:25.
      if (StartAfterTimeType == Application.Current.Resources["HourBegins"].ToString())
      {
        Nextrun = new DateTime(dtCurrentTime.Year, dtCurrentTime.Month, dtCurrentTime.Day, dtCurrentTime.Hour, 0, 0);
        periodEnd = Nextrun.AddHours(1);
        // The anchor and now keep full times here, so a grid point equal to now is returned as is.
        Nextrun = SpansAdd(Nextrun, dtCurrentTime, span);
        // When the next grid point falls past the period end, it is replaced by the period end
        // plus one span, and the next period's grid starts there.
        if (Nextrun >= periodEnd)
          Nextrun = periodEnd.Add(span);
      }
      else if (StartAfterTimeType == Application.Current.Resources["DayBegins"].ToString())
      {
        // The day runs from today's midnight to tomorrow's. With a span of 5 hours at 22:00, the
        // grid gives 00:00 the next day, so the result is 05:00.
        Nextrun = dtCurrentTime.Date;
        periodEnd = dtCurrentTime.AddDays(1).Date;

        Nextrun = SpansAdd(Nextrun, dtCurrentTime, span);
        if (Nextrun >= periodEnd)
          Nextrun = periodEnd.Add(span);
      }
      else if (StartAfterTimeType == Application.Current.Resources["WeekBegins"].ToString()) //Sunday
      {
        // The week starts on the Sunday from SundayAtMidnight, which reads DateTime.Now itself and
        // does not use dtCurrentTime.
        Nextrun = SundayAtMidnight();
        periodEnd = Nextrun.AddDays(7);

        Nextrun = SpansAdd(Nextrun, dtCurrentTime, span);
        if (Nextrun >= periodEnd)
          Nextrun = periodEnd.Add(span);
      }
      else if (StartAfterTimeType == Application.Current.Resources["MonthBegins"].ToString())
      {
        // The month length comes from AddMonths, so the end moves with 28 to 31 day months.
        Nextrun = new DateTime(dtCurrentTime.Year, dtCurrentTime.Month, 1, 0, 0, 0);
        periodEnd = Nextrun.AddMonths(1);

        Nextrun = SpansAdd(Nextrun, dtCurrentTime, span);
        if (Nextrun >= periodEnd)
          Nextrun = periodEnd.Add(span);
      }
      else if (StartAfterTimeType == Application.Current.Resources["YearBegins"].ToString())
      {
        // AddYears handles leap years for the period end.
        Nextrun = new DateTime(dtCurrentTime.Year, 1, 1, 0, 0, 0);
        periodEnd = Nextrun.AddYears(1);

        Nextrun = SpansAdd(Nextrun, dtCurrentTime, span);
        if (Nextrun >= periodEnd)
          Nextrun = periodEnd.Add(span);
      }
      else if (StartAfterTimeType == Application.Current.Resources["GeneratorWindowStarts"].ToString())
      {
        // The full window-start time is the grid origin, and no period end applies.
        Nextrun = App.WindowStartDateTime;
        Nextrun = SpansAdd(Nextrun, dtCurrentTime, span);
      }
      else if (StartAfterTimeType == Application.Current.Resources["WindowStartsOrCopied"].ToString())
      {
        // The click time is the grid origin, so runs fall at whole spans after it.
        Nextrun = _startclicktime;
        Nextrun = SpansAdd(Nextrun, dtCurrentTime, span);
      }

      // An unmatched start type returns the default DateTime.
      return Nextrun;
    }

    /// <summary>
    /// Returns the first value in dtTmp, dtTmp+span, dtTmp+2·span… that is not earlier than
    /// dtCurrentTime. Example: 10:00, now 10:25, span 10 minutes gives 10:10, 10:20, then 10:30. A
    /// dtTmp already at or after now comes back unchanged. The span must be positive for the loop
    /// to end.
    /// </summary>
    private static DateTime SpansAdd(DateTime dtTmp, DateTime dtCurrentTime, TimeSpan span)
    {
      // The loop body is empty because all the work is in the step clause. Large gaps take one
      // iteration per span.
      for (;
        dtTmp < dtCurrentTime;
        dtTmp = dtTmp.Add(span))
      {
      }

      return dtTmp;
    }

    /// <summary>
    /// Goes back to Sunday of the current week, counting Sunday as day 0 of DayOfWeek. Example:
    /// Wednesday 14:30:15 minus 3 days 14:30:15 gives Sunday 00:00:00.
    /// </summary>
    private static DateTime SundayAtMidnight()
    {
      var dtSundayAtMidnight = DateTime.Now;
      // Only whole seconds are removed, so the millisecond part of DateTime.Now stays in the
      // result.
      dtSundayAtMidnight = dtSundayAtMidnight.Subtract(new TimeSpan((int) dtSundayAtMidnight.DayOfWeek,
        dtSundayAtMidnight.Hour, dtSundayAtMidnight.Minute, dtSundayAtMidnight.Second));
      return dtSundayAtMidnight;
    }

    /// <summary>
    /// Same arithmetic applied to a given moment. A time that is already on a Sunday at midnight
    /// comes back unchanged.
    /// </summary>
    private static DateTime SundayAtMidnightByDate(DateTime dt)
    {
      var dtSundayAtMidnight = dt;
      // Any fraction below a second in dt carries through to the result.
      dtSundayAtMidnight = dtSundayAtMidnight.Subtract(new TimeSpan((int) dtSundayAtMidnight.DayOfWeek,
        dtSundayAtMidnight.Hour, dtSundayAtMidnight.Minute, dtSundayAtMidnight.Second));
      return dtSundayAtMidnight;
    }

    #endregion

    #region Weekly Run Dates

    /// <summary>
    /// Reports whether the day of _weekday is among the selected toggle names.
    /// </summary>
    private static bool CheckNextRunWeekDay(DateTime _weekday, List<string> weekdays)
    {
      var retDayOfWeek = string.Empty;
      // The weekday list holds the names WeeklySelect stores, "SundayToggle" up to
      // "SaturdayToggle", so the day's English name is given the same ending.
      retDayOfWeek = _weekday.DayOfWeek.ToString() + "Toggle";

      // Contains is an exact, case-sensitive match, so the stored names must match these values
      // exactly.
      if (weekdays.Contains(retDayOfWeek)) return true;

      return false;
    }

    /// <summary>
    /// Scans the seven days from currWeekStart and returns the first allowed day that is still to
    /// come, at WeeklyAtTime. runDateFound tells the caller whether to try a later week.
    /// </summary>
    private static DateTime FoundRunableWeekDays(DateTime currWeekStart, DateTime dtCurrentTime,
      string WeeklyAtTime, List<string> WeeklyWeekDays, ref bool runDateFound)
    {
      var Nextrun = new DateTime();
      // Today's midnight is the value returned when no day qualifies. Callers check runDateFound
      // and do not use that value in that case.
      Nextrun = DateTime.Now.Date;
      var runableWeekDay = new DateTime();
      for (var i = 0; i <= 6; i++)
      {
        if (CheckNextRunWeekDay(currWeekStart.AddDays(i), WeeklyWeekDays))
        {
          runableWeekDay = currWeekStart.AddDays(i);
          // An allowed day that is today counts only while its time is still ahead.
          if (runableWeekDay.Date == dtCurrentTime.Date)
          {
            // WeeklyAtTime is parsed onto today, so this compares the current time with today's
            // run time.
            if (DateTime.Compare(DateTime.Now, Convert.ToDateTime(WeeklyAtTime)) < 0)
            {
              runDateFound = true;
              Nextrun = Convert.ToDateTime(dtCurrentTime.ToShortDateString() + @" " + WeeklyAtTime);
              return Nextrun;
            }
          }
          else if (runableWeekDay.Date > dtCurrentTime.Date)
          {
            // Any allowed day after today qualifies whatever the time of day, since it is still in
            // the future.
            runDateFound = true;
            Nextrun = Convert.ToDateTime(runableWeekDay.ToShortDateString() + @" " + WeeklyAtTime);
            return Nextrun;
          }
        }
      }

      // Allowed days earlier than today, or today after its time, leave the flag false.
      runDateFound = false;
      return Nextrun;
    }

    /// <summary>
    /// Works like FoundRunableWeekDays but measures against the start moment instead of now. It is
    /// used when the start is still in the future.
    /// </summary>
    private static DateTime EarlyFoundRunableWeekDays(DateTime currWeekStart, DateTime StartAfterDateTime,
      string StartAfterTime, string StartAfterDate, string WeeklyAtTime, List<string> WeeklyWeekDays,
      ref bool _runableDateFound)
    {
      var Nextrun = new DateTime();
      // DateTime.Now is the result when no day qualifies. The flag tells the caller to ignore it.
      Nextrun = DateTime.Now;
      var runableWeekDay = new DateTime();
      for (var i = 0; i <= 6; i++)
      {
        if (CheckNextRunWeekDay(currWeekStart.AddDays(i), WeeklyWeekDays))
        {
          runableWeekDay = currWeekStart.AddDays(i);
          // On the start date itself, the run counts only if WeeklyAtTime is later than the
          // start's time of day.
          if (runableWeekDay.Date == StartAfterDateTime.Date)
          {
            // Both strings are time-only and parse onto the same day, so only the clock times are
            // compared. A 10:00 start with an 09:00 run time skips the start date.
            if (DateTime.Compare(Convert.ToDateTime(StartAfterTime), Convert.ToDateTime(WeeklyAtTime)) < 0)
            {
              _runableDateFound = true;
              Nextrun = Convert.ToDateTime(StartAfterDate + @" " + WeeklyAtTime);
              return Nextrun;
            }
          }
          else if (runableWeekDay.Date > StartAfterDateTime.Date)
          {
            _runableDateFound = true;
            Nextrun = Convert.ToDateTime(runableWeekDay.ToShortDateString() + @" " + WeeklyAtTime);
            return Nextrun;
          }
        }
      }

      // No allowed day on or after the start date in this week.
      _runableDateFound = false;
      return Nextrun;
    }

    /// <summary>
    /// Finds the Sunday of the week being run: step from the start's Sunday by the week interval
    /// until reaching today, then go back one interval. It then tries up to three weeks, each one
    /// interval apart, until an allowed weekday is found.
    /// </summary>
    private static DateTime WeeklyStartAtDateTime(DateTime startdatetime, DateTime dtCurrentTime, TimeSpan span,
      List<string> WeeklyWeekDays, string WeeklyAtTime)
    {
      DateTime currWeekStart;
      var currWeekEnd = new DateTime();
      var runDateFound = false;
      var Nextrun = new DateTime();
      Nextrun = SundayAtMidnightByDate(startdatetime);
      // Sunday before a datetime
      currWeekEnd = SpansAdd(Nextrun, dtCurrentTime.Date, span).Subtract(span);
      // Worked example, every 2 weeks from Sunday W0. On Wednesday of W2 the step goes W0, W2, W4,
      // and one interval back gives W2. If today is W2's own Sunday, stepping stops at W2 and one
      // interval back gives W0. That is why up to three weeks are tried.
      currWeekStart = SundayAtMidnightByDate(currWeekEnd);

      // The first week tried may lie wholly in the past. Then no day passes the today test and the
      // search moves on.
      Nextrun = FoundRunableWeekDays(currWeekStart, dtCurrentTime, WeeklyAtTime, WeeklyWeekDays, ref runDateFound);
      if (!runDateFound)
      {
        // The next grid week is one full interval after the current week's Sunday.
        Nextrun = currWeekStart.Add(span);
        // 2nd Week
        currWeekStart = SundayAtMidnightByDate(Nextrun);
        Nextrun = FoundRunableWeekDays(currWeekStart, dtCurrentTime, WeeklyAtTime, WeeklyWeekDays, ref runDateFound);
        if (!runDateFound)
        {
          // Third and last try. If it also fails, the result is the midnight value from
          // FoundRunableWeekDays.
          Nextrun = currWeekStart.Add(span);
          // 3rd Week
          currWeekStart = SundayAtMidnightByDate(Nextrun);
          Nextrun = FoundRunableWeekDays(currWeekStart, dtCurrentTime, WeeklyAtTime, WeeklyWeekDays, ref runDateFound);
        }
      }

      return Nextrun;
    }

    /// <summary>
    /// Finds the first run for a weekly schedule whose explicit start is still ahead. It looks in
    /// the start's own week and, if needed, in the week one interval later.
    /// </summary>
    private static DateTime
      WeeklyCurrentTimeSmallerThanStartDateTime(DateTime StartAfterDateTime, string StartAfterTime,
        string StartAfterDate, TimeSpan span, string WeeklyAtTime, List<string> WeeklyWeekDays)
    {
      var runableDateFound = false;
      var Nextrun = new DateTime();
      DateTime currWeekStart;
      // The start's week is the first on the grid.
      currWeekStart = SundayAtMidnightByDate(StartAfterDateTime);
      // Allowed days before the start date, or on it at an earlier time than the start, are passed
      // over.
      Nextrun = EarlyFoundRunableWeekDays(currWeekStart, StartAfterDateTime, StartAfterTime, StartAfterDate,
        WeeklyAtTime, WeeklyWeekDays, ref runableDateFound);
      // A second and final try one interval on. Its later days are all after the start, so any
      // selected weekday is found there.
      if (!runableDateFound)
      {
        Nextrun = currWeekStart.Add(span);
        currWeekStart = SundayAtMidnightByDate(Nextrun);
        Nextrun = EarlyFoundRunableWeekDays(currWeekStart, StartAfterDateTime, StartAfterTime, StartAfterDate,
          WeeklyAtTime, WeeklyWeekDays, ref runableDateFound);
      }

      return Nextrun;
    }

    #endregion

    #region Monthly Run

    /// <summary>
    /// Walks day by day from dFromDate to the last day of its month and returns the first day
    /// matching the monthly rule, at MonthlyAtTime. Today counts only if that time is still ahead.
    /// Only one month is examined, so callers try the next run month when RunDateFound stays false.
    /// </summary>
    private static DateTime CheckRunMonthDays(DateTime dFromDate, DateTime dtCurrentTime, string MonthlyAtTime,
      string OnDateOfMonth,
      string MonthlyDateType, ref bool RunDateFound)
    {
      // The month end is a midnight. It sets the limit of the scan, and DateInstances uses it too.
      var EndOfMonth = new DateTime(dFromDate.Year, dFromDate.Month, DateTime.DaysInMonth(dFromDate.Year, dFromDate.Month));
      // Length counts whole days from dFromDate's date to month end. The loop runs Length+1 times,
      // which includes both ends.
      var Length = EndOfMonth.Subtract(dFromDate.Date).Days;

      DateTime dtRunOn;

      var runDate = new DateTime();
      var Instances = new List<DateTime>();

      // Cleared first so a failed scan reports false even if the caller passed true.
      RunDateFound = false;
      // dtRunOn keeps dFromDate's time of day until a match replaces it with the run time.
      for (var i = 0; i <= Length; i++)
      {
        dtRunOn = dFromDate.AddDays(i);
        // MonthlyDateType is one of the resource strings. A type that matches none leaves the loop
        // with no result.
        if (MonthlyDateType == Application.Current.Resources["OnExactDateOfTheMonth"].ToString())
        {
          var daysInMonth = DateTime.DaysInMonth(dFromDate.Year, dFromDate.Month);
          // Days past the month's length are clamped. Asking for the 31st in a 30-day month gives
          // the 30th, and in February gives the 28th or 29th. A non-numeric OnDateOfMonth makes
          // int.Parse throw.
          if (daysInMonth < int.Parse(OnDateOfMonth))
            runDate = new DateTime(dFromDate.Year, dFromDate.Month, daysInMonth, 0, 0, 0);
          else
            runDate = new DateTime(dFromDate.Year, dFromDate.Month, int.Parse(OnDateOfMonth), 0, 0, 0);
          // Only the target day matches, so days before it in the scan are skipped.
          if (dtRunOn.Date == runDate.Date)
          {
            // On today's date the run time decides.
            if (dtRunOn.Date == dtCurrentTime.Date)
            {
              // MonthlyAtTime is parsed onto today, so the check holds only while today's run time
              // is still ahead.
              if (DateTime.Compare(dtCurrentTime, Convert.ToDateTime(MonthlyAtTime)) < 0)
              {
                var dtAtTime = Convert.ToDateTime(MonthlyAtTime);
                dtRunOn = dtRunOn.Date.Add(new TimeSpan(dtAtTime.Hour, dtAtTime.Minute, dtAtTime.Second));
                RunDateFound = true;
                return dtRunOn;
              }
            }
            else
            {
              // A matching day other than today is returned at the run time without a further
              // comparison with now. Callers that start the scan in the past compare the result
              // afterwards.
              var dtAtTime = Convert.ToDateTime(MonthlyAtTime);
              dtRunOn = dtRunOn.Date.Add(new TimeSpan(dtAtTime.Hour, dtAtTime.Minute, dtAtTime.Second));
              RunDateFound = true;
              return dtRunOn;
            }
          }
        }
        else if (MonthlyDateType == Application.Current.Resources["SundayOfTheMonth"].ToString())
        {
          // Finds the OnDateOfMonth-th Sunday of dtRunOn's month, taken from the 1st. Example:
          // with 3 and a month whose first Sunday is the 5th, this gives the 19th.
          Instances = DateInstances(dtRunOn, EndOfMonth, DayOfWeek.Sunday, int.Parse(OnDateOfMonth));
          // A missing occurrence, such as a 5th Sunday in a month with four, gives 1 January 1900,
          // which no day of the scanned month equals.
          if (Instances.Count == 0)
            runDate = new DateTime(1900, 1, 1, 0, 0, 0);
          else
            runDate = Instances[0];

          // The matching and time rules from here on are the same as for the exact-date type. Only
          // the weekday passed to DateInstances changes in the branches below.
          if (dtRunOn.Date == runDate.Date)
          {
            if (dtRunOn.Date == dtCurrentTime.Date)
            {
              if (DateTime.Compare(dtCurrentTime, Convert.ToDateTime(MonthlyAtTime)) < 0)
              {
                var dtAtTime = Convert.ToDateTime(MonthlyAtTime);
                dtRunOn = dtRunOn.Date.Add(new TimeSpan(dtAtTime.Hour, dtAtTime.Minute, dtAtTime.Second));
                RunDateFound = true;
                return dtRunOn;
              }
            }
            else
            {
              var dtAtTime = Convert.ToDateTime(MonthlyAtTime);
              dtRunOn = dtRunOn.Date.Add(new TimeSpan(dtAtTime.Hour, dtAtTime.Minute, dtAtTime.Second));
              RunDateFound = true;
              return dtRunOn;
            }
          }
        }
        else if (MonthlyDateType == Application.Current.Resources["MondayOfTheMonth"].ToString())
        {
          Instances = DateInstances(dtRunOn, EndOfMonth, DayOfWeek.Monday, int.Parse(OnDateOfMonth));
          if (Instances.Count == 0)
            runDate = new DateTime(1900, 1, 1, 0, 0, 0);
          else
            runDate = Instances[0];

          if (dtRunOn.Date == runDate.Date)
          {
            if (dtRunOn.Date == dtCurrentTime.Date)
            {
              if (DateTime.Compare(dtCurrentTime, Convert.ToDateTime(MonthlyAtTime)) < 0)
              {
                var dtAtTime = Convert.ToDateTime(MonthlyAtTime);
                dtRunOn = dtRunOn.Date.Add(new TimeSpan(dtAtTime.Hour, dtAtTime.Minute, dtAtTime.Second));
                RunDateFound = true;
                return dtRunOn;
              }
            }
            else
            {
              var dtAtTime = Convert.ToDateTime(MonthlyAtTime);
              dtRunOn = dtRunOn.Date.Add(new TimeSpan(dtAtTime.Hour, dtAtTime.Minute, dtAtTime.Second));
              RunDateFound = true;
              return dtRunOn;
            }
          }
        }
        else if (MonthlyDateType == Application.Current.Resources["TuesdayOfTheMonth"].ToString())
        {
          Instances = DateInstances(dtRunOn, EndOfMonth, DayOfWeek.Tuesday, int.Parse(OnDateOfMonth));
          if (Instances.Count == 0)
            runDate = new DateTime(1900, 1, 1, 0, 0, 0);
          else
            runDate = Instances[0];

          if (dtRunOn.Date == runDate.Date)
          {
            if (dtRunOn.Date == dtCurrentTime.Date)
            {
              if (DateTime.Compare(dtCurrentTime, Convert.ToDateTime(MonthlyAtTime)) < 0)
              {
                var dtAtTime = Convert.ToDateTime(MonthlyAtTime);
                dtRunOn = dtRunOn.Date.Add(new TimeSpan(dtAtTime.Hour, dtAtTime.Minute, dtAtTime.Second));
                RunDateFound = true;
                return dtRunOn;
              }
            }
            else
            {
              var dtAtTime = Convert.ToDateTime(MonthlyAtTime);
              dtRunOn = dtRunOn.Date.Add(new TimeSpan(dtAtTime.Hour, dtAtTime.Minute, dtAtTime.Second));
              RunDateFound = true;
              return dtRunOn;
            }
          }
        }
        else if (MonthlyDateType == Application.Current.Resources["WednesdayOfTheMonth"].ToString())
        {
          Instances = DateInstances(dtRunOn, EndOfMonth, DayOfWeek.Wednesday, int.Parse(OnDateOfMonth));
          if (Instances.Count == 0)
            runDate = new DateTime(1900, 1, 1, 0, 0, 0);
          else
            runDate = Instances[0];

          if (dtRunOn.Date == runDate.Date)
          {
            if (dtRunOn.Date == dtCurrentTime.Date)
            {
              if (DateTime.Compare(dtCurrentTime, Convert.ToDateTime(MonthlyAtTime)) < 0)
              {
                var dtAtTime = Convert.ToDateTime(MonthlyAtTime);
                dtRunOn = dtRunOn.Date.Add(new TimeSpan(dtAtTime.Hour, dtAtTime.Minute, dtAtTime.Second));
                RunDateFound = true;
                return dtRunOn;
              }
            }
            else
            {
              var dtAtTime = Convert.ToDateTime(MonthlyAtTime);
              dtRunOn = dtRunOn.Date.Add(new TimeSpan(dtAtTime.Hour, dtAtTime.Minute, dtAtTime.Second));
              RunDateFound = true;
              return dtRunOn;
            }
          }
        }
        else if (MonthlyDateType == Application.Current.Resources["ThursdayOfTheMonth"].ToString())
        {
          Instances = DateInstances(dtRunOn, EndOfMonth, DayOfWeek.Thursday, int.Parse(OnDateOfMonth));
          if (Instances.Count == 0)
            runDate = new DateTime(1900, 1, 1, 0, 0, 0);
          else
            runDate = Instances[0];

          if (dtRunOn.Date == runDate.Date)
          {
            if (dtRunOn.Date == dtCurrentTime.Date)
            {
              if (DateTime.Compare(dtCurrentTime, Convert.ToDateTime(MonthlyAtTime)) < 0)
              {
                var dtAtTime = Convert.ToDateTime(MonthlyAtTime);
                dtRunOn = dtRunOn.Date.Add(new TimeSpan(dtAtTime.Hour, dtAtTime.Minute, dtAtTime.Second));
                RunDateFound = true;
                return dtRunOn;
              }
            }
            else
            {
              var dtAtTime = Convert.ToDateTime(MonthlyAtTime);
              dtRunOn = dtRunOn.Date.Add(new TimeSpan(dtAtTime.Hour, dtAtTime.Minute, dtAtTime.Second));
              RunDateFound = true;
              return dtRunOn;
            }
          }
        }
        else if (MonthlyDateType == Application.Current.Resources["FridayOfTheMonth"].ToString())
        {
          Instances = DateInstances(dtRunOn, EndOfMonth, DayOfWeek.Friday, int.Parse(OnDateOfMonth));
          if (Instances.Count == 0)
            runDate = new DateTime(1900, 1, 1, 0, 0, 0);
          else
            runDate = Instances[0];

          if (dtRunOn.Date == runDate.Date)
          {
            if (dtRunOn.Date == dtCurrentTime.Date)
            {
              if (DateTime.Compare(dtCurrentTime, Convert.ToDateTime(MonthlyAtTime)) < 0)
              {
                var dtAtTime = Convert.ToDateTime(MonthlyAtTime);
                dtRunOn = dtRunOn.Date.Add(new TimeSpan(dtAtTime.Hour, dtAtTime.Minute, dtAtTime.Second));
                RunDateFound = true;
                return dtRunOn;
              }
            }
            else
            {
              var dtAtTime = Convert.ToDateTime(MonthlyAtTime);
              dtRunOn = dtRunOn.Date.Add(new TimeSpan(dtAtTime.Hour, dtAtTime.Minute, dtAtTime.Second));
              RunDateFound = true;
              return dtRunOn;
            }
          }
        }
        else if (MonthlyDateType == Application.Current.Resources["SaturdayOfTheMonth"].ToString())
        {
          Instances = DateInstances(dtRunOn, EndOfMonth, DayOfWeek.Saturday, int.Parse(OnDateOfMonth));
          if (Instances.Count == 0)
            runDate = new DateTime(1900, 1, 1, 0, 0, 0);
          else
            runDate = Instances[0];

          if (dtRunOn.Date == runDate.Date)
          {
            if (dtRunOn.Date == dtCurrentTime.Date)
            {
              if (DateTime.Compare(dtCurrentTime, Convert.ToDateTime(MonthlyAtTime)) < 0)
              {
                var dtAtTime = Convert.ToDateTime(MonthlyAtTime);
                dtRunOn = dtRunOn.Date.Add(new TimeSpan(dtAtTime.Hour, dtAtTime.Minute, dtAtTime.Second));
                RunDateFound = true;
                return dtRunOn;
              }
            }
            else
            {
              var dtAtTime = Convert.ToDateTime(MonthlyAtTime);
              dtRunOn = dtRunOn.Date.Add(new TimeSpan(dtAtTime.Hour, dtAtTime.Minute, dtAtTime.Second));
              RunDateFound = true;
              return dtRunOn;
            }
          }
        }
      }

      // With nothing found, the current time is returned and RunDateFound stays false.
      return DateTime.Now;
    }

    #endregion

    #region Yearly Run

    /// <summary>
    /// Looks for day OnDateOfYear of the month named by YearlyMonthlyList in dFromDate's year. It
    /// returns that day at YearlyAtTime if it is later than today, or if it is today with the time
    /// still ahead.
    /// </summary>
    private static DateTime CheckRunYearDays(DateTime dFromDate, DateTime dtCurrentTime, string YearlyAtTime,
      string OnDateOfYear,
      string YearlyMonthlyList, ref bool RunDateFound)
    {
      // dFromDate's month sets where the counter starts. The month tested comes from
      // YearlyMonthlyList, matched against the month-name resources.
      var eMonthOfYear = dFromDate.Month;

      DateTime dRunOn;
      dRunOn = new DateTime();
      // Cleared first so a failed search reports false.
      RunDateFound = false;

      for (var _RunMonth = eMonthOfYear;
        _RunMonth <= 12;
        _RunMonth++)
        if (YearlyMonthlyList == Application.Current.Resources["January"].ToString())
        {
          // Unlike the monthly rule, an out-of-range day is not clamped. Asking for the 30th of
          // February skips the year, and the caller then tries the next run year.
          if (DateTime.DaysInMonth(dFromDate.Year, 1) >= int.Parse(OnDateOfYear))
          {
            // A day of 0 or less passes the length test and makes this constructor throw.
            dRunOn = new DateTime(dFromDate.Year, 1, int.Parse(OnDateOfYear), 0, 0, 0);
            // dRunOn is a midnight, so it equals today's date only when the target day is today.
            if (dRunOn == dtCurrentTime.Date)
            {
              // YearlyAtTime is parsed onto today, so today's run counts only while its time is
              // still ahead.
              if (DateTime.Compare(dtCurrentTime, Convert.ToDateTime(YearlyAtTime)) < 0)
              {
                var dtAtTime = Convert.ToDateTime(YearlyAtTime);
                dRunOn = dRunOn.Add(new TimeSpan(dtAtTime.Hour, dtAtTime.Minute, dtAtTime.Second));
                RunDateFound = true;
                return dRunOn;
              }
            }
            else if (dRunOn > dtCurrentTime.Date)
            {
              // A target day after today is accepted at the run time. A target day earlier than
              // today is passed over and nothing is returned for this year.
              var dtAtTime = Convert.ToDateTime(YearlyAtTime);
              dRunOn = dRunOn.Add(new TimeSpan(dtAtTime.Hour, dtAtTime.Minute, dtAtTime.Second));
              RunDateFound = true;
              return dRunOn;
            }
          }
        }
        else if (YearlyMonthlyList == Application.Current.Resources["February"].ToString())
        {
          if (DateTime.DaysInMonth(dFromDate.Year, 2) >= int.Parse(OnDateOfYear))
          {
            dRunOn = new DateTime(dFromDate.Year, 2, int.Parse(OnDateOfYear), 0, 0, 0);
            if (dRunOn == dtCurrentTime.Date)
            {
              if (DateTime.Compare(dtCurrentTime, Convert.ToDateTime(YearlyAtTime)) < 0)
              {
                var dtAtTime = Convert.ToDateTime(YearlyAtTime);
                dRunOn = dRunOn.Add(new TimeSpan(dtAtTime.Hour, dtAtTime.Minute, dtAtTime.Second));
                RunDateFound = true;
                return dRunOn;
              }
            }
            else if (dRunOn > dtCurrentTime.Date)
            {
              var dtAtTime = Convert.ToDateTime(YearlyAtTime);
              dRunOn = dRunOn.Add(new TimeSpan(dtAtTime.Hour, dtAtTime.Minute, dtAtTime.Second));
              RunDateFound = true;
              return dRunOn;
            }
          }
        }
        else if (YearlyMonthlyList == Application.Current.Resources["March"].ToString())
        {
          if (DateTime.DaysInMonth(dFromDate.Year, 3) >= int.Parse(OnDateOfYear))
          {
            dRunOn = new DateTime(dFromDate.Year, 3, int.Parse(OnDateOfYear), 0, 0, 0);
            if (dRunOn == dtCurrentTime.Date)
            {
              if (DateTime.Compare(dtCurrentTime, Convert.ToDateTime(YearlyAtTime)) < 0)
              {
                var dtAtTime = Convert.ToDateTime(YearlyAtTime);
                dRunOn = dRunOn.Add(new TimeSpan(dtAtTime.Hour, dtAtTime.Minute, dtAtTime.Second));
                RunDateFound = true;
                return dRunOn;
              }
            }
            else if (dRunOn > dtCurrentTime.Date)
            {
              var dtAtTime = Convert.ToDateTime(YearlyAtTime);
              dRunOn = dRunOn.Add(new TimeSpan(dtAtTime.Hour, dtAtTime.Minute, dtAtTime.Second));
              RunDateFound = true;
              return dRunOn;
            }
          }
        }
        else if (YearlyMonthlyList == Application.Current.Resources["April"].ToString())
        {
          if (DateTime.DaysInMonth(dFromDate.Year, 4) >= int.Parse(OnDateOfYear))
          {
            dRunOn = new DateTime(dFromDate.Year, 4, int.Parse(OnDateOfYear), 0, 0, 0);
            if (dRunOn == dtCurrentTime.Date)
            {
              if (DateTime.Compare(dtCurrentTime, Convert.ToDateTime(YearlyAtTime)) < 0)
              {
                var dtAtTime = Convert.ToDateTime(YearlyAtTime);
                dRunOn = dRunOn.Add(new TimeSpan(dtAtTime.Hour, dtAtTime.Minute, dtAtTime.Second));
                RunDateFound = true;
                return dRunOn;
              }
            }
            else if (dRunOn > dtCurrentTime.Date)
            {
              var dtAtTime = Convert.ToDateTime(YearlyAtTime);
              dRunOn = dRunOn.Add(new TimeSpan(dtAtTime.Hour, dtAtTime.Minute, dtAtTime.Second));
              RunDateFound = true;
              return dRunOn;
            }
          }
        }
        else if (YearlyMonthlyList == Application.Current.Resources["May"].ToString())
        {
          if (DateTime.DaysInMonth(dFromDate.Year, 5) >= int.Parse(OnDateOfYear))
          {
            dRunOn = new DateTime(dFromDate.Year, 5, int.Parse(OnDateOfYear), 0, 0, 0);
            if (dRunOn == dtCurrentTime.Date)
            {
              if (DateTime.Compare(dtCurrentTime, Convert.ToDateTime(YearlyAtTime)) < 0)
              {
                var dtAtTime = Convert.ToDateTime(YearlyAtTime);
                dRunOn = dRunOn.Add(new TimeSpan(dtAtTime.Hour, dtAtTime.Minute, dtAtTime.Second));
                RunDateFound = true;
                return dRunOn;
              }
            }
            else if (dRunOn > dtCurrentTime.Date)
            {
              var dtAtTime = Convert.ToDateTime(YearlyAtTime);
              dRunOn = dRunOn.Add(new TimeSpan(dtAtTime.Hour, dtAtTime.Minute, dtAtTime.Second));
              RunDateFound = true;
              return dRunOn;
            }
          }
        }
        else if (YearlyMonthlyList == Application.Current.Resources["June"].ToString())
        {
          if (DateTime.DaysInMonth(dFromDate.Year, 6) >= int.Parse(OnDateOfYear))
          {
            dRunOn = new DateTime(dFromDate.Year, 6, int.Parse(OnDateOfYear), 0, 0, 0);
            if (dRunOn == dtCurrentTime.Date)
            {
              if (DateTime.Compare(dtCurrentTime, Convert.ToDateTime(YearlyAtTime)) < 0)
              {
                var dtAtTime = Convert.ToDateTime(YearlyAtTime);
                dRunOn = dRunOn.Add(new TimeSpan(dtAtTime.Hour, dtAtTime.Minute, dtAtTime.Second));
                RunDateFound = true;
                return dRunOn;
              }
            }
            else if (dRunOn > dtCurrentTime.Date)
            {
              var dtAtTime = Convert.ToDateTime(YearlyAtTime);
              dRunOn = dRunOn.Add(new TimeSpan(dtAtTime.Hour, dtAtTime.Minute, dtAtTime.Second));
              RunDateFound = true;
              return dRunOn;
            }
          }
        }
        else if (YearlyMonthlyList == Application.Current.Resources["July"].ToString())
        {
          if (DateTime.DaysInMonth(dFromDate.Year, 7) >= int.Parse(OnDateOfYear))
          {
            dRunOn = new DateTime(dFromDate.Year, 7, int.Parse(OnDateOfYear), 0, 0, 0);
            if (dRunOn == dtCurrentTime.Date)
            {
              if (DateTime.Compare(dtCurrentTime, Convert.ToDateTime(YearlyAtTime)) < 0)
              {
                var dtAtTime = Convert.ToDateTime(YearlyAtTime);
                dRunOn = dRunOn.Add(new TimeSpan(dtAtTime.Hour, dtAtTime.Minute, dtAtTime.Second));
                RunDateFound = true;
                return dRunOn;
              }
            }
            else if (dRunOn > dtCurrentTime.Date)
            {
              var dtAtTime = Convert.ToDateTime(YearlyAtTime);
              dRunOn = dRunOn.Add(new TimeSpan(dtAtTime.Hour, dtAtTime.Minute, dtAtTime.Second));
              RunDateFound = true;
              return dRunOn;
            }
          }
        }
        else if (YearlyMonthlyList == Application.Current.Resources["August"].ToString())
        {
          if (DateTime.DaysInMonth(dFromDate.Year, 8) >= int.Parse(OnDateOfYear))
          {
            dRunOn = new DateTime(dFromDate.Year, 8, int.Parse(OnDateOfYear), 0, 0, 0);
            if (dRunOn == dtCurrentTime.Date)
            {
              if (DateTime.Compare(dtCurrentTime, Convert.ToDateTime(YearlyAtTime)) < 0)
              {
                var dtAtTime = Convert.ToDateTime(YearlyAtTime);
                dRunOn = dRunOn.Add(new TimeSpan(dtAtTime.Hour, dtAtTime.Minute, dtAtTime.Second));
                RunDateFound = true;
                return dRunOn;
              }
            }
            else if (dRunOn > dtCurrentTime.Date)
            {
              var dtAtTime = Convert.ToDateTime(YearlyAtTime);
              dRunOn = dRunOn.Add(new TimeSpan(dtAtTime.Hour, dtAtTime.Minute, dtAtTime.Second));
              RunDateFound = true;
              return dRunOn;
            }
          }
        }
        else if (YearlyMonthlyList == Application.Current.Resources["September"].ToString())
        {
          if (DateTime.DaysInMonth(dFromDate.Year, 9) >= int.Parse(OnDateOfYear))
          {
            dRunOn = new DateTime(dFromDate.Year, 9, int.Parse(OnDateOfYear), 0, 0, 0);
            if (dRunOn == dtCurrentTime.Date)
            {
              if (DateTime.Compare(dtCurrentTime, Convert.ToDateTime(YearlyAtTime)) < 0)
              {
                var dtAtTime = Convert.ToDateTime(YearlyAtTime);
                dRunOn = dRunOn.Add(new TimeSpan(dtAtTime.Hour, dtAtTime.Minute, dtAtTime.Second));
                RunDateFound = true;
                return dRunOn;
              }
            }
            else if (dRunOn > dtCurrentTime.Date)
            {
              var dtAtTime = Convert.ToDateTime(YearlyAtTime);
              dRunOn = dRunOn.Add(new TimeSpan(dtAtTime.Hour, dtAtTime.Minute, dtAtTime.Second));
              RunDateFound = true;
              return dRunOn;
            }
          }
        }
        else if (YearlyMonthlyList == Application.Current.Resources["October"].ToString())
        {
          if (DateTime.DaysInMonth(dFromDate.Year, 10) >= int.Parse(OnDateOfYear))
          {
            dRunOn = new DateTime(dFromDate.Year, 10, int.Parse(OnDateOfYear), 0, 0, 0);
            if (dRunOn == dtCurrentTime.Date)
            {
              if (DateTime.Compare(dtCurrentTime, Convert.ToDateTime(YearlyAtTime)) < 0)
              {
                var dtAtTime = Convert.ToDateTime(YearlyAtTime);
                dRunOn = dRunOn.Add(new TimeSpan(dtAtTime.Hour, dtAtTime.Minute, dtAtTime.Second));
                RunDateFound = true;
                return dRunOn;
              }
            }
            else if (dRunOn > dtCurrentTime.Date)
            {
              var dtAtTime = Convert.ToDateTime(YearlyAtTime);
              dRunOn = dRunOn.Add(new TimeSpan(dtAtTime.Hour, dtAtTime.Minute, dtAtTime.Second));
              RunDateFound = true;
              return dRunOn;
            }
          }
        }
        else if (YearlyMonthlyList == Application.Current.Resources["November"].ToString())
        {
          if (DateTime.DaysInMonth(dFromDate.Year, 11) >= int.Parse(OnDateOfYear))
          {
            dRunOn = new DateTime(dFromDate.Year, 11, int.Parse(OnDateOfYear), 0, 0, 0);
            if (dRunOn == dtCurrentTime.Date)
            {
              if (DateTime.Compare(dtCurrentTime, Convert.ToDateTime(YearlyAtTime)) < 0)
              {
                var dtAtTime = Convert.ToDateTime(YearlyAtTime);
                dRunOn = dRunOn.Add(new TimeSpan(dtAtTime.Hour, dtAtTime.Minute, dtAtTime.Second));
                RunDateFound = true;
                return dRunOn;
              }
            }
            else if (dRunOn > dtCurrentTime.Date)
            {
              var dtAtTime = Convert.ToDateTime(YearlyAtTime);
              dRunOn = dRunOn.Add(new TimeSpan(dtAtTime.Hour, dtAtTime.Minute, dtAtTime.Second));
              RunDateFound = true;
              return dRunOn;
            }
          }
        }
        else if (YearlyMonthlyList == Application.Current.Resources["December"].ToString())
        {
          if (DateTime.DaysInMonth(dFromDate.Year, 12) >= int.Parse(OnDateOfYear))
          {
            dRunOn = new DateTime(dFromDate.Year, 12, int.Parse(OnDateOfYear), 0, 0, 0);
            if (dRunOn == dtCurrentTime.Date)
            {
              if (DateTime.Compare(dtCurrentTime, Convert.ToDateTime(YearlyAtTime)) < 0)
              {
                var dtAtTime = Convert.ToDateTime(YearlyAtTime);
                dRunOn = dRunOn.Add(new TimeSpan(dtAtTime.Hour, dtAtTime.Minute, dtAtTime.Second));
                RunDateFound = true;
                return dRunOn;
              }
            }
            else if (dRunOn > dtCurrentTime.Date)
            {
              var dtAtTime = Convert.ToDateTime(YearlyAtTime);
              dRunOn = dRunOn.Add(new TimeSpan(dtAtTime.Hour, dtAtTime.Minute, dtAtTime.Second));
              RunDateFound = true;
              return dRunOn;
            }
          }
        }

      // The current time comes back with RunDateFound false when the target day has already passed
      // this year or the month name matches no resource.
      return DateTime.Now;
    }

    #endregion

    #region Genenal Methods

    //  Dates A Month
    private static List<DateTime> DateInstances(DateTime start, DateTime end, DayOfWeek day, int weeks)
    {
      // start's date must not be after end's, or this throws ArgumentOutOfRangeException.
      if (start.Date > end.Date) throw new ArgumentOutOfRangeException("start", "Start must be older than end.");

      // For each month from start to end, finds the weeks-th occurrence of day in that month.
      // Months where it does not exist are left out.
      var retDates = new List<DateTime>();
      // Months are stepped from start's date with AddMonths. When start and end are in the same
      // month, as CheckRunMonthDays passes them, the loop runs once.
      for (var monthcount = start.Date;
        monthcount <= end;
        monthcount = monthcount.AddMonths(1))
      {
        // The search begins on the 1st, so the occurrence is counted from the month's start and
        // not from start.
        var date = new DateTime(monthcount.Year, monthcount.Month, 1);

        // Advances at most six days to the first matching weekday.
        for (;
          date.DayOfWeek != day;
          date = date.AddDays(1))
        {
        }

        // Each further occurrence is seven days on. A weeks value of 0 or less moves back into the
        // previous month, so that result is dropped.
        date = date.AddDays(7 * (weeks - 1));

        // A 5th occurrence that runs into the next month fails this test and gives no date for the
        // month.
        if (date.Month == monthcount.Month)
          retDates.Add(date);
      }

      return retDates;
    }

    /// <summary>
    /// Finds the month on the interval grid from the start month that is at or after the current
    /// month. It scans that month with CheckRunMonthDays and falls back to the following run month
    /// if no day qualifies.
    /// </summary>
    private static DateTime GetMonthlyRunByStartDateTime(string StartAfterDate, string StartAfterTime,
      DateTime dtCurrentTime, string MonthlyAtTime, int MonthlyEveryMonths, string OnDateOfMonth,
      string MonthlyDateType)
    {
      var Nextrun = new DateTime();
      // Both strings are joined and parsed with the current culture, so they must be in a format
      // that culture reads.
      var StartAfterDateTime = Convert.ToDateTime(StartAfterDate + @" " + StartAfterTime);
      // Months are compared through their first day at midnight, so only year and month count.
      var currMonthTop = new DateTime(dtCurrentTime.Year, dtCurrentTime.Month, 1, 0, 0, 0);
      var StartMonthTop = new DateTime(StartAfterDateTime.Year, StartAfterDateTime.Month, 1, 0, 0, 0);
      DateTime runMonthTop;
      runMonthTop = new DateTime();
      var dtAtTime = Convert.ToDateTime(MonthlyAtTime);
      var atTime = new TimeSpan(dtAtTime.Hour, dtAtTime.Minute, dtAtTime.Second);
      var runDateFound = false;
      // The caller has already rejected counts below 1, so only these two cases arise.
      if (MonthlyEveryMonths > 1)
      {
        if (StartMonthTop < currMonthTop)
        {
          // Stepping begins at the start month. Example: start March, every 3, now August gives
          // March, June, September, so the first run month found is September.
          for (;
            StartMonthTop < currMonthTop;
            StartMonthTop = StartMonthTop.AddMonths(MonthlyEveryMonths))
          {
          }
        }
      }
      else if (MonthlyEveryMonths == 1)
      {
        // For every month, a past or current start month becomes the current month. A future start
        // month is kept.
        if (StartMonthTop < currMonthTop)
          StartMonthTop = currMonthTop;
      }

      runMonthTop = StartMonthTop;
      // For any positive interval the steps above leave runMonthTop at or after currMonthTop, so
      // one of the two branches below runs.
      if (runMonthTop == currMonthTop)
      {
        // A start still ahead in the current month is scanned from the start moment itself.
        if (DateTime.Compare(dtCurrentTime, StartAfterDateTime) <= 0)
        {
          // The scan runs from the start's date. A match on that date at a time before the start
          // is caught below.
          Nextrun = CheckRunMonthDays(StartAfterDateTime, dtCurrentTime, MonthlyAtTime, OnDateOfMonth, MonthlyDateType,
            ref runDateFound);
          // Also catches the no-result case, where DateTime.Now is returned, because now is at or
          // before the start here.
          if (!runDateFound || Nextrun < StartAfterDateTime)
          {
            var _runMonth = runMonthTop.AddMonths(MonthlyEveryMonths);
            Nextrun = CheckRunMonthDays(_runMonth, dtCurrentTime, MonthlyAtTime, OnDateOfMonth, MonthlyDateType,
              ref runDateFound);
          }
        }
        else
        {
          // The start has passed, so the scan runs from today. Example: every month on the 10th at
          // 09:00, checked on the 12th, finds nothing this month and falls back to the 10th of
          // next month.
          Nextrun = CheckRunMonthDays(dtCurrentTime, dtCurrentTime, MonthlyAtTime, OnDateOfMonth, MonthlyDateType,
            ref runDateFound);
          // The next run month is one interval on, so the fallback stays on the grid.
          if (!runDateFound)
          {
            var _runMonth = runMonthTop.AddMonths(MonthlyEveryMonths);
            Nextrun = CheckRunMonthDays(_runMonth, dtCurrentTime, MonthlyAtTime, OnDateOfMonth, MonthlyDateType,
              ref runDateFound);
          }
        }
      }
      else if (runMonthTop > currMonthTop)
      {
        // A future run month is scanned from its first day.
        Nextrun = CheckRunMonthDays(runMonthTop, dtCurrentTime, MonthlyAtTime, OnDateOfMonth, MonthlyDateType,
          ref runDateFound);
        // A result before the start can occur when the start lies in that month after the matching
        // day. The next run month is tried then.
        if (!runDateFound || Nextrun < StartAfterDateTime)
        {
          var _runMonth = runMonthTop.AddMonths(MonthlyEveryMonths);
          Nextrun = CheckRunMonthDays(_runMonth, dtCurrentTime, MonthlyAtTime, OnDateOfMonth, MonthlyDateType,
            ref runDateFound);
        }
      }

      return Nextrun;
    }

    /// <summary>
    /// Finds the year on the interval grid from the start year that is at or after the current
    /// year. It searches it with CheckRunYearDays and falls back to the following run year when no
    /// day qualifies.
    /// </summary>
    private static DateTime GetYearlyRunByStartDateTime(string StartAfterDate, string StartAfterTime,
      DateTime dtCurrentTime, string YearlyAtTime, int YearlyEveryYears, string OnDateOfYear, string YearlyMonthlyList)
    {
      var Nextrun = new DateTime();
      var StartAfterDateTime = Convert.ToDateTime(StartAfterDate + @" " + StartAfterTime);
      var currYearTop = new DateTime(dtCurrentTime.Year, 1, 1, 0, 0, 0);
      var StartYearTop = new DateTime(StartAfterDateTime.Year, 1, 1, 0, 0, 0);
      DateTime yRunYearTop;
      yRunYearTop = new DateTime();
      var yAtTimeDatePart = Convert.ToDateTime(YearlyAtTime);
      var yAtTime = new TimeSpan(yAtTimeDatePart.Hour, yAtTimeDatePart.Minute, yAtTimeDatePart.Second);
      var runDateFound = false;
      // The caller has already rejected counts below 1. Example, every 2 years starting in year Y
      // with now in Y+3: the step gives Y, Y+2, Y+4, so Y+4 is searched from its 1 January.
      if (YearlyEveryYears > 1)
      {
        if (StartYearTop < currYearTop)
          for (;
            StartYearTop < currYearTop;
            StartYearTop = StartYearTop.AddYears(YearlyEveryYears))
          {
          }
      }
      else if (YearlyEveryYears == 1)
      {
        // For every year, any start year up to this one becomes the current year, and a future
        // start year is kept.
        if (StartYearTop <= currYearTop)
          StartYearTop = currYearTop;
      }

      yRunYearTop = StartYearTop;
      // Either the current year or a later one, since both steps above stop at or after
      // currYearTop.
      if (yRunYearTop == currYearTop)
      {
        // The start is still ahead this year, so the search measures from the start moment.
        if (DateTime.Compare(dtCurrentTime, StartAfterDateTime) <= 0)
        {
          Nextrun = CheckRunYearDays(StartAfterDateTime, dtCurrentTime, YearlyAtTime, OnDateOfYear, YearlyMonthlyList,
            ref runDateFound);
          // CheckRunYearDays compares only with today, so a run before the start is passed over here.
          if (!runDateFound || Nextrun < StartAfterDateTime)
          {
            var yrun = yRunYearTop.AddYears(YearlyEveryYears);
            Nextrun = CheckRunYearDays(yrun, dtCurrentTime, YearlyAtTime, OnDateOfYear, YearlyMonthlyList,
              ref runDateFound);
          }
        }
        else
        {
          // The start has passed, so the search measures from now.
          Nextrun = CheckRunYearDays(dtCurrentTime, dtCurrentTime, YearlyAtTime, OnDateOfYear, YearlyMonthlyList,
            ref runDateFound);
          if (!runDateFound)
          {
            var yrun = yRunYearTop.AddYears(YearlyEveryYears);
            Nextrun = CheckRunYearDays(yrun, dtCurrentTime, YearlyAtTime, OnDateOfYear, YearlyMonthlyList,
              ref runDateFound);
          }
        }
      }
      else if (yRunYearTop > currYearTop)
      {
        // A future run year is searched from its 1 January.
        Nextrun = CheckRunYearDays(yRunYearTop, dtCurrentTime, YearlyAtTime, OnDateOfYear, YearlyMonthlyList,
          ref runDateFound);
        // A result before the start, or none at all, moves to the next run year.
        if (!runDateFound || Nextrun < StartAfterDateTime)
        {
          var yrun = yRunYearTop.AddYears(YearlyEveryYears);
          Nextrun = CheckRunYearDays(yrun, dtCurrentTime, YearlyAtTime, OnDateOfYear, YearlyMonthlyList, ref runDateFound);
        }
      }

      return Nextrun;
    }

    #endregion
  }
}
