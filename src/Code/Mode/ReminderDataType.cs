using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace Cute_Timer.Code.Mode
{
    /// <summary>
    /// Marked Serializable, so any runtime serializer that uses this attribute writes the private
    /// fields, not the properties. Renaming, retyping or removing a field can stop older saved
    /// reminders from loading back into this type.
    /// </summary>
    [Serializable]
    public class ReminderDataType
    {
        /// <summary>
        /// The field names below are what the serializer stores, and several differ from their
        /// property names (status and reminderStatus, runType and reminderRunType, showMessageText
        /// and strShowMessage). Keep each pair matched when editing.
        /// </summary>
        private string name;
        private string clockName;
        private string timeFormat;
        private bool showIDName;
        private bool showTimeCaption;
        private bool stopCountingOnZero;
        private ReminderStatus status;
        private bool showMessage;
        private bool enableSound;
        private bool enableActions;
        private ReminderRunType runType;
        /// <summary>
        /// Times and dates throughout this class are kept as strings, not DateTime. Their format is
        /// whatever the writer used, and parsing happens elsewhere.
        /// </summary>
        private string onceRunAtTime;
        private string onceRunOnDate;
        /// <summary>
        /// Interval counts are stored as given. Zero or a negative value is not rejected here, so
        /// scheduling code must guard against it.
        /// </summary>
        private int minutelyEveryMinutes;
        private int hourlyEveryHour;
        private int hourlyEveryMinute;
        private int hourlyEverySecond;
        private int dailyEveryDays;
        private string dailyAtTime;
        private int weeklyEveryWeeks;
        private string weeklyAtTime;
        /// <summary>
        /// Stays null until a list is assigned, and the setter keeps the caller's list rather than
        /// a copy. Code that reads WeeklyWeekDays must handle null as well as an empty list.
        /// </summary>
        private List<string> weeklyWeekDays;
        private int monthlyEveryMonths;
        private string monthlyAtTime;
        private string onDateOfMonth;
        /// <summary>
        /// MonthlyDateType is free text that decides how OnDateOfMonth is read. Both must be
        /// written together.
        /// </summary>
        private string monthlyDateType;
        private int yearlyEveryYears;
        private string yearlyAtTime;
        private string onDateOfYear;
        /// <summary>
        /// Held as a single string rather than a list. Its separator and format are set by the code
        /// that builds it.
        /// </summary>
        private string yearlyMonthlyList;
        /// <summary>
        /// StartAfterTimeType is free text that chooses how StartAfterTime and StartAfterDate are
        /// read.
        /// </summary>
        private string startAfterTimeType;
        private string startAfterTime;
        private string startAfterDate;
        /// <summary>
        /// StartClickTime is kept as a string like the other times. No parsing or validation
        /// happens here.
        /// </summary>
        private string startClickTime;
        private string showMessageText;
        private string beforeMessage;
        private string afterMessage;
        private bool reminderBefore;
        private string reminderBeforeTimeType;
        /// <summary>
        /// This number means nothing without ReminderBeforeTimeType, which holds the unit as free
        /// text. A value of 0 is stored without any check.
        /// </summary>
        private int reminderBeforeTime;
        /// <summary>
        /// A separate stored flag. Nothing here resets it when ReminderBefore or the schedule
        /// changes, so whoever fires the early reminder must clear it before the next run.
        /// </summary>
        private bool alreadyReminderBefore;
        private bool reminderAfter;
        private string reminderAfterTimeType;
        private int reminderAfterTime;
        /// <summary>
        /// Unlike ReminderAfterTime, the repeat time is a string, so its unit and format come from
        /// the code that writes it.
        /// </summary>
        private string reminderAfterRepeatTime;
        private bool alarmSoundFromHardDrive;
        /// <summary>
        /// AlarmSoundFile is a plain path or name string. Whether the file exists is not checked
        /// when it is set.
        /// </summary>
        private string alarmSoundFile;
        /// <summary>
        /// Both colours are System.Drawing structs, so before they are set they hold Color.Empty,
        /// not black. Any code that converts them for WPF drawing sees an empty colour first.
        /// </summary>
        private Color panelColor;
        private Color fontColor;
        /// <summary>
        /// Stored as a family name string, not a font object. An unknown name is accepted here
        /// unchanged.
        /// </summary>
        private string fontFamily;
        private SelectStyleType selectStyle;
        private bool closeFloatWin;
        /// <summary>
        /// Left, top, width and height are WPF doubles and hold 0 until set. A zero width or height
        /// is accepted here.
        /// </summary>
        private double floatWinLeft;
        private double floatWinTop;
        private double floatWinWidth;
        private double floatWinHeight;
        /// <summary>
        /// Stored without any limits. This class enforces no range on opacity, position or size.
        /// </summary>
        private double floatWinOpacity;
        private bool floatWinStayOnTop;
        /// <summary>
        /// ActionType and ShutdownPCType are free text. Unrecognised values are stored as given.
        /// </summary>
        private string actionType;
        private string shutdownPCType;
        /// <summary>
        /// Stays null until a list is assigned, and the setter keeps the caller's list rather than
        /// a copy. Adding to the list through the getter changes this reminder directly.
        /// </summary>
        private List<AppDataType> apps;
        /// <summary>
        /// Nothing in this class ties TotalSeconds to the schedule fields. Changing a schedule
        /// value does not update it, and setting it does not change the schedule.
        /// </summary>
        private int totalSeconds;

        /// <summary>
        /// Every field starts at its language default: null strings and lists, false flags, 0
        /// numbers and the zero value of each enum. Callers fill in every setting they rely on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReminderDataType()
        {
        }
        /// <summary>
        /// _name wraps the name field and is separate from ClockName. Setting one never changes the
        /// other.
        /// </summary>
        public string _name
        {
            // NoInlining stops the JIT from inlining these accessors. Each get and set stays a
            // real call, which is the same for every property in this class.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.name;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.name = value;
            }
        }
        public string ClockName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.clockName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.clockName = value;
            }
        }
        public string TimeFormat
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.timeFormat;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.timeFormat = value;
            }
        }
        public bool ShowIDName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.showIDName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.showIDName = value;
            }
        }
        public bool ShowTimeCaption
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.showTimeCaption;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.showTimeCaption = value;
            }
        }
        public bool StopCountingOnZero
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.stopCountingOnZero;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.stopCountingOnZero = value;
            }
        }

        /// <summary>
        /// The property name differs from the status field it wraps, and only the field is
        /// serialized.
        /// </summary>
        public ReminderStatus reminderStatus
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.status;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.status = value;
            }
        }
        public bool ShowMessage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.showMessage;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.showMessage = value;
            }
        }
        public bool EnableSound
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.enableSound;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.enableSound = value;
            }
        }
        public bool EnableActions
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.enableActions;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.enableActions = value;
            }
        }



        /// <summary>
        /// The property name differs from the runType field it wraps, and only the field is
        /// serialized.
        /// </summary>
        public ReminderRunType reminderRunType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.runType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.runType = value;
            }
        }
        public string OnceRunAtTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.onceRunAtTime;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.onceRunAtTime = value;
            }
        }
        public string OnceRunOnDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.onceRunOnDate;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.onceRunOnDate = value;
            }
        }

        public int MinutelyEveryMinutes
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.minutelyEveryMinutes;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.minutelyEveryMinutes = value;
            }
        }

        public int HourlyEveryHour
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.hourlyEveryHour;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.hourlyEveryHour = value;
            }
        }
        public int HourlyEveryMinute
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.hourlyEveryMinute;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.hourlyEveryMinute = value;
            }
        }
        public int HourlyEverySecond
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.hourlyEverySecond;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.hourlyEverySecond = value;
            }
        }
        public int DailyEveryDays
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.dailyEveryDays;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.dailyEveryDays = value;
            }
        }
        public string DailyAtTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.dailyAtTime;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.dailyAtTime = value;
            }
        }


        public int WeeklyEveryWeeks
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.weeklyEveryWeeks;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.weeklyEveryWeeks = value;
            }
        }
        public string WeeklyAtTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.weeklyAtTime;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.weeklyAtTime = value;
            }
        }
        /// <summary>
        /// Returns the stored reference itself, which may be null.
        /// </summary>
        public List<string> WeeklyWeekDays
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.weeklyWeekDays;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.weeklyWeekDays = value;
            }
        }


        public int MonthlyEveryMonths
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.monthlyEveryMonths;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.monthlyEveryMonths = value;
            }
        }
        public string MonthlyAtTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.monthlyAtTime;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.monthlyAtTime = value;
            }
        }
        public string OnDateOfMonth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.onDateOfMonth;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.onDateOfMonth = value;
            }
        }
        public string MonthlyDateType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.monthlyDateType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.monthlyDateType = value;
            }
        }


        public int YearlyEveryYears
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.yearlyEveryYears;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.yearlyEveryYears = value;
            }
        }
        public string YearlyAtTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.yearlyAtTime;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.yearlyAtTime = value;
            }
        }
        public string OnDateOfYear
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.onDateOfYear;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.onDateOfYear = value;
            }
        }
        public string YearlyMonthlyList
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.yearlyMonthlyList;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.yearlyMonthlyList = value;
            }
        }


        public string StartAfterTimeType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.startAfterTimeType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.startAfterTimeType = value;
            }
        }

        public string StartAfterTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.startAfterTime;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.startAfterTime = value;
            }
        }
        public string StartAfterDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.startAfterDate;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.startAfterDate = value;
            }
        }

        public string StartClickTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.startClickTime;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.startClickTime = value;
            }
        }

        /// <summary>
        /// strShowMessage wraps the showMessageText field. The bool ShowMessage property is a
        /// separate setting.
        /// </summary>
        public string strShowMessage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.showMessageText;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.showMessageText = value;
            }
        }
        public string BeforeMessage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.beforeMessage;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.beforeMessage = value;
            }
        }
        public string AfterMessage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.afterMessage;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.afterMessage = value;
            }
        }



        public bool ReminderBefore
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.reminderBefore;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.reminderBefore = value;
            }
        }

        public string ReminderBeforeTimeType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.reminderBeforeTimeType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.reminderBeforeTimeType = value;
            }
        }
        public int ReminderBeforeTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.reminderBeforeTime;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.reminderBeforeTime = value;
            }
        }

        public bool AlreadyReminderBefore
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.alreadyReminderBefore;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.alreadyReminderBefore = value;
            }
        }

        public bool ReminderAfter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.reminderAfter;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.reminderAfter = value;
            }
        }
        public string ReminderAfterTimeType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.reminderAfterTimeType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.reminderAfterTimeType = value;
            }
        }
        public int ReminderAfterTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.reminderAfterTime;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.reminderAfterTime = value;
            }
        }
        public string ReminderAfterRepeatTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.reminderAfterRepeatTime;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.reminderAfterRepeatTime = value;
            }
        }

        public bool AlarmSoundFromHardDrive
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.alarmSoundFromHardDrive;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.alarmSoundFromHardDrive = value;
            }
        }
        public string AlarmSoundFile
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.alarmSoundFile;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.alarmSoundFile = value;
            }
        }
        public Color PanelColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.panelColor;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.panelColor = value;
            }
        }
        public Color Fontcolor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.fontColor;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.fontColor = value;
            }
        }
        public string Fontfamily
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.fontFamily;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.fontFamily = value;
            }
        }
        public SelectStyleType SelectStyle
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.selectStyle;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.selectStyle = value;
            }
        }
        public bool CloseFloatWin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.closeFloatWin;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.closeFloatWin = value;
            }
        }
        public double FloatWinLeft
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.floatWinLeft;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.floatWinLeft = value;
            }
        }
        public double FloatWinTop
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.floatWinTop;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.floatWinTop = value;
            }
        }
        public double FloatWinWidth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.floatWinWidth;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.floatWinWidth = value;
            }
        }
        public double FloatWinHeight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.floatWinHeight;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.floatWinHeight = value;
            }
        }
        public double FloatWinOpacity
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.floatWinOpacity;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.floatWinOpacity = value;
            }
        }
        public bool FloatWinStayOnTop
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.floatWinStayOnTop;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.floatWinStayOnTop = value;
            }
        }

        public string ActionType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.actionType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.actionType = value;
            }
        }
        public string ShutdownPCType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.shutdownPCType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.shutdownPCType = value;
            }
        }

        /// <summary>
        /// Returns the stored reference itself, which may be null.
        /// </summary>
        public List<AppDataType> Apps
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.apps;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.apps = value;
            }
        }

        public int TotalSeconds
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.totalSeconds;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.totalSeconds = value;
            }
        }

    }
}
