/*
 * Runs one countdown timer card. A one-second DispatcherTimer lowers a remaining-seconds counter,
 * and each drop is written back into the Hours, Minutes and Seconds dependency properties. Their
 * change callback refreshes the card text and the shared TimeCaptionDataType that the floating
 * window shows, and timer_Tick also pushes it to an open full-screen window. Start/Pause, Stop,
 * Restart and Edit move the card between the Idle, Start and Pause states, while SavedHours,
 * SavedMinutes and SavedSeconds keep the configured time that Stop and Edit load back. The
 * floating window is built once in the constructor, and its buttons and menu are wired back to
 * this control's buttons or re-raised as bubbling routed events. Appearance and placement
 * properties push new values into that window, and the window's move, resize, opacity and topmost
 * events write back into those properties.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Cute_Timer.Code;

namespace Cute_Timer.Controls
{
    public partial class CountdownClockItem : UserControl
    {
        #region Properties

        /// <summary>
        /// Plays and stops the alarm. timer_Tick starts it at zero and StopCountdownTimer stops it,
        /// and both pass AlarmSoundFromHardDrive so the same kind of source is addressed.
        /// </summary>
        private PlayAlarmSound _playsound = new PlayAlarmSound();

        /// <summary>
        /// Ticks every 1000 ms once started. The constructor creates it disabled, so nothing counts
        /// until IniCountDown, Continue or Restart enables it.
        /// </summary>
        private DispatcherTimer timer;
        /// <summary>
        /// Card state: Idle until a non-zero start, Start while counting and Pause after a pause.
        /// Stop returns it to Idle, and reaching zero leaves it at Start.
        /// </summary>
        private TimeStartPause _timeStartPause;

        /// <summary>
        /// Progress-bar maximum for the current run, equal to the seconds the run began with.
        /// timer_Tick shows TotalSeconds minus seconds as progress, and Stop resets it to 0.
        /// </summary>
        private int TotalSeconds;


        /// <summary>
        /// The most recent full-screen window; each full-screen click replaces it with a new one.
        /// </summary>
        private CaptionFullScreenWin fsw;
        /// <summary>
        /// True while the newest full-screen window is open. timer_Tick only pushes time values to
        /// fsw while it is set.
        /// </summary>
        private bool FullScreenWinIsOpen = false;

        /// <summary>
        /// Floating window created once by IniFloatWin and kept for the control's lifetime. Most
        /// property callbacks write through to it, so it must exist before any of them run.
        /// </summary>
        private TimeCaptionFloatWin fw;


        /// <summary>
        /// Seconds that the last IniCountDown started from. btRestart_Click reloads the countdown
        /// from it, and Stop leaves it unchanged, so Restart after Stop repeats the last run.
        /// </summary>
        private int LastSeconds;
        /// <summary>
        /// Remaining seconds of the current run. It is the only counter timer_Tick lowers, and
        /// Hours, Minutes and Seconds are derived from it on each tick.
        /// </summary>
        private int seconds;
        /// <summary>
        /// Scratch value that timer_Tick uses to split seconds into hours, minutes and seconds.
        /// </summary>
        TimeSpan ts;


        //TimeCaptionFloatWin's TimeDataType properties

        private TimeCaptionDataType _timecaptiondatatype;


        /// <summary>
        /// Identity key that the setup-save handler matches against App.CountdownClocks and that
        /// TimerDeleted sends as ClockName. It has no change callback and is separate from the
        /// displayed ClockName.
        /// </summary>
        public string _name
        {
            get { return (string)GetValue(_nameProperty); }
            set { SetValue(_nameProperty, value); }
        }
        public static readonly DependencyProperty _nameProperty =
        DependencyProperty.Register("_name", typeof(string), typeof(CountdownClockItem), new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Displayed name. OnClockNameChanged copies it to IDValue and the float window, and
        /// btFullScreen_Click passes it to each new full-screen window.
        /// </summary>
        public string ClockName
        {
            get { return (string)GetValue(ClockNameProperty); }
            set { SetValue(ClockNameProperty, value); }
        }
        public static readonly DependencyProperty ClockNameProperty =
            DependencyProperty.Register("ClockName", typeof(string), typeof(CountdownClockItem), new UIPropertyMetadata(string.Empty, OnClockNameChanged));

        /// <summary>
        /// Hours, Minutes and Seconds hold both the time the user sets and the time left, because
        /// timer_Tick overwrites them every second. Every change runs UpdateTimeCaption, and Hours
        /// is not limited to 23.
        /// </summary>
        public int Hours
        {
            get { return (int)GetValue(HoursProperty); }
            set { SetValue(HoursProperty, value); }
        }
        public static readonly DependencyProperty HoursProperty =
            DependencyProperty.Register("Hours", typeof(int), typeof(CountdownClockItem), new UIPropertyMetadata(0, OnTimeValueChange));

        public int Minutes
        {
            get { return (int)GetValue(MinutesProperty); }
            set { SetValue(MinutesProperty, value); }
        }
        public static readonly DependencyProperty MinutesProperty =
            DependencyProperty.Register("Minutes", typeof(int), typeof(CountdownClockItem), new UIPropertyMetadata(0, OnTimeValueChange));

        public int Seconds
        {
            get { return (int)GetValue(SecondsProperty); }
            set { SetValue(SecondsProperty, value); }
        }
        public static readonly DependencyProperty SecondsProperty =
            DependencyProperty.Register("Seconds", typeof(int), typeof(CountdownClockItem), new UIPropertyMetadata(0, OnTimeValueChange));

        /// <summary>
        /// Passed with AlarmSoundFile to PlayAlarmSound when time is up, and alone to the stop
        /// call. This class never reads the file itself.
        /// </summary>
        public bool AlarmSoundFromHardDrive
        {
            get { return (bool)GetValue(AlarmSoundFromHardDriveProperty); }
            set { SetValue(AlarmSoundFromHardDriveProperty, value); }
        }
        public static readonly DependencyProperty AlarmSoundFromHardDriveProperty =
            DependencyProperty.Register("AlarmSoundFromHardDrive", typeof(bool), typeof(CountdownClockItem), new UIPropertyMetadata(false));

        public string AlarmSoundFile
        {
            get { return (string)GetValue(AlarmSoundFileProperty); }
            set { SetValue(AlarmSoundFileProperty, value); }
        }
        public static readonly DependencyProperty AlarmSoundFileProperty =
            DependencyProperty.Register("AlarmSoundFile", typeof(string), typeof(CountdownClockItem), new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Card and float window background. A full-screen window takes this value when opened but
        /// is not updated afterwards.
        /// </summary>
        public Color PanelColor
        {
            get { return (Color)GetValue(PanelColorProperty); }
            set { SetValue(PanelColorProperty, value); }
        }
        public static readonly DependencyProperty PanelColorProperty =
            DependencyProperty.Register("PanelColor", typeof(Color), typeof(CountdownClockItem), new UIPropertyMetadata(Colors.Transparent, OnPanelColorChanged));

        public Color FontColor
        {
            get { return (Color)GetValue(FontColorProperty); }
            set { SetValue(FontColorProperty, value); }
        }
        public static readonly DependencyProperty FontColorProperty =
            DependencyProperty.Register("FontColor", typeof(Color), typeof(CountdownClockItem), new UIPropertyMetadata(Colors.Black, OnFontColorChanged));

        /// <summary>
        /// The Segoe UI default is not pushed to the labels or the float window, because WPF runs a
        /// property-changed callback only when the value changes, not for the registered default.
        /// </summary>
        public FontFamily Fontfamily
        {
            get { return (FontFamily)GetValue(FontfamilyProperty); }
            set { SetValue(FontfamilyProperty, value); }
        }
        public static readonly DependencyProperty FontfamilyProperty =
                DependencyProperty.Register("Fontfamily", typeof(FontFamily), typeof(CountdownClockItem), new UIPropertyMetadata(new FontFamily("Segoe UI"), OnFontFamilyChanged));

        public SelectStyleType SelectStyle
        {
            get { return (SelectStyleType)GetValue(SelectStyleProperty); }
            set { SetValue(SelectStyleProperty, value); }
        }
        public static readonly DependencyProperty SelectStyleProperty =
            DependencyProperty.Register("SelectStyle", typeof(SelectStyleType), typeof(CountdownClockItem), new UIPropertyMetadata(SelectStyleType.SelectFromTemplate));

        /// <summary>
        /// Float window position. fw.UpdatePosition writes it back and the change callback applies
        /// it to fw, and assigning the current value again triggers no callback.
        /// </summary>
        public double FloatWinLeft
        {
            get { return (double)GetValue(FloatWinLeftProperty); }
            set { SetValue(FloatWinLeftProperty, value); }
        }
        public static readonly DependencyProperty FloatWinLeftProperty =
            DependencyProperty.Register("FloatWinLeft", typeof(double), typeof(CountdownClockItem), new UIPropertyMetadata(0.0, OnFloatWinLeftChanged));

        public double FloatWinTop
        {
            get { return (double)GetValue(FloatWinTopProperty); }
            set { SetValue(FloatWinTopProperty, value); }
        }
        public static readonly DependencyProperty FloatWinTopProperty =
            DependencyProperty.Register("FloatWinTop", typeof(double), typeof(CountdownClockItem), new UIPropertyMetadata(0.0, OnFloatWinTopChanged));

        public double FloatWinWidth
        {
            get { return (double)GetValue(FloatWinWidthProperty); }
            set { SetValue(FloatWinWidthProperty, value); }
        }
        /// <summary>
        /// The 285 and 91 defaults match the size IniFloatWin gives fw, because the change
        /// callbacks do not run for defaults.
        /// </summary>
        public static readonly DependencyProperty FloatWinWidthProperty =
            DependencyProperty.Register("FloatWinWidth", typeof(double), typeof(CountdownClockItem), new UIPropertyMetadata(285.0, OnFloatWinWidthChanged));

        public double FloatWinHeight
        {
            get { return (double)GetValue(FloatWinHeightProperty); }
            set { SetValue(FloatWinHeightProperty, value); }
        }
        public static readonly DependencyProperty FloatWinHeightProperty =
            DependencyProperty.Register("FloatWinHeight", typeof(double), typeof(CountdownClockItem), new UIPropertyMetadata(91.0, OnFloatWinHeightChanged));

        /// <summary>
        /// Read by timer_Tick at zero. RestartTimer restarts the run from LastSeconds, and any
        /// other value leaves the card showing time up with the alarm.
        /// </summary>
        public OnZeroAction OnZero
        {
            get { return (OnZeroAction)GetValue(OnZeroProperty); }
            set { SetValue(OnZeroProperty, value); }
        }
        public static readonly DependencyProperty OnZeroProperty =
            DependencyProperty.Register("OnZero", typeof(OnZeroAction), typeof(CountdownClockItem), new UIPropertyMetadata(OnZeroAction.StopTimer));

        /// <summary>
        /// Held on a 0 to 10 scale: fw.OpacityChanged stores fw.Opacity times 10 and the callback
        /// divides by 10, so 0.8 is stored as 8. The default 0 never reaches fw, because no
        /// callback runs for defaults.
        /// </summary>
        public double FloatWinOpacity
        {
            get { return (double)GetValue(FloatWinOpacityProperty); }
            set { SetValue(FloatWinOpacityProperty, value); }
        }
        public static readonly DependencyProperty FloatWinOpacityProperty =
            DependencyProperty.Register("FloatWinOpacity", typeof(double), typeof(CountdownClockItem), new UIPropertyMetadata(0.0, OnFloatWinOpacityUpdated));

        /// <summary>
        /// Uses a coercion callback instead of a change callback. Coercion runs on each SetValue,
        /// so fw is updated even when the same value is set again.
        /// </summary>
        public bool FloatWinStayOnTop
        {
            get { return (bool)GetValue(FloatWinStayOnTopProperty); }
            set { SetValue(FloatWinStayOnTopProperty, value); }
        }
        public static readonly DependencyProperty FloatWinStayOnTopProperty =
            DependencyProperty.Register("FloatWinStayOnTop", typeof(bool), typeof(CountdownClockItem),
            new UIPropertyMetadata(true, null, CoerceFloatWinStayOnTopValue));

        //Setting EditClick to true raises btEdit's click to open CountdownSetupWin
        public bool EditClick
        {
            get { return (bool)GetValue(EditClickProperty); }
            set { SetValue(EditClickProperty, value); }
        }
        /// <summary>
        /// Because coercion runs on each SetValue, setting true again re-raises the click even when
        /// the value is already true. Setting false does nothing beyond storing it.
        /// </summary>
        public static readonly DependencyProperty EditClickProperty =
            DependencyProperty.Register("EditClick", typeof(bool), typeof(CountdownClockItem),
            new UIPropertyMetadata(false, null, CoerceEditClickValue));

        public bool DisableTimer
        {
            get { return (bool)GetValue(DisableTimerProperty); }
            set { SetValue(DisableTimerProperty, value); }
        }
        /// <summary>
        /// Setting true disables the DispatcherTimer but leaves _timeStartPause and the button
        /// captions as they are. Setting false enables nothing again.
        /// </summary>
        public static readonly DependencyProperty DisableTimerProperty =
            DependencyProperty.Register("DisableTimer", typeof(bool), typeof(CountdownClockItem),
            new UIPropertyMetadata(false, null, CoerceDisableTimerValue));

        /// <summary>
        /// SavedHours, SavedMinutes and SavedSeconds hold the configured time, and each change is
        /// copied into Hours, Minutes or Seconds. Stop and Edit load them back, and assigning an
        /// unchanged value copies nothing.
        /// </summary>
        public int SavedHours
        {
            get { return (int)GetValue(SavedHoursProperty); }
            set { SetValue(SavedHoursProperty, value); }
        }
        public static readonly DependencyProperty SavedHoursProperty =
            DependencyProperty.Register("SavedHours", typeof(int), typeof(CountdownClockItem), new UIPropertyMetadata(0, OnSavedHoursValueChanged));

        public int SavedMinutes
        {
            get { return (int)GetValue(SavedMinutesProperty); }
            set { SetValue(SavedMinutesProperty, value); }
        }
        public static readonly DependencyProperty SavedMinutesProperty =
            DependencyProperty.Register("SavedMinutes", typeof(int), typeof(CountdownClockItem), new UIPropertyMetadata(0, OnSavedMinutesValueChanged));

        public int SavedSeconds
        {
            get { return (int)GetValue(SavedSecondsProperty); }
            set { SetValue(SavedSecondsProperty, value); }
        }
        public static readonly DependencyProperty SavedSecondsProperty =
            DependencyProperty.Register("SavedSeconds", typeof(int), typeof(CountdownClockItem), new UIPropertyMetadata(0, OnSavedSecondsValueChanged));

        /// <summary>
        /// Tracks whether the float window is closed. btLanuch_Click writes this field directly,
        /// because setting the property to false raises that same click again.
        /// </summary>
        private bool _closefloatwin = true;
        /// <summary>
        /// Setting true closes the float window and restores the launch caption. Setting false
        /// clears fw.CloseFloatWin and then simulates a btLanuch click.
        /// </summary>
        public bool CloseFloatWin
        {
            get { return _closefloatwin; }
            set
            {
                _closefloatwin = value;
                if (_closefloatwin)
                {
                    // fw.CloseFloatWin is set only if not already true. The launch caption is then
                    // restored so that the next btLanuch click opens the window again.
                    if (fw.CloseFloatWin != true)
                    {
                        fw.CloseFloatWin = true;
                    }
                    btLanuch.Content = Application.Current.Resources["LanuchFloat"].ToString();
                }
                else
                {
                    fw.CloseFloatWin = false;
                    // btLanuch_Click chooses its branch from the button's current text. When the
                    // button shows the launch text, the window is shown and the caption becomes
                    // the close text.
                    btLanuch.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                }
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised with the instance and its _name by the Delete button and by the float window's
        /// delete item. It bubbles so that a parent can remove the card.
        /// </summary>
        public event EventHandler<DeleteClocksEventArgs> TimerDeleted
        {
            add { AddHandler(TimerDeletedEvent, value); }
            remove { RemoveHandler(TimerDeletedEvent, value); }
        }
        public static readonly RoutedEvent TimerDeletedEvent = EventManager.RegisterRoutedEvent("TimerDeleted", RoutingStrategy.Bubble, typeof(EventHandler<DeleteClocksEventArgs>), typeof(CountdownClockItem));

        /// <summary>
        /// Raised by btCopy and carries only the routed event and its source.
        /// </summary>
        public event RoutedEventHandler TimerCopy
        {
            add { AddHandler(TimerCopyEvent, value); }
            remove { RemoveHandler(TimerCopyEvent, value); }
        }
        public static readonly RoutedEvent TimerCopyEvent = EventManager.RegisterRoutedEvent("TimerCopy", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(CountdownClockItem));


        /// <summary>
        /// AddAlarmClock through HelpClick are re-raised from the float window's context menu. This
        /// control handles none of them and only bubbles them up.
        /// </summary>
        public event RoutedEventHandler AddAlarmClock
        {
            add { AddHandler(AddAlarmClockEvent, value); }
            remove { RemoveHandler(AddAlarmClockEvent, value); }
        }
        public static readonly RoutedEvent AddAlarmClockEvent = EventManager.RegisterRoutedEvent("AddAlarmClock", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(CountdownClockItem));

        public event RoutedEventHandler AddClock
        {
            add { AddHandler(AddClockEvent, value); }
            remove { RemoveHandler(AddClockEvent, value); }
        }
        public static readonly RoutedEvent AddClockEvent = EventManager.RegisterRoutedEvent("AddClock", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(CountdownClockItem));

        public event RoutedEventHandler AddCountdownTimer
        {
            add { AddHandler(AddCountdownTimerEvent, value); }
            remove { RemoveHandler(AddCountdownTimerEvent, value); }
        }
        public static readonly RoutedEvent AddCountdownTimerEvent = EventManager.RegisterRoutedEvent("AddCountdownTimer", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(CountdownClockItem));

        public event RoutedEventHandler AddStopwatch
        {
            add { AddHandler(AddStopwatchEvent, value); }
            remove { RemoveHandler(AddStopwatchEvent, value); }
        }
        public static readonly RoutedEvent AddStopwatchEvent = EventManager.RegisterRoutedEvent("AddStopwatch", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(CountdownClockItem));

        public event RoutedEventHandler AddReminder
        {
            add { AddHandler(AddReminderEvent, value); }
            remove { RemoveHandler(AddReminderEvent, value); }
        }
        public static readonly RoutedEvent AddReminderEvent = EventManager.RegisterRoutedEvent("AddReminder", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(CountdownClockItem));

        public event RoutedEventHandler AddSticker
        {
            add { AddHandler(AddStickerEvent, value); }
            remove { RemoveHandler(AddStickerEvent, value); }
        }
        public static readonly RoutedEvent AddStickerEvent = EventManager.RegisterRoutedEvent("AddSticker", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(CountdownClockItem));

        public event RoutedEventHandler PowerpointCountdown
        {
            add { AddHandler(PowerpointCountdownEvent, value); }
            remove { RemoveHandler(PowerpointCountdownEvent, value); }
        }
        public static readonly RoutedEvent PowerpointCountdownEvent = EventManager.RegisterRoutedEvent("PowerpointCountdown", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(CountdownClockItem));

        public event RoutedEventHandler ShutdownPC
        {
            add { AddHandler(ShutdownPCEvent, value); }
            remove { RemoveHandler(ShutdownPCEvent, value); }
        }
        public static readonly RoutedEvent ShutdownPCEvent = EventManager.RegisterRoutedEvent("ShutdownPC", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(CountdownClockItem));

        public event RoutedEventHandler OptionsClick
        {
            add { AddHandler(OptionsClickEvent, value); }
            remove { RemoveHandler(OptionsClickEvent, value); }
        }
        public static readonly RoutedEvent OptionsClickEvent = EventManager.RegisterRoutedEvent("OptionsClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(CountdownClockItem));

        public event RoutedEventHandler HelpClick
        {
            add { AddHandler(HelpClickEvent, value); }
            remove { RemoveHandler(HelpClickEvent, value); }
        }
        public static readonly RoutedEvent HelpClickEvent = EventManager.RegisterRoutedEvent("HelpClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(CountdownClockItem));

        #endregion


        #region constructor

        public CountdownClockItem()
        {
            InitializeComponent();

            // Runs right after InitializeComponent so that fw and _timecaptiondatatype exist
            // before outside code sets properties whose callbacks use them.
            IniFloatWin();

            txtStatus.Text = Application.Current.Resources["CountdownClockTitleIdle"].ToString();
            _timeStartPause = TimeStartPause.Idle;
            timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromMilliseconds(1000);
            timer.Tick += new EventHandler(timer_Tick);
            // The timer stays disabled until a start. Setting IsEnabled to false has the same
            // effect as never starting it.
            timer.IsEnabled = false;
        }

        /// <summary>
        /// Builds the shared caption data and the float window, then wires the window's callbacks.
        /// Only slots S6 to S10 are visible, and C4 to C6 and T4 to T6 carry the hour, minute and
        /// second captions and values that UpdateTimeCaption later fills.
        /// </summary>
        void IniFloatWin()
        {
            _timecaptiondatatype = new TimeCaptionDataType();
            _timecaptiondatatype.S11Visible = Visibility.Collapsed;
            _timecaptiondatatype.S12Visible = Visibility.Collapsed;
            _timecaptiondatatype.S1Visible = Visibility.Collapsed;
            _timecaptiondatatype.S2Visible = Visibility.Collapsed;
            _timecaptiondatatype.S3Visible = Visibility.Collapsed;
            _timecaptiondatatype.S4Visible = Visibility.Collapsed;
            _timecaptiondatatype.S5Visible = Visibility.Collapsed;
            _timecaptiondatatype.RecVisible = Visibility.Collapsed;
            _timecaptiondatatype.S6Visible = Visibility.Visible;
            _timecaptiondatatype.S7Visible = Visibility.Visible;
            _timecaptiondatatype.S8Visible = Visibility.Visible;
            _timecaptiondatatype.S9Visible = Visibility.Visible;
            _timecaptiondatatype.S10Visible = Visibility.Visible;
            _timecaptiondatatype.C4 = Application.Current.Resources["TimeCaptionHourName1"].ToString();
            _timecaptiondatatype.C5 = Application.Current.Resources["TimeCaptionMinutesName1"].ToString();
            _timecaptiondatatype.C6 = Application.Current.Resources["TimeCaptionSecondsName1"].ToString();
            _timecaptiondatatype.T4 = "0";
            _timecaptiondatatype.T5 = "0";
            _timecaptiondatatype.T6 = "0";

            // fw starts at 285 by 91 and topmost, matching the FloatWinWidth, FloatWinHeight and
            // FloatWinStayOnTop defaults. It is created here but not shown until btLanuch_Click.
            fw = new TimeCaptionFloatWin();
            fw.TimeDataType = _timecaptiondatatype;
            fw.FloatWinClockType = ClockType.CountdownTimer;
            fw.ShowTimeCaption = false;
            fw.Width = 285;
            fw.Height = 91;
            fw.CloseFloatWin = false;
            fw.Topmost = true;

            // The float window's buttons raise this control's button clicks, so both paths run the
            // same handlers and state changes.
            fw.StartPauseClick += () => { btStartPause.RaiseEvent(new RoutedEventArgs(Button.ClickEvent)); };
            fw.StopClick += () => { btStop.RaiseEvent(new RoutedEventArgs(Button.ClickEvent)); };
            fw.FullScreenClick += () => { btFullScreen.RaiseEvent(new RoutedEventArgs(Button.ClickEvent)); };
            fw.EditClick += () => { btEdit.RaiseEvent(new RoutedEventArgs(Button.ClickEvent)); };
            // Hiding goes through btLanuch so that the button caption and _closefloatwin stay in
            // step with the window.
            fw.HideClick += () => { btLanuch.RaiseEvent(new RoutedEventArgs(Button.ClickEvent)); };

            //ContextMenu Event
            fw.UpdatePosition += () =>
            {
                // Storing the values in the dependency properties keeps them current. The change
                // callbacks then set fw.Left and fw.Top to the values just read, which leaves the
                // window where it is.
                FloatWinLeft = fw.Left;
                FloatWinTop = fw.Top;
            };

            fw.OpacityChanged += () =>
            {
                // Stored times 10; OnFloatWinOpacityUpdated divides by 10 again.
                FloatWinOpacity = fw.Opacity * 10;
            };
            fw.TopMostChanged += () =>
            {
                // The coercion callback writes the same value back to fw.Topmost and
                // fw.FloatWinTopmost.
                FloatWinStayOnTop = fw.Topmost;
            };
            fw.DeleteClick += () =>
            {
                // Same event and data as btDelete_Click, but without setting CloseFloatWin first.
                DeleteClocksEventArgs newEventArgs = new DeleteClocksEventArgs(CountdownClockItem.TimerDeletedEvent, this);
                newEventArgs.ClockName = _name;
                RaiseEvent(newEventArgs);
            };
            fw.UpdateSize += () =>
            {
                FloatWinWidth = fw.Width;
                FloatWinHeight = fw.Height;
            };
            fw.AdAlarmClick += () => { RaiseEvent(new RoutedEventArgs(CountdownClockItem.AddAlarmClockEvent)); };
            fw.AdClockClick += () => { RaiseEvent(new RoutedEventArgs(CountdownClockItem.AddClockEvent)); };
            fw.AdCountdownTimerClick += () => { RaiseEvent(new RoutedEventArgs(CountdownClockItem.AddCountdownTimerEvent)); };
            fw.AdStopwatchClick += () => { RaiseEvent(new RoutedEventArgs(CountdownClockItem.AddStopwatchEvent)); };
            fw.AdReminderClick += () => { RaiseEvent(new RoutedEventArgs(CountdownClockItem.AddReminderEvent)); };
            fw.AdStickerClick += () => { RaiseEvent(new RoutedEventArgs(CountdownClockItem.AddStickerEvent)); };
            fw.AdPowerPointClick += () => { RaiseEvent(new RoutedEventArgs(CountdownClockItem.PowerpointCountdownEvent)); };
            fw.AdShutdownPCClick += () => { RaiseEvent(new RoutedEventArgs(CountdownClockItem.ShutdownPCEvent)); };
            fw.AdOptionsClick += () => { RaiseEvent(new RoutedEventArgs(CountdownClockItem.OptionsClickEvent)); };
            fw.AdHelpClick += () => { RaiseEvent(new RoutedEventArgs(CountdownClockItem.HelpClickEvent)); };
            //ContextMenu Event
        }

        #endregion


        #region void timer_Tick(object sender, EventArgs e)

        /// <summary>
        /// Runs once per second while the timer is enabled. At zero it shows time up and plays the
        /// alarm, and since the timer keeps running, this branch repeats on each later tick until
        /// Stop, Pause, Restart or DisableTimer. Above zero it counts down one second, so a
        /// 3-second run shows 2, 1 and 0 on three ticks and signals time up on the fourth.
        /// </summary>
        void timer_Tick(object sender, EventArgs e)
        {
            if (seconds == 0)
            {
                txtStatus.Text = Application.Current.Resources["CountdownClockTitleTimeIsUp"].ToString();
                RedAlarmCircle.Visibility = Visibility.Visible;
                _playsound.SoundAlarmPlay(AlarmSoundFromHardDrive, AlarmSoundFile);
                fw.RedAlarmVisible = true;

                if (OnZero == OnZeroAction.RestartTimer)
                {
                    // Restart hides the red alarm marks and reloads seconds from LastSeconds, and
                    // the next tick counts down from there.
                    btRestart.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                }
            }
            else if (seconds > 0)
            {
                seconds--;
                ts = TimeSpan.FromSeconds(Convert.ToDouble(seconds));
                // Days are folded into hours, so 90000 seconds (1 day, 1 hour) gives Hours 25.
                // Each assignment runs OnTimeValueChange, which refreshes the card and the float
                // window.
                Hours = ts.Days * 24 + ts.Hours;
                Minutes = ts.Minutes;
                Seconds = ts.Seconds;

                // Progress counts elapsed seconds: with TotalSeconds at 300 and 290 seconds left,
                // p is 10.
                int p = TotalSeconds - seconds;
                progress.Value = p;
                fw.ProgressValue = p;
            }


            // Only the newest full-screen window gets these values. The card and the float window
            // were already refreshed through the Hours, Minutes and Seconds callbacks.
            if (FullScreenWinIsOpen)
            {
                _timecaptiondatatype.T4 = Hours.ToString();
                _timecaptiondatatype.T5 = Minutes.ToString("00");
                _timecaptiondatatype.T6 = Seconds.ToString("00");

                fsw.TimeDataType = _timecaptiondatatype;
            }
        }

        #endregion


        #region btEdit_Click

        void btEdit_Click(object sender, RoutedEventArgs e)
        {
            // Loads the saved set time, not the time left, into the fields, so the setup window
            // shows the configured time. This overwrites the live remaining time.
            Hours = SavedHours;
            Minutes = SavedMinutes;
            Seconds = SavedSeconds;

            // The setup window is given this control, and the handler below runs when it raises
            // CountdownClockSetupSaved.
            CountdownSetupWin win = new CountdownSetupWin(this);
            win.Topmost = true;
            win.CountdownClockSetupSaved += () =>
            {
                // The loop only confirms that a clock with this item's _name is in
                // App.CountdownClocks. The body then works on this item's own fields and stops at
                // the first match.
                foreach (CountdownClockItem countdownclock in App.CountdownClocks)
                {
                    if (countdownclock._name == _name)
                    {
                        // After a save, a running countdown restarts from the new time, and a paused
                        // one loads it but stays paused until Continue. An idle one just keeps the
                        // new values, and a zero time is never started.
                        if (_timeStartPause != TimeStartPause.Idle && !(Hours == 0 && Minutes == 0 && Seconds == 0))
                        {
                            IniCountDown();
                            if (_timeStartPause == TimeStartPause.Pause)
                            {
                                // IniCountDown always starts the timer, so a paused card stops it
                                // again here. seconds and the progress maximum still hold the new
                                // time for Continue.
                                timer.Stop();
                            }
                        }
                        break;
                    }
                }
            };
            // Show returns at once, so the countdown keeps ticking while the setup window is open.
            win.Show();
        }

        #endregion


        #region btStartPause_Click


        /// <summary>
        /// Moves through the three states. From Idle it starts only for a non-zero time and loads
        /// the run with IniCountDown, from Start it pauses, and from Pause it continues from the
        /// remaining seconds without reloading. fw.StartPause always gets the opposite value: Pause
        /// while counting and Start otherwise.
        /// </summary>
        public void btStartPause_Click(object sender, RoutedEventArgs e)
        {
            if (_timeStartPause == TimeStartPause.Idle)
            {
                // A time of 0:00:00 leaves the card Idle and changes nothing.
                if (Hours != 0 || Minutes != 0 || Seconds != 0)
                {
                    _timeStartPause = TimeStartPause.Start;
                    btStartPause.Content = Application.Current.Resources["Pause"].ToString();
                    txtStatus.Text = Application.Current.Resources["CountdownClockTitleCountdown"].ToString();

                    IniCountDown();

                    progress.Visibility = Visibility.Visible;
                    fw.ProgressVisible = true;
                    fw.StartPause = TimeStartPause.Pause;
                }
            }
            else if (_timeStartPause == TimeStartPause.Start)
            {
                _timeStartPause = TimeStartPause.Pause;
                btStartPause.Content = Application.Current.Resources["Continue"].ToString();
                txtStatus.Text = Application.Current.Resources["CountdownClockTitlePaused"].ToString();
                // Pausing also hides the red alarm marks that were shown at zero.
                RedAlarmCircle.Visibility = Visibility.Collapsed;

                progress.Visibility = Visibility.Hidden;
                fw.ProgressVisible = false;
                fw.StartPause = TimeStartPause.Start;


                fw.RedAlarmVisible = false;

                timer.Stop();
            }
            else if (_timeStartPause == TimeStartPause.Pause)
            {
                // This checks the displayed time, so a card paused at 0:00:00 after time is up
                // cannot continue and needs Stop or Restart.
                if (Hours != 0 || Minutes != 0 || Seconds != 0)
                {
                    _timeStartPause = TimeStartPause.Start;
                    btStartPause.Content = Application.Current.Resources["Pause"].ToString();
                    txtStatus.Text = Application.Current.Resources["CountdownClockTitleCountdown"].ToString();
                    // The timer resumes from the seconds field, which pausing left unchanged.
                    timer.IsEnabled = true;
                    timer.Start();

                    progress.Visibility = Visibility.Visible;
                    fw.ProgressVisible = true;
                    fw.StartPause = TimeStartPause.Pause;
                }
            }
        }

        #endregion


        #region btStop_Click

        void btStop_Click(object sender, RoutedEventArgs e)
        {
            StopCountdownTimer();
        }

        /// <summary>
        /// Returns the card to Idle. It stops the alarm and the timer, loads the saved time back
        /// into the fields and resets the progress bar on the card and the float window. seconds
        /// and LastSeconds keep their values, and the next Start recomputes seconds from the
        /// fields.
        /// </summary>
        void StopCountdownTimer()
        {
            _playsound.SoundAlarmStop(AlarmSoundFromHardDrive);

            txtStatus.Text = Application.Current.Resources["CountdownClockTitleIdle"].ToString();
            Hours = SavedHours;
            Minutes = SavedMinutes;
            Seconds = SavedSeconds;
            TotalSeconds = 0;
            progress.Value = 0;
            progress.Visibility = Visibility.Hidden;

            timer.Stop();
            timer.IsEnabled = false;
            _timeStartPause = TimeStartPause.Idle;
            btStartPause.Content = Application.Current.Resources["Start"].ToString();
            RedAlarmCircle.Visibility = Visibility.Collapsed;

            fw.ProgressValue = 0;
            fw.ProgressVisible = false;

            fw.RedAlarmVisible = false;
            fw.StartPause = TimeStartPause.Start;


        }

        #endregion


        #region btRestart_Click

        /// <summary>
        /// Restarts from the time the last run began with, not from the current fields. If
        /// LastSeconds is 0 because no run has started, it only stops the timer. The display keeps
        /// its values until the next tick, which shows LastSeconds minus one.
        /// </summary>
        private void btRestart_Click(object sender, RoutedEventArgs e)
        {
            timer.Stop();
            timer.IsEnabled = false;
            seconds = LastSeconds;
            TotalSeconds = seconds;
            if (TotalSeconds != 0)
            {
                RedAlarmCircle.Visibility = Visibility.Collapsed;
                _timeStartPause = TimeStartPause.Start;
                btStartPause.Content = Application.Current.Resources["Pause"].ToString();
                progress.Maximum = TotalSeconds;
                progress.Visibility = Visibility.Visible;
                txtStatus.Text = Application.Current.Resources["CountdownClockTitleCountdown"].ToString();
                timer.IsEnabled = true;
                timer.Start();

                fw.ProgressMax = TotalSeconds;
                fw.ProgressVisible = true;
                fw.RedAlarmVisible = false;
                fw.StartPause = TimeStartPause.Pause;
            }
        }

        #endregion


        #region btFullScreen_Click

        /// <summary>
        /// Opens a new full-screen window on every click and copies in the current name, font,
        /// colours and time. Later colour or font changes are not pushed to it; only the time is,
        /// through timer_Tick.
        /// </summary>
        void btFullScreen_Click(object sender, RoutedEventArgs e)
        {
            fsw = new CaptionFullScreenWin();
            fsw.FullScreenClockType = ClockType.CountdownTimer;
            fsw.ShowTimeCaption = false;
            fsw.FullScreenClockName = ClockName;
            fsw.ClockNameFontFamily = Fontfamily;
            // Only the newest window's closing clears the flag, so an older one closing does not
            // stop the updates.
            fsw.Closed += (s, ee) => { if (s == fsw) FullScreenWinIsOpen = false; };
            fsw.DisplayAlarm = false;
            fsw.BgColor = PanelColor;
            fsw.FontColor = FontColor;
            // The shared caption object is refreshed before it is handed over, so the window opens
            // showing the current time.
            _timecaptiondatatype.T4 = Hours.ToString();
            _timecaptiondatatype.T5 = Minutes.ToString("00");
            _timecaptiondatatype.T6 = Seconds.ToString("00");
            fsw.TimeDataType = _timecaptiondatatype;
            fsw.AlarmClockText = string.Empty;
            fsw.Topmost = true;
            fsw.Show();

            // Set after Show so that timer_Tick starts pushing values to this window.
            FullScreenWinIsOpen = true;
        }

        #endregion


        #region btLanuch_Click

        /// <summary>
        /// Toggles the float window by comparing the button text with the LanuchFloat and
        /// CloseFloat resources, and text that matches neither does nothing. Closing only sets
        /// fw.CloseFloatWin to true and keeps the window object in fw for the next Show.
        /// </summary>
        private void btLanuch_Click(object sender, RoutedEventArgs e)
        {
            if ((string)btLanuch.Content == Application.Current.Resources["LanuchFloat"].ToString())
            {
                btLanuch.Content = Application.Current.Resources["CloseFloat"].ToString();

                _closefloatwin = false;
                fw.CloseFloatWin = false;
                fw.Show();
            }
            else if ((string)btLanuch.Content == Application.Current.Resources["CloseFloat"].ToString())
            {
                btLanuch.Content = Application.Current.Resources["LanuchFloat"].ToString();

                _closefloatwin = true;
                fw.CloseFloatWin = true;
            }
        }

        #endregion


        #region void IniCountDown()

        /// <summary>
        /// Loads a run from the fields. For example, 1:02:03 gives 3600 + 120 + 3 = 3723 seconds,
        /// which is saved as seconds, LastSeconds and TotalSeconds and used as the progress maximum
        /// on the card and the float window. It always enables and starts the timer, so a caller
        /// that must stay paused has to stop it afterwards.
        /// </summary>
        void IniCountDown()
        {
            seconds = Hours * 3600 + Minutes * 60 + Seconds;
            LastSeconds = seconds;

            timer.IsEnabled = true;
            timer.Start();

            TotalSeconds = seconds;
            progress.Maximum = TotalSeconds;

            fw.ProgressMax = TotalSeconds;
        }

        #endregion


        #region Context Menu

        private void btCopy_Click(object sender, RoutedEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(CountdownClockItem.TimerCopyEvent));
        }

        private void btDelete_Click(object sender, RoutedEventArgs e)
        {
            // CloseFloatWin is set first, so the float window is closed before the card raises
            // TimerDeleted for its parent.
            CloseFloatWin = true;
            DeleteClocksEventArgs newEventArgs = new DeleteClocksEventArgs(CountdownClockItem.TimerDeletedEvent, this);
            newEventArgs.ClockName = _name;
            RaiseEvent(newEventArgs);
        }

        #endregion


        //CallBack - UpdateTimerIfNameExist - Start update 'IDValue.Text'
        static void OnClockNameChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            CountdownClockItem item = (CountdownClockItem)o;
            item.IDValue.Text = (string)e.NewValue;
            item.fw.TimerName = (string)e.NewValue;
        }
        //CallBack - UpdateTimerIfNameExist - Start update 'Time Captions'
        static void OnTimeValueChange(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            CountdownClockItem item = (CountdownClockItem)o;
            // Hours, Minutes and Seconds each call this, so a tick that changes all three
            // refreshes the caption up to three times.
            item.UpdateTimeCaption();
        }
        //CallBack - UpdateTimerIfNameExist - Set 'PanelColor'
        static void OnPanelColorChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            CountdownClockItem item = (CountdownClockItem)o;
            Color newcolor = (Color)e.NewValue;
            item.PanelBorder.Background = new SolidColorBrush(newcolor);

            item.fw.PanelColor = newcolor;
        }
        //CallBack - UpdateTimerIfNameExist - Set 'IDName', 'IDValue', 'CountdownTimeName', 'CountdownTimeValue', 'txtStatus' foreground
        static void OnFontColorChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            CountdownClockItem item = (CountdownClockItem)o;
            Color newcolor = (Color)e.NewValue;
            item.IDName.Foreground = new SolidColorBrush(newcolor);
            item.IDValue.Foreground = new SolidColorBrush(newcolor);
            item.CountdownTimeName.Foreground = new SolidColorBrush(newcolor);
            item.CountdownTimeValue.Foreground = new SolidColorBrush(newcolor);
            item.txtStatus.Foreground = new SolidColorBrush(newcolor);

            item.fw.FontColor = newcolor;
        }
        //CallBack - UpdateTimerIfNameExist - Set 'IDName', 'IDValue', 'CountdownTimeName', 'CountdownTimeValue', 'txtStatus' 'FontFamily'
        static void OnFontFamilyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            CountdownClockItem item = (CountdownClockItem)o;
            FontFamily newfont = (FontFamily)e.NewValue;
            item.IDName.FontFamily = newfont;
            item.IDValue.FontFamily = newfont;
            item.CountdownTimeName.FontFamily = newfont;
            item.CountdownTimeValue.FontFamily = newfont;
            item.txtStatus.FontFamily = newfont;

            item.fw.Fontfamily = newfont;
        }
        //CallBack - UpdateTimerIfNameExist - Set 'FloatWin.Left'
        static void OnFloatWinLeftChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            CountdownClockItem item = (CountdownClockItem)o;
            item.fw.Left = (double)e.NewValue;
        }
        //CallBack - UpdateTimerIfNameExist - Set 'FloatWin.Top'
        static void OnFloatWinTopChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            CountdownClockItem item = (CountdownClockItem)o;
            item.fw.Top = (double)e.NewValue;
        }
        //CallBack - UpdateTimerIfNameExist - Set 'FloatWin.Width'
        static void OnFloatWinWidthChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            CountdownClockItem item = (CountdownClockItem)o;
            item.fw.Width = (double)e.NewValue;
        }
        //CallBack - UpdateTimerIfNameExist - Set 'FloatWin.Height'
        static void OnFloatWinHeightChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            CountdownClockItem item = (CountdownClockItem)o;
            item.fw.Height = (double)e.NewValue;
        }
        //CallBack - UpdateTimerIfNameExist - Set 'FloatWin.Opacity' to update the settings of it's related float window
        static void OnFloatWinOpacityUpdated(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            CountdownClockItem item = (CountdownClockItem)o;
            double value = (double)e.NewValue;
            // value is on the 0 to 10 scale, so 8 gives fw.Opacity 0.8. The float window also
            // receives the unscaled value through UpdateOpacity.
            item.fw.Opacity = value / 10;
            item.fw.UpdateOpacity(value);
        }
        //CallBack - UpdateTimerIfNameExist - Set 'FloatWin.StayOnTop' to update the settings of it's related float window
        private static object CoerceFloatWinStayOnTopValue(DependencyObject o, object value)
        {
            CountdownClockItem item = (CountdownClockItem)o;
            bool newvalue = (bool)value;
            item.fw.Topmost = newvalue;
            item.fw.FloatWinTopmost = newvalue;

            // Returns the value unchanged; the coercion is used only for its effect on fw.
            return newvalue;
        }
        //CallBack - UpdateTimerIfNameExist - Set 'EditClick' to raise btEdit's click event
        private static object CoerceEditClickValue(DependencyObject o, object value)
        {
            CountdownClockItem item = (CountdownClockItem)o;
            bool newvalue = (bool)value;
            if (newvalue)
            {
                item.btEdit.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
            }

            return newvalue;
        }
        //CallBack - UpdateTimerIfNameExist - Set 'DisableTimer' to stop the dispatchertimer
        private static object CoerceDisableTimerValue(DependencyObject o, object value)
        {
            CountdownClockItem item = (CountdownClockItem)o;
            bool newvalue = (bool)value;
            if (newvalue)
            {
                // Setting IsEnabled to false stops the DispatcherTimer, while the card state and
                // buttons stay as they were. A later Continue or Restart enables the timer again.
                item.timer.IsEnabled = false;
            }

            return newvalue;
        }
        //CallBack - UpdateTimerIfNameExist - Set 'Hours' to Restart timer works well
        static void OnSavedHoursValueChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            CountdownClockItem item = (CountdownClockItem)o;

            // Hours has its own change callback, so this also refreshes the caption. During a run,
            // the next tick overwrites the value from seconds.
            item.Hours = (int)e.NewValue;
        }
        //CallBack - UpdateTimerIfNameExist - Set Minutes to Restart timer works well
        static void OnSavedMinutesValueChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            CountdownClockItem item = (CountdownClockItem)o;

            item.Minutes = (int)e.NewValue;
        }
        //CallBack - UpdateTimerIfNameExist - Set Seconds to Restart timer works well
        static void OnSavedSecondsValueChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            CountdownClockItem item = (CountdownClockItem)o;

            item.Seconds = (int)e.NewValue;
        }
        /// <summary>
        /// Formats hours without padding and minutes and seconds with two digits, so 1 h 5 min 9 s
        /// reads 1:05:09 and 25 h reads 25:00:00. The same values go into the shared caption
        /// object, which is assigned to fw.TimeDataType again so the float window receives the
        /// update.
        /// </summary>
        void UpdateTimeCaption()
        {
            //1
            CountdownTimeValue.Text = Hours.ToString() + ":" + Minutes.ToString("00") + ":" + Seconds.ToString("00");

            //2
            _timecaptiondatatype.T4 = Hours.ToString();
            _timecaptiondatatype.T5 = Minutes.ToString("00");
            _timecaptiondatatype.T6 = Seconds.ToString("00");

            fw.TimeDataType = _timecaptiondatatype;
        }
    }
}
