/*
 * Drives one reminder entry. From the schedule fields it works out the next run time and counts
 * down to it once a second on a DispatcherTimer. At zero it shows a message, plays a sound or runs
 * actions. A repeating reminder is then rescheduled and all clocks are saved; a one-time reminder
 * either switches to counting up or stops and offers deletion. The remaining span is split into
 * the Years to Seconds properties, whose change callback rebuilds one shared TimeCaptionDataType
 * that the inline caption, the float window and an optional full-screen window all display.
 * Dependency property callbacks push new values to child controls and the float window, and
 * float-window buttons are forwarded either as clicks on this control's own buttons or as bubbling
 * routed events for a parent to handle.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;
using Cute_Timer.Code;
using System.Windows.Media.Animation;
using Xceed.Wpf.Toolkit;
using Cute_Timer.SetupWins;
using Cute_Timer.Code.ReminderProcess;

namespace Cute_Timer.Controls
{
    /// <summary>
    /// Interaction logic for ReminderItem.xaml
    /// </summary>
    public partial class ReminderItem : UserControl
    {

        #region "       Properties      "

        /// <summary>
        /// Identity of the item: the setup window's save callback matches it against App.Reminders,
        /// and every delete request carries it as the ClockName of DeleteClocksEventArgs.
        /// </summary>
        public string _name
        {
            get { return (string)GetValue(_nameProperty); }
            set { SetValue(_nameProperty, value); }
        }

        /// <summary>
        /// Display name; its change callback copies it into the IDValue label and the float
        /// window's TimerName, while the full-screen window only receives it when opened.
        /// </summary>
        public string ClockName
        {
            get { return (string)GetValue(ClockNameProperty); }
            set { SetValue(ClockNameProperty, value); }
        }
        
        /// <summary>
        /// Expected to hold one of the Icon_YMDHMS, Icon_MDHMS, Icon_DHMS, Icon_HMS, Icon_MS or
        /// Icon_S resource strings; any other value leaves both the segment layout and the
        /// displayed digits untouched.
        /// </summary>
        public string TimeFormat
        {
            get { return (string)GetValue(TimeFormatProperty); }
            set { SetValue(TimeFormatProperty, value); }
        }

        public bool ShowIDName
        {
            get { return (bool)GetValue(ShowIDNameProperty); }
            set { SetValue(ShowIDNameProperty, value); }
        }
        
        public bool ShowTimeCaption
        {
            get { return (bool)GetValue(ShowTimeCaptionProperty); }
            set { SetValue(ShowTimeCaptionProperty, value); }
        }
        
        /// <summary>
        /// Consulted only for one-time reminders at zero: false switches the item to counting up
        /// from 0, true stops it and asks whether to delete it.
        /// </summary>
        public bool StopCountingOnZero
        {
            get { return (bool)GetValue(StopCountingOnZeroProperty); }
            set { SetValue(StopCountingOnZeroProperty, value); }
        }

        /// <summary>
        /// Years through Seconds are written by GetCurrentDisplayTimeBy_ts from the current span;
        /// each change redraws the caption through OnTimeValueChanged.
        /// </summary>
        public int Years
        {
            get { return (int)GetValue(YearsProperty); }
            set { SetValue(YearsProperty, value); }
        }

        public int Months
        {
            get { return (int)GetValue(MonthsProperty); }
            set { SetValue(MonthsProperty, value); }
        }

        public int Days
        {
            get { return (int)GetValue(DaysProperty); }
            set { SetValue(DaysProperty, value); }
        }

        public int Hours
        {
            get { return (int)GetValue(HoursProperty); }
            set { SetValue(HoursProperty, value); }
        }

        public int Minutes
        {
            get { return (int)GetValue(MinutesProperty); }
            set { SetValue(MinutesProperty, value); }
        }

        public int Seconds
        {
            get { return (int)GetValue(SecondsProperty); }
            set { SetValue(SecondsProperty, value); }
        }

        /// <summary>
        /// Every assignment runs OnReminderStatusChanged, so assigning Start from any code, not
        /// just the start button, recomputes the schedule and starts the timer.
        /// </summary>
        public ReminderStatus reminderStatus
        {
            get { return (ReminderStatus)GetValue(reminderStatusProperty); }
            set { SetValue(reminderStatusProperty, value); }
        }

        public bool ShowMessage
        {
            get { return (bool)GetValue(ShowMessageProperty); }
            set { SetValue(ShowMessageProperty, value); }
        }

        public bool EnableSound
        {
            get { return (bool)GetValue(EnableSoundProperty); }
            set { SetValue(EnableSoundProperty, value); }
        }

        public bool EnableActions
        {
            get { return (bool)GetValue(EnableActionsProperty); }
            set { SetValue(EnableActionsProperty, value); }
        }

        /// <summary>
        /// Chooses which CheckNextRun helper iniCountDown calls and which group of schedule
        /// properties below it reads; it also drives the repeat icon.
        /// </summary>
        public ReminderRunType reminderRunType
        {
            get { return (ReminderRunType)GetValue(reminderRunTypeProperty); }
            set { SetValue(reminderRunTypeProperty, value); }
        }

        /// <summary>
        /// Time and date strings for a one-time run; both must be non-empty, otherwise iniCountDown
        /// takes the moment of starting as the run time.
        /// </summary>
        public string OnceRunAtTime
        {
            get { return (string)GetValue(OnceRunAtTimeProperty); }
            set { SetValue(OnceRunAtTimeProperty, value); }
        }

        public string OnceRunOnDate
        {
            get { return (string)GetValue(OnceRunOnDateProperty); }
            set { SetValue(OnceRunOnDateProperty, value); }
        }

        /// <summary>
        /// Interval fields for the repeating run types, passed unchanged to CheckNextRun; this
        /// control does not check their ranges.
        /// </summary>
        public int MinutelyEveryMinutes
        {
            get { return (int)GetValue(MinutelyEveryMinutesProperty); }
            set { SetValue(MinutelyEveryMinutesProperty, value); }
        }

        public int HourlyEveryHour
        {
            get { return (int)GetValue(HourlyEveryHourProperty); }
            set { SetValue(HourlyEveryHourProperty, value); }
        }

        public int HourlyEveryMinute
        {
            get { return (int)GetValue(HourlyEveryMinuteProperty); }
            set { SetValue(HourlyEveryMinuteProperty, value); }
        }

        public int HourlyEverySecond
        {
            get { return (int)GetValue(HourlyEverySecondProperty); }
            set { SetValue(HourlyEverySecondProperty, value); }
        }

        public int DailyEveryDays
        {
            get { return (int)GetValue(DailyEveryDaysProperty); }
            set { SetValue(DailyEveryDaysProperty, value); }
        }

        public string DailyAtTime
        {
            get { return (string)GetValue(DailyAtTimeProperty); }
            set { SetValue(DailyAtTimeProperty, value); }
        }

        public int WeeklyEveryWeeks
        {
            get { return (int)GetValue(WeeklyEveryWeeksProperty); }
            set { SetValue(WeeklyEveryWeeksProperty, value); }
        }

        public string WeeklyAtTime
        {
            get { return (string)GetValue(WeeklyAtTimeProperty); }
            set { SetValue(WeeklyAtTimeProperty, value); }
        }

        public List<string> WeeklyWeekDays
        {
            get { return (List<string>)GetValue(WeeklyWeekDaysProperty); }
            set { SetValue(WeeklyWeekDaysProperty, value); }
        }

        public int MonthlyEveryMonths
        {
            get { return (int)GetValue(MonthlyEveryMonthsProperty); }
            set { SetValue(MonthlyEveryMonthsProperty, value); }
        }

        public string MonthlyAtTime
        {
            get { return (string)GetValue(MonthlyAtTimeProperty); }
            set { SetValue(MonthlyAtTimeProperty, value); }
        }

        public string OnDateOfMonth
        {
            get { return (string)GetValue(OnDateOfMonthProperty); }
            set { SetValue(OnDateOfMonthProperty, value); }
        }

        public string MonthlyDateType
        {
            get { return (string)GetValue(MonthlyDateTypeProperty); }
            set { SetValue(MonthlyDateTypeProperty, value); }
        }

        public int YearlyEveryYears
        {
            get { return (int)GetValue(YearlyEveryYearsProperty); }
            set { SetValue(YearlyEveryYearsProperty, value); }
        }

        public string YearlyAtTime
        {
            get { return (string)GetValue(YearlyAtTimeProperty); }
            set { SetValue(YearlyAtTimeProperty, value); }
        }

        public string OnDateOfYear
        {
            get { return (string)GetValue(OnDateOfYearProperty); }
            set { SetValue(OnDateOfYearProperty, value); }
        }

        public string YearlyMonthlyList
        {
            get { return (string)GetValue(YearlyMonthlyListProperty); }
            set { SetValue(YearlyMonthlyListProperty, value); }
        }

        /// <summary>
        /// StartAfterTimeType, StartAfterTime and StartAfterDate go to every repeating CheckNextRun
        /// call together with the parsed StartClickTime.
        /// </summary>
        public string StartAfterTimeType
        {
            get { return (string)GetValue(StartAfterTimeTypeProperty); }
            set { SetValue(StartAfterTimeTypeProperty, value); }
        }

        public string StartAfterTime
        {
            get { return (string)GetValue(StartAfterTimeProperty); }
            set { SetValue(StartAfterTimeProperty, value); }
        }

        public string StartAfterDate
        {
            get { return (string)GetValue(StartAfterDateProperty); }
            set { SetValue(StartAfterDateProperty, value); }
        }

        /// <summary>
        /// Base time of the schedule kept as a string in the current culture's format: written with
        /// DateTime.Now.ToString() on first start, read back with Convert.ToDateTime, and cleared
        /// by Stop so the next start rebases on the clock.
        /// </summary>
        public string StartClickTime
        {
            get { return (string)GetValue(StartClickTimeProperty); }
            set { SetValue(StartClickTimeProperty, value); }
        }

        /// <summary>
        /// Text shown when the countdown reaches zero; BeforeMessage and AfterMessage are the texts
        /// of the early and late reminders.
        /// </summary>
        public string strShowMessage
        {
            get { return (string)GetValue(strShowMessageProperty); }
            set { SetValue(strShowMessageProperty, value); }
        }

        public string BeforeMessage
        {
            get { return (string)GetValue(BeforeMessageProperty); }
            set { SetValue(BeforeMessageProperty, value); }
        }

        public string AfterMessage
        {
            get { return (string)GetValue(AfterMessageProperty); }
            set { SetValue(AfterMessageProperty, value); }
        }

        /// <summary>
        /// Enables the early reminder, fired once when the clock passes the run time minus
        /// ReminderBeforeTime units of ReminderBeforeTimeType.
        /// </summary>
        public bool ReminderBefore
        {
            get { return (bool)GetValue(ReminderBeforeProperty); }
            set { SetValue(ReminderBeforeProperty, value); }
        }

        public string ReminderBeforeTimeType
        {
            get { return (string)GetValue(ReminderBeforeTimeTypeProperty); }
            set { SetValue(ReminderBeforeTimeTypeProperty, value); }
        }

        public int ReminderBeforeTime
        {
            get { return (int)GetValue(ReminderBeforeTimeProperty); }
            set { SetValue(ReminderBeforeTimeProperty, value); }
        }

        /// <summary>
        /// Latch for the early reminder: set when it fires and cleared only when timer_Tick
        /// reschedules a repeating reminder.
        /// </summary>
        public bool AlreadyReminderBefore
        {
            get { return (bool)GetValue(AlreadyReminderBeforeProperty); }
            set { SetValue(AlreadyReminderBeforeProperty, value); }
        }

        /// <summary>
        /// Enables the late reminder, first due ReminderAfterTime units of ReminderAfterTimeType
        /// after the run time and repeated by RemindderAfter.
        /// </summary>
        public bool ReminderAfter
        {
            get { return (bool)GetValue(ReminderAfterProperty); }
            set { SetValue(ReminderAfterProperty, value); }
        }

        public string ReminderAfterTimeType
        {
            get { return (string)GetValue(ReminderAfterTimeTypeProperty); }
            set { SetValue(ReminderAfterTimeTypeProperty, value); }
        }

        public int ReminderAfterTime
        {
            get { return (int)GetValue(ReminderAfterTimeProperty); }
            set { SetValue(ReminderAfterTimeProperty, value); }
        }

        /// <summary>
        /// Either the Icon_Unlimited resource string or a decimal count that RemindderAfter parses
        /// with int.Parse when the late reminder fires.
        /// </summary>
        public string ReminderAfterRepeatTime
        {
            get { return (string)GetValue(ReminderAfterRepeatTimeProperty); }
            set { SetValue(ReminderAfterRepeatTimeProperty, value); }
        }

        /// <summary>
        /// Both sound settings are passed to PlayAlarmSound; the hard-drive flag is also needed to
        /// stop the sound on Stop.
        /// </summary>
        public bool AlarmSoundFromHardDrive
        {
            get { return (bool)GetValue(AlarmSoundFromHardDriveProperty); }
            set { SetValue(AlarmSoundFromHardDriveProperty, value); }
        }

        public string AlarmSoundFile
        {
            get { return (string)GetValue(AlarmSoundFileProperty); }
            set { SetValue(AlarmSoundFileProperty, value); }
        }

        /// <summary>
        /// PanelColor, Fontcolor and Fontfamily restyle this control and the float window through
        /// their callbacks; the full-screen window copies them only when it opens.
        /// </summary>
        public Color PanelColor
        {
            get { return (Color)GetValue(PanelColorProperty); }
            set { SetValue(PanelColorProperty, value); }
        }
        
        public Color Fontcolor
        {
            get { return (Color)GetValue(FontcolorProperty); }
            set { SetValue(FontcolorProperty, value); }
        }

        public FontFamily Fontfamily
        {
            get { return (FontFamily)GetValue(FontfamilyProperty); }
            set { SetValue(FontfamilyProperty, value); }
        }

        public SelectStyleType SelectStyle
        {
            get { return (SelectStyleType)GetValue(SelectStyleProperty); }
            set { SetValue(SelectStyleProperty, value); }
        }

        /// <summary>
        /// Float window geometry kept on the item; the callbacks move and size the window, and
        /// fw_UpdatePosition and fw_UpdateSize write the window's own changes back here.
        /// </summary>
        public double FloatWinLeft
        {
            get { return (double)GetValue(FloatWinLeftProperty); }
            set { SetValue(FloatWinLeftProperty, value); }
        }
        
        public double FloatWinTop
        {
            get { return (double)GetValue(FloatWinTopProperty); }
            set { SetValue(FloatWinTopProperty, value); }
        }

        public double FloatWinWidth
        {
            get { return (double)GetValue(FloatWinWidthProperty); }
            set { SetValue(FloatWinWidthProperty, value); }
        }

        public double FloatWinHeight
        {
            get { return (double)GetValue(FloatWinHeightProperty); }
            set { SetValue(FloatWinHeightProperty, value); }
        }

        /// <summary>
        /// Stored on a 0 to 10 scale: the window opacity is this value divided by 10, so the
        /// default 10 is fully opaque and 7 gives 0.7.
        /// </summary>
        public double FloatWinOpacity
        {
            get { return (double)GetValue(FloatWinOpacityProperty); }
            set { SetValue(FloatWinOpacityProperty, value); }
        }

        public bool FloatWinStayOnTop
        {
            get { return (bool)GetValue(FloatWinStayOnTopProperty); }
            set { SetValue(FloatWinStayOnTopProperty, value); }
        }

        /// <summary>
        /// Acts as a trigger: each assignment of true opens the setup window through
        /// OnEditClickChanged, and nothing here resets it to false.
        /// </summary>
        public bool EditClick
        {
            get { return (bool)GetValue(EditClickProperty); }
            set { SetValue(EditClickProperty, value); }
        }

        /// <summary>
        /// Compared with resource strings in DoActions: Icon_RunApps runs the Apps list,
        /// Icon_Shutdown performs the power action named by ShutdownPCType.
        /// </summary>
        public string ActionType
        {
            get { return (string)GetValue(ActionTypeProperty); }
            set { SetValue(ActionTypeProperty, value); }
        }

        public string ShutdownPCType
        {
            get { return (string)GetValue(ShutdownPCTypeProperty); }
            set { SetValue(ShutdownPCTypeProperty, value); }
        }

        public List<AppDataType> Apps
        {
            get { return (List<AppDataType>)GetValue(AppsProperty); }
            set { SetValue(AppsProperty, value); }
        }

        /// <summary>
        /// Span in seconds of the current countdown and the maximum of both progress bars;
        /// iniCountDown fills it only while it is zero, and each repeat in timer_Tick replaces it.
        /// </summary>
        public int TotalSeconds
        {
            get { return (int)GetValue(TotalSecondsProperty); }
            set { SetValue(TotalSecondsProperty, value); }
        }

        /// <summary>
        /// Setting false shows the float window by clicking the launch button, unless the button
        /// already shows it as pinned. Setting true only marks the window to close.
        /// </summary>
        public bool CloseFloatWin
        {
            get { return _closefloatwin; }
            set
            {
                _closefloatwin = value;
                if (_closefloatwin)
                {
                    if (fw.CloseFloatWin == false)
                    {
                        fw.CloseFloatWin = true;
                    }
                }
                else
                {
                    fw.CloseFloatWin = false;
                    // The raised click toggles the button, so it is raised only while the button
                    // shows the window as hidden.
                    if ((string)btLanuch.Content == App.Current.Resources["Icon_Lanuch"].ToString())
                        btLanuch.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                }
            }
        }
        
        /// <summary>
        /// Starts true because the float window is not shown until the launch button or an
        /// assignment of CloseFloatWin = false shows it.
        /// </summary>
        private bool _closefloatwin = true;

        /// <summary>
        /// Raised by the delete button, the float window's delete button and the deletion dialog of
        /// a one-time reminder; it bubbles with the item's _name so a container can remove the
        /// item.
        /// </summary>
        public event EventHandler<DeleteClocksEventArgs> TimerDeleted
        {
            add { AddHandler(TimerDeletedEvent, value); }
            remove { RemoveHandler(TimerDeletedEvent, value); }
        }

        /// <summary>
        /// This control only raises the remaining events; because they bubble, their handlers must
        /// sit on this control or one of its ancestors.
        /// </summary>
        public event RoutedEventHandler TimerCopy
        {
            add { AddHandler(TimerCopyEvent, value); }
            remove { RemoveHandler(TimerCopyEvent, value); }
        }

        public event RoutedEventHandler AddAlarmClock
        {
            add { AddHandler(AddAlarmClockEvent, value); }
            remove { RemoveHandler(AddAlarmClockEvent, value); }
        }

        public event RoutedEventHandler AddClock
        {
            add { AddHandler(AddClockEvent, value); }
            remove { RemoveHandler(AddClockEvent, value); }
        }

        public event RoutedEventHandler AddCountdownTimer
        {
            add { AddHandler(AddCountdownTimerEvent, value); }
            remove { RemoveHandler(AddCountdownTimerEvent, value); }
        }

        public event RoutedEventHandler AddStopwatch
        {
            add { AddHandler(AddStopwatchEvent, value); }
            remove { RemoveHandler(AddStopwatchEvent, value); }
        }

        public event RoutedEventHandler AddReminder
        {
            add { AddHandler(AddReminderEvent, value); }
            remove { RemoveHandler(AddReminderEvent, value); }
        }

        public event RoutedEventHandler AddSticker
        {
            add { AddHandler(AddStickerEvent, value); }
            remove { RemoveHandler(AddStickerEvent, value); }
        }

        public event RoutedEventHandler PowerpointCountdown
        {
            add { AddHandler(PowerpointCountdownEvent, value); }
            remove { RemoveHandler(PowerpointCountdownEvent, value); }
        }

        public event RoutedEventHandler ShutdownPC
        {
            add { AddHandler(ShutdownPCEvent, value); }
            remove { RemoveHandler(ShutdownPCEvent, value); }
        }

        public event RoutedEventHandler OptionsClick
        {
            add { AddHandler(OptionsClickEvent, value); }
            remove { RemoveHandler(OptionsClickEvent, value); }
        }

        public event RoutedEventHandler HelpClick
        {
            add { AddHandler(HelpClickEvent, value); }
            remove { RemoveHandler(HelpClickEvent, value); }
        }

        #endregion

        #region "       Dependency Properties        "

        /// <summary>
        /// _name has no callback, so changing it updates no display.
        /// </summary>
        public static readonly DependencyProperty _nameProperty =
            DependencyProperty.Register("_name", typeof(string), typeof(ReminderItem),
            new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty ClockNameProperty =
            DependencyProperty.Register("ClockName", typeof(string), typeof(ReminderItem),
            new PropertyMetadata(string.Empty, OnClockNameChanged));

        public static readonly DependencyProperty TimeFormatProperty =
            DependencyProperty.Register("TimeFormat", typeof(string), typeof(ReminderItem),
            new PropertyMetadata(string.Empty, OnTimeFormatChanged));

        public static readonly DependencyProperty ShowIDNameProperty =
            DependencyProperty.Register("ShowIDName", typeof(bool), typeof(ReminderItem),
            new PropertyMetadata(true, OnShowIDNameChanged));
        
        public static readonly DependencyProperty ShowTimeCaptionProperty =
            DependencyProperty.Register("ShowTimeCaption", typeof(bool), typeof(ReminderItem),
            new PropertyMetadata(true, OnShowTimeCaptionChanged));
        
        public static readonly DependencyProperty StopCountingOnZeroProperty =
            DependencyProperty.Register("StopCountingOnZero", typeof(bool), typeof(ReminderItem),
            new PropertyMetadata(false));

        /// <summary>
        /// Years through Seconds default to -1, which the computed span never produces, so the
        /// first assignment, even of 0, counts as a change and draws the caption.
        /// </summary>
        public static readonly DependencyProperty YearsProperty =
            DependencyProperty.Register("Years", typeof(int), typeof(ReminderItem),
            new PropertyMetadata(-1, OnTimeValueChanged));

        public static readonly DependencyProperty MonthsProperty =
            DependencyProperty.Register("Months", typeof(int), typeof(ReminderItem),
            new PropertyMetadata(-1, OnTimeValueChanged));

        public static readonly DependencyProperty DaysProperty =
            DependencyProperty.Register("Days", typeof(int), typeof(ReminderItem),
            new PropertyMetadata(-1, OnTimeValueChanged));

        public static readonly DependencyProperty HoursProperty =
            DependencyProperty.Register("Hours", typeof(int), typeof(ReminderItem),
            new PropertyMetadata(-1, OnTimeValueChanged));

        public static readonly DependencyProperty MinutesProperty =
            DependencyProperty.Register("Minutes", typeof(int), typeof(ReminderItem),
            new PropertyMetadata(-1, OnTimeValueChanged));

        public static readonly DependencyProperty SecondsProperty =
            DependencyProperty.Register("Seconds", typeof(int), typeof(ReminderItem),
            new PropertyMetadata(-1, OnTimeValueChanged));

        /// <summary>
        /// Registrations that pass null for the change callback use a coerce callback as their hook
        /// instead; WPF coerces on every SetValue, so these hooks run even when the value is
        /// unchanged, and each returns the value it was given.
        /// </summary>
        public static readonly DependencyProperty reminderStatusProperty =
            DependencyProperty.Register("reminderStatus", typeof(ReminderStatus), typeof(ReminderItem),
            new PropertyMetadata(ReminderStatus.Stop, null, new CoerceValueCallback(OnReminderStatusChanged)));

        public static readonly DependencyProperty ShowMessageProperty =
            DependencyProperty.Register("ShowMessage", typeof(bool), typeof(ReminderItem),
            new PropertyMetadata(false, null, new CoerceValueCallback(OnShowMessageChanged)));

        public static readonly DependencyProperty EnableSoundProperty =
            DependencyProperty.Register("EnableSound", typeof(bool), typeof(ReminderItem),
            new PropertyMetadata(false, null, new CoerceValueCallback(OnEnableSoundChanged)));

        public static readonly DependencyProperty EnableActionsProperty =
            DependencyProperty.Register("EnableActions", typeof(bool), typeof(ReminderItem),
            new PropertyMetadata(false, null, new CoerceValueCallback(OnEnableActionChanged)));

        public static readonly DependencyProperty reminderRunTypeProperty =
            DependencyProperty.Register("reminderRunType", typeof(ReminderRunType), typeof(ReminderItem),
            new PropertyMetadata(ReminderRunType.Once, null, new CoerceValueCallback(OnReminderRunTypeChanged)));

        public static readonly DependencyProperty OnceRunAtTimeProperty =
            DependencyProperty.Register("OnceRunAtTime", typeof(string), typeof(ReminderItem),
            new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty OnceRunOnDateProperty =
            DependencyProperty.Register("OnceRunOnDate", typeof(string), typeof(ReminderItem),
            new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty MinutelyEveryMinutesProperty =
            DependencyProperty.Register("MinutelyEveryMinutes", typeof(int), typeof(ReminderItem),
            new PropertyMetadata(0));

        public static readonly DependencyProperty HourlyEveryHourProperty =
            DependencyProperty.Register("HourlyEveryHour", typeof(int), typeof(ReminderItem),
            new PropertyMetadata(0));

        public static readonly DependencyProperty HourlyEveryMinuteProperty =
            DependencyProperty.Register("HourlyEveryMinute", typeof(int), typeof(ReminderItem),
            new PropertyMetadata(0));

        public static readonly DependencyProperty HourlyEverySecondProperty =
            DependencyProperty.Register("HourlyEverySecond", typeof(int), typeof(ReminderItem),
            new PropertyMetadata(0));

        public static readonly DependencyProperty DailyEveryDaysProperty =
            DependencyProperty.Register("DailyEveryDays", typeof(int), typeof(ReminderItem),
            new PropertyMetadata(0));

        public static readonly DependencyProperty DailyAtTimeProperty =
            DependencyProperty.Register("DailyAtTime", typeof(string), typeof(ReminderItem),
            new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty WeeklyEveryWeeksProperty =
            DependencyProperty.Register("WeeklyEveryWeeks", typeof(int), typeof(ReminderItem),
            new PropertyMetadata(0));

        public static readonly DependencyProperty WeeklyAtTimeProperty =
            DependencyProperty.Register("WeeklyAtTime", typeof(string), typeof(ReminderItem),
            new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty WeeklyWeekDaysProperty =
            DependencyProperty.Register("WeeklyWeekDays", typeof(List<string>), typeof(ReminderItem),
            new PropertyMetadata(new List<string>()));

        public static readonly DependencyProperty MonthlyEveryMonthsProperty =
            DependencyProperty.Register("MonthlyEveryMonths", typeof(int), typeof(ReminderItem),
            new PropertyMetadata(0));

        public static readonly DependencyProperty MonthlyAtTimeProperty =
            DependencyProperty.Register("MonthlyAtTime", typeof(string), typeof(ReminderItem),
            new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty OnDateOfMonthProperty =
            DependencyProperty.Register("OnDateOfMonth", typeof(string), typeof(ReminderItem),
            new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty MonthlyDateTypeProperty =
            DependencyProperty.Register("MonthlyDateType", typeof(string), typeof(ReminderItem),
            new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty YearlyEveryYearsProperty =
            DependencyProperty.Register("YearlyEveryYears", typeof(int), typeof(ReminderItem),
            new PropertyMetadata(0));

        public static readonly DependencyProperty YearlyAtTimeProperty =
            DependencyProperty.Register("YearlyAtTime", typeof(string), typeof(ReminderItem),
            new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty OnDateOfYearProperty =
            DependencyProperty.Register("OnDateOfYear", typeof(string), typeof(ReminderItem),
            new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty YearlyMonthlyListProperty =
            DependencyProperty.Register("YearlyMonthlyList", typeof(string), typeof(ReminderItem),
            new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty StartAfterTimeTypeProperty =
            DependencyProperty.Register("StartAfterTimeType", typeof(string), typeof(ReminderItem),
            new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty StartAfterTimeProperty =
            DependencyProperty.Register("StartAfterTime", typeof(string), typeof(ReminderItem),
            new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty StartAfterDateProperty =
            DependencyProperty.Register("StartAfterDate", typeof(string), typeof(ReminderItem),
            new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty StartClickTimeProperty =
            DependencyProperty.Register("StartClickTime", typeof(string), typeof(ReminderItem), 
            new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty strShowMessageProperty =
            DependencyProperty.Register("strShowMessage", typeof(string), typeof(ReminderItem), 
            new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty BeforeMessageProperty =
            DependencyProperty.Register("BeforeMessage", typeof(string), typeof(ReminderItem),
            new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty AfterMessageProperty =
            DependencyProperty.Register("AfterMessage", typeof(string), typeof(ReminderItem),
            new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty ReminderBeforeProperty =
            DependencyProperty.Register("ReminderBefore", typeof(bool), typeof(ReminderItem),
            new PropertyMetadata(false));

        public static readonly DependencyProperty ReminderBeforeTimeTypeProperty =
            DependencyProperty.Register("ReminderBeforeTimeType", typeof(string), typeof(ReminderItem),
            new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty ReminderBeforeTimeProperty =
            DependencyProperty.Register("ReminderBeforeTime", typeof(int), typeof(ReminderItem),
            new PropertyMetadata(0));

        public static readonly DependencyProperty AlreadyReminderBeforeProperty =
            DependencyProperty.Register("AlreadyReminderBefore", typeof(bool), typeof(ReminderItem),
            new PropertyMetadata(false));

        public static readonly DependencyProperty ReminderAfterProperty =
            DependencyProperty.Register("ReminderAfter", typeof(bool), typeof(ReminderItem),
            new PropertyMetadata(false));

        public static readonly DependencyProperty ReminderAfterTimeTypeProperty =
            DependencyProperty.Register("ReminderAfterTimeType", typeof(string), typeof(ReminderItem),
            new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty ReminderAfterTimeProperty =
            DependencyProperty.Register("ReminderAfterTime", typeof(int), typeof(ReminderItem),
            new PropertyMetadata(0));

        public static readonly DependencyProperty ReminderAfterRepeatTimeProperty =
            DependencyProperty.Register("ReminderAfterRepeatTime", typeof(string), typeof(ReminderItem),
            new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty AlarmSoundFromHardDriveProperty =
            DependencyProperty.Register("AlarmSoundFromHardDrive", typeof(bool), typeof(ReminderItem), 
            new PropertyMetadata(false));

        public static readonly DependencyProperty AlarmSoundFileProperty =
            DependencyProperty.Register("AlarmSoundFile", typeof(string), typeof(ReminderItem), 
            new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty PanelColorProperty =
            DependencyProperty.Register("PanelColor", typeof(Color), typeof(ReminderItem), 
            new PropertyMetadata(Colors.Transparent, OnPanelColorChanged));

        public static readonly DependencyProperty FontcolorProperty =
            DependencyProperty.Register("Fontcolor", typeof(Color), typeof(ReminderItem), 
            new PropertyMetadata(Colors.Black, OnFontColorChanged));

        public static readonly DependencyProperty FontfamilyProperty =
            DependencyProperty.Register("Fontfamily", typeof(FontFamily), typeof(ReminderItem),
            new PropertyMetadata(new FontFamily("微软雅黑"), OnFontFamilyChanged));

        public static readonly DependencyProperty SelectStyleProperty =
            DependencyProperty.Register("SelectStyle", typeof(SelectStyleType), typeof(ReminderItem),
            new PropertyMetadata(SelectStyleType.SelectFromTemplate));

        public static readonly DependencyProperty FloatWinLeftProperty =
            DependencyProperty.Register("FloatWinLeft", typeof(double), typeof(ReminderItem), 
            new PropertyMetadata(0.0, OnFloatWinLeftChanged));

        public static readonly DependencyProperty FloatWinTopProperty =
            DependencyProperty.Register("FloatWinTop", typeof(double), typeof(ReminderItem), 
            new PropertyMetadata(0.0, OnFloatWinTopChanged));

        /// <summary>
        /// Width and height defaults match the 285 by 91 size that IniFloatWin gives the float
        /// window.
        /// </summary>
        public static readonly DependencyProperty FloatWinWidthProperty =
            DependencyProperty.Register("FloatWinWidth", typeof(double), typeof(ReminderItem), 
            new PropertyMetadata(285.0, OnFloatWinWidthChanged));

        public static readonly DependencyProperty FloatWinHeightProperty =
            DependencyProperty.Register("FloatWinHeight", typeof(double), typeof(ReminderItem),
            new PropertyMetadata(91.0, OnFloatWinHeightChanged));

        public static readonly DependencyProperty FloatWinOpacityProperty =
            DependencyProperty.Register("FloatWinOpacity", typeof(double), typeof(ReminderItem),
            new PropertyMetadata(10.0, OnFloatWinOpacityUpdated));

        /// <summary>
        /// Default true matches the Topmost value set on the float window in IniFloatWin.
        /// </summary>
        public static readonly DependencyProperty FloatWinStayOnTopProperty =
            DependencyProperty.Register("FloatWinStayOnTop", typeof(bool), typeof(ReminderItem),
            new PropertyMetadata(true, null, new CoerceValueCallback(OnFloatWinStayOnTopChanged)));

        public static readonly DependencyProperty EditClickProperty =
            DependencyProperty.Register("EditClick", typeof(bool), typeof(ReminderItem),
            new PropertyMetadata(false, null, new CoerceValueCallback(OnEditClickChanged)));

        public static readonly DependencyProperty ActionTypeProperty =
            DependencyProperty.Register("ActionType", typeof(string), typeof(ReminderItem), 
            new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty ShutdownPCTypeProperty =
            DependencyProperty.Register("ShutdownPCType", typeof(string), typeof(ReminderItem), 
            new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty AppsProperty =
            DependencyProperty.Register("Apps", typeof(List<AppDataType>), typeof(ReminderItem),
            new PropertyMetadata(new List<AppDataType>()));

        public static readonly DependencyProperty TotalSecondsProperty =
            DependencyProperty.Register("TotalSeconds", typeof(int), typeof(ReminderItem),
            new PropertyMetadata(0));

        #endregion

        #region "       Routed Events       "
        /// <summary>
        /// Bubbling lets one container listen for every item; this event carries
        /// DeleteClocksEventArgs rather than plain RoutedEventArgs.
        /// </summary>
        public static readonly RoutedEvent TimerDeletedEvent =
            EventManager.RegisterRoutedEvent("TimerDeleted", RoutingStrategy.Bubble, typeof(EventHandler<DeleteClocksEventArgs>), typeof(ReminderItem));

        public static readonly RoutedEvent TimerCopyEvent =
            EventManager.RegisterRoutedEvent("TimerCopy", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ReminderItem));

        public static readonly RoutedEvent AddAlarmClockEvent =
            EventManager.RegisterRoutedEvent("AddAlarmClock", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ReminderItem));

        public static readonly RoutedEvent AddClockEvent =
            EventManager.RegisterRoutedEvent("AddClock", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ReminderItem));

        public static readonly RoutedEvent AddCountdownTimerEvent =
            EventManager.RegisterRoutedEvent("AddCountdownTimer", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ReminderItem));

        public static readonly RoutedEvent AddStopwatchEvent =
            EventManager.RegisterRoutedEvent("AddStopwatch", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ReminderItem));

        public static readonly RoutedEvent AddReminderEvent =
            EventManager.RegisterRoutedEvent("AddReminder", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ReminderItem));

        public static readonly RoutedEvent AddStickerEvent =
            EventManager.RegisterRoutedEvent("AddSticker", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ReminderItem));

        public static readonly RoutedEvent PowerpointCountdownEvent =
            EventManager.RegisterRoutedEvent("PowerpointCountdown", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ReminderItem));

        public static readonly RoutedEvent ShutdownPCEvent =
            EventManager.RegisterRoutedEvent("ShutdownPC", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ReminderItem));

        public static readonly RoutedEvent OptionsClickEvent =
            EventManager.RegisterRoutedEvent("OptionsClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ReminderItem));

        public static readonly RoutedEvent HelpClickEvent =
            EventManager.RegisterRoutedEvent("HelpClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ReminderItem));
        #endregion

        #region "       Variables       "
        /// <summary>
        /// Plays and stops the alarm for the zero point and for the early and late reminders.
        /// </summary>
        private PlayAlarmSound _playsound = new PlayAlarmSound();
        /// <summary>
        /// Float window created once in the constructor and kept for the item's lifetime; it shares
        /// _timecaptiondatatype with the inline caption.
        /// </summary>
        private TimeCaptionFloatWin fw;
        /// <summary>
        /// Full-screen window, replaced by a new instance on each full-screen click;
        /// FullScreenWinIsOpen tells timer_Tick whether it still needs updating.
        /// </summary>
        private CaptionFullScreenWin fsw;
        private bool FullScreenWinIsOpen = false;
        /// <summary>
        /// Ticks once a second on the UI thread; every counting step and reminder check happens in
        /// timer_Tick.
        /// </summary>
        private DispatcherTimer timer;
        /// <summary>
        /// Whole seconds left until nextRun, counted down by one per tick rather than re-read from
        /// the clock; 0 is the trigger point.
        /// </summary>
        private int seconds;
        /// <summary>
        /// Span currently displayed: time left in countdown mode, time elapsed in count-up mode.
        /// </summary>
        private TimeSpan ts;
        /// <summary>
        /// Countdown mode decrements seconds; stopwatch mode shows _stopWatch's elapsed time after
        /// a one-time reminder's run time has passed.
        /// </summary>
        private enum TimerRunMode
        {
            RunCountDownTimer,
            RunStopwatch
        }
        private string _FloatWinCountDownString = string.Empty;
        private string _UTCTimeFormat = string.Empty;
        /// <summary>
        /// Counts up after a one-time reminder's run time, started with an offset when that time
        /// had already passed at start.
        /// </summary>
        private StopWatchWrapper _stopWatch;
        /// <summary>
        /// Moment of the early reminder; pushed 50 years ahead once it fires so the DateTime.Now
        /// comparison stops matching.
        /// </summary>
        private DateTime ReminderBeforeDateTime = new DateTime();
        /// <summary>
        /// Moment the late reminder is next due; year 5000 or a 100-year push serves as not due,
        /// because RemindderAfter only fires once the clock passes this value.
        /// </summary>
        private DateTime ReminderAfterDateTime = new DateTime();
        /// <summary>
        /// Number of late reminders already fired for the current run; iniCountDown resets it.
        /// </summary>
        private int intReminderAfterRepeatTime;
        private TimerRunMode _timerRunMode;
        /// <summary>
        /// Next scheduled run computed by iniCountDown, and the base from which the first late
        /// reminder is offset.
        /// </summary>
        private DateTime nextRun = new DateTime();
        /// <summary>
        /// Single caption data object whose digits and segment visibility are filled in here and
        /// handed to TimeAndCaption, the float window and the full-screen window.
        /// </summary>
        private TimeCaptionDataType _timecaptiondatatype;
        /// <summary>
        /// Elapsed part of the span for the progress bars, TotalSeconds minus seconds; for example
        /// 600 and 540 give 60.
        /// </summary>
        private double pValue;
        #endregion

        #region "       Private Methods       "

        /// <summary>
        /// Icons are looked up by resource key, so the images follow whatever files the application
        /// resources name.
        /// </summary>
        private void LoadImages()
        {
            imgEnableSound.Source = LoadImage._load((string)App.Current.Resources["Icon_notification"]);
            imgEnableActions.Source = LoadImage._load((string)App.Current.Resources["Icon_settings"]);
            imgShowMessage.Source = LoadImage._load((string)App.Current.Resources["Icon_message"]);
            imgRepeat.Source = LoadImage._load((string)App.Current.Resources["Icon_repeat"]);
        }

        /// <summary>
        /// InitializeComponent must run first to create the named child controls, and IniFloatWin
        /// must create fw before later property callbacks reach it; the timer is built stopped and
        /// starts only through the start path or a status of Start.
        /// </summary>
        public ReminderItem()
        {
            InitializeComponent();
            LoadImages();
            IniFloatWin();
            _timerRunMode = TimerRunMode.RunCountDownTimer;
            timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromMilliseconds(1000);
            timer.Tick += new EventHandler(timer_Tick);
            timer.IsEnabled = false;
            // Idle stopwatch so that Stop has an instance to stop before any count-up began;
            // iniCountDown and CheckRunOnceTimeup replace it when counting up starts.
            _stopWatch = new StopWatchWrapper(TimeSpan.Zero);
            // Year 5000 keeps the late reminder idle until timer_Tick computes a real due time at
            // zero.
            ReminderAfterDateTime = new DateTime(5000, 1, 1);
        }

        /// <summary>
        /// Builds the float window with the shared caption data and hides its S11 and S12 segments.
        /// It then routes each of the window's buttons to a handler below, which either replays one
        /// of this control's button clicks, writes back geometry, or raises one of this control's
        /// routed events.
        /// </summary>
        private void IniFloatWin()
        {
            _timecaptiondatatype = new TimeCaptionDataType();
            _timecaptiondatatype.S11Visible = Visibility.Collapsed;
            _timecaptiondatatype.S12Visible = Visibility.Collapsed;
            fw = new TimeCaptionFloatWin();
            fw.FloatWinClockType = ClockType.Reminder;
            fw.TimeDataType = _timecaptiondatatype;
            fw.RedAlarmVisible = false;
            fw.Width = 285;
            fw.Height = 91;
            fw.Topmost = true;
            fw.StartPauseClick += new Action(() => { fw_StartPauseClick(); });
            fw.StopClick += new Action(() => { fw_StopClick(); });
            fw.FullScreenClick += new Action(() => { fw_FullScreenClick(); });
            fw.HideClick += new Action(() => { fw_HideCLick(); });
            fw.UpdatePosition += new Action(() => { fw_UpdatePosition(); });
            fw.OpacityChanged += new Action(() => { fw_OpacityChanged(); });
            fw.TopMostChanged += new Action(() => { fw_TopMostChanged(); });
            fw.EditClick += new Action(() => { fw_EditClick(); });
            fw.DeleteClick += new Action(() => { fw_DeleteClick(); });
            fw.UpdateSize += new Action(() => { fw_UpdateSize(); });
            fw.AdAlarmClick += new Action(() => { fw_AdAlarmClick(); });
            fw.AdClockClick += new Action(() => { fw_AdClockClick(); });
            fw.AdCountdownTimerClick += new Action(() => { fw_AdCountdownTimerClick(); });
            fw.AdStopwatchClick += new Action(() => { fw_AdStopwatchClick(); });
            fw.AdReminderClick += new Action(() => { fw_AdReminderClick(); });
            fw.AdStickerClick += new Action(() => { fw_AdStickerClick(); });
            fw.AdPowerPointClick += new Action(() => { fw_AdPowerPointClick(); });
            fw.AdShutdownPCClick += new Action(() => { fw_AdShutdownPCClick(); });
            fw.AdOptionsClick += new Action(() => { fw_AdOptionsClick(); });
            fw.AdHelpClick += new Action(() => { fw_AdHelpClick(); });
        }
        #endregion

        #region "       Event Handlers      "

        /// <summary>
        /// One button cycles through three states: Stop starts a fresh countdown, Start pauses it
        /// and Pause resumes it.
        /// </summary>
        private void btStartPause_Click(object sender, RoutedEventArgs e)
        {
            if (reminderStatus == ReminderStatus.Stop)
            {
                startClick();
            }
            else if (reminderStatus == ReminderStatus.Start)
            {
                pauseClick();
            }
            else if (reminderStatus == ReminderStatus.Pause)
            {
                startFromPauseClick();
            }
        }

        /// <summary>
        /// Resets both progress bars and the button icon, and clears StartClickTime so the next
        /// start takes the current clock as its base. It also parks the late reminder in year 5000.
        /// The stopwatch is only stopped for one-time reminders, since only they count up.
        /// </summary>
        private void btStop_Click(object sender, RoutedEventArgs e)
        {
            btStartPause.Content = App.Current.Resources["Icon_Start"].ToString();
            reminderStatus = ReminderStatus.Stop;
            StartClickTime = string.Empty;
            progress.Value = 0;
            progress.Visibility = System.Windows.Visibility.Hidden;
            timer.Stop();
            timer.IsEnabled = false;
            fw.ProgressValue = 0;
            fw.ProgressVisible = false;
            fw.StartPause = TimeStartPause.Start;
            if (reminderRunType == ReminderRunType.Once)
            {
                _stopWatch.Stop();
                _timerRunMode = TimerRunMode.RunCountDownTimer;
            }
            if (EnableSound == true)
            {
                _playsound.SoundAlarmStop(AlarmSoundFromHardDrive);
            }
            ReminderAfterDateTime = new DateTime(5000, 1, 1);
        }

        /// <summary>
        /// Each click opens a new window that receives the current styling once; afterwards only
        /// TimeDataType is refreshed, by timer_Tick.
        /// </summary>
        private void btFullScreen_Click(object sender, RoutedEventArgs e)
        {
            fsw = new CaptionFullScreenWin();
            fsw.TimeDataType = _timecaptiondatatype;
            fsw.FullScreenClockName = ClockName;
            fsw.ClockNameFontFamily = Fontfamily;
            fsw.Closed += new EventHandler(fsw_Closed);
            fsw.DisplayAlarm = false;
            fsw.BgColor = PanelColor;
            fsw.FontColor = Fontcolor;
            fsw.ShowTimeCaption = ShowTimeCaption;
            fsw.ShowName = ShowIDName;
            fsw.AlarmClockText = string.Empty;
            fsw.Topmost = true;
            fsw.Show();
            FullScreenWinIsOpen = true;
        }

        private void fsw_Closed(object sender, EventArgs e)
        {
            FullScreenWinIsOpen = false;
        }

        /// <summary>
        /// Opens the setup window for this item; after a save, if App.Reminders holds an item with
        /// this _name, this item's countdown is recomputed so the new schedule takes effect.
        /// </summary>
        private void btEdit_Click(object sender, RoutedEventArgs e)
        {
            ReminderSetupWin o = new ReminderSetupWin(this);
            o.Topmost = true;
            o.ReminderSetupSaved += new Action(() =>
            {
                foreach (ReminderItem item in App.Reminders)
                {
                    if (item._name == this._name)
                    {
                        iniCountDown();
                        break;
                    }
                }
            });
            o.Show();
        }

        /// <summary>
        /// The button's content string is its state: the launch icon means the float window is
        /// hidden, the pin icon means it is shown. Writing the private field rather than the
        /// property avoids the CloseFloatWin setter, which itself raises this click.
        /// </summary>
        private void btLanuch_Click(object sender, RoutedEventArgs e)
        {
            if ((string)btLanuch.Content == App.Current.Resources["Icon_Lanuch"].ToString())
            {
                btLanuch.Content = App.Current.Resources["Icon_Pin"].ToString();
                _closefloatwin = false;
                fw.CloseFloatWin = false;
                fw.Show();
            }
            else if ((string)btLanuch.Content == App.Current.Resources["Icon_Pin"].ToString())
            {
                btLanuch.Content = App.Current.Resources["Icon_Lanuch"].ToString();
                _closefloatwin = true;
                fw.CloseFloatWin = true;
            }
        }

        /// <summary>
        /// Each toggle writes its property, whose coerce hook sets IsChecked back to the same
        /// value, so toggle and property stay in step whichever side changes.
        /// </summary>
        private void togEnableSound_Click(object sender, RoutedEventArgs e)
        {
            EnableSound = togEnableSound.IsChecked.Value;
        }

        private void togEnableActions_Click(object sender, RoutedEventArgs e)
        {
            EnableActions = togEnableActions.IsChecked.Value;
        }

        private void togShowMessage_Click(object sender, RoutedEventArgs e)
        {
            ShowMessage = togShowMessage.IsChecked.Value;
        }

        /// <summary>
        /// Copying is left to whoever handles TimerCopy; the event carries no data beyond its
        /// source.
        /// </summary>
        private void btCopy_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseEvent(new RoutedEventArgs(TimerCopyEvent));
        }

        private void btDelete_Click(object sender, RoutedEventArgs e)
        {
            // The float window is marked to close before the delete request goes out with this
            // item's _name.
            CloseFloatWin = true;
            DeleteClocksEventArgs ee = new DeleteClocksEventArgs(TimerDeletedEvent, this);
            ee.ClockName = _name;
            this.RaiseEvent(ee);
        }

        #endregion

        #region "       Methods     "

        /// <summary>
        /// iniCountDown runs first so the six time fields reflect the new span, and when all six
        /// are zero nothing starts. Setting the status to Start then runs OnReminderStatusChanged,
        /// which calls iniCountDown a second time with the now-stamped StartClickTime and starts
        /// the timer.
        /// </summary>
        private void startClick()
        {
            iniCountDown();
            if (!(Years == 0 && Months == 0 && Days == 0 && Hours == 0 && Minutes == 0 && Seconds == 0))
            {
                btStartPause.Content = App.Current.Resources["Icon_Pause"].ToString();
                reminderStatus = ReminderStatus.Start;
                timer.IsEnabled = true;
                timer.Start();
            }
        }

        /// <summary>
        /// Stops ticking but keeps seconds, nextRun and StartClickTime; the progress bars are only
        /// hidden.
        /// </summary>
        private void pauseClick()
        {
            btStartPause.Content = App.Current.Resources["Icon_Start"].ToString();
            reminderStatus = ReminderStatus.Pause;
            progress.Visibility = System.Windows.Visibility.Hidden;
            fw.ProgressVisible = false;
            fw.StartPause = TimeStartPause.Start;
            timer.Stop();
        }

        /// <summary>
        /// Assigning Start goes through OnReminderStatusChanged, which reruns iniCountDown, so the
        /// countdown resumes against the clock and nextRun rather than from the seconds left at
        /// pause.
        /// </summary>
        private void startFromPauseClick()
        {
            btStartPause.Content = App.Current.Resources["Icon_Pause"].ToString();
            reminderStatus = ReminderStatus.Start;
            timer.IsEnabled = true;
            timer.Start();
            progress.Visibility = System.Windows.Visibility.Visible;
            fw.ProgressVisible = true;
            fw.StartPause = TimeStartPause.Pause;
        }
        
        /// <summary>
        /// Computes nextRun for the current run type from the schedule properties and the start
        /// base. It derives seconds and the six display fields from the gap to now, sets the early
        /// reminder moment and resets the progress bars. It is called on start, on resume, after a
        /// save in the setup window, and at each repeat of a repeating reminder.
        /// </summary>
        private void iniCountDown()
        {
            DateTime BaseDateTime = new DateTime();
            // The first start stamps the current time; later calls reuse it, so repeating
            // schedules keep being computed from the same base until Stop clears it.
            if (String.IsNullOrEmpty(StartClickTime))
            {
                StartClickTime = DateTime.Now.ToString();
            }
            BaseDateTime = Convert.ToDateTime(StartClickTime);
            _timerRunMode = TimerRunMode.RunCountDownTimer;
            switch (reminderRunType)
            {
                case ReminderRunType.Once:
                    // With both values set, a run time already passed puts the item straight into
                    // count-up mode, with the stopwatch preloaded with how long ago it was; a run
                    // at 09:00 started at 09:05 counts up from 5 minutes.
                    if (!string.IsNullOrEmpty(OnceRunAtTime) && !string.IsNullOrEmpty(OnceRunOnDate))
                    {
                        nextRun = Convert.ToDateTime(CheckNextRun.RunOnce(OnceRunAtTime, OnceRunOnDate));
                        if (DateTime.Now > nextRun)
                        {
                            _timerRunMode = TimerRunMode.RunStopwatch;
                            _stopWatch = new StopWatchWrapper(DateTime.Now.Subtract(nextRun));
                            _stopWatch.Start();
                        }
                    }
                    else
                    {
                        // Without a date and a time the run is due now, which leaves seconds at 0
                        // and triggers CheckRunOnceTimeup below.
                        nextRun = DateTime.Now;
                    }
                    break;
                // Repeating types hand their fields to CheckNextRun, which returns a string that
                // Convert.ToDateTime parses in the current culture.
                case ReminderRunType.Minutely:
                    nextRun = Convert.ToDateTime(CheckNextRun.RunMinutely(StartAfterTimeType, MinutelyEveryMinutes, StartAfterTime, StartAfterDate, BaseDateTime));
                    break;
                case ReminderRunType.Hourly:
                    nextRun = Convert.ToDateTime(CheckNextRun.RunHourly(StartAfterTimeType, HourlyEveryHour, HourlyEveryMinute, HourlyEverySecond, StartAfterTime, StartAfterDate, BaseDateTime));
                    break;
                case ReminderRunType.Daily:
                    nextRun = Convert.ToDateTime(CheckNextRun.RunDaily(StartAfterTimeType, DailyEveryDays, DailyAtTime, StartAfterTime, StartAfterDate, BaseDateTime));
                    break;
                case ReminderRunType.Weekly:
                    nextRun = Convert.ToDateTime(CheckNextRun.RunWeekly(StartAfterTimeType, WeeklyEveryWeeks, WeeklyAtTime, WeeklyWeekDays, StartAfterTime, StartAfterDate, BaseDateTime));
                    break;
                case ReminderRunType.Monthly:
                    nextRun = Convert.ToDateTime(CheckNextRun.RunMonthly(StartAfterTimeType, MonthlyEveryMonths, MonthlyAtTime, OnDateOfMonth, MonthlyDateType, StartAfterTime, StartAfterDate, BaseDateTime));
                    break;
                case ReminderRunType.Annually:
                    nextRun = Convert.ToDateTime(CheckNextRun.RunYearly(StartAfterTimeType, YearlyEveryYears, YearlyAtTime, OnDateOfYear, YearlyMonthlyList, StartAfterTime, StartAfterDate, BaseDateTime));
                    break;
                // An unknown run type keeps the previous nextRun.
                default:
                    break;
            }
            // Shows the next run as the short date plus the long time after the date-time icon
            // text.
            txtNextRun.Text = App.Current.Resources["Icon_DateTime"].ToString() + " " + nextRun.ToShortDateString() + " " + nextRun.ToLongTimeString();
            // Any exception here leaves ts at its previous value.
            try
            {
                TimeSpan ts_right = new TimeSpan(DateTime.Now.Ticks);
                TimeSpan ts_left = new TimeSpan(nextRun.Ticks);
                ts = ts_left - ts_right;
            }
            catch
            {
            }
            // Rounded half away from zero, so 90.5 s gives 91 and 0.4 s gives 0. A one-time run
            // that has already passed gives a negative count, which timer_Tick never reads because
            // that item is in count-up mode.
            seconds = (int)Math.Round(ts.TotalSeconds, 0, MidpointRounding.AwayFromZero);
            GetCurrentDisplayTimeBy_ts();
            // Early reminder moment is nextRun minus the offset in the chosen unit, matched
            // against localized resource strings; an unmatched unit leaves the previous moment.
            // For example 10 with Icon_Minute and nextRun 14:00 gives 13:50.
            if (ReminderBefore)
            {
                if (ReminderBeforeTimeType == App.Current.Resources["Icon_Second"].ToString())
                {
                    ReminderBeforeDateTime = nextRun.AddSeconds(-ReminderBeforeTime);
                }
                else if (ReminderBeforeTimeType == App.Current.Resources["Icon_Minute"].ToString())
                {
                    ReminderBeforeDateTime = nextRun.AddMinutes(-ReminderBeforeTime);
                }
                else if (ReminderBeforeTimeType == App.Current.Resources["Icon_Hour"].ToString())
                {
                    ReminderBeforeDateTime = nextRun.AddHours(-ReminderBeforeTime);
                }
                else if (ReminderBeforeTimeType == App.Current.Resources["Icon_Day"].ToString())
                {
                    ReminderBeforeDateTime = nextRun.AddDays(-ReminderBeforeTime);
                }
                else if (ReminderBeforeTimeType == App.Current.Resources["Icon_Week"].ToString())
                {
                    ReminderBeforeDateTime = nextRun.AddDays(-ReminderBeforeTime * 7);
                }
            }
            // A zero gap means due now; for repeating types CheckRunOnceTimeup does nothing,
            // because both of its branches require a one-time run.
            if (seconds == 0)
            {
                CheckRunOnceTimeup();
            }
            intReminderAfterRepeatTime = 0;
            // A TotalSeconds already set is kept, so resuming or re-editing keeps the original
            // span as the progress maximum instead of the shorter time left.
            if (TotalSeconds == 0)
            {
                TotalSeconds = seconds;
            }
            progress.Maximum = TotalSeconds;
            fw.ProgressMax = TotalSeconds;
            progress.Value = 0;
            progress.Visibility = System.Windows.Visibility.Visible;
            fw.ProgressVisible = true;
            fw.StartPause = TimeStartPause.Pause;
        }

        /// <summary>
        /// Runs every second. In countdown mode it either fires the zero-point actions, or steps
        /// seconds down by one and checks the early reminder. In count-up mode it only shows the
        /// stopwatch time. The late-reminder check at the end runs in both modes.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            if (_timerRunMode == TimerRunMode.RunCountDownTimer)
            {
                // At zero the display shows 0 and the progress reaches TotalSeconds; the message,
                // sound and actions then fire in that order before the item is rescheduled or
                // ended.
                if (seconds == 0)
                {
                    // The first late reminder is offset from the run that just completed, before
                    // iniCountDown replaces nextRun further down.
                    if (ReminderAfter)
                    {
                        GetNextReminderAfterDateTime(nextRun);
                    }
                    ts = TimeSpan.FromSeconds(Convert.ToDouble(seconds));
                    GetCurrentDisplayTimeBy_ts();
                    pValue = TotalSeconds - seconds;
                    progress.Value = pValue;
                    fw.ProgressValue = pValue;
                    if (ShowMessage)
                    {
                        DoReminder.ShowMessage(strShowMessage);
                    }
                    if (EnableSound)
                    {
                        _playsound.SoundAlarmPlay(AlarmSoundFromHardDrive, AlarmSoundFile);
                    }
                    if (EnableActions)
                    {
                        DoActions();
                    }
                    if (reminderRunType == ReminderRunType.Once)
                    {
                        CheckRunOnceTimeup();
                    }
                    else
                    {
                        // Clearing the latch lets the next period's early reminder fire.
                        // TotalSeconds is then overwritten with the new span, because iniCountDown
                        // keeps any non-zero value. Finally the new state is saved together with
                        // all clocks.
                        AlreadyReminderBefore = false;
                        iniCountDown();
                        TotalSeconds = seconds;
                        ClocksIO.SaveClocks();
                    }
                }
                else if (seconds > 0)
                {
                    // One decrement per tick, so with seconds at 61 this tick shows 1 minute 0
                    // seconds; a tick that runs late is not made up from the clock.
                    seconds--;
                    ts = TimeSpan.FromSeconds(Convert.ToDouble(seconds));
                    GetCurrentDisplayTimeBy_ts();
                    pValue = TotalSeconds - seconds;
                    progress.Value = pValue;
                    fw.ProgressValue = pValue;
                    // Fires once when the clock passes the early moment; the latch and the 50-year
                    // push both keep it from repeating within this run.
                    if (ReminderBefore && DateTime.Now > ReminderBeforeDateTime && AlreadyReminderBefore == false)
                    {
                        AlreadyReminderBefore = true;
                        ReminderBeforeDateTime = ReminderBeforeDateTime.AddYears(50);
                        if (ShowMessage)
                        {
                            DoReminder.ShowMessage(BeforeMessage);
                        }
                        if (EnableSound)
                        {
                            _playsound.SoundAlarmPlay(AlarmSoundFromHardDrive, AlarmSoundFile);
                        }
                    }
                }
                // The full-screen window is given the shared caption object again each tick so it
                // shows the new digits.
                if (FullScreenWinIsOpen)
                {
                    fsw.TimeDataType = _timecaptiondatatype;
                }
            }
            else
            {
                // Count-up mode mirrors the stopwatch; seconds and the progress bars are not
                // touched.
                ts = _stopWatch.ElapsedTimeSpan;
                GetCurrentDisplayTimeBy_ts();
                if (FullScreenWinIsOpen)
                {
                    fsw.TimeDataType = _timecaptiondatatype;
                }
            }
            RemindderAfter();
        }

        /// <summary>
        /// Runs the configured action at the zero point. Application entries start with parameters
        /// and window state and link entries with the file name only, in list order. The shutdown
        /// branch calls at most one MyComputer method, chosen by ShutdownPCType, and an unmatched
        /// string does nothing.
        /// </summary>
        private void DoActions()
        {
            if (ActionType == App.Current.Resources["Icon_RunApps"].ToString())
            {
                foreach (AppDataType item in Apps)
                {
                    if (item.appType == AppType.Application)
                    {
                        DoReminder.RunApp(item.FileName, item.Parameters, item.WindowState);
                    }
                    else if (item.appType == AppType.Link)
                    {
                        DoReminder.RunApp(item.FileName);
                    }
                }
            }
            else if (ActionType == App.Current.Resources["Icon_Shutdown"].ToString())
            {
                if (ShutdownPCType == App.Current.Resources["Icon_ShutDown"].ToString())
                {
                    MyComputer.ShutDown();
                }
                else if (ShutdownPCType == App.Current.Resources["Icon_Restart"].ToString())
                {
                    MyComputer.Restart();
                }
                else if (ShutdownPCType == App.Current.Resources["Icon_LogOff"].ToString())
                {
                    MyComputer.LogOff();
                }
                else if (ShutdownPCType == App.Current.Resources["Icon_LockPC"].ToString())
                {
                    MyComputer.LockPC();
                }
                else if (ShutdownPCType == App.Current.Resources["Icon_TurnOffMonitor"].ToString())
                {
                    MyComputer.Turnoffmonitor();
                }
            }
        }

        /// <summary>
        /// Sets ReminderAfterDateTime to the given moment plus ReminderAfterTime in the chosen
        /// unit, a week counting as 7 days; with an unmatched unit the previous value stays. For
        /// example 15 minutes after 14:00 gives 14:15, and passing 14:15 next time gives 14:30.
        /// </summary>
        private void GetNextReminderAfterDateTime(DateTime nextrun)
        {
            if (ReminderAfterTimeType == App.Current.Resources["Icon_Second"].ToString())
            {
                ReminderAfterDateTime = nextrun.AddSeconds(ReminderAfterTime);
                return;
            }
            if (ReminderAfterTimeType == App.Current.Resources["Icon_Minute"].ToString())
            {
                ReminderAfterDateTime = nextrun.AddMinutes(ReminderAfterTime);
                return;
            }
            if (ReminderAfterTimeType == App.Current.Resources["Icon_Hour"].ToString())
            {
                ReminderAfterDateTime = nextrun.AddHours(ReminderAfterTime);
                return;
            }
            if (ReminderAfterTimeType == App.Current.Resources["Icon_Day"].ToString())
            {
                ReminderAfterDateTime = nextrun.AddDays(ReminderAfterTime);
                return;
            }
            if (ReminderAfterTimeType == App.Current.Resources["Icon_Week"].ToString())
            {
                ReminderAfterDateTime = nextrun.AddDays(ReminderAfterTime * 7);
                return;
            }
        }

        /// <summary>
        /// Splits ts into calendar-style fields by treating its ticks as a date after 0001-01-01.
        /// For example 400 days and 3 hours lands on 0002-02-05 03:00, giving Years 1, Months 1,
        /// Days 4 and Hours 3, so a month counts with the real length of that calendar month rather
        /// than a fixed 30 days.
        /// </summary>
        private void GetCurrentDisplayTimeBy_ts()
        {
            try
            {
                // A negative ts makes this constructor throw; the catch below then leaves all six
                // fields unchanged.
                DateTime d = new DateTime(ts.Ticks);
                Years = d.Year - 1;
                Months = d.Month - 1;
                Days = d.Day - 1;
                // Hours, minutes and seconds come straight from ts, which agrees with the date
                // split because both count from midnight.
                Hours = ts.Hours;
                Minutes = ts.Minutes;
                Seconds = ts.Seconds;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Decides what a one-time reminder does at zero: count up from 0 when StopCountingOnZero
        /// is false, or stop and offer deletion when it is true. Other run types match neither
        /// branch.
        /// </summary>
        private void CheckRunOnceTimeup()
        {
            if (reminderRunType == ReminderRunType.Once && StopCountingOnZero == false)
            {
                _timerRunMode = TimerRunMode.RunStopwatch;
                ts = new TimeSpan();
                _stopWatch = new StopWatchWrapper(TimeSpan.Zero);
                _stopWatch.Start();
            }
            else if (reminderRunType == ReminderRunType.Once && StopCountingOnZero == true)
            {
                _timerRunMode = TimerRunMode.RunCountDownTimer;
                // Sleeping here blocks the dispatcher thread, and with it this window and the
                // timer, for one second before the stop click is raised.
                System.Threading.Thread.Sleep(1000);
                // Raising the stop button's click reuses btStop_Click's full reset, including
                // stopping the sound.
                btStop.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));//Stop!! 
                // OK deletes the item through the same path as the delete button, closing the
                // float window and then raising TimerDeleted with _name; Cancel leaves the item
                // stopped.
                if (System.Windows.MessageBox.Show(ClockName + " " + App.Current.Resources["Icon_DialogDeleteTimer"].ToString(), App.Current.Resources["Icon_Infomation"].ToString(), MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    CloseFloatWin = true;
                    DeleteClocksEventArgs ee = new DeleteClocksEventArgs(TimerDeletedEvent, this);
                    ee.ClockName = _name;
                    this.RaiseEvent(ee);
                }
            }
        }

        /// <summary>
        /// Writes the fields the current TimeFormat shows into the caption object and hands it to
        /// the inline caption and the float window. The leading field of each format holds the full
        /// total, so hiding larger units loses nothing. For example 1 year and 2 months show as 14
        /// months under MDHMS, and DHMS uses ts.Days, so 400 days show as 400 rather than 4.
        /// </summary>
        private void DisplayTimeString()
        {
            if (TimeFormat == App.Current.Resources["Icon_YMDHMS"].ToString())
            {
                _timecaptiondatatype.T1 = Years.ToString("00");
                _timecaptiondatatype.T2 = Months.ToString("00");
                _timecaptiondatatype.T3 = Days.ToString("00");
                _timecaptiondatatype.T4 = Hours.ToString("00");
                _timecaptiondatatype.T5 = Minutes.ToString("00");
                _timecaptiondatatype.T6 = Seconds.ToString("00");
            }
            else if (TimeFormat == App.Current.Resources["Icon_MDHMS"].ToString())
            {
                _timecaptiondatatype.T2 = (Years * 12 + Months).ToString();
                _timecaptiondatatype.T3 = Days.ToString("00");
                _timecaptiondatatype.T4 = Hours.ToString("00");
                _timecaptiondatatype.T5 = Minutes.ToString("00");
                _timecaptiondatatype.T6 = Seconds.ToString("00");
            }
            else if (TimeFormat == App.Current.Resources["Icon_DHMS"].ToString())
            {
                _timecaptiondatatype.T3 = ts.Days.ToString();
                _timecaptiondatatype.T4 = Hours.ToString("00");
                _timecaptiondatatype.T5 = Minutes.ToString("00");
                _timecaptiondatatype.T6 = Seconds.ToString("00");
            }
            else if (TimeFormat == App.Current.Resources["Icon_HMS"].ToString())
            {
                // Total hours are truncated like the other fields. For example, 1.5 h shows 1
                // while the minutes field shows 30.
                _timecaptiondatatype.T4 = Math.Truncate(ts.TotalHours).ToString();
                _timecaptiondatatype.T5 = Minutes.ToString("00");
                _timecaptiondatatype.T6 = Seconds.ToString("00");
            }
            else if (TimeFormat == App.Current.Resources["Icon_MS"].ToString())
            {
                // Total minutes are truncated like the other fields. For example, 90.5 min shows 90
                // while the seconds field shows 30.
                _timecaptiondatatype.T5 = Math.Truncate(ts.TotalMinutes).ToString();
                _timecaptiondatatype.T6 = Seconds.ToString("00");
            }
            else if (TimeFormat == App.Current.Resources["Icon_S"].ToString())
            {
                // Seconds-only shows the whole span rounded half away from zero, so 3725.5 s shows
                // 3726.
                _timecaptiondatatype.T6 = Math.Round(ts.TotalSeconds, 0, MidpointRounding.AwayFromZero).ToString();
            }
            // Both displays are handed the object again after every change.
            TimeAndCaption.TimeDataType = _timecaptiondatatype;
            fw.TimeDataType = _timecaptiondatatype;
        }

        /// <summary>
        /// Fires the late reminder once the clock passes ReminderAfterDateTime, then schedules the
        /// next one from the previous due time, or pushes it 100 years ahead when the count is used
        /// up. With a count of 3 and 5-minute steps after a 14:00 run it fires at 14:05, 14:10 and
        /// 14:15: the counter becomes 1, 2 and 3, and only 3 fails the less-than test.
        /// </summary>
        private void RemindderAfter()
        {
            if (ReminderAfter && DateTime.Now > ReminderAfterDateTime)
            {
                if (ShowMessage)
                {
                    DoReminder.ShowMessage(AfterMessage);
                }
                if (EnableSound)
                {
                    _playsound.SoundAlarmPlay(AlarmSoundFromHardDrive, AlarmSoundFile);
                }
                intReminderAfterRepeatTime++;
                // Icon_Unlimited keeps rescheduling with no limit, while the counter still rises.
                if (ReminderAfterRepeatTime == App.Current.Resources["Icon_Unlimited"].ToString())
                {
                    GetNextReminderAfterDateTime(ReminderAfterDateTime);
                }
                else
                {
                    if (intReminderAfterRepeatTime < int.Parse(ReminderAfterRepeatTime))
                    {
                        GetNextReminderAfterDateTime(ReminderAfterDateTime);
                    }
                    else
                    {
                        ReminderAfterDateTime = ReminderAfterDateTime.AddYears(100);
                    }
                }
            }
        }
        #endregion

        #region "   DependencyProperty CallBack     "

        /// <summary>
        /// Copies the name into the label and the float window; the full-screen window only
        /// receives it when it opens.
        /// </summary>
        private static void OnClockNameChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ReminderItem obj = (ReminderItem)o;
            obj.IDValue.Text = (string)e.NewValue;
            obj.fw.TimerName = (string)e.NewValue;
        }

        /// <summary>
        /// Sets which caption segments are visible and which unit labels they carry. The formats
        /// nest from largest to smallest unit: each drops leading segments that the previous one
        /// showed, S10 stays visible in all of them, and captions are set only for the units shown.
        /// An unrecognized string changes nothing.
        /// </summary>
        private static void OnTimeFormatChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ReminderItem obj = (ReminderItem)o;
            string _s = (string)e.NewValue;
            if (_s == (string)Application.Current.Resources["Icon_YMDHMS"])
            {
                obj._UTCTimeFormat = "yyyy-MM-dd HH:mm:ss";
                obj._timecaptiondatatype.S1Visible = Visibility.Visible;
                obj._timecaptiondatatype.S2Visible = Visibility.Visible;
                obj._timecaptiondatatype.S3Visible = Visibility.Visible;
                obj._timecaptiondatatype.S4Visible = Visibility.Visible;
                obj._timecaptiondatatype.S5Visible = Visibility.Visible;
                obj._timecaptiondatatype.RecVisible = Visibility.Visible;
                obj._timecaptiondatatype.S6Visible = Visibility.Visible;
                obj._timecaptiondatatype.S7Visible = Visibility.Visible;
                obj._timecaptiondatatype.S8Visible = Visibility.Visible;
                obj._timecaptiondatatype.S9Visible = Visibility.Visible;
                obj._timecaptiondatatype.S10Visible = Visibility.Visible;
                obj._timecaptiondatatype.C1 = Application.Current.Resources["Icon_Year"].ToString();
                obj._timecaptiondatatype.C2 = Application.Current.Resources["Icon_Month"].ToString();
                obj._timecaptiondatatype.C3 = Application.Current.Resources["Icon_Day"].ToString();
                obj._timecaptiondatatype.C4 = Application.Current.Resources["Icon_Hour"].ToString();
                obj._timecaptiondatatype.C5 = Application.Current.Resources["Icon_Minute"].ToString();
                obj._timecaptiondatatype.C6 = Application.Current.Resources["Icon_Second"].ToString();
                return;
            }
            if (_s == (string)Application.Current.Resources["Icon_MDHMS"])
            {
                obj._UTCTimeFormat = "yyyy-MM-dd HH:mm:ss.ms";
                obj._timecaptiondatatype.S1Visible = Visibility.Collapsed;
                obj._timecaptiondatatype.S2Visible = Visibility.Collapsed;
                obj._timecaptiondatatype.S3Visible = Visibility.Visible;
                obj._timecaptiondatatype.S4Visible = Visibility.Visible;
                obj._timecaptiondatatype.S5Visible = Visibility.Visible;
                obj._timecaptiondatatype.RecVisible = Visibility.Visible;
                obj._timecaptiondatatype.S6Visible = Visibility.Visible;
                obj._timecaptiondatatype.S7Visible = Visibility.Visible;
                obj._timecaptiondatatype.S8Visible = Visibility.Visible;
                obj._timecaptiondatatype.S9Visible = Visibility.Visible;
                obj._timecaptiondatatype.S10Visible = Visibility.Visible;
                obj._timecaptiondatatype.C2 = Application.Current.Resources["Icon_Month"].ToString();
                obj._timecaptiondatatype.C3 = Application.Current.Resources["Icon_Day"].ToString();
                obj._timecaptiondatatype.C4 = Application.Current.Resources["Icon_Hour"].ToString();
                obj._timecaptiondatatype.C5 = Application.Current.Resources["Icon_Minute"].ToString();
                obj._timecaptiondatatype.C6 = Application.Current.Resources["Icon_Second"].ToString();
                return;
            }
            if (_s == (string)Application.Current.Resources["Icon_DHMS"])
            {
                obj._UTCTimeFormat = "yyyy-MM-dd HH:mm:ss.ms";
                obj._timecaptiondatatype.S1Visible = Visibility.Collapsed;
                obj._timecaptiondatatype.S2Visible = Visibility.Collapsed;
                obj._timecaptiondatatype.S3Visible = Visibility.Collapsed;
                obj._timecaptiondatatype.S4Visible = Visibility.Collapsed;
                obj._timecaptiondatatype.S5Visible = Visibility.Visible;
                obj._timecaptiondatatype.RecVisible = Visibility.Visible;
                obj._timecaptiondatatype.S6Visible = Visibility.Visible;
                obj._timecaptiondatatype.S7Visible = Visibility.Visible;
                obj._timecaptiondatatype.S8Visible = Visibility.Visible;
                obj._timecaptiondatatype.S9Visible = Visibility.Visible;
                obj._timecaptiondatatype.S10Visible = Visibility.Visible;
                obj._timecaptiondatatype.C3 = Application.Current.Resources["Icon_Day"].ToString();
                obj._timecaptiondatatype.C4 = Application.Current.Resources["Icon_Hour"].ToString();
                obj._timecaptiondatatype.C5 = Application.Current.Resources["Icon_Minute"].ToString();
                obj._timecaptiondatatype.C6 = Application.Current.Resources["Icon_Second"].ToString();
                return;
            }
            if (_s == (string)Application.Current.Resources["Icon_HMS"])
            {
                obj._UTCTimeFormat = "yyyy-MM-dd HH:mm:ss.ms";
                obj._timecaptiondatatype.S1Visible = Visibility.Collapsed;
                obj._timecaptiondatatype.S2Visible = Visibility.Collapsed;
                obj._timecaptiondatatype.S3Visible = Visibility.Collapsed;
                obj._timecaptiondatatype.S4Visible = Visibility.Collapsed;
                obj._timecaptiondatatype.S5Visible = Visibility.Collapsed;
                obj._timecaptiondatatype.RecVisible = Visibility.Collapsed;
                obj._timecaptiondatatype.S6Visible = Visibility.Visible;
                obj._timecaptiondatatype.S7Visible = Visibility.Visible;
                obj._timecaptiondatatype.S8Visible = Visibility.Visible;
                obj._timecaptiondatatype.S9Visible = Visibility.Visible;
                obj._timecaptiondatatype.S10Visible = Visibility.Visible;
                obj._timecaptiondatatype.C4 = Application.Current.Resources["Icon_Hour"].ToString();
                obj._timecaptiondatatype.C5 = Application.Current.Resources["Icon_Minute"].ToString();
                obj._timecaptiondatatype.C6 = Application.Current.Resources["Icon_Second"].ToString();
                return;
            }
            if (_s == (string)Application.Current.Resources["Icon_MS"])
            {
                obj._UTCTimeFormat = "yyyy-MM-dd HH:mm:ss.ms";
                obj._timecaptiondatatype.S1Visible = Visibility.Collapsed;
                obj._timecaptiondatatype.S2Visible = Visibility.Collapsed;
                obj._timecaptiondatatype.S3Visible = Visibility.Collapsed;
                obj._timecaptiondatatype.S4Visible = Visibility.Collapsed;
                obj._timecaptiondatatype.S5Visible = Visibility.Collapsed;
                obj._timecaptiondatatype.RecVisible = Visibility.Collapsed;
                obj._timecaptiondatatype.S6Visible = Visibility.Collapsed;
                obj._timecaptiondatatype.S7Visible = Visibility.Collapsed;
                obj._timecaptiondatatype.S8Visible = Visibility.Visible;
                obj._timecaptiondatatype.S9Visible = Visibility.Visible;
                obj._timecaptiondatatype.S10Visible = Visibility.Visible;
                obj._timecaptiondatatype.C5 = Application.Current.Resources["Icon_Minute"].ToString();
                obj._timecaptiondatatype.C6 = Application.Current.Resources["Icon_Second"].ToString();
                return;
            }
            // Seconds only: every segment except S10 is collapsed.
            if (_s == (string)Application.Current.Resources["Icon_S"])
            {
                obj._UTCTimeFormat = "yyyy-MM-dd HH:mm:ss.ms";
                obj._timecaptiondatatype.S1Visible = Visibility.Collapsed;
                obj._timecaptiondatatype.S2Visible = Visibility.Collapsed;
                obj._timecaptiondatatype.S3Visible = Visibility.Collapsed;
                obj._timecaptiondatatype.S4Visible = Visibility.Collapsed;
                obj._timecaptiondatatype.S5Visible = Visibility.Collapsed;
                obj._timecaptiondatatype.RecVisible = Visibility.Collapsed;
                obj._timecaptiondatatype.S6Visible = Visibility.Collapsed;
                obj._timecaptiondatatype.S7Visible = Visibility.Collapsed;
                obj._timecaptiondatatype.S8Visible = Visibility.Collapsed;
                obj._timecaptiondatatype.S9Visible = Visibility.Collapsed;
                obj._timecaptiondatatype.S10Visible = Visibility.Visible;
                obj._timecaptiondatatype.C6 = Application.Current.Resources["Icon_Second"].ToString();
            }
        }

        private static void OnShowIDNameChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ReminderItem obj = (ReminderItem)o;
            obj.fw.ShowIDName = (bool)e.NewValue;
        }

        private static void OnShowTimeCaptionChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ReminderItem obj = (ReminderItem)o;
            bool _b = (bool)e.NewValue;
            obj.TimeAndCaption.ShowTimeCaption = _b;
            obj.fw.ShowTimeCaption = _b;
        }

        /// <summary>
        /// Shared by all six time fields, so one GetCurrentDisplayTimeBy_ts call can redraw up to
        /// six times, each time with only the fields set so far.
        /// </summary>
        private static void OnTimeValueChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ReminderItem obj = (ReminderItem)o;
            obj.DisplayTimeString();
        }

        /// <summary>
        /// Coerce hook used as a change hook: Start recomputes the schedule, shows the pause icon
        /// and starts the timer; Stop only disables the timer; Pause does nothing here. The value
        /// is returned unchanged.
        /// </summary>
        private static object OnReminderStatusChanged(DependencyObject o, object value)
        {
            ReminderItem fc = (ReminderItem)o;
            ReminderStatus _reminderStatus = (ReminderStatus)value;
            if (_reminderStatus == ReminderStatus.Start)
            {
                fc.iniCountDown();
                fc.btStartPause.Content = App.Current.Resources["Icon_Pause"].ToString();
                fc.timer.IsEnabled = true;
                fc.timer.Start();
            }
            else if (_reminderStatus == ReminderStatus.Stop)
            {
                fc.timer.IsEnabled = false;
            }
            return value;
        }

        /// <summary>
        /// Toggle Property Changed
        /// </summary>
        private static object OnShowMessageChanged(DependencyObject o, object value)
        {
            // ShowMessage, EnableSound and EnableActions each mirror their value into the matching
            // toggle, so a setting loaded in code updates the toggle without a click.
            ReminderItem ai = (ReminderItem)o;
            ai.togShowMessage.IsChecked = (bool)value;
            return value;
        }

        private static object OnEnableSoundChanged(DependencyObject o, object value)
        {
            ReminderItem ai = (ReminderItem)o;
            ai.togEnableSound.IsChecked = (bool)value;
            return value;
        }

        private static object OnEnableActionChanged(DependencyObject o, object value)
        {
            ReminderItem ai = (ReminderItem)o;
            ai.togEnableActions.IsChecked = (bool)value;
            return value;
        }

        /// <summary>
        /// The repeat icon is hidden for one-time reminders and shown for every repeating type.
        /// </summary>
        private static object OnReminderRunTypeChanged(DependencyObject o, object value)
        {
            ReminderItem obj = (ReminderItem)o;
            ReminderRunType _runType = (ReminderRunType)(value);            
            if (_runType == ReminderRunType.Once)
            {
                obj.imgRepeat.Visibility = Visibility.Hidden;
            }
            else
            {
                obj.imgRepeat.Visibility = Visibility.Visible;
            }
            return value;
        }

        /// <summary>
        /// Each colour change builds a new SolidColorBrush for the panel, while the float window
        /// receives the raw colour.
        /// </summary>
        private static void OnPanelColorChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ReminderItem obj = (ReminderItem)o;
            Color _c = (Color)e.NewValue;
            obj.PanelBorder.Background = new SolidColorBrush(_c);
            obj.fw.PanelColor = _c;
        }

        private static void OnFontColorChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ReminderItem obj = (ReminderItem)o;
            Color _c = (Color)e.NewValue;

            obj.IDName.Foreground = new SolidColorBrush(_c);
            obj.IDValue.Foreground = new SolidColorBrush(_c);
            obj.txtNextRun.Foreground = new SolidColorBrush(_c);
            obj.TimeAndCaption.FontColor = _c;

            obj.fw.FontColor = _c;
        }

        private static void OnFontFamilyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ReminderItem obj = (ReminderItem)o;
            FontFamily _f = (FontFamily)e.NewValue;

            obj.IDName.FontFamily = _f;
            obj.IDValue.FontFamily = _f;
            obj.txtNextRun.FontFamily = _f;
            obj.TimeAndCaption.Fontfamily = _f;

            obj.fw.Fontfamily = _f;
        }

        private static void OnFloatWinLeftChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ReminderItem obj = (ReminderItem)o;
            obj.fw.Left = (double)e.NewValue;
        }

        private static void OnFloatWinTopChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ReminderItem obj = (ReminderItem)o;
            obj.fw.Top = (double)e.NewValue;
        }

        private static void OnFloatWinWidthChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ReminderItem obj = (ReminderItem)o;
            obj.fw.Width = (double)e.NewValue;
        }

        private static void OnFloatWinHeightChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ReminderItem obj = (ReminderItem)o;
            obj.fw.Height = (double)e.NewValue;
        }

        /// <summary>
        /// Converts the 0 to 10 setting into window opacity, so 10 becomes 1.0, and also hands the
        /// raw value to the window's UpdateOpacity.
        /// </summary>
        private static void OnFloatWinOpacityUpdated(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ReminderItem obj = (ReminderItem)o;
            double _d = (double)e.NewValue;
            obj.fw.Opacity = _d / 10;
            obj.fw.UpdateOpacity(_d);
        }

        /// <summary>
        /// Sets both the window's Topmost and its FloatWinTopmost flag; fw_TopMostChanged feeds the
        /// window's own change back into this property.
        /// </summary>
        private static object OnFloatWinStayOnTopChanged(DependencyObject o, object value)
        {
            ReminderItem ai = (ReminderItem)o;
            bool _b = (bool)value;
            ai.fw.Topmost = _b;
            ai.fw.FloatWinTopmost = _b;
            return _b;
        }

        /// <summary>
        /// Only true raises the edit click; assigning false does nothing else.
        /// </summary>
        private static object OnEditClickChanged(DependencyObject o, object value)
        {
            ReminderItem ai = (ReminderItem)o;
            bool _b = (bool)value;
            if (_b)
            {
                ai.btEdit.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
            }
            return _b;
        }

        #endregion

        #region "       Float Win Handlers      "

        /// <summary>
        /// Float window buttons replay this control's button clicks, so both surfaces go through
        /// the same handlers and the same state.
        /// </summary>
        void fw_StartPauseClick()
        {
            btStartPause.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        }

        void fw_StopClick()
        {
            btStop.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));         
        }

        void fw_FullScreenClick()
        {
            btFullScreen.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        }

        /// <summary>
        /// Replays the launch button, which, while the window is shown, switches the button back to
        /// the launch icon and marks the window to close.
        /// </summary>
        void fw_HideCLick()
        {
            btLanuch.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        }

        void fw_UpdatePosition()
        {
            FloatWinLeft = fw.Left;
            FloatWinTop = fw.Top;
        }
        
        /// <summary>
        /// Inverse of OnFloatWinOpacityUpdated: a window opacity of 0.7 is stored as 7.
        /// </summary>
        void fw_OpacityChanged()
        {
            FloatWinOpacity = (fw.Opacity * 10);
        }
        
        void fw_TopMostChanged()
        {
            FloatWinStayOnTop = fw.Topmost;
        }

        void fw_EditClick()
        {
            btEdit.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        }

        /// <summary>
        /// Raises the same TimerDeleted request as the delete button, carrying this item's _name.
        /// </summary>
        void fw_DeleteClick()
        {
            DeleteClocksEventArgs ee = new DeleteClocksEventArgs(TimerDeletedEvent, this);
            ee.ClockName = _name;
            this.RaiseEvent(ee);
        }
        
        private void fw_UpdateSize()
        {
            FloatWinWidth = fw.Width;
            FloatWinHeight = fw.Height;
        }

        /// <summary>
        /// The Ad handlers turn float-window menu choices into this control's bubbling routed
        /// events.
        /// </summary>
        void fw_AdAlarmClick()
        {
            this.RaiseEvent(new RoutedEventArgs(AddAlarmClockEvent));
        }

        void fw_AdReminderClick()
        {
            this.RaiseEvent(new RoutedEventArgs(AddReminderEvent));
        }

        void fw_AdStopwatchClick()
        {
            this.RaiseEvent(new RoutedEventArgs(AddStopwatchEvent));
        }

        void fw_AdCountdownTimerClick()
        {
            this.RaiseEvent(new RoutedEventArgs(AddCountdownTimerEvent));
        }

        void fw_AdClockClick()
        {
            this.RaiseEvent(new RoutedEventArgs(AddClockEvent));
        }

        void fw_AdStickerClick()
        {
            this.RaiseEvent(new RoutedEventArgs(AddStickerEvent));
        }

        void fw_AdPowerPointClick()
        {
            this.RaiseEvent(new RoutedEventArgs(PowerpointCountdownEvent));
        }

        void fw_AdShutdownPCClick()
        {
            this.RaiseEvent(new RoutedEventArgs(ShutdownPCEvent));
        }

        void fw_AdOptionsClick()
        {
            this.RaiseEvent(new RoutedEventArgs(OptionsClickEvent));
        }

        void fw_AdHelpClick()
        {
            this.RaiseEvent(new RoutedEventArgs(HelpClickEvent));
        }

        #endregion



    }
}
