/*
 * Holds every setting of one reminder as a mutable, serializable record: labels and messages,
 * schedule values for each run type, early and late reminder options, alarm sound, floating-window
 * look and placement, follow-up actions, and a total-seconds count. Each public property reads or
 * writes exactly one private field, with no checks, conversion or change notification, so any rule
 * on these values lives with the callers. Values for every schedule kind sit side by side, and
 * setting reminderRunType leaves all the others as they were. Because the class is marked
 * [Serializable], field-based formatters write the private fields, not the properties, so those
 * field names and types define the stored shape.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Cute_Timer.Code.Mode
{
    /// <summary>
    /// Field-based formatters such as BinaryFormatter record each private field by name, so
    /// renaming, removing or retyping a field changes what older saved data maps onto. Every field
    /// type must be serializable too. Color is, and AppDataType inside the apps list must be as
    /// well, or serializing this object throws.
    /// </summary>
    [Serializable]
    public class ReminderDataType
    {
        /// <summary>
        /// Backs the _name property. The field and property names differ here and in several places
        /// below, so check each property's body before searching by one name or the other.
        /// </summary>
        private string name;
        private string clockName;
        private string timeFormat;
        private bool showIDName;
        private bool showTimeCaption;
        private bool stopCountingOnZero;
        /// <summary>
        /// Backs reminderStatus. After the empty constructor it holds the enum's zero value until a
        /// caller assigns a status.
        /// </summary>
        private ReminderStatus status;
        private bool showMessage;
        private bool enableSound;
        private bool enableActions;
        /// <summary>
        /// Backs reminderRunType. Changing it does not reset the once, minutely, hourly, daily,
        /// weekly, monthly or yearly fields, so values for unused run types stay stored and
        /// serialized.
        /// </summary>
        private ReminderRunType runType;
        private string onceRunAtTime;
        private string onceRunOnDate;
        private int minutelyEveryMinutes;
        private int hourlyEveryHour;
        private int hourlyEveryMinute;
        private int hourlyEverySecond;
        private int dailyEveryDays;
        private string dailyAtTime;
        private int weeklyEveryWeeks;
        private string weeklyAtTime;
        /// <summary>
        /// Stays null until a list is assigned through WeeklyWeekDays. Any reader must allow for
        /// null, because nothing here creates an empty list.
        /// </summary>
        private List<string> weeklyWeekDays;
        private int monthlyEveryMonths;
        private string monthlyAtTime;
        private string onDateOfMonth;
        private string monthlyDateType;
        private int yearlyEveryYears;
        private string yearlyAtTime;
        private string onDateOfYear;
        private string yearlyMonthlyList;
        private string startAfterTimeType;
        private string startAfterTime;
        private string startAfterDate;
        private string startClickTime;
        /// <summary>
        /// Holds message text and backs strShowMessage. It is a separate value from the showMessage
        /// flag, which backs the bool ShowMessage.
        /// </summary>
        private string showMessageText;
        private string beforeMessage;
        private string afterMessage;
        private bool reminderBefore;
        private string reminderBeforeTimeType;
        private int reminderBeforeTime;
        /// <summary>
        /// A stored flag that callers set and clear. Nothing in this class resets it when the
        /// reminder's timing or status changes.
        /// </summary>
        private bool alreadyReminderBefore;
        private bool reminderAfter;
        private string reminderAfterTimeType;
        private int reminderAfterTime;
        private string reminderAfterRepeatTime;
        private bool alarmSoundFromHardDrive;
        private string alarmSoundFile;
        /// <summary>
        /// Both colours start as default(Color), which is Color.Empty, until a caller assigns them.
        /// </summary>
        private Color panelColor;
        private Color fontColor;
        private string fontFamily;
        private SelectStyleType selectStyle;
        private bool closeFloatWin;
        /// <summary>
        /// The floating-window geometry and opacity start at 0.0 after construction. With no range
        /// checks, a window restored straight from a fresh instance would have zero size and
        /// opacity.
        /// </summary>
        private double floatWinLeft;
        private double floatWinTop;
        private double floatWinWidth;
        private double floatWinHeight;
        private double floatWinOpacity;
        private bool floatWinStayOnTop;
        private string actionType;
        private string shutdownPCType;
        /// <summary>
        /// Null until assigned through Apps, like weeklyWeekDays.
        /// </summary>
        private List<AppDataType> apps;
        /// <summary>
        /// A plain int with no link to the schedule fields. Updating it, or keeping it consistent
        /// with them, is up to the callers.
        /// </summary>
        private int totalSeconds;

        /// <summary>
        /// Leaves every field at its default: null strings and lists, 0 for numbers, false for
        /// flags, the zero enum value and Color.Empty. Serializers that build the object first and
        /// then fill its members, such as XmlSerializer, need this public parameterless
        /// constructor.
        /// </summary>
        public ReminderDataType()
        {
        }
        /// <summary>
        /// The leading underscore is part of the public name and is kept as it stands. Serialized
        /// or bound data that refers to this property must use "_name".
        /// </summary>
        public string _name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }
        public string ClockName
        {
            get
            {
                return this.clockName;
            }
            set
            {
                this.clockName = value;
            }
        }
        public string TimeFormat
        {
            get
            {
                return this.timeFormat;
            }
            set
            {
                this.timeFormat = value;
            }
        }
        public bool ShowIDName
        {
            get
            {
                return this.showIDName;
            }
            set
            {
                this.showIDName = value;
            }
        }
        public bool ShowTimeCaption
        {
            get
            {
                return this.showTimeCaption;
            }
            set
            {
                this.showTimeCaption = value;
            }
        }
        public bool StopCountingOnZero
        {
            get
            {
                return this.stopCountingOnZero;
            }
            set
            {
                this.stopCountingOnZero = value;
            }
        }

        /// <summary>
        /// The property name starts with a lower-case letter and differs from its field, status.
        /// Anything that binds or serializes by property name uses "reminderStatus".
        /// </summary>
        public ReminderStatus reminderStatus
        {
            get
            {
                return this.status;
            }
            set
            {
                this.status = value;
            }
        }
        public bool ShowMessage
        {
            get
            {
                return this.showMessage;
            }
            set
            {
                this.showMessage = value;
            }
        }
        public bool EnableSound
        {
            get
            {
                return this.enableSound;
            }
            set
            {
                this.enableSound = value;
            }
        }
        public bool EnableActions
        {
            get
            {
                return this.enableActions;
            }
            set
            {
                this.enableActions = value;
            }
        }



        /// <summary>
        /// Exposes runType as reminderRunType. Choosing a run type here does not check that the
        /// matching schedule fields were filled in.
        /// </summary>
        public ReminderRunType reminderRunType
        {
            get
            {
                return this.runType;
            }
            set
            {
                this.runType = value;
            }
        }
        public string OnceRunAtTime
        {
            get
            {
                return this.onceRunAtTime;
            }
            set
            {
                this.onceRunAtTime = value;
            }
        }
        public string OnceRunOnDate
        {
            get
            {
                return this.onceRunOnDate;
            }
            set
            {
                this.onceRunOnDate = value;
            }
        }

        /// <summary>
        /// The setter accepts any int, including 0 or negative values. Any interval rule must be
        /// enforced where the value is entered or used.
        /// </summary>
        public int MinutelyEveryMinutes
        {
            get
            {
                return this.minutelyEveryMinutes;
            }
            set
            {
                this.minutelyEveryMinutes = value;
            }
        }

        /// <summary>
        /// HourlyEveryHour, HourlyEveryMinute and HourlyEverySecond are three independent ints. For
        /// example, an hour of 1, minute of 90 and second of 0 are stored exactly as given, with no
        /// carry between units.
        /// </summary>
        public int HourlyEveryHour
        {
            get
            {
                return this.hourlyEveryHour;
            }
            set
            {
                this.hourlyEveryHour = value;
            }
        }
        public int HourlyEveryMinute
        {
            get
            {
                return this.hourlyEveryMinute;
            }
            set
            {
                this.hourlyEveryMinute = value;
            }
        }
        public int HourlyEverySecond
        {
            get
            {
                return this.hourlyEverySecond;
            }
            set
            {
                this.hourlyEverySecond = value;
            }
        }
        public int DailyEveryDays
        {
            get
            {
                return this.dailyEveryDays;
            }
            set
            {
                this.dailyEveryDays = value;
            }
        }
        public string DailyAtTime
        {
            get
            {
                return this.dailyAtTime;
            }
            set
            {
                this.dailyAtTime = value;
            }
        }


        public int WeeklyEveryWeeks
        {
            get
            {
                return this.weeklyEveryWeeks;
            }
            set
            {
                this.weeklyEveryWeeks = value;
            }
        }
        public string WeeklyAtTime
        {
            get
            {
                return this.weeklyAtTime;
            }
            set
            {
                this.weeklyAtTime = value;
            }
        }
        /// <summary>
        /// Returns the stored List itself, not a copy. A caller that adds or removes days through
        /// the getter changes this reminder directly, and a list passed to the setter stays shared
        /// with whoever passed it.
        /// </summary>
        public List<string> WeeklyWeekDays
        {
            get
            {
                return this.weeklyWeekDays;
            }
            set
            {
                this.weeklyWeekDays = value;
            }
        }


        public int MonthlyEveryMonths
        {
            get
            {
                return this.monthlyEveryMonths;
            }
            set
            {
                this.monthlyEveryMonths = value;
            }
        }
        public string MonthlyAtTime
        {
            get
            {
                return this.monthlyAtTime;
            }
            set
            {
                this.monthlyAtTime = value;
            }
        }
        public string OnDateOfMonth
        {
            get
            {
                return this.onDateOfMonth;
            }
            set
            {
                this.onDateOfMonth = value;
            }
        }
        public string MonthlyDateType
        {
            get
            {
                return this.monthlyDateType;
            }
            set
            {
                this.monthlyDateType = value;
            }
        }


        public int YearlyEveryYears
        {
            get
            {
                return this.yearlyEveryYears;
            }
            set
            {
                this.yearlyEveryYears = value;
            }
        }
        public string YearlyAtTime
        {
            get
            {
                return this.yearlyAtTime;
            }
            set
            {
                this.yearlyAtTime = value;
            }
        }
        public string OnDateOfYear
        {
            get
            {
                return this.onDateOfYear;
            }
            set
            {
                this.onDateOfYear = value;
            }
        }
        public string YearlyMonthlyList
        {
            get
            {
                return this.yearlyMonthlyList;
            }
            set
            {
                this.yearlyMonthlyList = value;
            }
        }


        public string StartAfterTimeType
        {
            get
            {
                return this.startAfterTimeType;
            }
            set
            {
                this.startAfterTimeType = value;
            }
        }

        public string StartAfterTime
        {
            get
            {
                return this.startAfterTime;
            }
            set
            {
                this.startAfterTime = value;
            }
        }
        public string StartAfterDate
        {
            get
            {
                return this.startAfterDate;
            }
            set
            {
                this.startAfterDate = value;
            }
        }

        public string StartClickTime
        {
            get
            {
                return this.startClickTime;
            }
            set
            {
                this.startClickTime = value;
            }
        }

        /// <summary>
        /// Despite the name, this reads and writes showMessageText. It is not linked to the bool
        /// ShowMessage, so turning that flag on does not set any text here.
        /// </summary>
        public string strShowMessage
        {
            get
            {
                return this.showMessageText;
            }
            set
            {
                this.showMessageText = value;
            }
        }
        public string BeforeMessage
        {
            get
            {
                return this.beforeMessage;
            }
            set
            {
                this.beforeMessage = value;
            }
        }
        public string AfterMessage
        {
            get
            {
                return this.afterMessage;
            }
            set
            {
                this.afterMessage = value;
            }
        }



        public bool ReminderBefore
        {
            get
            {
                return this.reminderBefore;
            }
            set
            {
                this.reminderBefore = value;
            }
        }

        public string ReminderBeforeTimeType
        {
            get
            {
                return this.reminderBeforeTimeType;
            }
            set
            {
                this.reminderBeforeTimeType = value;
            }
        }
        public int ReminderBeforeTime
        {
            get
            {
                return this.reminderBeforeTime;
            }
            set
            {
                this.reminderBeforeTime = value;
            }
        }

        /// <summary>
        /// Reads and writes alreadyReminderBefore exactly as given. Whatever marks the early
        /// reminder as done, or clears that mark for the next run, has to set this property itself.
        /// </summary>
        public bool AlreadyReminderBefore
        {
            get
            {
                return this.alreadyReminderBefore;
            }
            set
            {
                this.alreadyReminderBefore = value;
            }
        }

        public bool ReminderAfter
        {
            get
            {
                return this.reminderAfter;
            }
            set
            {
                this.reminderAfter = value;
            }
        }
        public string ReminderAfterTimeType
        {
            get
            {
                return this.reminderAfterTimeType;
            }
            set
            {
                this.reminderAfterTimeType = value;
            }
        }
        public int ReminderAfterTime
        {
            get
            {
                return this.reminderAfterTime;
            }
            set
            {
                this.reminderAfterTime = value;
            }
        }
        public string ReminderAfterRepeatTime
        {
            get
            {
                return this.reminderAfterRepeatTime;
            }
            set
            {
                this.reminderAfterRepeatTime = value;
            }
        }

        public bool AlarmSoundFromHardDrive
        {
            get
            {
                return this.alarmSoundFromHardDrive;
            }
            set
            {
                this.alarmSoundFromHardDrive = value;
            }
        }
        public string AlarmSoundFile
        {
            get
            {
                return this.alarmSoundFile;
            }
            set
            {
                this.alarmSoundFile = value;
            }
        }
        /// <summary>
        /// Color is a struct, so the getter hands back a copy. To change the panel colour, assign a
        /// new Color through the setter, because editing the returned value has no effect on this
        /// object.
        /// </summary>
        public Color PanelColor
        {
            get
            {
                return this.panelColor;
            }
            set
            {
                this.panelColor = value;
            }
        }
        /// <summary>
        /// Note the lower-case "c" in Fontcolor, and in Fontfamily below. Callers and any
        /// name-based binding must use these exact spellings.
        /// </summary>
        public Color Fontcolor
        {
            get
            {
                return this.fontColor;
            }
            set
            {
                this.fontColor = value;
            }
        }
        public string Fontfamily
        {
            get
            {
                return this.fontFamily;
            }
            set
            {
                this.fontFamily = value;
            }
        }
        public SelectStyleType SelectStyle
        {
            get
            {
                return this.selectStyle;
            }
            set
            {
                this.selectStyle = value;
            }
        }
        public bool CloseFloatWin
        {
            get
            {
                return this.closeFloatWin;
            }
            set
            {
                this.closeFloatWin = value;
            }
        }
        public double FloatWinLeft
        {
            get
            {
                return this.floatWinLeft;
            }
            set
            {
                this.floatWinLeft = value;
            }
        }
        public double FloatWinTop
        {
            get
            {
                return this.floatWinTop;
            }
            set
            {
                this.floatWinTop = value;
            }
        }
        public double FloatWinWidth
        {
            get
            {
                return this.floatWinWidth;
            }
            set
            {
                this.floatWinWidth = value;
            }
        }
        public double FloatWinHeight
        {
            get
            {
                return this.floatWinHeight;
            }
            set
            {
                this.floatWinHeight = value;
            }
        }
        /// <summary>
        /// Stored as given with no clamping, so values outside whatever range the window code
        /// expects pass straight through.
        /// </summary>
        public double FloatWinOpacity
        {
            get
            {
                return this.floatWinOpacity;
            }
            set
            {
                this.floatWinOpacity = value;
            }
        }
        public bool FloatWinStayOnTop
        {
            get
            {
                return this.floatWinStayOnTop;
            }
            set
            {
                this.floatWinStayOnTop = value;
            }
        }

        public string ActionType
        {
            get
            {
                return this.actionType;
            }
            set
            {
                this.actionType = value;
            }
        }
        public string ShutdownPCType
        {
            get
            {
                return this.shutdownPCType;
            }
            set
            {
                this.shutdownPCType = value;
            }
        }

        /// <summary>
        /// Exposes the same reference as apps, so changes made through the returned list change
        /// this reminder. Nothing here creates the list, so it stays null until a caller assigns
        /// one.
        /// </summary>
        public List<AppDataType> Apps
        {
            get
            {
                return this.apps;
            }
            set
            {
                this.apps = value;
            }
        }

        /// <summary>
        /// A plain pass-through to totalSeconds. This class derives nothing from it and never
        /// updates it.
        /// </summary>
        public int TotalSeconds
        {
            get
            {
                return this.totalSeconds;
            }
            set
            {
                this.totalSeconds = value;
            }
        }

    }
}
