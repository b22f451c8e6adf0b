/*
 * Creates a new reminder or edits one passed in, working on a single ReminderItem that the control
 * handlers write into as the user works. The constructor fills the fixed lists. iniReminderSetup
 * then either gives a new item defaults, many taken from the schedule controls' current values, or
 * pushes an existing item's saved fields into the controls. Each schedule handler stores its
 * changed value in the item and asks CheckNextRun for the next run, and AddNextRun turns that
 * answer into the preview text. btSave_Click copies the remaining check boxes and the chosen style
 * into the item, adds it to App.Reminders or replaces the entry with the same _name, raises
 * ReminderSetupSaved and closes.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Cute_Timer.Code.Styles;
using Cute_Timer.Controls;
using Microsoft.Win32;
using Cute_Timer.Code;
using Cute_Timer.Code.ReminderProcess;
using Cute_Timer.SetupWins.SetupControls;

namespace Cute_Timer.SetupWins
{
    /// <summary>
    /// ReminderSetupWin.xaml 的交互逻辑
    /// </summary>
    public partial class ReminderSetupWin : Window
    {
        /// <summary>
        /// Raised by btSave_Click after the reminder has been added to or replaced in App.Reminders
        /// and just before the window closes, so listeners see the list already updated.
        /// </summary>
        public event Action ReminderSetupSaved;
        /// <summary>
        /// Becomes true in the constructor once the controls, images and font list are set up.
        /// Every Checked and Unchecked handler tests it, so events raised before that point change
        /// nothing. From then on, including during iniReminderSetup, those handlers act.
        /// </summary>
        bool WindowIsLoaded = false;
        /// <summary>
        /// The one reminder object the whole window works on. A new reminder keeps this blank
        /// instance and gets its defaults in iniReminderSetup. An edit swaps it for the caller's
        /// object, so from then on every handler writes straight into that item.
        /// </summary>
        Controls.ReminderItem _reminder = new ReminderItem();
        /// <summary>
        /// Set once in iniReminderSetup. When true, btSave_Click looks the item up by _name and
        /// replaces it instead of adding it, and AddNextRun shows a computed time even when the
        /// start type is the now setting.
        /// </summary>
        bool IsEditMode;
        /// <summary>
        /// The template style treated as chosen. StyleList_SelectionChanged replaces it with the
        /// picked item, and an edited template reminder rebuilds it from its saved font and
        /// colours. btSave_Click copies its colours and font into the reminder when the template
        /// option is checked.
        /// </summary>
        FloatWinStyleDataType _floatwinstyle;

        /// <summary>
        /// Pass null to create a reminder, or an existing item to edit that object in place.
        /// </summary>
        public ReminderSetupWin(Controls.ReminderItem _reminderitem)
        {
            // Creates the named controls, so it must run before anything below touches them.
            InitializeComponent();
            // Sets the four image sources by file name; none of them depend on the reminder.
            LoadImages();
            // The font combo lists the system font families. FontFamilyList.Text later picks one
            // by name, and the custom style builds a FontFamily from that text on save.
            FontFamilyList.ItemsSource = FontUtility.GetSystemFontFamilies();
            // Because this is set before iniReminderSetup runs, the Unchecked events that method
            // raises, the radio buttons it checks and the check boxes it sets all run their
            // handlers, which enable, show and preview the controls.
            WindowIsLoaded = true;
            // Starts empty. It is filled when a template is picked, or, for an edited reminder
            // that uses a template, from the saved values.
            _floatwinstyle = new FloatWinStyleDataType();
            // Fills the next-run text from the blank item's once time and date, before
            // iniReminderSetup has given it any values; later schedule changes overwrite the text.
            AddNextRun(CheckNextRun.RunOnce(_reminder.OnceRunAtTime, _reminder.OnceRunOnDate));

            iniReminderSetup(_reminderitem);
        }

        private void LoadImages()
        {
            // Each image comes from LoadImage._load, looked up by file name.
            imgReminder.Source = LoadImage._load("wall_clock.ico");
            imgAudios.Source = LoadImage._load("speaker_volume.png");
            imgPlay.Source = LoadImage._load("play_black.png");
            imgStopClick.Source = LoadImage._load("");
        }

        /// <summary>
        /// 初始化提醒设置窗口
        /// </summary>
        private void iniReminderSetup(ReminderItem reminderItem)
        {
            //提醒铃声
            comboAlarm.ItemsSource = App.soundList;
            // An editable combo lets the text differ from the listed sounds. btSave_Click saves
            // comboAlarm.Text as the sound name whenever the sound does not come from disk.
            comboAlarm.IsEditable = true;
            // Index 0 is only a starting choice; both the new and the edit branches below set
            // comboAlarm.Text by name.
            comboAlarm.SelectedIndex = 0;


            // The template list. Picking an entry runs StyleList_SelectionChanged, which copies
            // its colours and font into the reminder.
            StyleList.ItemsSource = FloatWinStyles.IniStyleWins();
            //提前提醒设置
            var ReminderBeforeTimeType = new List<string>();
            // Five labels are read from the application resources in this order. The same list
            // backs both the before and the after combo, and the reminder keeps the chosen label's
            // text, not its index, so an edit selects it again by setting each combo's Text.
            ReminderBeforeTimeType.Add(Application.Current.Resources["ReminderSetup.txtBeforeReminder2"].ToString());
            ReminderBeforeTimeType.Add(Application.Current.Resources["ReminderSetup.txtBeforeReminder3"].ToString());
            ReminderBeforeTimeType.Add(Application.Current.Resources["ReminderSetup.txtBeforeReminder4"].ToString());
            ReminderBeforeTimeType.Add(Application.Current.Resources["ReminderSetup.txtBeforeReminder5"].ToString());
            ReminderBeforeTimeType.Add(Application.Current.Resources["ReminderSetup.txtBeforeReminder6"].ToString());
            comBeforeTimeType.ItemsSource = ReminderBeforeTimeType;
            // The first label is the starting choice; a new reminder stores it as its before type.
            comBeforeTimeType.SelectedIndex = 0;
            //之后提醒设置
            comAfterTimeType.ItemsSource = ReminderBeforeTimeType;
            // Shares the label list with the before combo; its first entry becomes a new
            // reminder's after type.
            comAfterTimeType.SelectedIndex = 0;
            //重复提醒
            var ReminderAfterRepeatType = new List<string>();
            // The first entry is a resource text, followed by the numbers 1 to 99 as strings, 100
            // entries in all. The reminder stores the chosen text, so picking the fourth entry
            // stores "3".
            ReminderAfterRepeatType.Add(Application.Current.Resources["ReminderSetup.txtRepeatReminder1"].ToString());
            for (int i = 1; i <= 99; i++)
                ReminderAfterRepeatType.Add(i.ToString());
            comReminderAfterRepeatType.ItemsSource = ReminderAfterRepeatType;
            comReminderAfterRepeatType.SelectedIndex = 0;
            //显示的时间格式
            var TimeFormatList = new List<string>();
            // Six display formats come from the resources. The reminder stores the chosen text
            // itself, and an edit selects it again through comTimeFormat.Text.
            TimeFormatList.Add(Application.Current.Resources["ReminderSetup.TimeFormat1"].ToString());
            TimeFormatList.Add(Application.Current.Resources["ReminderSetup.TimeFormat2"].ToString());
            TimeFormatList.Add(Application.Current.Resources["ReminderSetup.TimeFormat3"].ToString());
            TimeFormatList.Add(Application.Current.Resources["ReminderSetup.TimeFormat4"].ToString());
            TimeFormatList.Add(Application.Current.Resources["ReminderSetup.TimeFormat5"].ToString());
            TimeFormatList.Add(Application.Current.Resources["ReminderSetup.TimeFormat6"].ToString());
            comTimeFormat.ItemsSource = TimeFormatList;
            comTimeFormat.SelectedIndex = 0;

            // RaiseEvent runs the Unchecked handlers without changing IsChecked. The before and
            // after settings therefore start disabled even if the boxes are already unchecked,
            // where setting them to false would raise nothing. An edit whose flags are true then
            // checks the boxes, and that enables the settings again.
            chkBefore.RaiseEvent(new RoutedEventArgs(CheckBox.UncheckedEvent));
            chkAfter.RaiseEvent(new RoutedEventArgs(CheckBox.UncheckedEvent));

            // A null item means a new reminder, and every field gets a default. Otherwise the
            // saved fields are pushed into the controls.
            if (reminderItem == null)
            {
                IsEditMode = false;

                // The default name is the resource text plus one more than the number of reminders
                // in App.Reminders; with two reminders already there, the suffix is 3.
                txtID.Text = Application.Current.Resources["ReminderSetup.Reminder"].ToString() + (App.Reminders.Count + 1).ToString();
                // The same sound name as AlarmSoundFile further down, so the combo and the stored
                // sound start out matching.
                comboAlarm.Text = "alarm_clock_1";
                // The pickers show the same colours and font as the defaults stored further down,
                // so switching to the custom style starts from the same look.
                ColorPicker_bg.SelectedColor = Colors.LightGray;
                ColorPicker_font.SelectedColor = Colors.Black;
                FontFamilyList.Text = "Segoe UI";

                // _name is the key btSave_Click matches on when an edited item goes back into
                // App.Reminders. It is the creation time down to ten-thousandths of a second, as
                // 18 digits, and this window never changes it afterwards.
                _reminder._name = DateTime.Now.ToString("yyyyMMddHHmmssffff");
                // Copies the default name just put in txtID; save overwrites it with whatever the
                // box holds at that point.
                _reminder.ClockName = txtID.Text;
                // comTimeFormat already has index 0 selected, so this stores the first format's
                // text.
                _reminder.TimeFormat = comTimeFormat.Text;

                // Both show options start on, in the item and in their check boxes alike.
                _reminder.ShowIDName = true;
                _reminder.ShowTimeCaption = true;
                chkShowID.IsChecked = true;
                chkShowTimeCaption.IsChecked = true;
                _reminder.StopCountingOnZero = false;

                // Every count field starts at zero, and the status starts at Stop.
                _reminder.Years = 0;
                _reminder.Months = 0;
                _reminder.Days = 0;
                _reminder.Hours = 0;
                _reminder.Minutes = 0;
                _reminder.Seconds = 0;
                _reminder.reminderStatus = ReminderStatus.Stop;

                // Message and sound start on. btSave_Click reads both back from their check boxes
                // anyway.
                _reminder.ShowMessage = true;
                _reminder.EnableSound = true;
                chkShowMessage.IsChecked = true;
                chkEnableSound.IsChecked = true;

                _reminder.EnableActions = false;

                // Once is the default run type, which matches the preview the constructor made
                // from the once fields.
                _reminder.reminderRunType = ReminderRunType.Once;

                // The once time and date come from the control's current values. Both are stored
                // as strings in the current culture's long-time and short-date forms and are read
                // back with Convert.ToDateTime in the same culture.
                _reminder.OnceRunAtTime = onceSelect.RunAtTime.ToLongTimeString();
                _reminder.OnceRunOnDate = onceSelect.RunOnDate.ToShortDateString();
                _reminder.StopCountingOnZero = false;

                // Each repeating schedule starts with an interval of 1: every minute, hour, day,
                // week, month or year.
                _reminder.MinutelyEveryMinutes = 1;

                // Hourly starts at 1 hour, 0 minutes and 0 seconds.
                _reminder.HourlyEveryHour = 1;
                _reminder.HourlyEveryMinute = 0;
                _reminder.HourlyEverySecond = 0;

                _reminder.DailyEveryDays = 1;
                // The daily, weekly, monthly and yearly times are also taken from their controls'
                // current values, as long-time strings.
                _reminder.DailyAtTime = dailySelect.DailyAtTime.ToLongTimeString();

                _reminder.WeeklyEveryWeeks = 1;
                _reminder.WeeklyAtTime = weeklySelect.WeeklyAtTime.ToLongTimeString();
                // The weekly schedule starts with the day the control has checked (Sunday), as
                // "SundayToggle"..."SaturdayToggle" like its toggles; btSave_Click puts Monday back
                // if the list is emptied.
                _reminder.WeeklyWeekDays = weeklySelect.WeeklyWeekDays;

                _reminder.MonthlyEveryMonths = 1;
                _reminder.MonthlyAtTime = monthlySelect.MonthlyAtTime.ToLongTimeString();
                // Day of month and date type are the strings the monthly control currently shows.
                _reminder.OnDateOfMonth = monthlySelect.OnDateOfMonth;
                _reminder.MonthlyDateType = monthlySelect.MonthlyDateType;

                _reminder.YearlyEveryYears = 1;
                _reminder.YearlyAtTime = annuallySelect.YearlyAtTime.ToLongTimeString();
                // Day of year and the month list are likewise the strings the yearly control
                // currently shows.
                _reminder.OnDateOfYear = annuallySelect.OnDateOfYear;
                _reminder.YearlyMonthlyList = annuallySelect.YearlyMonthlyList;

                // StartAfterTimeType starts as SpecificTime at the time and date set below (now),
                // the first entry most schedule controls show and a type every schedule in
                // CheckNextRun knows. The controls report their first entry before this window
                // listens, so an untouched combo never changes it.
                _reminder.StartAfterTimeType = Application.Current.Resources["SpecificTime"].ToString();
                // The start time and date are the moment the window opens, as long-time and
                // short-date strings.
                _reminder.StartAfterTime = DateTime.Now.ToLongTimeString();
                _reminder.StartAfterDate = DateTime.Now.ToShortDateString();

                // There is no click time yet, so every next-run preview in this window uses
                // DateTime.Now in its place.
                _reminder.StartClickTime = string.Empty;

                // The message texts start empty. The before and after messages are set only
                // through their own setup windows.
                _reminder.strShowMessage = string.Empty;
                _reminder.BeforeMessage = string.Empty;
                _reminder.AfterMessage = string.Empty;
                // Before and after reminders start off. Their types are the combos' first labels
                // and their times are the time boxes' current values; the Unchecked events raised
                // above have already disabled those controls.
                _reminder.ReminderBefore = false;
                _reminder.ReminderBeforeTimeType = (string)comBeforeTimeType.SelectedItem;
                _reminder.ReminderBeforeTime = this.beforeTime.Value.Value;
                // Cleared, so the before reminder counts as not yet given.
                _reminder.AlreadyReminderBefore = false;
                _reminder.ReminderAfter = false;
                _reminder.ReminderAfterTimeType = (string)comAfterTimeType.SelectedItem;
                _reminder.ReminderAfterTime = this.afterTime.Value.Value;
                // The first repeat entry, which is the resource text rather than a number.
                _reminder.ReminderAfterRepeatTime = (string)comReminderAfterRepeatType.SelectedItem;
                // The sound is not from disk; it is the built-in name shown in comboAlarm.
                _reminder.AlarmSoundFromHardDrive = false;
                _reminder.AlarmSoundFile = "alarm_clock_1";

                // Colours and font match the pickers above, and the template style is the starting
                // mode.
                _reminder.PanelColor = Colors.LightGray;
                _reminder.Fontcolor = Colors.Black;
                _reminder.Fontfamily = new System.Windows.Media.FontFamily("Segoe UI");
                _reminder.SelectStyle = SelectStyleType.SelectFromTemplate;
                _reminder.CloseFloatWin = true;
                // The float window starts at position 0, 0 with a size of 285 by 91 and is flagged
                // to stay on top.
                _reminder.FloatWinLeft = 0;
                _reminder.FloatWinTop = 0;
                _reminder.FloatWinWidth = 285;
                _reminder.FloatWinHeight = 91;
                _reminder.FloatWinOpacity = 10;
                _reminder.FloatWinStayOnTop = true;

                // No action is set, and Apps is an empty list rather than null, so
                // ShowActionsEditor hands the actions window a list.
                _reminder.ActionType = string.Empty;
                _reminder.ShutdownPCType = string.Empty;
                _reminder.Apps = new List<AppDataType>();

                // The opacity a new reminder keeps is 8, the value assigned last.
                _reminder.FloatWinOpacity = 8;
            }
            else
            {
                IsEditMode = true;
                // From here the window works on the caller's own object. btSave_Click puts that
                // same object back in the slot whose _name matches.
                _reminder = reminderItem;

                // Cleared on each edit, which is the same starting state a new reminder gets.
                _reminder.AlreadyReminderBefore = false;

                // The name box shows the saved name; save writes back whatever the box holds at
                // that point.
                txtID.Text = _reminder.ClockName;

                // Checking the radio button first runs its Checked handler, which shows that
                // schedule's control, sets the run type and previews from the stored fields. The
                // control values set after it then update the item and the preview through the
                // control's change handlers below.
                switch (_reminder.reminderRunType)
                {
                    case ReminderRunType.Once:
                        rOnce.IsChecked = true;
                        // A stored time string parses to today's date at that time, and the date
                        // string parses to that date at midnight.
                        onceSelect.RunAtTime = Convert.ToDateTime(_reminder.OnceRunAtTime);
                        onceSelect.RunOnDate = Convert.ToDateTime(_reminder.OnceRunOnDate);
                        onceSelect.StopCountingOnZero = _reminder.StopCountingOnZero;
                        break;
                    case ReminderRunType.Minutely:
                        rMinutely.IsChecked = true;
                        // The type goes first: the control snaps the minutes against the type it
                        // shows, and its events write the snapped values back to the reminder.
                        minutelySelect.StartAfterTimeType = _reminder.StartAfterTimeType;
                        minutelySelect.EveryMinute = _reminder.MinutelyEveryMinutes;
                        // Start time and date are parsed back from their strings in the same way
                        // for every repeating schedule.
                        minutelySelect.Startattime = Convert.ToDateTime(_reminder.StartAfterTime);
                        minutelySelect.Startatdate = Convert.ToDateTime(_reminder.StartAfterDate);
                        break;
                    case ReminderRunType.Hourly:
                        rHourly.IsChecked = true;
                        // Setting a zero hour first makes the control raise its seconds to 10, and
                        // that event writes 10 to the reminder, so the saved seconds are kept here.
                        int _hourlyeverysecond = _reminder.HourlyEverySecond;
                        hourlySelect.HourlyEveryHour = _reminder.HourlyEveryHour;
                        hourlySelect.HourlyEveryMinute = _reminder.HourlyEveryMinute;
                        // Puts back the seconds that were saved before the hour was set.
                        hourlySelect.HourlyEverySecond = _hourlyeverysecond;

                        // For hourly, the start type is set after the intervals, not before them
                        // as in the minutely case.
                        hourlySelect.StartAfterTimeType = _reminder.StartAfterTimeType;
                        hourlySelect.Startattime = Convert.ToDateTime(_reminder.StartAfterTime);
                        hourlySelect.Startatdate = Convert.ToDateTime(_reminder.StartAfterDate);
                        break;
                    case ReminderRunType.Daily:
                        rDaily.IsChecked = true;
                        // Seven or more days make the control step its start type up, and that
                        // event writes the new type to the reminder, so the saved type is kept here.
                        string _dailystartaftertimetype = _reminder.StartAfterTimeType;
                        // The day interval and time go in first, and the start type saved above is
                        // restored after them.
                        dailySelect.DailyEveryDay = _reminder.DailyEveryDays;
                        dailySelect.DailyAtTime = Convert.ToDateTime(_reminder.DailyAtTime);

                        dailySelect.StartAfterTimeType = _dailystartaftertimetype;
                        dailySelect.Startattime = Convert.ToDateTime(_reminder.StartAfterTime);
                        dailySelect.Startatdate = Convert.ToDateTime(_reminder.StartAfterDate);
                        break;
                    case ReminderRunType.Weekly:
                        rWeekly.IsChecked = true;

                        // Weekly sets the interval, the time and the checked days, then the start
                        // type, then the start time and date; the monthly and yearly cases follow
                        // the same order.
                        weeklySelect.WeeklyEveryWeek = _reminder.WeeklyEveryWeeks;
                        weeklySelect.WeeklyAtTime = Convert.ToDateTime(_reminder.WeeklyAtTime);
                        // The list holds toggle names in the same form the control's toggles use,
                        // for example MondayToggle.
                        weeklySelect.WeeklyWeekDays = _reminder.WeeklyWeekDays;

                        weeklySelect.StartAfterTimeType = _reminder.StartAfterTimeType;
                        weeklySelect.Startattime = Convert.ToDateTime(_reminder.StartAfterTime);
                        weeklySelect.Startatdate = Convert.ToDateTime(_reminder.StartAfterDate);
                        break;
                    case ReminderRunType.Monthly:
                        rMonthly.IsChecked = true;

                        monthlySelect.MonthlyEveryMonth = _reminder.MonthlyEveryMonths;
                        monthlySelect.MonthlyAtTime = Convert.ToDateTime(_reminder.MonthlyAtTime);
                        // Day and date type are restored as the combo strings they were saved as.
                        monthlySelect.OnDateOfMonth = _reminder.OnDateOfMonth;
                        monthlySelect.MonthlyDateType = _reminder.MonthlyDateType;

                        monthlySelect.StartAfterTimeType = _reminder.StartAfterTimeType;
                        monthlySelect.Startattime = Convert.ToDateTime(_reminder.StartAfterTime);
                        monthlySelect.Startatdate = Convert.ToDateTime(_reminder.StartAfterDate);
                        break;
                    case ReminderRunType.Annually:
                        rAnnually.IsChecked = true;
                        annuallySelect.YearlyEveryYear = _reminder.YearlyEveryYears;
                        annuallySelect.YearlyAtTime = Convert.ToDateTime(_reminder.YearlyAtTime);
                        annuallySelect.OnDateOfYear = _reminder.OnDateOfYear;
                        // The month list is restored as a single combo string.
                        annuallySelect.YearlyMonthlyList = _reminder.YearlyMonthlyList;

                        annuallySelect.StartAfterTimeType = _reminder.StartAfterTimeType;
                        annuallySelect.Startattime = Convert.ToDateTime(_reminder.StartAfterTime);
                        annuallySelect.Startatdate = Convert.ToDateTime(_reminder.StartAfterDate);
                        break;
                }

                // Setting IsChecked to true raises Checked and enables the before controls; false
                // leaves them disabled by the Unchecked event raised earlier.
                chkBefore.IsChecked = _reminder.ReminderBefore;
                // Restores the stored time; the box's change handler then writes it back to the
                // same item.
                beforeTime.Value = _reminder.ReminderBeforeTime;
                // Setting Text selects the label with that text, which matches how the label was
                // stored.
                comBeforeTimeType.Text = _reminder.ReminderBeforeTimeType;

                // The after settings are restored the same way, together with the repeat text.
                chkAfter.IsChecked = _reminder.ReminderAfter;
                afterTime.Value = _reminder.ReminderAfterTime;
                comAfterTimeType.Text = _reminder.ReminderAfterTimeType;
                comReminderAfterRepeatType.Text = _reminder.ReminderAfterRepeatTime;

                // Message flag and text; save reads the message back from txtMessage.
                chkShowMessage.IsChecked = _reminder.ShowMessage;
                txtMessage.Text = _reminder.strShowMessage;

                chkEnableSound.IsChecked = _reminder.EnableSound;
                // A sound from disk is kept in AlarmSoundFile as a path. The combo lists only
                // built-in names, so it is cleared instead of showing the path.
                if (_reminder.AlarmSoundFromHardDrive)
                {
                   comboAlarm.Text= "";
                }
                else
                {
                    comboAlarm.Text = _reminder.AlarmSoundFile;
                }

                // The actions link shows the saved action text, or a prompt resource when no
                // action is set.
                chkEnableActions.IsChecked = _reminder.EnableActions;
                if (!string.IsNullOrEmpty(_reminder.ActionType))
                {
                    AddHyperlinkText(_reminder.ActionType);
                }
                else
                {
                    AddHyperlinkText(Application.Current.Resources["ReminderSetup.EditActionForReminder2"].ToString());
                }

                // The time format and the show options go back into their controls; save reads the
                // show options from the boxes.
                comTimeFormat.Text = _reminder.TimeFormat;
                chkShowID.IsChecked = _reminder.ShowIDName;
                chkShowTimeCaption.IsChecked = _reminder.ShowTimeCaption;

                //计时器显示样式   
                switch (_reminder.SelectStyle)
                {
                    // A template style is rebuilt as a style object from the saved font and
                    // colours, named after the font, and offered to StyleList as its selection.
                    // _floatwinstyle now holds those values, so saving without picking another
                    // template keeps them.
                    case SelectStyleType.SelectFromTemplate:
                        SelectFromStyle.IsChecked = true;
                        _floatwinstyle.StyleName = _reminder.Fontfamily.ToString();
                        _floatwinstyle.Fontfamily = _reminder.Fontfamily;
                        _floatwinstyle.Fontcolor = new SolidColorBrush(_reminder.Fontcolor);
                        _floatwinstyle.PanelColor = new SolidColorBrush(_reminder.PanelColor);
                        StyleList.SelectedItem = _floatwinstyle;
                        // The custom pickers get the saved values too, so switching to custom
                        // starts from the current look.
                        ColorPicker_bg.SelectedColor = _reminder.PanelColor;
                        ColorPicker_font.SelectedColor = _reminder.Fontcolor;
                        FontFamilyList.Text = _reminder.Fontfamily.ToString();
                        break;
                    // With a custom style only the pickers and the font box are filled, and
                    // _floatwinstyle stays as created.
                    case SelectStyleType.SelectFromCustom:
                        SelectFromCustom.IsChecked = true;
                        ColorPicker_bg.SelectedColor = _reminder.PanelColor;
                        ColorPicker_font.SelectedColor = _reminder.Fontcolor;
                        FontFamilyList.Text = _reminder.Fontfamily.ToString();
                        break;
                }
            }
        }

        /// <summary>
        /// Holding the left button anywhere on the window and dragging moves the window.
        /// </summary>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        /// <summary>
        /// Closes the window; nothing is added to or replaced in App.Reminders.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Checks the name, copies into the reminder the state the change handlers have not already
        /// written, stores the reminder in App.Reminders, then notifies listeners and closes.
        /// </summary>
        private void btSave_Click(object sender, RoutedEventArgs e)
        {
            // An empty name saves nothing: focus moves to the name box and the window stays open.
            if (string.IsNullOrEmpty(txtID.Text))
            {
                txtID.Focus();
                return;
            }

            _reminder.ClockName = txtID.Text;

            // The casts read each check box's IsChecked as a plain bool.
            _reminder.ReminderBefore = (bool)chkBefore.IsChecked;
            _reminder.ReminderAfter = (bool)chkAfter.IsChecked;

            _reminder.ShowMessage = (bool)chkShowMessage.IsChecked;
            _reminder.strShowMessage = txtMessage.Text;

            // The sound and action switches come from the boxes, which overrides anything the
            // unchecked handler wrote earlier.
            _reminder.EnableSound = (bool)chkEnableSound.IsChecked;

            _reminder.EnableActions = (bool)chkEnableActions.IsChecked;

            _reminder.ShowIDName = (bool)chkShowID.IsChecked;
            _reminder.ShowTimeCaption = (bool)chkShowTimeCaption.IsChecked;

            // An empty day list is replaced by Monday alone, written in the toggle-name form.
            if (_reminder.WeeklyWeekDays.Count == 0)
            {
                _reminder.WeeklyWeekDays = new List<string> { "MondayToggle" };
            }

            // The sound name is taken from the combo text only for a built-in sound; a disk sound
            // keeps the path chosen in the file dialog.
            if (!_reminder.AlarmSoundFromHardDrive)
            {
                _reminder.AlarmSoundFile = comboAlarm.Text;
            }

            // Template mode copies the colours and font from _floatwinstyle. Custom mode builds
            // them from the pickers and from the font name in FontFamilyList. With neither option
            // checked, the style fields stay as they are.
            if ((bool)SelectFromStyle.IsChecked)
            {
                _reminder.PanelColor = _floatwinstyle.PanelColor.Color;
                _reminder.Fontcolor = _floatwinstyle.Fontcolor.Color;
                _reminder.Fontfamily = _floatwinstyle.Fontfamily;
                _reminder.SelectStyle = SelectStyleType.SelectFromTemplate;
            }
            else
            {
                if ((bool)SelectFromCustom.IsChecked)
                {
                    _reminder.PanelColor = ColorPicker_bg.SelectedColor;
                    _reminder.Fontcolor = ColorPicker_font.SelectedColor;
                    _reminder.Fontfamily = new FontFamily(FontFamilyList.Text);
                    _reminder.SelectStyle = SelectStyleType.SelectFromCustom;
                }
            }

            // An edit replaces the entry with the same _name at its own index, so the list order
            // does not change. A new reminder is added at the end.
            if (IsEditMode)
            {
                // The first match by _name ends the search.
                for (int i = 0; i < App.Reminders.Count; i++)
                {
                    if (App.Reminders[i]._name == _reminder._name)
                    {
                        App.Reminders.RemoveAt(i);
                        App.Reminders.Insert(i, _reminder);
                        break;
                    }
                }
            }
            else
            {
                App.Reminders.Add(_reminder);
            }


            ReminderSetupSaved();
            this.Close();
        }

        private void btExit_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Shows the once control, makes Once the run type and previews from the stored once time
        /// and date.
        /// </summary>
        private void rOnce_Checked(object sender, RoutedEventArgs e)
        {
            if (WindowIsLoaded)
            {
                onceSelect.Refresh();
                onceSelect.Visibility = Visibility.Visible;
                _reminder.reminderRunType = ReminderRunType.Once;
                AddNextRun(CheckNextRun.RunOnce(_reminder.OnceRunAtTime, _reminder.OnceRunOnDate));
            }
        }

        /// <summary>
        /// The run-type handlers below follow one pattern: refresh and show their control, set the
        /// run type, then preview from the item's stored fields for that schedule.
        /// </summary>
        private void rMinutely_Checked(object sender, RoutedEventArgs e)
        {
            if (WindowIsLoaded)
            {
                minutelySelect.Refresh();
                minutelySelect.Visibility = Visibility.Visible;
                _reminder.reminderRunType = ReminderRunType.Minutely;

                // The preview counts from the stored click time when the item has one, and from
                // now otherwise; every schedule handler chooses the click time the same way.
                DateTime _startclick = new DateTime();
                if (!string.IsNullOrEmpty(_reminder.StartClickTime))
                    _startclick = Convert.ToDateTime(_reminder.StartClickTime);
                else
                    _startclick = DateTime.Now;

                // The minutely preview uses the stored start type, the interval and the start time
                // and date.
                AddNextRun(CheckNextRun.RunMinutely(_reminder.StartAfterTimeType, _reminder.MinutelyEveryMinutes, _reminder.StartAfterTime, _reminder.StartAfterDate, _startclick));
            }
        }

        private void rHourly_Checked(object sender, RoutedEventArgs e)
        {
            if (WindowIsLoaded)
            {
                hourlySelect.Refresh();
                hourlySelect.Visibility = Visibility.Visible;
                _reminder.reminderRunType = ReminderRunType.Hourly;

                DateTime _startclick = new DateTime();
                if (!string.IsNullOrEmpty(_reminder.StartClickTime))
                    _startclick = Convert.ToDateTime(_reminder.StartClickTime);
                else
                    _startclick = DateTime.Now;

                // The hourly preview passes hours, minutes and seconds separately, along with the
                // same start fields.
                AddNextRun(CheckNextRun.RunHourly(_reminder.StartAfterTimeType, _reminder.HourlyEveryHour, _reminder.HourlyEveryMinute, _reminder.HourlyEverySecond, _reminder.StartAfterTime, _reminder.StartAfterDate, _startclick));
            }
        }

        private void rDaily_Checked(object sender, RoutedEventArgs e)
        {
            if (WindowIsLoaded)
            {
                dailySelect.Refresh();
                dailySelect.Visibility = Visibility.Visible;
                _reminder.reminderRunType = ReminderRunType.Daily;
                DateTime _startclick = new DateTime();
                if (!string.IsNullOrEmpty(_reminder.StartClickTime))
                    _startclick = Convert.ToDateTime(_reminder.StartClickTime);
                else
                    _startclick = DateTime.Now;
                // The daily preview also passes the time of day.
                AddNextRun(CheckNextRun.RunDaily(_reminder.StartAfterTimeType, _reminder.DailyEveryDays, _reminder.DailyAtTime, _reminder.StartAfterTime, _reminder.StartAfterDate, _startclick));
            }
        }

        private void rWeekly_Checked(object sender, RoutedEventArgs e)
        {
            if (WindowIsLoaded)
            {
                weeklySelect.Refresh();
                weeklySelect.Visibility = Visibility.Visible;
                _reminder.reminderRunType = ReminderRunType.Weekly;

                DateTime _startclick = new DateTime();
                if (!string.IsNullOrEmpty(_reminder.StartClickTime))
                    _startclick = Convert.ToDateTime(_reminder.StartClickTime);
                else
                    _startclick = DateTime.Now;

                // The weekly preview also passes the time and the list of checked day toggles.
                AddNextRun(CheckNextRun.RunWeekly(_reminder.StartAfterTimeType, _reminder.WeeklyEveryWeeks, _reminder.WeeklyAtTime, _reminder.WeeklyWeekDays, _reminder.StartAfterTime, _reminder.StartAfterDate, _startclick));
            }
        }

        private void rMonthly_Checked(object sender, RoutedEventArgs e)
        {
            if (WindowIsLoaded)
            {
                monthlySelect.Refresh();
                monthlySelect.Visibility = Visibility.Visible;
                _reminder.reminderRunType = ReminderRunType.Monthly;

                DateTime _startclick = new DateTime();
                if (!string.IsNullOrEmpty(_reminder.StartClickTime))
                    _startclick = Convert.ToDateTime(_reminder.StartClickTime);
                else
                    _startclick = DateTime.Now;

                // The monthly preview also passes the day of month and the date type.
                AddNextRun(CheckNextRun.RunMonthly(_reminder.StartAfterTimeType, _reminder.MonthlyEveryMonths, _reminder.MonthlyAtTime, _reminder.OnDateOfMonth, _reminder.MonthlyDateType, _reminder.StartAfterTime, _reminder.StartAfterDate,_startclick));
            }
        }

        private void rAnnually_Checked(object sender, RoutedEventArgs e)
        {
            if (WindowIsLoaded)
            {
                annuallySelect.Refresh();
                annuallySelect.Visibility = Visibility.Visible;
                _reminder.reminderRunType = ReminderRunType.Annually;

                DateTime _startclick = new DateTime();
                if (!string.IsNullOrEmpty(_reminder.StartClickTime))
                    _startclick = Convert.ToDateTime(_reminder.StartClickTime);
                else
                    _startclick = DateTime.Now;

                // The Annually button maps to the yearly run type and CheckNextRun.RunYearly.
                AddNextRun(CheckNextRun.RunYearly(_reminder.StartAfterTimeType, _reminder.YearlyEveryYears, _reminder.YearlyAtTime, _reminder.OnDateOfYear, _reminder.YearlyMonthlyList, _reminder.StartAfterTime, _reminder.StartAfterDate, _startclick));
            }
        }

        /// <summary>
        /// When this run type is unchecked its control is hidden; the Checked handler of the newly
        /// chosen type shows its own control.
        /// </summary>
        private void rOnce_Unchecked(object sender, RoutedEventArgs e)
        {
            if (WindowIsLoaded)
            {
                onceSelect.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Hides the minutely control once another type is chosen.
        /// </summary>
        private void rMinutely_Unchecked(object sender, RoutedEventArgs e)
        {
            if (WindowIsLoaded)
            {
                minutelySelect.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Hides the hourly control once another type is chosen.
        /// </summary>
        private void rHourly_Unchecked(object sender, RoutedEventArgs e)
        {
            if (WindowIsLoaded)
            {
                hourlySelect.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Hides the daily control once another type is chosen.
        /// </summary>
        private void rDaily_Unchecked(object sender, RoutedEventArgs e)
        {
            if (WindowIsLoaded)
            {
                dailySelect.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Hides the weekly control once another type is chosen.
        /// </summary>
        private void rWeekly_Unchecked(object sender, RoutedEventArgs e)
        {
            if (WindowIsLoaded)
            {
                weeklySelect.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Hides the monthly control once another type is chosen.
        /// </summary>
        private void rMonthly_Unchecked(object sender, RoutedEventArgs e)
        {
            if (WindowIsLoaded)
            {
                monthlySelect.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Hides the yearly control once another type is chosen.
        /// </summary>
        private void rAnnually_Unchecked(object sender, RoutedEventArgs e)
        {
            if (WindowIsLoaded)
            {
                annuallySelect.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Opens the message editor with the current before message. The editor is modeless, and
        /// its SubstituteMsg is copied back into the item whenever it closes.
        /// </summary>
        private void btSetBeforeMessage_Click(object sender, RoutedEventArgs e)
        {
            ReminderSubstituteMsgSetup rsMs = new ReminderSubstituteMsgSetup();
            rsMs.SubstituteMsg = _reminder.BeforeMessage;
            rsMs.Closed += (s, ee) =>
            {
                _reminder.BeforeMessage = rsMs.SubstituteMsg;
            };
            // Owned by this window, so it stays in front of it and closes with it.
            rsMs.Owner = this;
            rsMs.Show();
        }

        /// <summary>
        /// Works the same as the before message, but for the after message.
        /// </summary>
        private void btSetAfterMessage_Click(object sender, RoutedEventArgs e)
        {
            ReminderSubstituteMsgSetup rsMs = new ReminderSubstituteMsgSetup();
            rsMs.SubstituteMsg = _reminder.AfterMessage;
            rsMs.Closed += (s, ee) =>
            {
                _reminder.AfterMessage = rsMs.SubstituteMsg;
            };
            rsMs.Owner = this;
            rsMs.Show();
        }

        /// <summary>
        /// Unchecking disables the before time, its type and its message button; their values stay
        /// in the item.
        /// </summary>
        private void chkBefore_Unchecked(object sender, RoutedEventArgs e)
        {
            if (WindowIsLoaded)
            {
                beforeTime.IsEnabled = false;
                comBeforeTimeType.IsEnabled = false;
                btSetBeforeMessage.IsEnabled = false;
            }
        }

        private void chkBefore_Checked(object sender, RoutedEventArgs e)
        {
            if (WindowIsLoaded)
            {
                beforeTime.IsEnabled = true;
                comBeforeTimeType.IsEnabled = true;
                btSetBeforeMessage.IsEnabled = true;
            }
        }

        /// <summary>
        /// The after settings also include the repeat combo.
        /// </summary>
        private void chkAfter_Unchecked(object sender, RoutedEventArgs e)
        {
            if (WindowIsLoaded)
            {
                afterTime.IsEnabled = false;
                comAfterTimeType.IsEnabled = false;
                comReminderAfterRepeatType.IsEnabled = false;
                btSetAfterMessage.IsEnabled = false;
            }
        }

        private void chkAfter_Checked(object sender, RoutedEventArgs e)
        {
            if (WindowIsLoaded)
            {
                afterTime.IsEnabled = true;
                comAfterTimeType.IsEnabled = true;
                comReminderAfterRepeatType.IsEnabled = true;
                btSetAfterMessage.IsEnabled = true;
            }
        }

        private void chkShowMessage_Checked(object sender, RoutedEventArgs e)
        {
            if (WindowIsLoaded)
            {
                // The message box is editable only while the message is on.
                txtMessage.IsEnabled = true;
            }
        }

        private void chkShowMessage_UnChecked(object sender, RoutedEventArgs e)
        {
            if (WindowIsLoaded)
            {
                txtMessage.IsEnabled = false;
            }
        }

        /// <summary>
        /// Enables the sound combo and the three sound buttons; EnableSound itself is written on
        /// save.
        /// </summary>
        private void chkEnableSound_Checked(object sender, RoutedEventArgs e)
        {
            if (WindowIsLoaded)
            {
                comboAlarm.IsEnabled = true;
                btAlarmFolderOpen.IsEnabled = true;
                btAlarmTrialOpen.IsEnabled = true;
                btAlarmStop.IsEnabled = true;
            }
        }

        /// <summary>
        /// Turning sound off also sets EnableSound to false at once, before save.
        /// </summary>
        private void chkEnableSound_Unchecked(object sender, RoutedEventArgs e)
        {
            if (WindowIsLoaded)
            {
                _reminder.EnableSound = false;
                comboAlarm.IsEnabled = false;
                btAlarmFolderOpen.IsEnabled = false;
                btAlarmTrialOpen.IsEnabled = false;
                btAlarmStop.IsEnabled = false;
            }
        }

        /// <summary>
        /// Checking actions sets the link text to the saved action text, or to a prompt resource
        /// when no action is set; this prompt is a different resource from the one shown when an
        /// edit opens.
        /// </summary>
        private void chkEnableActions_Checked(object sender, RoutedEventArgs e)
        {
            if (WindowIsLoaded)
            {
                if (!string.IsNullOrEmpty(_reminder.ActionType))
                {
                    AddHyperlinkText(_reminder.ActionType);
                }
                else
                {
                    AddHyperlinkText(Application.Current.Resources["ReminderSetup.EditActionForReminder1"].ToString());
                }
            }
        }

        //打开操作设置窗口
        void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            // Both link handlers open the same editor.
            ShowActionsEditor();
        }

        /// <summary>
        /// Opens the actions window with the item's current action, shutdown type and app list. The
        /// item changes only when that window raises ActionsDataSaved; the three values are then
        /// copied back and the link shows the new action text.
        /// </summary>
        void ShowActionsEditor()
        {
            ActionsSetupWin asw = new ActionsSetupWin();
            asw.ActionType = _reminder.ActionType;
            asw.ShutdownPCType = _reminder.ShutdownPCType;
            asw.Apps = _reminder.Apps;
            asw.ActionsDataSaved += () =>
            {
                string strShowActions = asw.ActionType;
                this.AddHyperlinkText(strShowActions);
                this._reminder.ActionType = strShowActions;
                this._reminder.ShutdownPCType = asw.ShutdownPCType;
                this._reminder.Apps = asw.Apps;
            };
            // Topmost keeps the editor above all windows, and Show leaves this window usable while
            // the editor is open.
            asw.Topmost = true;
            asw.Show();
        }

        private void btAlarmFolderOpen_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.DefaultExt = "wav";
            // One filter entry: the description before the bar, then the four extensions separated
            // by semicolons.
            openFileDialog.Filter = "Audio files(.wav,.mp3,.wma,.m4a)|*.wav;*.mp3;*.wma;*.m4a";
            // ShowDialog returns true only when a file was chosen. Only then is the path stored and
            // the source switched to disk; a cancelled dialog leaves the sound as it was.
            Nullable<bool> result = openFileDialog.ShowDialog();
            if (result == true)
            {
                _reminder.AlarmSoundFile = openFileDialog.FileName;
                _reminder.AlarmSoundFromHardDrive = true;
                // The combo holds only built-in names, so it is cleared; the path is kept in
                // AlarmSoundFile.
                comboAlarm.Text = "";
            }
        }

        /// <summary>
        /// Plays the sound that save would store: the combo's built-in name, or the disk file when
        /// the source is disk. An empty name or path plays nothing.
        /// </summary>
        private void btAlarmTrialPlay_Click(object sender, RoutedEventArgs e)
        {
            if (!_reminder.AlarmSoundFromHardDrive)
            {
                if (!string.IsNullOrEmpty(comboAlarm.Text))
                {
                    MediaPlay.SoundPlay(comboAlarm.Text);
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(_reminder.AlarmSoundFile))
                {
                    MediaPlay.SoundPlayFromHardDrive(_reminder.AlarmSoundFile);
                }
            }
        }

        /// <summary>
        /// Stops through whichever player matches the current source flag.
        /// </summary>
        private void btAlarmStop_Click(object sender, RoutedEventArgs e)
        {
            if (!_reminder.AlarmSoundFromHardDrive)
            {
                MediaPlay.StopSound();
            }
            else
            {
                MediaPlay.StopSoundFromHardDrive();
            }
        }

        /// <summary>
        /// Pressing on the combo switches the source back to the built-in list before the combo
        /// handles the click, so the next save and preview use comboAlarm.Text.
        /// </summary>
        private void comAlarmSound_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _reminder.AlarmSoundFromHardDrive = false;
        }
        /// <summary>
        /// The selected-action link opens the same editor as the other link.
        /// </summary>
        private void HyperlinkSelectedAction_Click(object sender, RoutedEventArgs e)
        {
            ShowActionsEditor();
        }
        /// <summary>
        /// Replaces the link's content with a single run of text.
        /// </summary>
        private void AddHyperlinkText(string strText)
        {
            HyperlinkSelectedAction.Inlines.Clear();
            HyperlinkSelectedAction.Inlines.Add(strText);
        }

        /// <summary>
        /// Stores the chosen format's text, the same form an edit restores through
        /// comTimeFormat.Text.
        /// </summary>
        private void comTimeFormat_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _reminder.TimeFormat = (string)comTimeFormat.SelectedItem;
        }

        /// <summary>
        /// Picking a template copies its colours and font into the item at once and marks the style
        /// as template; AddedItems[0] is the newly selected style.
        /// </summary>
        private void StyleList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _floatwinstyle = e.AddedItems[0] as FloatWinStyleDataType;
            _reminder.PanelColor = _floatwinstyle.PanelColor.Color;
            _reminder.Fontcolor = _floatwinstyle.Fontcolor.Color;
            _reminder.Fontfamily = _floatwinstyle.Fontfamily;
            _reminder.SelectStyle = SelectStyleType.SelectFromTemplate;
        }

        /// <summary>
        /// Records the mode right away; btSave_Click sets it again from the radio buttons.
        /// </summary>
        private void SelectFromStyle_Checked(object sender, RoutedEventArgs e)
        {
            _reminder.SelectStyle = SelectStyleType.SelectFromTemplate;
        }

        private void SelectFromCustom_Checked(object sender, RoutedEventArgs e)
        {
            _reminder.SelectStyle = SelectStyleType.SelectFromCustom;
        }

        private void onceSelect_StopCountingCheckValueChanged(object sender, CheckBoxValueChangedEventArgs e)
        {
            // Stores the once control's stop-at-zero box in the item.
            _reminder.StopCountingOnZero = e.CheckBoxIsCheck;
        }

        /// <summary>
        /// The once time and date are stored separately as strings, and RunOnce combines them for
        /// the preview each time either one changes.
        /// </summary>
        private void onceSelect_TimeValueChanged(object sender, DateTimePickerValueChangedEventArgs e)
        {
            _reminder.OnceRunAtTime = e.DateTimeValue.ToLongTimeString();
            AddNextRun(CheckNextRun.RunOnce(_reminder.OnceRunAtTime, _reminder.OnceRunOnDate));
        }

        private void onceSelect_DateValueChanged(object sender, DateTimePickerValueChangedEventArgs e)
        {
            // The date half of the once schedule, stored in short-date form.
            _reminder.OnceRunOnDate = e.DateTimeValue.ToShortDateString();
            AddNextRun(CheckNextRun.RunOnce(_reminder.OnceRunAtTime, _reminder.OnceRunOnDate));
        }

        /// <summary>
        /// Each schedule handler stores the changed value in the item, chooses the click time, then
        /// recomputes the preview from all of that schedule's stored fields, so the preview
        /// reflects the latest values.
        /// </summary>
        private void minutelySelect_StartTimeValueChanged(object sender, DateTimePickerValueChangedEventArgs e)
        {
            _reminder.StartAfterTime = e.DateTimeValue.ToLongTimeString();
            DateTime _startclick = new DateTime();
            if (!string.IsNullOrEmpty(_reminder.StartClickTime))
                _startclick = Convert.ToDateTime(_reminder.StartClickTime);
            else
                _startclick = DateTime.Now;

            AddNextRun(CheckNextRun.RunMinutely(_reminder.StartAfterTimeType, _reminder.MinutelyEveryMinutes, _reminder.StartAfterTime, _reminder.StartAfterDate, _startclick));
        }

        private void minutelySelect_StartDateValueChanged(object sender, DateTimePickerValueChangedEventArgs e)
        {
            // The start date is stored in short-date form, matching how it is parsed back on edit.
            _reminder.StartAfterDate = e.DateTimeValue.ToShortDateString();
            DateTime _startclick = new DateTime();
            if (!string.IsNullOrEmpty(_reminder.StartClickTime))
                _startclick = Convert.ToDateTime(_reminder.StartClickTime);
            else
                _startclick = DateTime.Now;
            AddNextRun(CheckNextRun.RunMinutely(_reminder.StartAfterTimeType, _reminder.MinutelyEveryMinutes, _reminder.StartAfterTime, _reminder.StartAfterDate, _startclick));
        }

        private void minutelySelect_EveryMinuteValueChanged(object sender, DigitUpDownValueChangedEventArgs e)
        {
            // e.IntValue is the control's new minute interval.
            _reminder.MinutelyEveryMinutes = e.IntValue;
            DateTime _startclick = new DateTime();
            if (!string.IsNullOrEmpty(_reminder.StartClickTime))
                _startclick = Convert.ToDateTime(_reminder.StartClickTime);
            else
                _startclick = DateTime.Now;
            AddNextRun(CheckNextRun.RunMinutely(_reminder.StartAfterTimeType, _reminder.MinutelyEveryMinutes, _reminder.StartAfterTime, _reminder.StartAfterDate, _startclick));
        }

        private void minutelySelect_StartAfterTimeTypeValueChanged(object sender, ComboBoxValueChangedEventArgs e)
        {
            // e.ComboBoxText is the start type label; AddNextRun compares it with the Global.Now
            // resource.
            _reminder.StartAfterTimeType = e.ComboBoxText;
            DateTime _startclick = new DateTime();
            if (!string.IsNullOrEmpty(_reminder.StartClickTime))
                _startclick = Convert.ToDateTime(_reminder.StartClickTime);
            else
                _startclick = DateTime.Now;
            AddNextRun(CheckNextRun.RunMinutely(_reminder.StartAfterTimeType, _reminder.MinutelyEveryMinutes, _reminder.StartAfterTime, _reminder.StartAfterDate, _startclick));
        }

        private void hourlySelect_EveryHourValueChanged(object sender, DigitUpDownValueChangedEventArgs e)
        {
            // The new hour interval; minutes and seconds keep their stored values.
            _reminder.HourlyEveryHour = e.IntValue;
            DateTime _startclick = new DateTime();
            if (!string.IsNullOrEmpty(_reminder.StartClickTime))
                _startclick = Convert.ToDateTime(_reminder.StartClickTime);
            else
                _startclick = DateTime.Now;
            AddNextRun(CheckNextRun.RunHourly(_reminder.StartAfterTimeType, _reminder.HourlyEveryHour, _reminder.HourlyEveryMinute, _reminder.HourlyEverySecond, _reminder.StartAfterTime, _reminder.StartAfterDate, _startclick));
        }

        private void hourlySelect_EveryMinuteValueChanged(object sender, DigitUpDownValueChangedEventArgs e)
        {
            // The new minute part of the hourly interval.
            _reminder.HourlyEveryMinute = e.IntValue;
            DateTime _startclick = new DateTime();
            if (!string.IsNullOrEmpty(_reminder.StartClickTime))
                _startclick = Convert.ToDateTime(_reminder.StartClickTime);
            else
                _startclick = DateTime.Now;
            AddNextRun(CheckNextRun.RunHourly(_reminder.StartAfterTimeType, _reminder.HourlyEveryHour, _reminder.HourlyEveryMinute, _reminder.HourlyEverySecond, _reminder.StartAfterTime, _reminder.StartAfterDate, _startclick));
        }

        private void hourlySelect_EverySecondValueChanged(object sender, DigitUpDownValueChangedEventArgs e)
        {
            // The new second part of the hourly interval.
            _reminder.HourlyEverySecond = e.IntValue;
            DateTime _startclick = new DateTime();
            if (!string.IsNullOrEmpty(_reminder.StartClickTime))
                _startclick = Convert.ToDateTime(_reminder.StartClickTime);
            else
                _startclick = DateTime.Now;
            AddNextRun(CheckNextRun.RunHourly(_reminder.StartAfterTimeType, _reminder.HourlyEveryHour, _reminder.HourlyEveryMinute, _reminder.HourlyEverySecond, _reminder.StartAfterTime, _reminder.StartAfterDate, _startclick));
        }

        private void hourlySelect_StartAfterTimeTypeValueChanged(object sender, ComboBoxValueChangedEventArgs e)
        {
            // The hourly start type label, as the control's combo shows it.
            _reminder.StartAfterTimeType = e.ComboBoxText;
            DateTime _startclick = new DateTime();
            if (!string.IsNullOrEmpty(_reminder.StartClickTime))
                _startclick = Convert.ToDateTime(_reminder.StartClickTime);
            else
                _startclick = DateTime.Now;
            AddNextRun(CheckNextRun.RunHourly(_reminder.StartAfterTimeType, _reminder.HourlyEveryHour, _reminder.HourlyEveryMinute, _reminder.HourlyEverySecond, _reminder.StartAfterTime, _reminder.StartAfterDate, _startclick));
        }

        private void hourlySelect_StartTimeValueChanged(object sender, DateTimePickerValueChangedEventArgs e)
        {
            // The hourly start time, in long-time form.
            _reminder.StartAfterTime = e.DateTimeValue.ToLongTimeString();
            DateTime _startclick = new DateTime();
            if (!string.IsNullOrEmpty(_reminder.StartClickTime))
                _startclick = Convert.ToDateTime(_reminder.StartClickTime);
            else
                _startclick = DateTime.Now;
            AddNextRun(CheckNextRun.RunHourly(_reminder.StartAfterTimeType, _reminder.HourlyEveryHour, _reminder.HourlyEveryMinute, _reminder.HourlyEverySecond, _reminder.StartAfterTime, _reminder.StartAfterDate, _startclick));
        }

        private void hourlySelect_StartDateValueChanged(object sender, DateTimePickerValueChangedEventArgs e)
        {
            // The hourly start date, in short-date form.
            _reminder.StartAfterDate = e.DateTimeValue.ToShortDateString();
            DateTime _startclick = new DateTime();
            if (!string.IsNullOrEmpty(_reminder.StartClickTime))
                _startclick = Convert.ToDateTime(_reminder.StartClickTime);
            else
                _startclick = DateTime.Now;
            AddNextRun(CheckNextRun.RunHourly(_reminder.StartAfterTimeType, _reminder.HourlyEveryHour, _reminder.HourlyEveryMinute, _reminder.HourlyEverySecond, _reminder.StartAfterTime, _reminder.StartAfterDate, _startclick));
        }

        private void dailySelect_EveryDayValueChanged(object sender, DigitUpDownValueChangedEventArgs e)
        {
            // The new day interval for the daily schedule.
            _reminder.DailyEveryDays = e.IntValue;
            DateTime _startclick = new DateTime();
            if (!string.IsNullOrEmpty(_reminder.StartClickTime))
                _startclick = Convert.ToDateTime(_reminder.StartClickTime);
            else
                _startclick = DateTime.Now;
            AddNextRun(CheckNextRun.RunDaily(_reminder.StartAfterTimeType, _reminder.DailyEveryDays, _reminder.DailyAtTime, _reminder.StartAfterTime, _reminder.StartAfterDate, _startclick));
        }

        private void dailySelect_EveryAtTimeValueChanged(object sender, DateTimePickerValueChangedEventArgs e)
        {
            // The daily time of day, stored in long-time form like the other schedule times.
            _reminder.DailyAtTime = e.DateTimeValue.ToLongTimeString();
            DateTime _startclick = new DateTime();
            if (!string.IsNullOrEmpty(_reminder.StartClickTime))
                _startclick = Convert.ToDateTime(_reminder.StartClickTime);
            else
                _startclick = DateTime.Now;
            AddNextRun(CheckNextRun.RunDaily(_reminder.StartAfterTimeType, _reminder.DailyEveryDays, _reminder.DailyAtTime, _reminder.StartAfterTime, _reminder.StartAfterDate, _startclick));
        }

        private void dailySelect_StartAfterTimeTypeValueChanged(object sender, ComboBoxValueChangedEventArgs e)
        {
            // The daily start type label; an edit restores it after the interval and time.
            _reminder.StartAfterTimeType = e.ComboBoxText;
            DateTime _startclick = new DateTime();
            if (!string.IsNullOrEmpty(_reminder.StartClickTime))
                _startclick = Convert.ToDateTime(_reminder.StartClickTime);
            else
                _startclick = DateTime.Now;
            AddNextRun(CheckNextRun.RunDaily(_reminder.StartAfterTimeType, _reminder.DailyEveryDays, _reminder.DailyAtTime, _reminder.StartAfterTime, _reminder.StartAfterDate, _startclick));
        }

        private void dailySelect_StartTimeValueChanged(object sender, DateTimePickerValueChangedEventArgs e)
        {
            // The daily start time, in long-time form.
            _reminder.StartAfterTime = e.DateTimeValue.ToLongTimeString();
            DateTime _startclick = new DateTime();
            if (!string.IsNullOrEmpty(_reminder.StartClickTime))
                _startclick = Convert.ToDateTime(_reminder.StartClickTime);
            else
                _startclick = DateTime.Now;
            AddNextRun(CheckNextRun.RunDaily(_reminder.StartAfterTimeType, _reminder.DailyEveryDays, _reminder.DailyAtTime, _reminder.StartAfterTime, _reminder.StartAfterDate, _startclick));
        }

        private void dailySelect_StartDateValueChanged(object sender, DateTimePickerValueChangedEventArgs e)
        {
            // The daily start date, in short-date form.
            _reminder.StartAfterDate = e.DateTimeValue.ToShortDateString();
            DateTime _startclick = new DateTime();
            if (!string.IsNullOrEmpty(_reminder.StartClickTime))
                _startclick = Convert.ToDateTime(_reminder.StartClickTime);
            else
                _startclick = DateTime.Now;
            AddNextRun(CheckNextRun.RunDaily(_reminder.StartAfterTimeType, _reminder.DailyEveryDays, _reminder.DailyAtTime, _reminder.StartAfterTime, _reminder.StartAfterDate, _startclick));
        }

        private void weeklySelect_EveryWeekValueChanged(object sender, DigitUpDownValueChangedEventArgs e)
        {
            // The new week interval.
            _reminder.WeeklyEveryWeeks = e.IntValue;
            DateTime _startclick = new DateTime();
            if (!string.IsNullOrEmpty(_reminder.StartClickTime))
                _startclick = Convert.ToDateTime(_reminder.StartClickTime);
            else
                _startclick = DateTime.Now;
            AddNextRun(CheckNextRun.RunWeekly(_reminder.StartAfterTimeType, _reminder.WeeklyEveryWeeks, _reminder.WeeklyAtTime, _reminder.WeeklyWeekDays, _reminder.StartAfterTime, _reminder.StartAfterDate, _startclick));
        }

        private void weeklySelect_EveryWeekAtTimeValueChanged(object sender, DateTimePickerValueChangedEventArgs e)
        {
            // The weekly time of day, in long-time form.
            _reminder.WeeklyAtTime = e.DateTimeValue.ToLongTimeString();
            DateTime _startclick = new DateTime();
            if (!string.IsNullOrEmpty(_reminder.StartClickTime))
                _startclick = Convert.ToDateTime(_reminder.StartClickTime);
            else
                _startclick = DateTime.Now;
            AddNextRun(CheckNextRun.RunWeekly(_reminder.StartAfterTimeType, _reminder.WeeklyEveryWeeks, _reminder.WeeklyAtTime, _reminder.WeeklyWeekDays, _reminder.StartAfterTime, _reminder.StartAfterDate, _startclick));
        }

        private void weeklySelect_ToggleButtonsCheckChanged(object sender, ToggleButtonsChangedEventArgs e)
        {
            // e.ListStrings is the list of checked toggle names. It may be empty here; only save
            // replaces an empty list.
            _reminder.WeeklyWeekDays = e.ListStrings;
            DateTime _startclick = new DateTime();
            if (!string.IsNullOrEmpty(_reminder.StartClickTime))
                _startclick = Convert.ToDateTime(_reminder.StartClickTime);
            else
                _startclick = DateTime.Now;
            AddNextRun(CheckNextRun.RunWeekly(_reminder.StartAfterTimeType, _reminder.WeeklyEveryWeeks, _reminder.WeeklyAtTime, _reminder.WeeklyWeekDays, _reminder.StartAfterTime, _reminder.StartAfterDate, _startclick));
        }

        private void weeklySelect_StartAfterTimeTypeValueChanged(object sender, ComboBoxValueChangedEventArgs e)
        {
            // The weekly start type label.
            _reminder.StartAfterTimeType = e.ComboBoxText;
            DateTime _startclick = new DateTime();
            if (!string.IsNullOrEmpty(_reminder.StartClickTime))
                _startclick = Convert.ToDateTime(_reminder.StartClickTime);
            else
                _startclick = DateTime.Now;
            AddNextRun(CheckNextRun.RunWeekly(_reminder.StartAfterTimeType, _reminder.WeeklyEveryWeeks, _reminder.WeeklyAtTime, _reminder.WeeklyWeekDays, _reminder.StartAfterTime, _reminder.StartAfterDate, _startclick));
        }

        private void weeklySelect_StartTimeValueChanged(object sender, DateTimePickerValueChangedEventArgs e)
        {
            // The weekly start time, in long-time form.
            _reminder.StartAfterTime = e.DateTimeValue.ToLongTimeString();
            DateTime _startclick = new DateTime();
            if (!string.IsNullOrEmpty(_reminder.StartClickTime))
                _startclick = Convert.ToDateTime(_reminder.StartClickTime);
            else
                _startclick = DateTime.Now;
            AddNextRun(CheckNextRun.RunWeekly(_reminder.StartAfterTimeType, _reminder.WeeklyEveryWeeks, _reminder.WeeklyAtTime, _reminder.WeeklyWeekDays, _reminder.StartAfterTime, _reminder.StartAfterDate, _startclick));
        }

        private void weeklySelect_StartDateValueChanged(object sender, DateTimePickerValueChangedEventArgs e)
        {
            // The weekly start date, in short-date form.
            _reminder.StartAfterDate = e.DateTimeValue.ToShortDateString();
            DateTime _startclick = new DateTime();
            if (!string.IsNullOrEmpty(_reminder.StartClickTime))
                _startclick = Convert.ToDateTime(_reminder.StartClickTime);
            else
                _startclick = DateTime.Now;
            AddNextRun(CheckNextRun.RunWeekly(_reminder.StartAfterTimeType, _reminder.WeeklyEveryWeeks, _reminder.WeeklyAtTime, _reminder.WeeklyWeekDays, _reminder.StartAfterTime, _reminder.StartAfterDate, _startclick));
        }

        private void monthlySelect_EveryMonthValueChanged(object sender, DigitUpDownValueChangedEventArgs e)
        {
            // The new month interval.
            _reminder.MonthlyEveryMonths = e.IntValue;
            DateTime _startclick = new DateTime();
            if (!string.IsNullOrEmpty(_reminder.StartClickTime))
                _startclick = Convert.ToDateTime(_reminder.StartClickTime);
            else
                _startclick = DateTime.Now;
            AddNextRun(CheckNextRun.RunMonthly(_reminder.StartAfterTimeType, _reminder.MonthlyEveryMonths, _reminder.MonthlyAtTime, _reminder.OnDateOfMonth, _reminder.MonthlyDateType, _reminder.StartAfterTime, _reminder.StartAfterDate, _startclick));
        }

        private void monthlySelect_EveryMonthAtTimeValueChanged(object sender, DateTimePickerValueChangedEventArgs e)
        {
            // The monthly time of day, in long-time form.
            _reminder.MonthlyAtTime = e.DateTimeValue.ToLongTimeString();
            DateTime _startclick = new DateTime();
            if (!string.IsNullOrEmpty(_reminder.StartClickTime))
                _startclick = Convert.ToDateTime(_reminder.StartClickTime);
            else
                _startclick = DateTime.Now;
            AddNextRun(CheckNextRun.RunMonthly(_reminder.StartAfterTimeType, _reminder.MonthlyEveryMonths, _reminder.MonthlyAtTime, _reminder.OnDateOfMonth, _reminder.MonthlyDateType, _reminder.StartAfterTime, _reminder.StartAfterDate, _startclick));
        }

        private void monthlySelect_DayOfMonthValueChanged(object sender, ComboBoxValueChangedEventArgs e)
        {
            // The day of month arrives as the combo text and is stored as it is.
            _reminder.OnDateOfMonth = e.ComboBoxText;
            DateTime _startclick = new DateTime();
            if (!string.IsNullOrEmpty(_reminder.StartClickTime))
                _startclick = Convert.ToDateTime(_reminder.StartClickTime);
            else
                _startclick = DateTime.Now;
            AddNextRun(CheckNextRun.RunMonthly(_reminder.StartAfterTimeType, _reminder.MonthlyEveryMonths, _reminder.MonthlyAtTime, _reminder.OnDateOfMonth, _reminder.MonthlyDateType, _reminder.StartAfterTime, _reminder.StartAfterDate,_startclick));
        }

        private void monthlySelect_MonthDayTypeValueChanged(object sender, ComboBoxValueChangedEventArgs e)
        {
            // The monthly date type, also stored as combo text.
            _reminder.MonthlyDateType = e.ComboBoxText;
            DateTime _startclick = new DateTime();
            if (!string.IsNullOrEmpty(_reminder.StartClickTime))
                _startclick = Convert.ToDateTime(_reminder.StartClickTime);
            else
                _startclick = DateTime.Now;
            AddNextRun(CheckNextRun.RunMonthly(_reminder.StartAfterTimeType, _reminder.MonthlyEveryMonths, _reminder.MonthlyAtTime, _reminder.OnDateOfMonth, _reminder.MonthlyDateType, _reminder.StartAfterTime, _reminder.StartAfterDate, _startclick));
        }

        private void monthlySelect_StartAfterTimeTypeValueChanged(object sender, ComboBoxValueChangedEventArgs e)
        {
            // The monthly start type label.
            _reminder.StartAfterTimeType = e.ComboBoxText;
            DateTime _startclick = new DateTime();
            if (!string.IsNullOrEmpty(_reminder.StartClickTime))
                _startclick = Convert.ToDateTime(_reminder.StartClickTime);
            else
                _startclick = DateTime.Now;
            AddNextRun(CheckNextRun.RunMonthly(_reminder.StartAfterTimeType, _reminder.MonthlyEveryMonths, _reminder.MonthlyAtTime, _reminder.OnDateOfMonth, _reminder.MonthlyDateType, _reminder.StartAfterTime, _reminder.StartAfterDate, _startclick));
        }

        private void monthlySelect_StartTimeValueChanged(object sender, DateTimePickerValueChangedEventArgs e)
        {
            // The monthly start time, in long-time form.
            _reminder.StartAfterTime = e.DateTimeValue.ToLongTimeString();
            DateTime _startclick = new DateTime();
            if (!string.IsNullOrEmpty(_reminder.StartClickTime))
                _startclick = Convert.ToDateTime(_reminder.StartClickTime);
            else
                _startclick = DateTime.Now;
            AddNextRun(CheckNextRun.RunMonthly(_reminder.StartAfterTimeType, _reminder.MonthlyEveryMonths, _reminder.MonthlyAtTime, _reminder.OnDateOfMonth, _reminder.MonthlyDateType, _reminder.StartAfterTime, _reminder.StartAfterDate, _startclick));
        }

        private void monthlySelect_StartDateValueChanged(object sender, DateTimePickerValueChangedEventArgs e)
        {
            // The monthly start date, in short-date form.
            _reminder.StartAfterDate = e.DateTimeValue.ToShortDateString();
            DateTime _startclick = new DateTime();
            if (!string.IsNullOrEmpty(_reminder.StartClickTime))
                _startclick = Convert.ToDateTime(_reminder.StartClickTime);
            else
                _startclick = DateTime.Now;
            AddNextRun(CheckNextRun.RunMonthly(_reminder.StartAfterTimeType, _reminder.MonthlyEveryMonths, _reminder.MonthlyAtTime, _reminder.OnDateOfMonth, _reminder.MonthlyDateType, _reminder.StartAfterTime, _reminder.StartAfterDate, _startclick));
        }

        private void annuallySelect_EveryYearValueChanged(object sender, DigitUpDownValueChangedEventArgs e)
        {
            // The new year interval.
            _reminder.YearlyEveryYears = e.IntValue;
            DateTime _startclick = new DateTime();
            if (!string.IsNullOrEmpty(_reminder.StartClickTime))
                _startclick = Convert.ToDateTime(_reminder.StartClickTime);
            else
                _startclick = DateTime.Now;
            AddNextRun(CheckNextRun.RunYearly(_reminder.StartAfterTimeType, _reminder.YearlyEveryYears, _reminder.YearlyAtTime, _reminder.OnDateOfYear, _reminder.YearlyMonthlyList, _reminder.StartAfterTime, _reminder.StartAfterDate, _startclick));
        }

        private void annuallySelect_EveryYearAtTimeValueChanged(object sender, DateTimePickerValueChangedEventArgs e)
        {
            // The yearly time of day, in long-time form.
            _reminder.YearlyAtTime = e.DateTimeValue.ToLongTimeString();
            DateTime _startclick = new DateTime();
            if (!string.IsNullOrEmpty(_reminder.StartClickTime))
                _startclick = Convert.ToDateTime(_reminder.StartClickTime);
            else
                _startclick = DateTime.Now;
            AddNextRun(CheckNextRun.RunYearly(_reminder.StartAfterTimeType, _reminder.YearlyEveryYears, _reminder.YearlyAtTime, _reminder.OnDateOfYear, _reminder.YearlyMonthlyList, _reminder.StartAfterTime, _reminder.StartAfterDate, _startclick));
        }

        private void annuallySelect_DayOfYearValueChanged(object sender, ComboBoxValueChangedEventArgs e)
        {
            // The day of year, stored as combo text.
            _reminder.OnDateOfYear = e.ComboBoxText;
            DateTime _startclick = new DateTime();
            if (!string.IsNullOrEmpty(_reminder.StartClickTime))
                _startclick = Convert.ToDateTime(_reminder.StartClickTime);
            else
                _startclick = DateTime.Now;
            AddNextRun(CheckNextRun.RunYearly(_reminder.StartAfterTimeType, _reminder.YearlyEveryYears, _reminder.YearlyAtTime, _reminder.OnDateOfYear, _reminder.YearlyMonthlyList, _reminder.StartAfterTime, _reminder.StartAfterDate, _startclick));
        }

        private void annuallySelect_YearMonthListValueChanged(object sender, ComboBoxValueChangedEventArgs e)
        {
            // The month list is stored as the combo's text.
            _reminder.YearlyMonthlyList = e.ComboBoxText;
            DateTime _startclick = new DateTime();
            if (!string.IsNullOrEmpty(_reminder.StartClickTime))
                _startclick = Convert.ToDateTime(_reminder.StartClickTime);
            else
                _startclick = DateTime.Now;
            AddNextRun(CheckNextRun.RunYearly(_reminder.StartAfterTimeType, _reminder.YearlyEveryYears, _reminder.YearlyAtTime, _reminder.OnDateOfYear, _reminder.YearlyMonthlyList, _reminder.StartAfterTime, _reminder.StartAfterDate, _startclick));
        }

        private void annuallySelect_StartAfterTimeTypeValueChanged(object sender, ComboBoxValueChangedEventArgs e)
        {
            // The yearly start type label.
            _reminder.StartAfterTimeType = e.ComboBoxText;
            DateTime _startclick = new DateTime();
            if (!string.IsNullOrEmpty(_reminder.StartClickTime))
                _startclick = Convert.ToDateTime(_reminder.StartClickTime);
            else
                _startclick = DateTime.Now;
            AddNextRun(CheckNextRun.RunYearly(_reminder.StartAfterTimeType, _reminder.YearlyEveryYears, _reminder.YearlyAtTime, _reminder.OnDateOfYear, _reminder.YearlyMonthlyList, _reminder.StartAfterTime, _reminder.StartAfterDate, _startclick));
        }

        private void annuallySelect_StartTimeValueChanged(object sender, DateTimePickerValueChangedEventArgs e)
        {
            // The yearly start time, in long-time form.
            _reminder.StartAfterTime = e.DateTimeValue.ToLongTimeString();
            DateTime _startclick = new DateTime();
            if (!string.IsNullOrEmpty(_reminder.StartClickTime))
                _startclick = Convert.ToDateTime(_reminder.StartClickTime);
            else
                _startclick = DateTime.Now;
            AddNextRun(CheckNextRun.RunYearly(_reminder.StartAfterTimeType, _reminder.YearlyEveryYears, _reminder.YearlyAtTime, _reminder.OnDateOfYear, _reminder.YearlyMonthlyList, _reminder.StartAfterTime, _reminder.StartAfterDate, _startclick));
        }

        private void annuallySelect_StartDateValueChanged(object sender, DateTimePickerValueChangedEventArgs e)
        {
            // The yearly start date, in short-date form.
            _reminder.StartAfterDate = e.DateTimeValue.ToShortDateString();
            DateTime _startclick = new DateTime();
            if (!string.IsNullOrEmpty(_reminder.StartClickTime))
                _startclick = Convert.ToDateTime(_reminder.StartClickTime);
            else
                _startclick = DateTime.Now;
            AddNextRun(CheckNextRun.RunYearly(_reminder.StartAfterTimeType, _reminder.YearlyEveryYears, _reminder.YearlyAtTime, _reminder.OnDateOfYear, _reminder.YearlyMonthlyList, _reminder.StartAfterTime, _reminder.StartAfterDate, _startclick));
        }

        private void beforeTime_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // A cleared box has no value and keeps the last time.
            if (!this.beforeTime.Value.HasValue) return;
            _reminder.ReminderBeforeTime = this.beforeTime.Value.Value;
        }

        /// <summary>
        /// Stores the chosen before label's text, which matches how an edit restores it through
        /// Text.
        /// </summary>
        private void comBeforeTimeType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _reminder.ReminderBeforeTimeType = (string)comBeforeTimeType.SelectedItem;
        }

        private void afterTime_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // A cleared after box is ignored the same way, leaving the stored after time as it
            // was.
            if (!this.afterTime.Value.HasValue) return;
            _reminder.ReminderAfterTime = this.afterTime.Value.Value;
        }

        private void comAfterTimeType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Stores the chosen after label's text.
            _reminder.ReminderAfterTimeType = (string)comAfterTimeType.SelectedItem;
        }

        private void comReminderAfterRepeatType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Stores the repeat entry as text, for example "3" for the fourth entry.
            _reminder.ReminderAfterRepeatTime = (string)comReminderAfterRepeatType.SelectedItem;
        }

        /// <summary>
        /// Turns a CheckNextRun result into the preview text. An empty result shows the no-next-run
        /// resource.
        /// </summary>
        private void AddNextRun(string strDateTime)
        {
            if (!string.IsNullOrEmpty(strDateTime))
            {
                // Only for a new reminder: a start type equal to the Global.Now resource shows the
                // remind-now text, whatever the result was. An edited reminder always goes on to
                // the time check.
                if (!IsEditMode && _reminder.StartAfterTimeType == Application.Current.Resources["Global.Now"].ToString())
                {
                    NextRunValue.Text = Application.Current.Resources["ReminderSetup.ReminderNow"].ToString();
                }
                else
                {
                    // The result is parsed with Convert.ToDateTime and compared with the current
                    // time. A result five minutes before now shows the error resource, while one
                    // five minutes ahead shows the string itself.
                    if (Convert.ToDateTime(strDateTime) < DateTime.Now)
                        NextRunValue.Text = Application.Current.Resources["ReminderSetup.RunNextRunError"].ToString();
                    else
                        NextRunValue.Text = strDateTime;
                }               
            }
            else
            {
                NextRunValue.Text = Application.Current.Resources["Setup.NoNextRN"].ToString();
            }
        }
    }
}
