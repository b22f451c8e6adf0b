/*
 * Drives one alarm entry in the list. A per-second DispatcherTimer compares the current time with
 * dAlarm, shows the time remaining and the progress, and rings once the alarm time has passed
 * until the user stops it. The name, colours, font and float-window geometry properties are
 * mirrored into a TimeCaptionFloatWin created in the constructor. That window's buttons are routed
 * back through this control's own buttons by raising their Click events, and its moves, resizes,
 * opacity and topmost changes are written back into the matching FloatWin properties. The
 * start/pause button cycles _timeStartPause through Idle, Start and Pause, and GetAlarmTime runs
 * before each start so that dAlarm and TotalAlarmSeconds describe the next occurrence.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Windows.Media.Effects;
using Cute_Timer.Code;


namespace Cute_Timer.Controls
{
    /// <summary>
    /// Interaction logic for AlarmClockItem.xaml
    /// </summary>
    public partial class AlarmClockItem : UserControl
    {
        #region "Private Members"
        /// <summary>
        /// Plays and stops the alarm sound. The tick handler calls SoundAlarmPlay on every tick
        /// past the alarm time until StopSound is set, and btStop_Click calls SoundAlarmStop with
        /// the same hard-drive flag.
        /// </summary>
        private PlayAlarmSound _playsound = new PlayAlarmSound();
        /// <summary>
        /// One-second timer whose Tick runs UpdateAlarmClockItem. It is created disabled and
        /// started only from btStartPause_Click, and it is stopped by a pause, by StopAlarm or by
        /// DisableTimer.
        /// </summary>
        private DispatcherTimer timer;
        /// <summary>
        /// Start/pause state: Idle until the first start, Start while counting down or ringing, and
        /// Pause after a pause. StopAlarm returns it to Idle, and the tick handler does nothing
        /// unless it is Start.
        /// </summary>
        private TimeStartPause _timeStartPause;        
        private DateTime dCurrnt;
        /// <summary>
        /// Set by the stop button and cleared by GetAlarmTime. On the next tick past the alarm
        /// time, a true value makes UpdateAlarmClockItem call StopAlarm instead of ringing again.
        /// </summary>
        private bool StopSound;
        /// <summary>
        /// Seconds from the moment GetAlarmTime ran until dAlarm, used as the progress maximum.
        /// Zero (after a stop, or a start in the alarm's own second) makes the tick skip the
        /// progress and caption updates.
        /// </summary>
        private int TotalAlarmSeconds;
        /// <summary>
        /// Most recently opened full-screen window; each click on the full-screen button replaces
        /// this reference with a new window.
        /// </summary>
        private CaptionFullScreenWin fsw;
        /// <summary>
        /// True while the window held in fsw is open, so the tick handler only pushes caption data
        /// to a full-screen window that is still showing.
        /// </summary>
        private bool FullScreenWinIsOpen;
        /// <summary>
        /// Floating caption window created once in the constructor. The property callbacks below
        /// dereference it, so it has to exist before any of those properties change.
        /// </summary>
        private TimeCaptionFloatWin fw;
        /// <summary>
        /// While true, the float window's stop action is ignored. It is set after a start/pause
        /// from the float window and cleared when the alarm starts ringing.
        /// </summary>
        private bool DisableFloatWinStopButton;
        /// <summary>
        /// Caption data handed to the float and full-screen windows. The tick handler writes the
        /// remaining hours, minutes and seconds into T4, T5 and T6 and then reassigns the object to
        /// each window.
        /// </summary>
        private TimeCaptionDataType _timecaptiondatatype;
        #endregion

        #region  Public Dependency Properties        

        /// <summary>
        /// Matched against App.AlarmClocks when a setup is saved, and copied into
        /// DeleteClocksEventArgs.ClockName on delete. It has no change callback, so nothing on
        /// screen follows it.
        /// </summary>
        public static readonly DependencyProperty _nameProperty =
         DependencyProperty.Register("_name", typeof(String), typeof(AlarmClockItem),
        new UIPropertyMetadata(String.Empty));
        public string _name //Id
        {
            get { return (string)GetValue(_nameProperty); }
            set { SetValue(_nameProperty, value); }
        }

        /// <summary>
        /// Display name; its callback copies each new value into the IDValue text block and into
        /// the float window's TimerName.
        /// </summary>
        public static readonly DependencyProperty ClockNameProperty =
       DependencyProperty.Register("ClockName", typeof(String), typeof(AlarmClockItem),
       new UIPropertyMetadata(String.Empty, new PropertyChangedCallback(OnClockNameChanged)));
        public string ClockName
        {
            get { return (string)GetValue(ClockNameProperty); }
            set { SetValue(ClockNameProperty, value); }
        }

        /// <summary>
        /// The default comes from DateTime.Now once, when the class's static fields are
        /// initialised, not once per instance. A coerce callback, not a change callback, updates
        /// AlarmTimeValue, so the text refreshes on each set. GetAlarmTime rewrites this value to
        /// the next occurrence of its time of day.
        /// </summary>
        public static readonly DependencyProperty dAlarmProperty =
         DependencyProperty.Register("dAlarm", typeof(DateTime), typeof(AlarmClockItem),
         new UIPropertyMetadata(DateTime.Now, null, new CoerceValueCallback(OndAlarmChanged)));
        public DateTime dAlarm
        {
            get { return (DateTime)GetValue(dAlarmProperty); }
            set { SetValue(dAlarmProperty, value); }
        }

        /// <summary>
        /// Passed with AlarmSoundFile to SoundAlarmPlay, and alone to SoundAlarmStop; this class
        /// only forwards both values.
        /// </summary>
        public static readonly DependencyProperty AlarmSoundFromHardDriveProperty =
       DependencyProperty.Register("AlarmSoundFromHardDrive", typeof(bool), typeof(AlarmClockItem),
       new UIPropertyMetadata(false));
        public bool AlarmSoundFromHardDrive
        {
            get { return (bool)GetValue(AlarmSoundFromHardDriveProperty); }
            set { SetValue(AlarmSoundFromHardDriveProperty, value); }
        }

        public static readonly DependencyProperty AlarmSoundFileProperty =
        DependencyProperty.Register("AlarmSoundFile", typeof(String), typeof(AlarmClockItem),
        new UIPropertyMetadata(String.Empty));
        public string AlarmSoundFile
        {
            get { return (string)GetValue(AlarmSoundFileProperty); }
            set { SetValue(AlarmSoundFileProperty, value); }
        }

        /// <summary>
        /// Panel background, applied by the callback to PanelBorder and to the float window. The
        /// callback does not run for the default value, so IniFloatWin copies the default into fw
        /// itself.
        /// </summary>
        public static readonly DependencyProperty PanelColorProperty =
      DependencyProperty.Register("PanelColor", typeof(Color), typeof(AlarmClockItem),
      new UIPropertyMetadata(Colors.Transparent, new PropertyChangedCallback(OnPanelColorChanged)));
        public Color PanelColor
        {
            get { return (Color)GetValue(PanelColorProperty); }
            set { SetValue(PanelColorProperty, value); }
        }

        /// <summary>
        /// Text colour for the five text blocks and the float window; each text block gets its own
        /// new SolidColorBrush.
        /// </summary>
        public static readonly DependencyProperty FontColorProperty =
       DependencyProperty.Register("FontColor", typeof(Color), typeof(AlarmClockItem),
       new UIPropertyMetadata(Colors.Black, new PropertyChangedCallback(OnFontColorChanged)));
        public Color FontColor
        {
            get { return (Color)GetValue(FontColorProperty); }
            set { SetValue(FontColorProperty, value); }
        }

        /// <summary>
        /// Font for the same text blocks, the float window, and the clock name of any full-screen
        /// window opened later. IniFloatWin does not pass the default to fw, and the callback runs
        /// only on a change.
        /// </summary>
        public static readonly DependencyProperty FontfamilyProperty =
        DependencyProperty.Register("Fontfamily", typeof(FontFamily), typeof(AlarmClockItem),
        new UIPropertyMetadata(new FontFamily("Microsoft Sans Serif"), new PropertyChangedCallback(OnFontfamilyChanged)));
        public FontFamily Fontfamily
        {
            get { return (FontFamily)GetValue(FontfamilyProperty); }
            set { SetValue(FontfamilyProperty, value); }
        }

        public static readonly DependencyProperty SelectStyleProperty =
        DependencyProperty.Register("SelectStyle", typeof(SelectStyleType), typeof(AlarmClockItem),
        new UIPropertyMetadata(SelectStyleType.SelectFromTemplate));
        public SelectStyleType SelectStyle
        {
            get { return (SelectStyleType)GetValue(SelectStyleProperty); }
            set { SetValue(SelectStyleProperty, value); }
        }

        /// <summary>
        /// Float window position, kept in sync both ways. Setting it moves fw through the callback,
        /// and fw_UpdatePosition writes fw's current Left and Top back here, so the stored value
        /// follows a window the user has moved.
        /// </summary>
        public static readonly DependencyProperty FloatWinLeftProperty =
       DependencyProperty.Register("FloatWinLeft", typeof(double), typeof(AlarmClockItem),
       new UIPropertyMetadata(0.00, new PropertyChangedCallback(OnFloatWinLeftChanged)));
        public double FloatWinLeft
        {
            get { return (double)GetValue(FloatWinLeftProperty); }
            set { SetValue(FloatWinLeftProperty, value); }
        }

        public static readonly DependencyProperty FloatWinTopProperty =
        DependencyProperty.Register("FloatWinTop", typeof(double), typeof(AlarmClockItem),
        new UIPropertyMetadata(0.00, new PropertyChangedCallback(OnFloatWinTopChanged)));
        public double FloatWinTop
        {
            get { return (double)GetValue(FloatWinTopProperty); }
            set { SetValue(FloatWinTopProperty, value); }
        }

        /// <summary>
        /// Float window size, synced both ways through fw_UpdateSize. The defaults, 285 by 91,
        /// match the size IniFloatWin sets directly, because the callback does not run for
        /// defaults.
        /// </summary>
        public static readonly DependencyProperty FloatWinWidthProperty =
       DependencyProperty.Register("FloatWinWidth", typeof(double), typeof(AlarmClockItem),
       new UIPropertyMetadata(285.00, new PropertyChangedCallback(OnFloatWinWidthChanged)));
        public double FloatWinWidth
        {
            get { return (double)GetValue(FloatWinWidthProperty); }
            set { SetValue(FloatWinWidthProperty, value); }
        }

        public static readonly DependencyProperty FloatWinHeightProperty =
       DependencyProperty.Register("FloatWinHeight", typeof(double), typeof(AlarmClockItem),
       new UIPropertyMetadata(91.00, new PropertyChangedCallback(OnFloatWinHeightChanged)));
        public double FloatWinHeight
        {
            get { return (double)GetValue(FloatWinHeightProperty); }
            set { SetValue(FloatWinHeightProperty, value); }
        }

        /// <summary>
        /// Float window opacity on a 0 to 10 scale. The callback divides by 10 for Window.Opacity
        /// and fw_OpacityChanged multiplies by 10 on the way back, so 7 becomes 0.7 and 0.7 becomes
        /// 7; the default of 10 is fully opaque.
        /// </summary>
        public static readonly DependencyProperty FloatWinOpacityProperty =
       DependencyProperty.Register("FloatWinOpacity", typeof(double), typeof(AlarmClockItem),
       new UIPropertyMetadata(10.00, new PropertyChangedCallback(OnFloatWinOpacityUpdated)));
        public double FloatWinOpacity
        {
            get { return (double)GetValue(FloatWinOpacityProperty); }
            set { SetValue(FloatWinOpacityProperty, value); }
        }

        /// <summary>
        /// Like dAlarm, this uses a coerce callback, which copies the value to both fw.Topmost and
        /// fw.FloatWinTopmost and returns it unchanged. fw_TopMostChanged writes fw.Topmost back
        /// here.
        /// </summary>
        public static readonly DependencyProperty FloatWinStayOnTopProperty =
       DependencyProperty.Register("FloatWinStayOnTop", typeof(bool), typeof(AlarmClockItem),
       new UIPropertyMetadata(true, null, new CoerceValueCallback(OnFloatWinStayOnTopChanged)));
        public bool FloatWinStayOnTop
        {
            get { return (bool)GetValue(FloatWinStayOnTopProperty); }
            set { SetValue(FloatWinStayOnTopProperty, value); }
        }

        /// <summary>
        /// Command-style flag: setting true makes the coerce callback raise a Click on btEdit,
        /// which opens a setup window, while false does nothing. Nothing in this class resets the
        /// flag.
        /// </summary>
        public static readonly DependencyProperty EditClickProperty =
       DependencyProperty.Register("EditClick", typeof(bool), typeof(AlarmClockItem),
       new UIPropertyMetadata(false, null, new CoerceValueCallback(OnEditClickChanged)));
        public bool EditClick
        {
            get { return (bool)GetValue(EditClickProperty); }
            set { SetValue(EditClickProperty, value); }
        }

        /// <summary>
        /// Setting true disables the tick timer through the coerce callback but leaves
        /// _timeStartPause and the buttons as they are; setting false does not restart the timer.
        /// </summary>
        public static readonly DependencyProperty DisableTimerProperty =
        DependencyProperty.Register("DisableTimer", typeof(bool), typeof(AlarmClockItem),
        new UIPropertyMetadata(false, null, new CoerceValueCallback(OnDisableTimerChanged)));
        public bool DisableTimer
        {
            get { return (bool)GetValue(DisableTimerProperty); }
            set { SetValue(DisableTimerProperty, value); }
        }

        /// <summary>
        /// Backing field for CloseFloatWin. btLanuch_Click writes it directly, so toggling that
        /// button does not run the setter below, which itself raises a Click on btLanuch.
        /// </summary>
        private bool _closefloatwin = true;
        /// <summary>
        /// Setting true hides the float window through fw.CloseFloatWin and relabels the launch
        /// button Display. Setting false clears fw's flag and clicks btLanuch, which shows the
        /// window if the label reads Display; if the label reads Hide, that click closes it again.
        /// </summary>
        public bool CloseFloatWin
        {
            get { return _closefloatwin; }
            set
            {
                _closefloatwin = value;
                if (_closefloatwin == true)
                {
                    // Writes fw's flag only when it is not already set, so a repeated true leaves
                    // fw untouched.
                    if (!fw.CloseFloatWin)
                    {
                        fw.CloseFloatWin = true;
                    }
                    btLanuch.Content = Application.Current.Resources["_Display_"].ToString();
                }
                else
                {
                    fw.CloseFloatWin = false;
                    // Goes through btLanuch_Click so the button label, the backing field and the
                    // window stay in step.
                    btLanuch.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                }

            }
        }
        #endregion

        #region  Public Events

        /// <summary>
        /// Bubbling event raised by both the delete button and the float window's delete action;
        /// its args carry this item as source and _name as ClockName.
        /// </summary>
        public static readonly RoutedEvent TimerDeletedEvent =
        EventManager.RegisterRoutedEvent("TimerDeleted",
        RoutingStrategy.Bubble, typeof(EventHandler<DeleteClocksEventArgs>), typeof(AlarmClockItem));

        public event EventHandler<DeleteClocksEventArgs> TimerDeleted
        {
            add { AddHandler(TimerDeletedEvent, value); }
            remove { RemoveHandler(TimerDeletedEvent, value); }
        }


        //Routed Event for Copy
        public static readonly RoutedEvent TimerCopyEvent =
       EventManager.RegisterRoutedEvent("TimerCopy",
       RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(AlarmClockItem));

        /// <summary>
        /// Raised by the copy button with plain RoutedEventArgs; the item to copy reaches handlers
        /// as the event's source.
        /// </summary>
        public event RoutedEventHandler TimerCopy
        {
            add { AddHandler(TimerCopyEvent, value); }
            remove { RemoveHandler(TimerCopyEvent, value); }
        }


        //Routed Event for 'Add Alarm Clock'
        public static readonly RoutedEvent AddAlarmClockEvent =
       EventManager.RegisterRoutedEvent("AddAlarmClock",
       RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(AlarmClockItem));

        /// <summary>
        /// This event and the add, options and help events below are raised by the float window
        /// handlers near the end of this class, each as a bubbling RoutedEventArgs with no extra
        /// data.
        /// </summary>
        public event RoutedEventHandler AddAlarmClock
        {
            add { AddHandler(AddAlarmClockEvent, value); }
            remove { RemoveHandler(AddAlarmClockEvent, value); }
        }

        //Routed Event for 'Add Clock'
        public static readonly RoutedEvent AddClockEvent =
       EventManager.RegisterRoutedEvent("AddClock",
       RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(AlarmClockItem));

        public event RoutedEventHandler AddClock
        {
            add { AddHandler(AddClockEvent, value); }
            remove { RemoveHandler(AddClockEvent, value); }
        }

        //Routed Event for 'AddCountdownTimer'
        public static readonly RoutedEvent AddCountdownTimerEvent =
       EventManager.RegisterRoutedEvent("AddCountdownTimer",
       RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(AlarmClockItem));

        public event RoutedEventHandler AddCountdownTimer
        {
            add { AddHandler(AddCountdownTimerEvent, value); }
            remove { RemoveHandler(AddCountdownTimerEvent, value); }
        }

        //Routed Event for 'AddStopwatch'
        public static readonly RoutedEvent AddStopwatchEvent =
       EventManager.RegisterRoutedEvent("AddStopwatch",
       RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(AlarmClockItem));

        public event RoutedEventHandler AddStopwatch
        {
            add { AddHandler(AddStopwatchEvent, value); }
            remove { RemoveHandler(AddStopwatchEvent, value); }
        }

        //Routed Event for 'Reminder'
        public static readonly RoutedEvent AddReminderEvent =
       EventManager.RegisterRoutedEvent("AddReminder",
       RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(AlarmClockItem));

        public event RoutedEventHandler AddReminder
        {
            add { AddHandler(AddReminderEvent, value); }
            remove { RemoveHandler(AddReminderEvent, value); }
        }

         //Routed Event for 'Sticker'
        public static readonly RoutedEvent AddStickerEvent =
       EventManager.RegisterRoutedEvent("AddSticker",
       RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(AlarmClockItem));

        public event RoutedEventHandler AddSticker
        {
            add { AddHandler(AddStickerEvent, value); }
            remove { RemoveHandler(AddStickerEvent, value); }
        }

        //Routed Event for 'PowerPoint Countdown Timer'
        public static readonly RoutedEvent PowerpointCountdownEvent =
       EventManager.RegisterRoutedEvent("PowerpointCountdown",
       RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(AlarmClockItem));

        public event RoutedEventHandler PowerpointCountdown
        {
            add { AddHandler(PowerpointCountdownEvent, value); }
            remove { RemoveHandler(PowerpointCountdownEvent, value); }
        }

        //Routed Event for 'Shutdown PC Timer'
        public static readonly RoutedEvent ShutdownPCEvent =
       EventManager.RegisterRoutedEvent("ShutdownPC",
       RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(AlarmClockItem));

        public event RoutedEventHandler ShutdownPC
        {
            add { AddHandler(ShutdownPCEvent, value); }
            remove { RemoveHandler(ShutdownPCEvent, value); }
        }

        //Routed Event for 'Options'
        public static readonly RoutedEvent OptionsClickEvent =
       EventManager.RegisterRoutedEvent("OptionsClick",
       RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(AlarmClockItem));

        public event RoutedEventHandler OptionsClick
        {
            add { AddHandler(OptionsClickEvent, value); }
            remove { RemoveHandler(OptionsClickEvent, value); }
        }

        //Routed Event for 'Help'
        public static readonly RoutedEvent HelpClickEvent =
       EventManager.RegisterRoutedEvent("HelpClick",
       RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(AlarmClockItem));

        public event RoutedEventHandler HelpClick
        {
            add { AddHandler(HelpClickEvent, value); }
            remove { RemoveHandler(HelpClickEvent, value); }
        }
        #endregion

        #region "Constructor"
        /// <summary>
        /// Builds the XAML tree, then the float window, then the idle state; the timer is created
        /// last and left disabled until the first start.
        /// </summary>
        public AlarmClockItem()
        {
            this.InitializeComponent();
            // Follows InitializeComponent and comes before any outside property set, since the
            // property callbacks write to fw.
            IniFloatWin();
            
            //Default DistributionTimeStartPause = idle            
            btStop.IsEnabled = false;            
            txtStatus.Text = Application.Current.Resources["_status_Waiting_"].ToString();
            _timeStartPause = TimeStartPause.Idle;

            //timer starts as inactive
            timer = new DispatcherTimer();
            // DispatcherTimer ticks on the UI thread, so UpdateAlarmClockItem can touch controls
            // directly; the remaining time and the progress move in whole-second steps.
            timer.Interval = TimeSpan.FromMilliseconds(1000); //every second
            timer.Tick += new EventHandler(UpdateAlarmClockItem);
            timer.IsEnabled = false;
        }
        #endregion

        #region "Private Methods"
        /// <summary>
        /// Builds the caption data and the float window from the current property values, then
        /// wires each float window action to a handler in this class.
        /// </summary>
        private void IniFloatWin()
        {
            //Set the Timer Name, Date and time display on FloatWin
            _timecaptiondatatype = new TimeCaptionDataType();
            // Only S6 through S10 are made visible; every other S flag and RecVisible is
            // collapsed.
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

            // C4 to C6 take the localized hours, minutes and seconds captions that label T4 to T6.
            _timecaptiondatatype.C4 = Application.Current.Resources["_Hours"].ToString(); //Hours:
            _timecaptiondatatype.C5 = Application.Current.Resources["_Minutes"].ToString(); //Minutes:
            _timecaptiondatatype.C6 = Application.Current.Resources["_Seconds"].ToString(); //Seconds:
            // Placeholders until the first tick writes the remaining time.
            _timecaptiondatatype.T4 = "00";
            _timecaptiondatatype.T5 = "00";
            _timecaptiondatatype.T6 = "00";

            // fw is given the current values here because the change callbacks only run on later
            // changes; its width, height and topmost state match the FloatWin property defaults.
            fw = new TimeCaptionFloatWin();
            fw.TimeDataType = _timecaptiondatatype;
            fw.FloatWinClockType = ClockType.Alarm;
            fw.Width = 285;
            fw.Height = 91;
            fw.PanelColor = PanelColor;
            fw.FontColor = FontColor;
            fw.TimerName = ClockName;
            fw.CloseFloatWin = false;
            fw.Topmost = true;
            fw.ShowTimeCaption = false;

            // Float window buttons are routed through this control's own button Click events, so
            // both surfaces share one code path and one state.
            fw.StartPauseClick += new Action(btStartPauseClick_Called);
            fw.StopClick += new Action(btStopClick_Called);
            fw.FullScreenClick += new Action(btFullScreenClick_Called);
            fw.EditClick += new Action(btEditClick_Called);
            fw.HideClick += new Action(btLanuchClick_Called);
            fw.UpdatePosition += new Action(fw_UpdatePosition);
            fw.OpacityChanged += new Action(fw_OpacityChanged);
            fw.TopMostChanged += new Action(fw_TopMostChanged);
            fw.DeleteClick += new Action(fw_DeleteClick);
            fw.UpdateSize += new Action(fw_UpdateSize);

            // Menu actions from the float window, each re-raised from this control as a bubbling
            // routed event.
            fw.AdAlarmClick += new Action(fw_AdAlarmClick);
            fw.AdClockClick += new Action(fw_AdClockClick);
            fw.AdCountdownTimerClick += new Action(fw_AdCountdownTimerClick);
            fw.AdStopwatchClick += new Action(fw_AdStopwatchClick);
            fw.AdReminderClick += new Action(fw_AdReminderClick);
            fw.AdStickerClick += new Action(fw_AdStickerClick);
            fw.AdPowerPointClick += new Action(fw_AdPowerPointClick);
            fw.AdShutdownPCClick += new Action(fw_AdShutdownPCClick);
            fw.AdOptionsClick += new Action(fw_AdOptionsClick);
            fw.AdHelpClick += new Action(fw_AdHelpClick);
        }

        /// <summary>
        /// Opens a new non-modal AlarmSetupWin for this item on each click. When it reports a save,
        /// sw_AlarmClockSetupSaved recomputes the alarm if the item is not Idle.
        /// </summary>
        private void btEdit_Click(object sender, RoutedEventArgs e)
        {
            AlarmSetupWin sw = new AlarmSetupWin(this);
            sw.Topmost = true;
            sw.AlarmClockSetupSaved += new Action(sw_AlarmClockSetupSaved);
            sw.Show();
        }

        private static void OnClockNameChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            AlarmClockItem target = (AlarmClockItem)o;
            target.IDValue.Text = (string)e.NewValue;
            target.fw.TimerName = (string)e.NewValue;
        }

        /// <summary>
        /// Coerce callback used as a change hook: it shows the time with ToLongTimeString and
        /// returns the value unchanged, so no coercion happens.
        /// </summary>
        private static object OndAlarmChanged(DependencyObject o, object value)
        {
            AlarmClockItem target = (AlarmClockItem)o;
            DateTime newValue = (DateTime)value;
            if (value != null)
            {
                target.AlarmTimeValue.Text = newValue.ToLongTimeString();
            }
            return newValue;
        }

        private static void OnPanelColorChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            AlarmClockItem target = (AlarmClockItem)o;
            Color newValue = (Color)e.NewValue;
            target.PanelBorder.Background = new SolidColorBrush(newValue);
            target.fw.PanelColor = newValue;
        }

        private static void OnFontColorChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            AlarmClockItem target = (AlarmClockItem)o;
            Color newValue = (Color)e.NewValue;

            target.IDName.Foreground = new SolidColorBrush(newValue);
            target.IDValue.Foreground = new SolidColorBrush(newValue);
            target.AlarmTimeName.Foreground = new SolidColorBrush(newValue);
            target.AlarmTimeValue.Foreground = new SolidColorBrush(newValue);
            target.txtStatus.Foreground = new SolidColorBrush(newValue);

            target.fw.FontColor = newValue;
        }

        private static void OnFontfamilyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            AlarmClockItem target = (AlarmClockItem)o;
            FontFamily newValue = (FontFamily)e.NewValue;
            target.IDName.FontFamily = newValue;
            target.IDValue.FontFamily = newValue;
            target.AlarmTimeName.FontFamily = newValue;
            target.AlarmTimeValue.FontFamily = newValue;
            target.txtStatus.FontFamily = newValue;
            target.fw.Fontfamily = newValue;
        }

        private static void OnFloatWinLeftChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            AlarmClockItem target = (AlarmClockItem)o;
            target.fw.Left = (double)e.NewValue;
        }

        private static void OnFloatWinTopChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            AlarmClockItem target = (AlarmClockItem)o;
            target.fw.Top = (double)e.NewValue;
        }

        private static void OnFloatWinWidthChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            AlarmClockItem target = (AlarmClockItem)o;
            target.fw.Width = (double)e.NewValue;
        }

        private static void OnFloatWinHeightChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            AlarmClockItem target = (AlarmClockItem)o;
            target.fw.Height = (double)e.NewValue;
        }

        /// <summary>
        /// Sets Window.Opacity on the 0-1 scale and also passes the raw 0-10 value to
        /// fw.UpdateOpacity.
        /// </summary>
        private static void OnFloatWinOpacityUpdated(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {            
            AlarmClockItem target = (AlarmClockItem)o;
            double newValue = (double)e.NewValue;
            target.fw.Opacity = newValue / 10; //Convert to 0-1 scale
            target.fw.UpdateOpacity(newValue);
        }

        private static object OnFloatWinStayOnTopChanged(DependencyObject o, object value)
        {
            AlarmClockItem target = (AlarmClockItem)o;
            bool newValue = (bool)value;
            target.fw.Topmost = newValue;
            target.fw.FloatWinTopmost = newValue;
            return newValue;
        }

        private static object OnEditClickChanged(DependencyObject o, object value)
        {
            AlarmClockItem target = (AlarmClockItem)o;
            bool newValue = (bool)value;
            if (newValue == true)
            {
                target.btEdit.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
            }
            return newValue;
        }


        private static object OnDisableTimerChanged(DependencyObject o, object value)
        {
            AlarmClockItem target = (AlarmClockItem)o;
            bool newValue = (bool)value;
            if (newValue == true)
            {
                target.timer.IsEnabled = false;
            }
            return newValue;
        }

        /// <summary>
        /// Public, so it can be called from outside as well as by the button and by the float
        /// window. Each call moves one step: Idle to Start, Start to Pause, Pause back to Start.
        /// fw.StartPause is set to Pause while this item runs and to Start while it is paused.
        /// </summary>
        public void btStartPause_Click(object sender, RoutedEventArgs e)
        {
            if (_timeStartPause == TimeStartPause.Idle)//Start
            {
                _timeStartPause = TimeStartPause.Start;
                btStartPause.Content = Application.Current.Resources["_PauseCmd_"].ToString();//"Pause";
                // Recomputes dAlarm and TotalAlarmSeconds before the timer starts, so the first
                // tick already compares against the next occurrence.
                GetAlarmTime();
                progress.Visibility = Visibility.Visible;

                fw.ProgressVisible = true;
                fw.StartPause = TimeStartPause.Pause;

                timer.IsEnabled = true;
                timer.Start();
            }
            else if (_timeStartPause == TimeStartPause.Start)//Pause
            {
                // Pausing stops the timer and hides the red indicator on both surfaces; it does
                // not call SoundAlarmStop or change StopSound.
                _timeStartPause = TimeStartPause.Pause;
                btStartPause.Content = Application.Current.Resources["_StartCmd_"].ToString();// "Start";
                txtStatus.Text = Application.Current.Resources["_status_Waiting_"].ToString();//Ready to Go?";
                RedAlarmCircle.Visibility = Visibility.Hidden;
                progress.Visibility = Visibility.Collapsed;

                fw.ProgressVisible = false;
                fw.RedAlarmVisible = false;
                fw.StartPause = TimeStartPause.Start;

                timer.Stop();                
            }
            else if (_timeStartPause == TimeStartPause.Pause)//RePlay
            {
                _timeStartPause = TimeStartPause.Start;
                btStartPause.Content = Application.Current.Resources["_PauseCmd_"].ToString();//"Pause";
                // Resuming recomputes from scratch, so a pause that spans the alarm time moves the
                // alarm to the next day. Alarm 07:00, paused at 06:50, resumed at 07:05: dAlarm
                // becomes 07:00 tomorrow, the new total is 86,100 seconds, and progress starts
                // over.
                GetAlarmTime();
                progress.Visibility = Visibility.Visible;

                fw.ProgressVisible = true;
                fw.StartPause = TimeStartPause.Pause;
                
                timer.Start();
            }
        }

        /// <summary>
        /// Silences the sound and resets progress, but leaves the timer running and the state at
        /// Start. The next tick past the alarm time sees StopSound and calls StopAlarm to return to
        /// Idle.
        /// </summary>
        private void btStop_Click(object sender, RoutedEventArgs e)
        {
            _playsound.SoundAlarmStop(AlarmSoundFromHardDrive);
            btStop.IsEnabled = false;
            StopSound = true;
            txtStatus.Text = Application.Current.Resources["_status_Ended_"].ToString();//"All done, Good Job!";

            // Zeroing the total makes later ticks skip the progress and caption updates until
            // GetAlarmTime runs again.
            TotalAlarmSeconds = 0;
            progress.Value = 0;
            progress.Visibility = Visibility.Collapsed;

            fw.ProgressValue = 0;
            fw.ProgressVisible = false;
            fw.RedAlarmVisible = false;
            fw.StartPause = TimeStartPause.Start;
        }

        /// <summary>
        /// Opens a new topmost full-screen window on each click, showing the alarm time as text.
        /// Its countdown fields read 00 until a tick fills them, which happens only while
        /// TotalAlarmSeconds is not zero.
        /// </summary>
        private void btFullScreen_Click(object sender, RoutedEventArgs e)
        {
            fsw = new CaptionFullScreenWin();
            fsw.FullScreenClockType = ClockType.Alarm;
            fsw.FullScreenClockName = ClockName;
            fsw.ClockNameFontFamily = Fontfamily;
            fsw.Closed += new EventHandler(fsw_Closed);
            fsw.DisplayAlarm = true;

            fsw.BgColor = PanelColor;
            fsw.FontColor = FontColor;

            fsw.ShowTimeCaption = false;
            fsw.AlarmClockText = dAlarm.ToLongTimeString();

            fsw.Topmost = true;

            // These fields belong to the same caption object that the tick handler later hands to
            // both windows.
            _timecaptiondatatype.T4 = "00";
            _timecaptiondatatype.T5 = "00";
            _timecaptiondatatype.T6 = "00";

            fsw.TimeDataType = _timecaptiondatatype;

            fsw.Show();
            // Set after Show; fsw_Closed clears it only for the window currently held in fsw.
            FullScreenWinIsOpen = true;
        }

        /// <summary>
        /// Toggles the float window by comparing the button's text with the localized Display and
        /// Hide strings, so the label doubles as the visibility state; a label matching neither
        /// string does nothing.
        /// </summary>
        private void btLanuch_Click(object sender, RoutedEventArgs e)
        {
            if ((string)btLanuch.Content == Application.Current.Resources["_Display_"].ToString())//Display
            {
                btLanuch.Content = Application.Current.Resources["_Hide_"].ToString();// "Hide";
                // Writes the backing field rather than CloseFloatWin, because that setter clicks
                // this button again.
                _closefloatwin = false;
                fw.CloseFloatWin = false;
                fw.Show();
            }
            else if ((string)btLanuch.Content == Application.Current.Resources["_Hide_"].ToString())//Hide
            {
                btLanuch.Content = Application.Current.Resources["_Display_"].ToString();//"Display";
                _closefloatwin = true;
                fw.CloseFloatWin = true;
            }           
        }

        /// <summary>
        /// Moves dAlarm to the next occurrence of its time of day and derives the countdown length.
        /// Example: at 22:30:00 with an alarm at 06:15:00, the time of day has passed, so dAlarm
        /// becomes 06:15:00 tomorrow, span is 7 h 45 min, and TotalAlarmSeconds is 27,900.
        /// </summary>
        private void GetAlarmTime() //Called By Btn
        {
            StopSound = false;
            dCurrnt = DateTime.Now;
            if (DateTime.Now.TimeOfDay.CompareTo(dAlarm.TimeOfDay) > 0)
            {
                DateTime dt = DateTime.Now.AddDays(1);
                // Rebuilt from the date parts plus Hour, Minute and Second, which drops any
                // milliseconds in the stored alarm; the set also refreshes AlarmTimeValue through
                // the coerce callback.
                dAlarm = new DateTime(dt.Year, dt.Month, dt.Day, dAlarm.Hour, dAlarm.Minute, dAlarm.Second);
            }
            else
            {
                dAlarm = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, dAlarm.Hour, dAlarm.Minute, dAlarm.Second);
            }

            // Duration makes the difference positive. The target is less than a day away, so Days
            // is zero and the hours, minutes and seconds hold the whole length.
            TimeSpan t1 = new TimeSpan(DateTime.Now.Ticks);
            TimeSpan t2 = new TimeSpan(dAlarm.Ticks);
            TimeSpan span = t1.Subtract(t2).Duration();

            TotalAlarmSeconds = span.Hours * 3600 + span.Minutes * 60 + span.Seconds;
            progress.Maximum = TotalAlarmSeconds;

            fw.ProgressMax = TotalAlarmSeconds;
        }

        /// <summary>
        /// Raises TimerCopy from this control; the copying is left to a handler further up the
        /// tree.
        /// </summary>
        private void btCopy_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseEvent(new RoutedEventArgs(AlarmClockItem.TimerCopyEvent));
        }

        private void btDelete_Click(object sender, RoutedEventArgs e)
        {
            // Hides the float window through CloseFloatWin before raising TimerDeleted.
            CloseFloatWin = true;
            DeleteClocksEventArgs args = new DeleteClocksEventArgs(AlarmClockItem.TimerDeletedEvent, this);
            args.ClockName = _name;
            this.RaiseEvent(args);
        }
        #endregion

        #region "Events from floatwin"
        /// <summary>
        /// Runs every second but acts only in the Start state. Past the alarm time, it either
        /// finishes (after a stop) or keeps ringing, calling SoundAlarmPlay again on each tick.
        /// Before the alarm time, it shows the remaining time and advances the progress.
        /// </summary>
        private void UpdateAlarmClockItem(Object s, EventArgs e)
        {
            if (_timeStartPause == TimeStartPause.Start)
            {
                // DateTime.Compare is strict, so ringing begins on the first tick after dAlarm
                // rather than on it.
                if (DateTime.Compare(DateTime.Now, dAlarm) > 0) //time is --- over
                {
                    if (StopSound)
                    {
                        StopAlarm();
                    }
                    else
                    {
                        RedAlarmCircle.Visibility = Visibility.Visible;
                        // Called again every second while ringing; what repeated calls do is up to
                        // PlayAlarmSound.
                        _playsound.SoundAlarmPlay(AlarmSoundFromHardDrive, AlarmSoundFile);

                        btStop.IsEnabled = true;
                        // Re-enables the float window's stop action now that there is something to
                        // stop.
                        DisableFloatWinStopButton = false;
                        txtStatus.Text = Application.Current.Resources["_status_Congratulationr_"].ToString();//"Congratulationr, Akhirnya!";

                        fw.RedAlarmVisible = true;
                    }
                }
                else//Time remaining
                {                    
                    // The same absolute-difference calculation as GetAlarmTime, so span is the
                    // time left.
                    TimeSpan t1 = new TimeSpan(DateTime.Now.Ticks);                    
                    TimeSpan t2 = new TimeSpan(dAlarm.Ticks);
                    TimeSpan span = t1.Subtract(t2).Duration();
                    // Hours come from truncated TotalHours rather than Hours. Minutes and seconds
                    // are not zero-padded here, unlike the caption fields below.
                    String remaining = Convert.ToString(Math.Truncate(span.TotalHours)) + " " + Application.Current.Resources["_Hours"].ToString() +  " " + //" hours" 
                                   span.Minutes.ToString() + " " + Application.Current.Resources["_Minutes"].ToString() + //minutes
                                    "," + span.Seconds.ToString() + " " + Application.Current.Resources["_Seconds"].ToString(); //seconds";

                    txtStatus.Text = Application.Current.Resources["_status_Remaining_"].ToString() + remaining; //Remaining: 

                    // Skipped after a stop, which zeroes the total, so the progress and captions
                    // freeze while the remaining-time text keeps updating.
                    if (TotalAlarmSeconds != 0)
                    {
                        // Elapsed seconds are the total minus the remaining time: a total of
                        // 27,900 with 2 h left (7,200 s) gives progress 20,700.
                        int CompletedTotalSeconds = TotalAlarmSeconds - (span.Hours * 3600 + span.Minutes * 60 + span.Seconds);                        
                        progress.Value = CompletedTotalSeconds;
                        fw.ProgressValue = CompletedTotalSeconds;

                        _timecaptiondatatype.T4 = Convert.ToString(Math.Truncate(span.TotalHours));
                        _timecaptiondatatype.T5 = span.Minutes.ToString("00");
                        _timecaptiondatatype.T6 = span.Seconds.ToString("00");
                        // The caption object is reassigned on each tick so the float window
                        // receives the new values.
                        fw.TimeDataType = _timecaptiondatatype;
                        if (FullScreenWinIsOpen)
                        {
                            fsw.TimeDataType = _timecaptiondatatype;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Start/pause from the float window clicks the real button, then blocks the float window's
        /// stop action until the alarm next rings.
        /// </summary>
        private void btStartPauseClick_Called()
        {
            btStartPause.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
            DisableFloatWinStopButton = true;
        }

        private void btStopClick_Called()
        {
            // Ignored while blocked; otherwise the stop runs through btStop's Click handler.
            if (DisableFloatWinStopButton) { return; }
            btStop.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                        
        }

        private void btFullScreenClick_Called()
        {
            btFullScreen.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        }

        private void btEditClick_Called()
        {
            btEdit.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        }

        private void btLanuchClick_Called()
        {
            btLanuch.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        }
       
        /// <summary>
        /// Stores the float window's position after it moves, which also runs the Left/Top
        /// callbacks that set fw to the same values.
        /// </summary>
        private void fw_UpdatePosition()//float win left/top
        {
            FloatWinLeft = fw.Left;
            FloatWinTop = fw.Top;
        }

        /// <summary>
        /// Converts the window's 0-1 opacity back to the 0-10 scale of FloatWinOpacity.
        /// </summary>
        private void fw_OpacityChanged()
        {
            FloatWinOpacity = fw.Opacity * 10;
        }

        /// <summary>
        /// Copies fw.Topmost back; the coerce callback then writes the same value to fw.Topmost and
        /// fw.FloatWinTopmost.
        /// </summary>
        private void fw_TopMostChanged()
        {
            FloatWinStayOnTop = fw.Topmost;
        }

        /// <summary>
        /// Builds the same args as btDelete_Click but does not set CloseFloatWin first.
        /// </summary>
        private void fw_DeleteClick()
        {
            DeleteClocksEventArgs args = new DeleteClocksEventArgs(AlarmClockItem.TimerDeletedEvent, this);
            args.ClockName = _name;
            this.RaiseEvent(args);
        }

        /// <summary>
        /// Stores the float window's new size so FloatWinWidth and FloatWinHeight follow a resize.
        /// </summary>
        private void fw_UpdateSize()
        {
            FloatWinWidth = fw.Width;
            FloatWinHeight = fw.Height;
        }

        //Events for adding more countdown timer clicks
        private void fw_AdAlarmClick()
        {
            this.RaiseEvent(new RoutedEventArgs(AlarmClockItem.AddAlarmClockEvent));
        }
        private void fw_AdClockClick()
        {
            this.RaiseEvent(new RoutedEventArgs(AlarmClockItem.AddClockEvent));
        }
        private void fw_AdCountdownTimerClick()
        {
            this.RaiseEvent(new RoutedEventArgs(AlarmClockItem.AddCountdownTimerEvent));
        }
        private void fw_AdStopwatchClick()
        {
            this.RaiseEvent(new RoutedEventArgs(AlarmClockItem.AddStopwatchEvent));
        }
        private void fw_AdReminderClick()
        {
            this.RaiseEvent(new RoutedEventArgs(AlarmClockItem.AddReminderEvent));
        }
        private void fw_AdStickerClick()
        {
            this.RaiseEvent(new RoutedEventArgs(AlarmClockItem.AddStickerEvent));
        }
        private void fw_AdPowerPointClick()
        {
            this.RaiseEvent(new RoutedEventArgs(AlarmClockItem.PowerpointCountdownEvent));
        }
        private void fw_AdShutdownPCClick()
        {
            this.RaiseEvent(new RoutedEventArgs(AlarmClockItem.ShutdownPCEvent));
        }
        private void fw_AdOptionsClick()
        {
            this.RaiseEvent(new RoutedEventArgs(AlarmClockItem.OptionsClickEvent));
        }
        private void fw_AdHelpClick()
        {
            this.RaiseEvent(new RoutedEventArgs(AlarmClockItem.HelpClickEvent));
        }

        /// <summary>
        /// Runs when a setup window saves. It looks for this item's _name in App.AlarmClocks, and
        /// only if it is found and this item is not Idle does it rerun GetAlarmTime so the
        /// countdown reflects the edited time. An Idle item picks up the change on its next start.
        /// </summary>
        private void sw_AlarmClockSetupSaved()
        {
            foreach (AlarmClockItem item in App.AlarmClocks)
            {
                if (item._name == _name)
                {
                    if (_timeStartPause != TimeStartPause.Idle)
                    {                        
                        GetAlarmTime();                        
                    }
                    break;
                }
            }
        }
        #endregion

        #region "Private Private"
        /// <summary>
        /// Handles Closed for each full-screen window opened by btFullScreen_Click.
        /// </summary>
        private void fsw_Closed(object sender, EventArgs e)
        {
            // An older full-screen window closing leaves the flag to the newest one.
            if (sender == fsw)
            {
                FullScreenWinIsOpen = false;
            }
        }

        /// <summary>
        /// Returns to Idle after a stopped alarm: it resets the start button label, hides the red
        /// indicator on both surfaces and stops the timer. btStop stays disabled from btStop_Click,
        /// and the next start recomputes the alarm.
        /// </summary>
        private void StopAlarm()
        {
            _timeStartPause = TimeStartPause.Idle;
            btStartPause.Content = Application.Current.Resources["_StartCmd_"].ToString();//"Start";
            RedAlarmCircle.Visibility = Visibility.Hidden;

            fw.RedAlarmVisible = false;

            timer.IsEnabled = false;
            timer.Stop();
        }
        #endregion
    } //End of class AlarmClockItem
}
