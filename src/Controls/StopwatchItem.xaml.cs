/*
 * A WPF user control for one stopwatch panel that mirrors its state into a floating caption window
 * and, on request, a full-screen caption window. A 10 ms DispatcherTimer polls a StopWatchWrapper
 * and writes the elapsed time into the panel text, the caption data and the SavedStopwatch
 * property, so SavedStopwatch also serves as the resume point for the next start. Start, pause,
 * stop and reset move a three-state TimeStartPause field and update button labels, status text and
 * the float window's start/pause state together. Buttons in the float window either replay clicks
 * on this control's buttons or raise bubbling routed events that containing elements handle.
 * Dependency properties for colors, font, position, size, opacity and topmost are pushed into the
 * float window by their callbacks, and the float window reports moves, resizes and opacity changes
 * back into them.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Globalization;
using System.Windows.Threading;
using Cute_Timer.Code;
using System.Windows.Media;

namespace Cute_Timer.Controls
{
    /// <summary>
    /// Interaction logic for StopwatchItem.xaml
    /// </summary>
    public partial class StopwatchItem : UserControl
    {
        /// <summary>
        /// Refresh timer for the display; it is enabled only in StartStopwatch, after _stopWatch
        /// has been assigned, so timer_Tick never runs with a null _stopWatch.
        /// </summary>
        private DispatcherTimer timer;
        /// <summary>
        /// Three-state run state (Idle, Start, Pause) that btStartPause_Click branches on; Stop and
        /// Reset both return it to Idle.
        /// </summary>
        private TimeStartPause _timeStartPause;
        /// <summary>
        /// Most recently opened full-screen window; each full-screen click replaces it, and it is
        /// only written to while FullScreenWinIsOpen is true.
        /// </summary>
        private CaptionFullScreenWin fsw;
        /// <summary>
        /// Set after the full-screen window is shown and cleared only by the Closed handler of the
        /// window currently held in fsw.
        /// </summary>
        private bool FullScreenWinIsOpen;
        /// <summary>
        /// Created anew on every start or resume with the resume point, so it stays null until the
        /// first start; Stop and Reset check for null for that reason.
        /// </summary>
        private StopWatchWrapper _stopWatch;
        /// <summary>
        /// Floating caption window built once in IniFloatWin and kept for the control's lifetime;
        /// showing and hiding it goes through CloseFloatWin and btLanuch rather than creating a new
        /// window.
        /// </summary>
        private TimeCaptionFloatWin fw;
        /// <summary>
        /// Caption data shared by the float window and the full-screen window; slots T4 to T7 hold
        /// hours, minutes, seconds and centiseconds.
        /// </summary>
        private TimeCaptionDataType _timecaptiondatatype;

        /// <summary>
        /// Identifier copied into DeleteClocksEventArgs.ClockName when this panel asks to be
        /// deleted; it is separate from the displayed ClockName.
        /// </summary>
        public static readonly DependencyProperty _nameProperty = DependencyProperty.Register("_name", typeof(string), typeof(StopwatchItem), new PropertyMetadata(string.Empty));
        public string _name
        {
            get { return (string)GetValue(_nameProperty); }
            set { SetValue(_nameProperty, value); }
        }

        /// <summary>
        /// Display name; its callback writes it to the panel's IDValue text and to the float
        /// window's TimerName.
        /// </summary>
        public static readonly DependencyProperty ClockNameProperty = DependencyProperty.Register("ClockName", typeof(string), typeof(StopwatchItem), new PropertyMetadata(string.Empty, OnClockNameChanged));
        public string ClockName
        {
            get { return (string)GetValue(ClockNameProperty); }
            set { SetValue(ClockNameProperty, value); }
        }

        /// <summary>
        /// StartHours, StartMinutes and StartSeconds share one callback, which redraws the panel
        /// and float window from all three values, so changing any one rewrites the whole start
        /// time.
        /// </summary>
        public static readonly DependencyProperty StartHoursProperty = DependencyProperty.Register(("StartHours"), typeof(int), typeof(StopwatchItem), new PropertyMetadata(default(int), OnStartTimeValueChanged));
        public int StartHours
        {
            get { return (int)GetValue(StartHoursProperty); }
            set { SetValue(StartHoursProperty, value); }
        }

        public static readonly DependencyProperty StartMinutesProperty = DependencyProperty.Register(("StartMinutes"), typeof(int), typeof(StopwatchItem), new PropertyMetadata(default(int),OnStartTimeValueChanged));
        public int StartMinutes
        {
            get { return (int)GetValue(StartMinutesProperty); }
            set { SetValue(StartMinutesProperty, value); }
        }
        public static readonly DependencyProperty StartSecondsProperty = DependencyProperty.Register(("StartSeconds"), typeof(int), typeof(StopwatchItem), new PropertyMetadata(default(int),OnStartTimeValueChanged));
        public int StartSeconds
        {
            get { return (int)GetValue(StartSecondsProperty); }
            set { SetValue(StartSecondsProperty, value); }
        }

        /// <summary>
        /// Panel background color, applied to PanelBorder and to the float window; the default is
        /// transparent.
        /// </summary>
        public static readonly DependencyProperty PanelColorProperty = DependencyProperty.Register(("PanelColor"), typeof(Color), typeof(StopwatchItem), new PropertyMetadata(Colors.Transparent,OnPanelColorChanged));
        public Color PanelColor
        {
            get { return (Color)GetValue(PanelColorProperty); }
            set { SetValue(PanelColorProperty, value); }
        }

        public static readonly DependencyProperty FontColorProperty = DependencyProperty.Register(("FontColor"), typeof(Color), typeof(StopwatchItem), new PropertyMetadata(Colors.Black,OnFontColorChanged));
        public Color FontColor
        {
            get { return (Color)GetValue(FontColorProperty); }
            set { SetValue(FontColorProperty, value); }
        }

        public static readonly DependencyProperty FontfamilyProperty = DependencyProperty.Register(("Fontfamily"), typeof(FontFamily), typeof(StopwatchItem), new PropertyMetadata(default(FontFamily),OnFontFamilyChanged));
        public FontFamily Fontfamily
        {
            get { return (FontFamily)GetValue(FontfamilyProperty); }
            set { SetValue(FontfamilyProperty, value); }
        }

        /// <summary>
        /// Stored only; no callback in this control reacts to a change.
        /// </summary>
        public static readonly DependencyProperty SelectStyleProperty =DependencyProperty.Register(("SelectStyle"), typeof(SelectStyleType), typeof(StopwatchItem), new PropertyMetadata(SelectStyleType.SelectFromTemplate));
        public SelectStyleType SelectStyle
        {
            get { return (SelectStyleType)GetValue(SelectStyleProperty); }
            set { SetValue(SelectStyleProperty, value); }
        }

        /// <summary>
        /// FloatWinLeft and FloatWinTop are written from the float window's UpdatePosition event,
        /// and their callbacks write the value back to fw.Left and fw.Top, so a restored value
        /// moves the window and a user move round-trips to the same value.
        /// </summary>
        public static readonly DependencyProperty FloatWinLeftProperty = DependencyProperty.Register(("FloatWinLeft"), typeof(double), typeof(StopwatchItem), new PropertyMetadata(default(double), OnFloatWinLeftChanged));
        public double FloatWinLeft
        {
            get { return (double)GetValue(FloatWinLeftProperty); }
            set { SetValue(FloatWinLeftProperty, value); }
        }
        public static readonly DependencyProperty FloatWinTopProperty = DependencyProperty.Register(("FloatWinTop"), typeof(double), typeof(StopwatchItem), new PropertyMetadata(default(double), OnFloatWinTopChanged));
        public double FloatWinTop
        {
            get { return (double)GetValue(FloatWinTopProperty); }
            set { SetValue(FloatWinTopProperty, value); }
        }
        /// <summary>
        /// The 285 by 91 defaults match the size IniFloatWin gives the float window.
        /// </summary>
        public static readonly DependencyProperty FloatWinWidthProperty = DependencyProperty.Register(("FloatWinWidth"), typeof(double), typeof(StopwatchItem), new PropertyMetadata(285.0, OnFloatWinWidthChanged));
        public double FloatWinWidth
        {
            get { return (double)GetValue(FloatWinWidthProperty); }
            set { SetValue(FloatWinWidthProperty, value); }
        }
        public static readonly DependencyProperty FloatWinHeightProperty = DependencyProperty.Register(("FloatWinHeight"), typeof(double), typeof(StopwatchItem), new PropertyMetadata(91.0, OnFloatWinHeightChanged));
        public double FloatWinHeight
        {
            get { return (double)GetValue(FloatWinHeightProperty); }
            set { SetValue(FloatWinHeightProperty, value); }
        }
        /// <summary>
        /// Kept on a 0 to 10 scale while the window's Opacity is 0 to 1: 10 gives 1.0, and a window
        /// opacity of 0.6 comes back as 6.
        /// </summary>
        public static readonly DependencyProperty FloatWinOpacityProperty = DependencyProperty.Register(("FloatWinOpacity"), typeof(double), typeof(StopwatchItem), new PropertyMetadata(10.0, OnFloatWinOpacityUpdated));
        public double FloatWinOpacity
        {
            get { return (double)GetValue(FloatWinOpacityProperty); }
            set { SetValue(FloatWinOpacityProperty, value); }
        }
        /// <summary>
        /// Registered with a coerce callback rather than a change callback; the coerce step pushes
        /// the value into the float window and returns it unchanged.
        /// </summary>
        public static readonly DependencyProperty FloatWinStayOnTopProperty = DependencyProperty.Register(("FloatWinStayOnTop"), typeof(bool), typeof(StopwatchItem), new PropertyMetadata(true,null, OnFloatWinStayOnTopChanged));
        public bool FloatWinStayOnTop
        {
            get { return (bool)GetValue(FloatWinStayOnTopProperty); }
            set { SetValue(FloatWinStayOnTopProperty, value); }
        }

        /// <summary>
        /// Also a coerce callback: coercing to true replays a click on btEdit, which opens the
        /// setup window.
        /// </summary>
        public static readonly DependencyProperty EditClickProperty = DependencyProperty.Register(("EditClick"), typeof(bool), typeof(StopwatchItem), new PropertyMetadata(false,null, OnEditClickChanged));
        public bool EditClick
        {
            get { return (bool)GetValue(EditClickProperty); }
            set { SetValue(EditClickProperty, value); }
        }
        /// <summary>
        /// Holds the elapsed time as text in the "HH:MM:SS.cc" form written by timer_Tick; a
        /// non-empty value is the point StartStopwatch resumes from, and the empty string means to
        /// start from StartHours, StartMinutes and StartSeconds.
        /// </summary>
        public static readonly DependencyProperty SavedStopwatchProperty = DependencyProperty.Register(("SavedStopwatch"), typeof(string), typeof(StopwatchItem), new PropertyMetadata(string.Empty, OnSavedStopwatchValueChanged));
        public string SavedStopwatch
        {
            get { return (string)GetValue(SavedStopwatchProperty); }
            set { SetValue(SavedStopwatchProperty, value); }
        }

        private bool _closefloatwin = true;
        /// <summary>
        /// Requires fw to exist, which is why the constructor calls IniFloatWin before setting this
        /// property.
        /// </summary>
        public bool CloseFloatWin
        {
            get { return _closefloatwin; }
            set 
            { 
                _closefloatwin = value;
                // True marks the float window closed and relabels btLanuch to SHOW, so the next
                // launch click shows the window again.
                if (_closefloatwin)
                {
                    if (!this.fw.CloseFloatWin)
                        this.fw.CloseFloatWin = true;
                    this.btLanuch.Content = Application.Current.Resources["SHOW"].ToString();
                }
                else
                {
                    // False clears the window's close flag and then replays a launch click;
                    // btLanuch_Click shows the window only when the button currently reads SHOW.
                    this.fw.CloseFloatWin = false;
                    this.btLanuch.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                }
            }
        }

        /// <summary>
        /// Bubbling routed event that carries the panel's _name so an ancestor can remove this
        /// panel.
        /// </summary>
        public event EventHandler<DeleteClocksEventArgs> TimerDeleted
        {
            add { this.AddHandler(StopwatchItem.TimerDeletedEvent, value); }
            remove { this.RemoveHandler(StopwatchItem.TimerDeletedEvent, value); }
        }

        public static readonly RoutedEvent TimerDeletedEvent = EventManager.RegisterRoutedEvent("TimerDeleted", RoutingStrategy.Bubble, typeof(EventHandler<DeleteClocksEventArgs>), typeof(StopwatchItem));

        /// <summary>
        /// The routed events from here down are raised either by this control's buttons or by the
        /// float window's menu actions wired in IniFloatWin, and all bubble to ancestors, which do
        /// the actual work.
        /// </summary>
        public event RoutedEventHandler TimerCopy
        {
            add { this.AddHandler(StopwatchItem.TimerCopyEvent, value); }
            remove { this.RemoveHandler(StopwatchItem.TimerCopyEvent, value); }
        }

        public static readonly RoutedEvent TimerCopyEvent = EventManager.RegisterRoutedEvent("TimerCopy", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StopwatchItem));

        public event RoutedEventHandler AddAlarmClock
        {
            add { this.AddHandler(StopwatchItem.AddAlarmClockEvent, value); }
            remove { this.RemoveHandler(StopwatchItem.AddAlarmClockEvent, value); }
        }

        public static readonly RoutedEvent AddAlarmClockEvent = EventManager.RegisterRoutedEvent("AddAlarmClock", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StopwatchItem));

        public event RoutedEventHandler AddClock
        {
            add { this.AddHandler(StopwatchItem.AddClockEvent, value); }
            remove { this.RemoveHandler(StopwatchItem.AddClockEvent, value); }
        }

        public static readonly RoutedEvent AddClockEvent = EventManager.RegisterRoutedEvent("AddClock", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StopwatchItem));

        public event RoutedEventHandler AddCountdownTimer
        {
            add { this.AddHandler(StopwatchItem.AddCountdownTimerEvent, value); }
            remove { this.RemoveHandler(StopwatchItem.AddCountdownTimerEvent, value); }
        }

        public static readonly RoutedEvent AddCountdownTimerEvent = EventManager.RegisterRoutedEvent("AddCountdownTimer", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StopwatchItem));

        public event RoutedEventHandler AddStopwatch
        {
            add { this.AddHandler(StopwatchItem.AddStopwatchEvent, value); }
            remove { this.RemoveHandler(StopwatchItem.AddStopwatchEvent, value); }
        }

        public static readonly RoutedEvent AddStopwatchEvent = EventManager.RegisterRoutedEvent("AddStopwatch", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StopwatchItem));

        public event RoutedEventHandler AddReminder
        {
            add { this.AddHandler(StopwatchItem.AddReminderEvent, value); }
            remove { this.RemoveHandler(StopwatchItem.AddReminderEvent, value); }
        }

        public static readonly RoutedEvent AddReminderEvent = EventManager.RegisterRoutedEvent("AddReminder", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StopwatchItem));

        public event RoutedEventHandler AddSticker
        {
            add { this.AddHandler(StopwatchItem.AddStickerEvent, value); }
            remove { this.RemoveHandler(StopwatchItem.AddStickerEvent, value); }
        }

        public static readonly RoutedEvent AddStickerEvent = EventManager.RegisterRoutedEvent("AddSticker", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StopwatchItem));

        public event RoutedEventHandler PowerpointCountdown
        {
            add { this.AddHandler(StopwatchItem.PowerpointCountdownEvent, value); }
            remove { this.RemoveHandler(StopwatchItem.PowerpointCountdownEvent, value); }
        }

        public static readonly RoutedEvent PowerpointCountdownEvent = EventManager.RegisterRoutedEvent("PowerpointCountdown", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StopwatchItem));

        public event RoutedEventHandler ShutdownPC
        {
            add { this.AddHandler(StopwatchItem.ShutdownPCEvent, value); }
            remove { this.RemoveHandler(StopwatchItem.ShutdownPCEvent, value); }
        }

        public static readonly RoutedEvent ShutdownPCEvent = EventManager.RegisterRoutedEvent("ShutdownPC", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StopwatchItem));

        public event RoutedEventHandler OptionsClick
        {
            add { this.AddHandler(StopwatchItem.OptionsClickEvent, value); }
            remove { this.RemoveHandler(StopwatchItem.OptionsClickEvent, value); }
        }

        public static readonly RoutedEvent OptionsClickEvent = EventManager.RegisterRoutedEvent("OptionsClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StopwatchItem));

        public event RoutedEventHandler HelpClick
        {
            add { this.AddHandler(StopwatchItem.HelpClickEvent, value); }
            remove { this.RemoveHandler(StopwatchItem.HelpClickEvent, value); }
        }

        public static readonly RoutedEvent HelpClickEvent = EventManager.RegisterRoutedEvent("HelpClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StopwatchItem));

        /// <summary>
        /// Construction order matters: the float window is built first because setting
        /// CloseFloatWin dereferences fw.
        /// </summary>
        public StopwatchItem()
        {
            InitializeComponent();

            this.IniFloatWin();

            // Sets btLanuch to SHOW, so the float window starts hidden.
            this.CloseFloatWin = true;
            this.txtStatus.Text = Application.Current.Resources["STARTED"].ToString();
            _timeStartPause = TimeStartPause.Idle;
            timer = new DispatcherTimer();
            // A 10 ms interval matches the two-digit centisecond field in the displayed time.
            timer.Interval = TimeSpan.FromMilliseconds(10);
            timer.Tick += new EventHandler(timer_Tick);
            timer.IsEnabled = false;
        }
        /// <summary>
        /// Builds the caption data and the floating window, then wires each float-window action
        /// either to a click replay on the matching button here, so both surfaces run the same
        /// handler, or to a bubbling routed event.
        /// </summary>
        private void IniFloatWin()
        {
            this._timecaptiondatatype = new TimeCaptionDataType();
          
            // Slots S1 to S5 and Rec are hidden and S6 to S12 shown, and labels C4 to C7 come from
            // application resources, giving the float window a four-field time layout.
            this._timecaptiondatatype.S1Visible = Visibility.Collapsed;
            this._timecaptiondatatype.S2Visible = Visibility.Collapsed;
            this._timecaptiondatatype.S3Visible = Visibility.Collapsed;
            this._timecaptiondatatype.S4Visible = Visibility.Collapsed;
            this._timecaptiondatatype.S5Visible = Visibility.Collapsed;
            this._timecaptiondatatype.RecVisible = Visibility.Collapsed;

            this._timecaptiondatatype.S6Visible = Visibility.Visible;
            this._timecaptiondatatype.S7Visible = Visibility.Visible;
            this._timecaptiondatatype.S8Visible = Visibility.Visible;
            this._timecaptiondatatype.S9Visible = Visibility.Visible;
            this._timecaptiondatatype.S10Visible = Visibility.Visible;
            this._timecaptiondatatype.S11Visible = Visibility.Visible;
            this._timecaptiondatatype.S12Visible = Visibility.Visible;
            this._timecaptiondatatype.C4 = Application.Current.Resources["HBV"].ToString();
            this._timecaptiondatatype.C5 = Application.Current.Resources["MVBV"].ToString();
            this._timecaptiondatatype.C6 = Application.Current.Resources["SVBV"].ToString();
            this._timecaptiondatatype.C7 = Application.Current.Resources["DVBV"].ToString();
            // Initial time fields until the first tick or start-time change fills them.
            this._timecaptiondatatype.T4 = "00";
            this._timecaptiondatatype.T5 = "00";
            this._timecaptiondatatype.T6 = "00";
            this._timecaptiondatatype.T7 = "00";

            // Size 285 by 91 matches the FloatWinWidth and FloatWinHeight defaults; the window is
            // created but not shown here.
            this.fw = new TimeCaptionFloatWin();
            this.fw.TimeDataType = _timecaptiondatatype;
            this.fw.ShowTimeCaption = false;
            this.fw.FloatWinClockType = ClockType.Stopwatch;
            this.fw.Width = 285;
            this.fw.Height = 91;
            this.fw.CloseFloatWin = false;
            this.fw.Topmost = true;

            // Replaying Button.ClickEvent on the panel's own buttons keeps the run state, labels
            // and float window in step no matter which window the user clicked in.
            this.fw.StartPauseClick += new Action(() => { this.btStartPause.RaiseEvent(new RoutedEventArgs(Button.ClickEvent)); });
            this.fw.StopClick += new Action(() => { this.btStop.RaiseEvent(new RoutedEventArgs(Button.ClickEvent)); });
            this.fw.FullScreenClick += new Action(() => { this.btFullScreen.RaiseEvent(new RoutedEventArgs(Button.ClickEvent)); });
            this.fw.ResetClick += new Action(() => { this.btReset.RaiseEvent(new RoutedEventArgs(Button.ClickEvent)); });
            this.fw.CopyClick += new Action(() => { this.btCopy.RaiseEvent(new RoutedEventArgs(Button.ClickEvent)); });
            this.fw.HideClick += new Action(() => { this.btLanuch.RaiseEvent(new RoutedEventArgs(Button.ClickEvent)); });
            // Moves, opacity changes, topmost changes and resizes in the float window are copied
            // into the dependency properties so they can be read and restored from there.
            this.fw.UpdatePosition += new Action(() =>
            {
                this.FloatWinLeft = this.fw.Left;
                this.FloatWinTop = this.fw.Top;
            });
            this.fw.OpacityChanged += new Action(() =>
            {
                // Converts the window's 0 to 1 opacity into the 0 to 10 property scale.
                this.FloatWinOpacity = this.fw.Opacity * 10;
            });
            this.fw.TopMostChanged += new Action(() =>
            {
                this.FloatWinStayOnTop = this.fw.Topmost;
            });
            // Stops refreshing and raises the same TimerDeleted event as btDelete_Click; this path
            // does not set CloseFloatWin first.
            this.fw.DeleteClick += new Action(() =>
            {
                this.timer.Stop();
                DeleteClocksEventArgs args = new DeleteClocksEventArgs(StopwatchItem.TimerDeletedEvent, this);
                args.ClockName = this._name;
                this.RaiseEvent(args);
            });
            this.fw.UpdateSize += new Action(() =>
            {
                this.FloatWinWidth = this.fw.Width;
                this.FloatWinHeight = this.fw.Height;
            });
            this.fw.EditClick += new Action(() =>
            {
                this.btEdit.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
            });
            // Menu actions in the float window are re-raised as this control's bubbling routed
            // events, so ancestors of the panel handle them.
            this.fw.AdAlarmClick += new Action(() => { this.RaiseEvent(new RoutedEventArgs(StopwatchItem.AddAlarmClockEvent)); });
            this.fw.AdClockClick += new Action(() => { this.RaiseEvent(new RoutedEventArgs(StopwatchItem.AddClockEvent)); });
            this.fw.AdCountdownTimerClick += new Action(() => { this.RaiseEvent(new RoutedEventArgs(StopwatchItem.AddCountdownTimerEvent)); });
            this.fw.AdStopwatchClick += new Action(() => { this.RaiseEvent(new RoutedEventArgs(StopwatchItem.AddStopwatchEvent)); });
            this.fw.AdReminderClick += new Action(() => { this.RaiseEvent(new RoutedEventArgs(StopwatchItem.AddReminderEvent)); });
            this.fw.AdStickerClick += new Action(() => { this.RaiseEvent(new RoutedEventArgs(StopwatchItem.AddStickerEvent)); });
            this.fw.AdPowerPointClick += new Action(() => { this.RaiseEvent(new RoutedEventArgs(StopwatchItem.PowerpointCountdownEvent)); });
            this.fw.AdShutdownPCClick += new Action(() => { this.RaiseEvent(new RoutedEventArgs(StopwatchItem.ShutdownPCEvent)); });
            this.fw.AdOptionsClick += new Action(() => { this.RaiseEvent(new RoutedEventArgs(StopwatchItem.OptionsClickEvent)); });
            this.fw.AdHelpClick += new Action(() => { this.RaiseEvent(new RoutedEventArgs(StopwatchItem.HelpClickEvent)); });
        }
        /// <summary>
        /// Runs on the UI thread every 10 ms while running and copies the live elapsed time to
        /// every display, including SavedStopwatch.
        /// </summary>
        void timer_Tick(object sender, EventArgs e)
        {
            TimeSpan tempspan = _stopWatch.ElapsedTimeSpan;
            // Hours are shown as a total, so 1 day 2 hours appears as 26; milliseconds are divided
            // by 10, so 987 ms shows as 98.
            this.StopwatchValue.Text = string.Format(CultureInfo.CurrentCulture, ("{0:00}:{1:00}:{2:00}.{3:00}"), tempspan.Days * 24 + tempspan.Hours, tempspan.Minutes, tempspan.Seconds, (tempspan.Milliseconds) / 10);
            // T4 gets no zero padding here, so 5 hours shows as 5, while T5 to T7 always have two
            // digits.
            this._timecaptiondatatype.T4 = (tempspan.Days * 24 + tempspan.Hours).ToString();
            this._timecaptiondatatype.T5 = tempspan.Minutes.ToString("00");
            this._timecaptiondatatype.T6 = tempspan.Seconds.ToString("00");
            this._timecaptiondatatype.T7 = (tempspan.Milliseconds / 10).ToString("00");
            
            // The full-screen window is only updated while its flag says it is open, so a closed
            // window is not written to.
            if (this.FullScreenWinIsOpen)
            {
                this.fsw.TimeDataType = this._timecaptiondatatype;
            }
            this.fw.TimeDataType = this._timecaptiondatatype;
            // Storing the shown text makes SavedStopwatch track the display at centisecond
            // resolution; its change callback parses it straight back and redraws the same value.
            this.SavedStopwatch = StopwatchValue.Text;
        }

        /// <summary>
        /// Opens the setup window with this control; when setup is saved, SavedStopwatch is cleared
        /// so the next start uses the new start time instead of the kept elapsed time.
        /// </summary>
        private void btEdit_Click(object sender, RoutedEventArgs e)
        {
            StopwatchSetupWin sww = new StopwatchSetupWin(this);
            sww.StopwatchSetupSaved += new Action(() =>
            {
                this.SavedStopwatch = string.Empty;
            });
            sww.Topmost = true;
            sww.Show();
        }
        /// <summary>
        /// Public, so callers outside the control can also toggle the run state.
        /// </summary>
        public void btStartPause_Click(object sender, RoutedEventArgs e)
        {
            // Idle and Pause both go through StartStopwatch, which rebuilds the stopwatch from
            // SavedStopwatch if set, so resuming continues from the last shown value.
            if (_timeStartPause == TimeStartPause.Idle)
            {
                StartStopwatch();
            }
            else if (_timeStartPause == TimeStartPause.Start)  //pause
            {
                // Pause: _stopWatch is non-null here because the Start state is only entered
                // through StartStopwatch.
                _timeStartPause = TimeStartPause.Pause;
                btStartPause.Content = Application.Current.Resources["STARTING"].ToString();
                txtStatus.Text = Application.Current.Resources["PAUSED"].ToString();
                _stopWatch.Stop();
                timer.Stop();
                // fw.StartPause is set to Start while paused, stopped or reset, and to Pause while
                // running.
                this.fw.StartPause = TimeStartPause.Start;
            }
            else if (_timeStartPause == TimeStartPause.Pause)  //start
            {
                this.StartStopwatch();
            }
        }
        /// <summary>
        /// Creates a new StopWatchWrapper on every start: from the parsed SavedStopwatch when it is
        /// non-empty, otherwise from StartHours, StartMinutes and StartSeconds.
        /// </summary>
        private void StartStopwatch()
        {
            if (!string.IsNullOrEmpty(this.SavedStopwatch))
            {
                _stopWatch = new StopWatchWrapper(this.GetSavedStopwatch());
            }
            else
            {
                // The three-argument TimeSpan constructor reads these values as hours, minutes and
                // seconds, with no days part.
                _stopWatch = new StopWatchWrapper(new TimeSpan(StartHours, StartMinutes, StartSeconds)); 
            }
            _timeStartPause = TimeStartPause.Start;
            btStartPause.Content = Application.Current.Resources["PAUSE"].ToString();
            txtStatus.Text = Application.Current.Resources["STARTED"].ToString();
            // The stopwatch starts before the refresh timer so the first tick already reads a
            // running value.
            _stopWatch.Start();
            timer.IsEnabled = true;
            timer.Start();
            this.fw.StartPause = TimeStartPause.Pause;
        }
        /// <summary>
        /// Stops counting but leaves SavedStopwatch as it is, so a later start continues from the
        /// stopped value; only Reset or a saved setup clears it.
        /// </summary>
        private void btStop_Click(object sender, RoutedEventArgs e)
        {
            _timeStartPause = TimeStartPause.Idle;

            if (_stopWatch != null)
                _stopWatch.Stop();

            timer.Stop();
            txtStatus.Text = Application.Current.Resources["STOPPED"].ToString();
            btStartPause.Content = Application.Current.Resources["START"].ToString();
            this.fw.StartPause = TimeStartPause.Start;
            // Called after the state, labels and float window are already in their stopped form.
            ClocksIO.SaveClocks();
        }
        /// <summary>
        /// Each click creates a new full-screen window and replaces fsw; the Closed check below
        /// makes sure only the newest window can clear the open flag.
        /// </summary>
        private void btFullScreen_Click(object sender, RoutedEventArgs e)
        {
            fsw = new CaptionFullScreenWin();
            fsw.FullScreenClockType = ClockType.Stopwatch;
            fsw.ShowTimeCaption = false;
            fsw.FullScreenClockName = this.ClockName;
            fsw.ClockNameFontFamily = this.Fontfamily;

            fsw.Closed += new EventHandler((s, ee) =>
            {
                // An older window closing leaves the flag to the newest one.
                if (s == fsw)
                    this.FullScreenWinIsOpen = false;
            });

            // The window is given this panel's colors, name and font, and no alarm text.
            fsw.DisplayAlarm = false;
            fsw.BgColor = this.PanelColor;
            fsw.FontColor = this.FontColor;
            // The caption is seeded with the shown value: the kept elapsed time after a pause or
            // Stop, else the configured start time. If the stopwatch is running, the next tick
            // replaces it with the live value.
            TimeSpan span = string.IsNullOrEmpty(this.SavedStopwatch) ? new TimeSpan(StartHours, StartMinutes, StartSeconds) : this.GetSavedStopwatch();
            // Same field layout as timer_Tick: total hours unpadded, then two-digit minutes,
            // seconds and centiseconds.
            _timecaptiondatatype.T4 = (span.Days * 24 + span.Hours).ToString();
            _timecaptiondatatype.T5 = span.Minutes.ToString("00");
            _timecaptiondatatype.T6 = span.Seconds.ToString("00");
            _timecaptiondatatype.T7 = (span.Milliseconds / 10).ToString("00");
            fsw.TimeDataType = _timecaptiondatatype;
            fsw.AlarmClockText = string.Empty;
            fsw.Topmost = true;
            fsw.Show();
            // Set only after Show, so timer_Tick and the SavedStopwatch callback start pushing
            // live values into the new window from here on.
            this.FullScreenWinIsOpen = true;
        }
        /// <summary>
        /// Toggles the float window by comparing the button text with the SHOW and HIDE resources;
        /// if the text matches neither, nothing happens.
        /// </summary>
        private void btLanuch_Click(object sender, RoutedEventArgs e)
        {
            if ((string)this.btLanuch.Content == Application.Current.Resources["SHOW"].ToString())
            {
                btLanuch.Content = Application.Current.Resources["HIDE"].ToString();
                // Writes the backing field directly, not the CloseFloatWin property, because the
                // property's false branch would raise this click again.
                this._closefloatwin = false;
                this.fw.CloseFloatWin = false;
                fw.Show();               
            }
            else if ((string)this.btLanuch.Content == Application.Current.Resources["HIDE"].ToString())
            {
                btLanuch.Content = Application.Current.Resources["SHOW"].ToString();
                this._closefloatwin = true;
                this.fw.CloseFloatWin = true;
            }
        }

        /// <summary>
        /// Returns to Idle, puts the start time back on every display and clears SavedStopwatch so
        /// the next start begins from StartHours, StartMinutes and StartSeconds.
        /// </summary>
        private void btReset_Click(object sender, RoutedEventArgs e)
        {
            _timeStartPause = TimeStartPause.Idle;

            // Null before the first start, since _stopWatch is only assigned in StartStopwatch.
            if (_stopWatch != null)
                _stopWatch.Reset();

            timer.Stop();
            // The panel text is written before SavedStopwatch is cleared; the change callback does
            // nothing for an empty string, so it does not overwrite this value.
            StopwatchValue.Text =string.Format(CultureInfo.CurrentCulture, ("{0:00}:{1:00}:{2:00}.{3:00}"),StartHours,StartMinutes,StartSeconds,0);
            txtStatus.Text = Application.Current.Resources["STOPPED"].ToString();
            btStartPause.Content =Application.Current.Resources["START"].ToString();

            // T4 is unpadded here, while DisplayFloatWinTimeString pads it to two digits.
            _timecaptiondatatype.T4 = StartHours.ToString();
            _timecaptiondatatype.T5 = StartMinutes.ToString("00");
            _timecaptiondatatype.T6 = StartSeconds.ToString("00");
            _timecaptiondatatype.T7 = "00";
            this.fw.TimeDataType = _timecaptiondatatype;
            this.fw.StartPause = TimeStartPause.Start;
            this.SavedStopwatch = string.Empty;
            ClocksIO.SaveClocks();
        }

        /// <summary>
        /// Copies the shown time without surrounding whitespace and then confirms with a message
        /// box.
        /// </summary>
        private void btCopy_Click(object sender, RoutedEventArgs e)
        {
            Clipboard.SetText(StopwatchValue.Text.Trim());
            MessageBox.Show(Application.Current.Resources["COPIED"].ToString());
        }

        /// <summary>
        /// Puts the configured start time into the float window's caption data, each field padded
        /// to two digits, with zero centiseconds.
        /// </summary>
        private void DisplayFloatWinTimeString()
        {
            this._timecaptiondatatype.T4 =string.Format(CultureInfo.CurrentCulture,("{0:00}"),this.StartHours);
            this._timecaptiondatatype.T5 = string.Format(CultureInfo.CurrentCulture,("{0:00}"), this.StartMinutes);
            this._timecaptiondatatype.T6 = string.Format(CultureInfo.CurrentCulture,("{0:00}"), this.StartSeconds);
            this._timecaptiondatatype.T7 = string.Format(CultureInfo.CurrentCulture,("{0:00}"), 0);
            this.fw.TimeDataType = this._timecaptiondatatype;         
        }

        /// <summary>
        /// Only raises TimerCopy; copying the clock is left to whoever handles the event.
        /// </summary>
        private void btCopyCopy_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseEvent(new RoutedEventArgs(StopwatchItem.TimerCopyEvent));
        }

        /// <summary>
        /// Panel delete button.
        /// </summary>
        private void btDelete_Click(object sender, RoutedEventArgs e)
        {
            // Closes the float window and stops the refresh timer before the delete request
            // bubbles up, so neither stays active after its panel is gone.
            this.CloseFloatWin = true;
            this.timer.Stop();
            DeleteClocksEventArgs args = new DeleteClocksEventArgs(StopwatchItem.TimerDeletedEvent, this);
            args.ClockName = this._name;
            this.RaiseEvent(args);
        }

        /// <summary>
        /// Shows the new name on the panel and in the float window; fw must already exist, and the
        /// constructor builds it right after InitializeComponent.
        /// </summary>
        private static void OnClockNameChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            StopwatchItem stv = (StopwatchItem)o;
            stv.IDValue.Text = (string)e.NewValue;
            stv.fw.TimerName = (string)e.NewValue;
        }
        /// <summary>
        /// Rewrites the panel and float window with the start time on any change to StartHours,
        /// StartMinutes or StartSeconds, with no check of the run state; the next tick replaces it
        /// while running.
        /// </summary>
        private static void OnStartTimeValueChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            StopwatchItem stv = (StopwatchItem)o;

            stv.StopwatchValue.Text = string.Format(CultureInfo.CurrentCulture, ("{0:00}:{1:00}:{2:00}.{3:00}"), stv.StartHours, stv.StartMinutes, stv.StartSeconds, 0);
            stv.DisplayFloatWinTimeString();
        }
        /// <summary>
        /// A new SolidColorBrush is created from the color, and the raw color is passed to the
        /// float window.
        /// </summary>
        private static void OnPanelColorChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            StopwatchItem clock = (StopwatchItem)o;
            Color newcolor = (Color)e.NewValue;
            clock.PanelBorder.Background = new SolidColorBrush(newcolor);
            clock.fw.PanelColor = newcolor;
        }
        /// <summary>
        /// Applies one color to all five text elements of the panel, each with its own brush, and
        /// to the float window.
        /// </summary>
        private static void OnFontColorChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            StopwatchItem clock = (StopwatchItem)o;
            Color newcolor = (Color)e.NewValue;
            clock.IDName.Foreground = new SolidColorBrush(newcolor);
            clock.IDValue.Foreground = new SolidColorBrush(newcolor);
            clock.StopwatchName.Foreground = new SolidColorBrush(newcolor);
            clock.StopwatchValue.Foreground = new SolidColorBrush(newcolor);
            clock.txtStatus.Foreground = new SolidColorBrush(newcolor);
            clock.fw.FontColor = newcolor;
        }
        /// <summary>
        /// The same font family is applied to the five panel text elements and to the float window.
        /// </summary>
        private static void OnFontFamilyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            StopwatchItem clock = (StopwatchItem)o;
            FontFamily newfontfamily = (FontFamily)e.NewValue;
            clock.IDName.FontFamily = newfontfamily;
            clock.IDValue.FontFamily = newfontfamily;
            clock.StopwatchName.FontFamily = newfontfamily;
            clock.StopwatchValue.FontFamily = newfontfamily;
            clock.txtStatus.FontFamily = newfontfamily;
            clock.fw.Fontfamily = newfontfamily;
        }
        /// <summary>
        /// FloatWinLeft, FloatWinTop, FloatWinWidth and FloatWinHeight all write their new value
        /// straight onto the float window.
        /// </summary>
        private static void OnFloatWinLeftChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            StopwatchItem clock = (StopwatchItem)o;
            clock.fw.Left = (double)e.NewValue;
        }
        private static void OnFloatWinTopChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            StopwatchItem clock = (StopwatchItem)o;
            clock.fw.Top = (double)e.NewValue;
        }
        private static void OnFloatWinWidthChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            StopwatchItem clock = (StopwatchItem)o;
            clock.fw.Width = (double)e.NewValue;
        }
        private static void OnFloatWinHeightChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            StopwatchItem clock = (StopwatchItem)o;
            clock.fw.Height = (double)e.NewValue;
        }
        /// <summary>
        /// Converts the 0 to 10 value to window opacity, for example 6 gives 0.6, and passes the
        /// unscaled value to UpdateOpacity.
        /// </summary>
        private static void OnFloatWinOpacityUpdated(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            StopwatchItem clock = (StopwatchItem)o;
            var opapcity = (double)e.NewValue;
            clock.fw.Opacity = opapcity / 10.0;
            clock.fw.UpdateOpacity(opapcity);
        }
        /// <summary>
        /// Coerce callback: sets both Topmost and FloatWinTopmost on the float window and returns
        /// the value unchanged, so the stored value is the one that was set.
        /// </summary>
        private static object OnFloatWinStayOnTopChanged(DependencyObject o, object value)
        {
            StopwatchItem clock = (StopwatchItem)o;
            bool top = (bool)value;
            clock.fw.Topmost = top;
            clock.fw.FloatWinTopmost = top;
            return top;
        }

        /// <summary>
        /// Coerce callback: true replays a click on btEdit, and false does nothing; the value is
        /// returned unchanged.
        /// </summary>
        private static object OnEditClickChanged(DependencyObject o, object value)
        {
            StopwatchItem clock = (StopwatchItem)o;
            bool click = (bool)value;
            if (click)
                clock.btEdit.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
            return click;
        }
        /// <summary>
        /// Parses the stored text back into a TimeSpan and redraws the panel, float window and, if
        /// open, full-screen window; an empty value leaves all displays as they are.
        /// </summary>
        private static void OnSavedStopwatchValueChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            StopwatchItem clock = (StopwatchItem)o;
            if (!string.IsNullOrEmpty(clock.SavedStopwatch))
            {
                TimeSpan span = clock.GetSavedStopwatch();

                // Hours are shown as a total over days, as in timer_Tick.
                clock.StopwatchValue.Text = string.Format(CultureInfo.CurrentCulture, ("{0:00}:{1:00}:{2:00}.{3:00}"), span.Days * 24 + span.Hours, span.Minutes, span.Seconds, span.Milliseconds/10);
                clock._timecaptiondatatype.T4 = (span.Days * 24 + span.Hours).ToString();
                clock._timecaptiondatatype.T5 = span.Minutes.ToString("00");
                clock._timecaptiondatatype.T6 = span.Seconds.ToString("00");
                clock._timecaptiondatatype.T7 = (span.Milliseconds / 10).ToString("00");
               
                // Same guard as in timer_Tick: only an open full-screen window is updated.
                if (clock.FullScreenWinIsOpen)
                {
                    clock.fsw.TimeDataType = clock._timecaptiondatatype;
                }
                clock.fw.TimeDataType = clock._timecaptiondatatype;
            }
        }
        /// <summary>
        /// Parses "HH:MM:SS.cc" into a TimeSpan; for example "26:05:07.42" becomes 0 days, 26
        /// hours, 5 minutes, 7 seconds and 420 ms, which TimeSpan holds as 1.02:05:07.420.
        /// </summary>
        private TimeSpan GetSavedStopwatch()
        {
            // The text must have at least three colon-separated parts; fewer throws
            // IndexOutOfRangeException.
            string[] tempArr=this.SavedStopwatch.Trim().Split(new char[] { ':' });
            // The seconds part must contain a '.', and a non-numeric field makes int.Parse throw
            // FormatException.
            string[] tempArr2 = tempArr[2].Split(new char[] { '.' });
            // Centiseconds are scaled by 10 into milliseconds, and hours of 24 or more roll into
            // days inside TimeSpan.
            return new TimeSpan(0, int.Parse(tempArr[0]), int.Parse(tempArr[1]), int.Parse(tempArr2[0]), int.Parse(tempArr2[1]) * 10);
        }
    }
}
