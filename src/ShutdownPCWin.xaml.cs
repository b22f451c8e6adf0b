/*
 * A floating WPF window counts down from an hours/minutes/seconds length and, at zero, runs the
 * power action named by ActionType through MyComputer: shut down, restart, log off, lock or
 * monitor off. Time, colors, font, label and topmost state are dependency properties whose change
 * callbacks copy values straight into named XAML elements. Each tick writes the remaining time
 * back into Hours, Minutes and Seconds, so the text refreshes through those same callbacks.
 * StartShutdownTimer must run before Restart_Click or StopTimer, which use the timer without a
 * null check. Most menu handlers only raise public Action events for an owner to handle.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Input;
using Cute_Timer.Code;

namespace Cute_Timer {
    /// <summary>
    /// ShutdownPCWin.xaml 的互動邏輯
    /// </summary>
    public partial class ShutdownPCWin : Window {
        /// <summary>
        /// Raised after a drag ends and again on left-button release, so an owner may get it twice
        /// per drag.
        /// </summary>
        public event Action UpdatePosition;
        public event Action OpacityChanged;
        public event Action TopMostChanged;
        /// <summary>
        /// Each Ad* event is raised by exactly one context-menu handler below and carries no data.
        /// </summary>
        public event Action AdAlarmClick;
        public event Action AdClockClick;
        public event Action AdCountdownTimerClick;
        public event Action AdStopwatchClick;
        public event Action AdReminderClick;
        public event Action AdStickerClick;
        public event Action AdPowerPointClick;
        public event Action AdShutdownPCClick;
        public event Action AdOptionsClick;
        public event Action AdHelpClick;

        /// <summary>
        /// The change callback copies this text into txtShutdownPCName.
        /// </summary>
        public static readonly DependencyProperty ShutdownPCActionNameProperty = DependencyProperty.Register("ShutdownPCActionName", typeof(string), typeof(ShutdownPCWin), new PropertyMetadata(string.Empty, OnShutdownPCActionNameChanged));

        /// <summary>
        /// All three time properties share OnTimeValueChanged, so setting any one reformats
        /// txtTime. Values are not range-checked, and Hours can exceed 23 because the tick folds
        /// whole days into hours.
        /// </summary>
        public static readonly DependencyProperty HoursProperty = DependencyProperty.Register("Hours", typeof(int), typeof(ShutdownPCWin), new PropertyMetadata(0, OnTimeValueChanged));
        public static readonly DependencyProperty MinutesProperty = DependencyProperty.Register("Minutes", typeof(int), typeof(ShutdownPCWin), new PropertyMetadata(0, OnTimeValueChanged));
        public static readonly DependencyProperty SecondsProperty = DependencyProperty.Register("Seconds", typeof(int), typeof(ShutdownPCWin), new PropertyMetadata(0, OnTimeValueChanged));
        /// <summary>
        /// Has no callback and is read only when the count hits zero. It is compared with localized
        /// texts from application resources, so it must match one of them exactly, or the countdown
        /// ends with no action.
        /// </summary>
        public static readonly DependencyProperty ActionTypeProperty = DependencyProperty.Register("ActionType", typeof(string), typeof(ShutdownPCWin), new PropertyMetadata(string.Empty));

        /// <summary>
        /// The callback wraps the color in a new SolidColorBrush for TimePanel's background.
        /// </summary>
        public static readonly DependencyProperty PanelColorProperty = DependencyProperty.Register("PanelColor",
                typeof(Color),
                typeof(ShutdownPCWin), new PropertyMetadata(Colors.Transparent, OnPanelColorChanged));

        /// <summary>
        /// The callback applies the color to txtTime, txtOpacity and txtShutdownPCName.
        /// </summary>
        public static readonly DependencyProperty FontcolorProperty =
                   DependencyProperty.Register("Fontcolor",
                          typeof(Color),
                          typeof(ShutdownPCWin), new PropertyMetadata(Colors.Black, OnFontcolorChanged));

        /// <summary>
        /// The callback sets the family on txtTime and txtShutdownPCName only, not on txtOpacity.
        /// </summary>
        public static readonly DependencyProperty FontfamilyProperty =
                   DependencyProperty.Register("Fontfamily",
                          typeof(FontFamily),
                          typeof(ShutdownPCWin), new PropertyMetadata(new FontFamily("微軟正黑體"), OnFontfamilyChanged));

        /// <summary>
        /// The callback only syncs the check mark on the second context-menu item. Window.Topmost
        /// itself is set by TopMostOn and TopMostOff.
        /// </summary>
        public static readonly DependencyProperty FloatWinTopmostProperty =
                   DependencyProperty.Register("FloatWinTopmost",
                          typeof(bool),
                          typeof(ShutdownPCWin), new PropertyMetadata(true, OnFloatWinTopmostChanged));

        DispatcherTimer timer;
        /// <summary>
        /// LastSeconds keeps the length taken at the last start, so Restart_Click can reload it.
        /// TotalSeconds is only read in Restart_Click.
        /// </summary>
        private int TotalSeconds, LastSeconds;
        /// <summary>
        /// Remaining whole seconds, decremented once per tick.
        /// </summary>
        private int seconds;
        System.TimeSpan ts;
        /// <summary>
        /// Set true in the constructor. It gates the opacity and topmost handlers.
        /// </summary>
        bool EnableOpacity;
        ContextMenu menu;

        public string ShutdownPCActionName {
            get { return (string)GetValue(ShutdownPCActionNameProperty); }
            set { SetValue(ShutdownPCActionNameProperty, value); }
        }

        public int Hours {
            get { return (int)GetValue(HoursProperty); }
            set { SetValue(HoursProperty, value); }
        }
        public int Minutes {
            get { return (int)GetValue(MinutesProperty); }
            set { SetValue(MinutesProperty, value); }
        }
        public int Seconds {
            get { return (int)GetValue(SecondsProperty); }
            set { SetValue(SecondsProperty, value); }
        }
        public string ActionType {
            get { return (string)GetValue(ActionTypeProperty); }
            set { SetValue(ActionTypeProperty, value); }
        }

        public Color PanelColor {
            get { return (Color)GetValue(PanelColorProperty); }
            set { SetValue(PanelColorProperty, value); }
        }

        public Color Fontcolor {
            get { return (Color)GetValue(FontcolorProperty); }
            set { SetValue(FontcolorProperty, value); }
        }

        public FontFamily Fontfamily {
            get { return (FontFamily)GetValue(FontfamilyProperty); }
            set { SetValue(FontfamilyProperty, value); }
        }

        public bool FloatWinTopmost {
            get { return (bool)GetValue(FloatWinTopmostProperty); }
            set { SetValue(FloatWinTopmostProperty, value); }
        }

        public ShutdownPCWin() {
            InitializeComponent();
            // The menu must be loaded here because the right-click handler and the topmost
            // callback both dereference it.
            menu = (ContextMenu)this.FindResource("SysContentMenu");
            EnableOpacity = true;
        }

        /// <summary>
        /// Each call stops any earlier timer, builds a new DispatcherTimer and takes the time
        /// properties as the new starting length.
        /// </summary>
        public void StartShutdownTimer() {
            if (timer != null) {
                StopTimer();
            }
            // Must run before the timer starts so seconds holds the new length.
            iniTimer();
            timer = new DispatcherTimer();
            // DispatcherTimer ticks on the UI thread, so timer_Tick can set dependency properties
            // directly.
            timer.Interval = TimeSpan.FromMilliseconds(1000);
            timer.Tick += new EventHandler(timer_Tick);
            timer.IsEnabled = true;
            timer.Start();
        }

        private void timer_Tick(Object sender, EventArgs e) {
            // Zero is checked first, so the action fires on the tick after the display reaches
            // 00:00:00. A 3-second length shows 2, 1 and 0 on ticks one to three, then acts on
            // tick four. A zero length acts one second after start.
            if (seconds == 0) {
                // The timer is stopped before the action so the action runs only once.
                timer.Stop();
                timer.IsEnabled = false;
                if (ActionType == Application.Current.Resources["Shutdown"].ToString()) {
                    MyComputer.ShutDown();
                } else if (ActionType == Application.Current.Resources["Restart"].ToString()) {
                    MyComputer.Restart();
                } else if (ActionType == Application.Current.Resources["Logoff"].ToString()) {
                    MyComputer.LogOff();
                } else if (ActionType == Application.Current.Resources["Screenlock"].ToString()) {
                    MyComputer.LockPC();
                } else if (ActionType == Application.Current.Resources["Turnoffmonitor"].ToString()) {
                    MyComputer.Turnoffmonitor();
                }
            } else if (seconds > 0) {
                seconds = seconds - 1;
                // Example: 90061 seconds becomes 1 day, 1 hour, 1 minute and 1 second. Hours =
                // 1*24+1 = 25, so the display reads 25:01:01.
                ts = TimeSpan.FromSeconds(Convert.ToDouble(seconds));
                // Each of these three sets fires OnTimeValueChanged, so txtTime is rewritten three
                // times per tick.
                Hours = ts.Days * 24 + ts.Hours;
                Minutes = ts.Minutes;
                Seconds = ts.Seconds;
            }
        }

        void iniTimer() {
            // Example: 1 h 2 min 3 s gives 3600 + 120 + 3 = 3723 seconds.
            seconds = Hours*3600 + Minutes*60 + Seconds ;
            LastSeconds = seconds;
            TotalSeconds = seconds;
        }

        /// <summary>
        /// Reuses the existing timer and its tick handler, and reloads the count from LastSeconds,
        /// the length captured at the last StartShutdownTimer. Hours, Minutes and Seconds are not
        /// reset, so the display keeps its old value until the next tick. If that length was zero,
        /// the timer stays stopped.
        /// </summary>
        void Restart_Click(object sender, RoutedEventArgs e) {
            timer.Stop();
            timer.IsEnabled = false;
            seconds = LastSeconds;
            TotalSeconds = seconds;
            if (TotalSeconds != 0)  {
                timer.IsEnabled = true;
                timer.Start();                       
            }
        }

        /// <summary>
        /// Stops the countdown first so no tick can run the action after the window closes.
        /// </summary>
        void Exit_Click(object sender, RoutedEventArgs e) {
            StopTimer();
            Close();
        }

       private void Window_MouseRightButtonDown(object sender, MouseButtonEventArgs e) {
            // Opens the menu on right-button down instead of relying on a ContextMenu property.
            menu.IsOpen = true;
        }

        /// <summary>
        /// Pauses without clearing seconds. The time properties already show the remaining time, so
        /// a later StartShutdownTimer re-reads them and resumes from that point.
        /// </summary>
        public void StopTimer() {
            timer.Stop();
            timer.IsEnabled = false;
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            // DragMove holds the mouse until release and swallows that release, so the new
            // position is reported here.
            DragMove();              
            UpdatePosition();
        }

        private void sOpacity_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {
            // The slider value divided by 10 becomes the window opacity; for example, 7 gives 0.7.
            // Values of 2 or below are ignored, which keeps the window above 0.2 opacity.
            if (EnableOpacity == true && this.sOpacity.Value > 2) {
                this.Opacity = this.sOpacity.Value/10;
                OpacityChanged();
            }
        }

        private void btHideOpacityPanel_Click(object sender, RoutedEventArgs e) {
            // Hidden keeps the panel's layout space, unlike Collapsed.
            this.OpacityPanel.Visibility = Visibility.Hidden;
        }

        private void Window_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            UpdatePosition();
        }

        /// <summary>
        /// TopMostOn and TopMostOff set Window.Topmost but not FloatWinTopmost. The menu check mark
        /// follows only if the owner writes that property back after TopMostChanged.
        /// </summary>
        private void TopMostOn(object sender, RoutedEventArgs e) {
            if (EnableOpacity == true) {
                this.Topmost = true;
                TopMostChanged();
            }
        }

        private void TopMostOff(object sender, RoutedEventArgs e) {
            if (EnableOpacity == true) {
                this.Topmost = false;
                TopMostChanged();
            }
        }

        private void Opacity_Click(object sender, RoutedEventArgs e) {
            // Shows the slider panel; btHideOpacityPanel_Click hides it again.
            OpacityPanel.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Each Add/menu handler from here down forwards the click to its matching event.
        /// </summary>
        private void AddAlarm_Click(object sender, RoutedEventArgs e) {
            AdAlarmClick();
        }

        private void AddCountdownTimer_Click(object sender, RoutedEventArgs e) {
            AdCountdownTimerClick();
        }

        private void AddStopwatch_Click(object sender, RoutedEventArgs e) {
            AdStopwatchClick();
        }

        private void AddReminder_Click(object sender, RoutedEventArgs e) {
            AdReminderClick();
        }

        private void AddSticker_Click(object sender, RoutedEventArgs e) {
            AdStickerClick();
        }

        private void PowerpointCountdown_Click(object sender, RoutedEventArgs e) {
            AdPowerPointClick();
        }

        private void ShutdownPC_Click(object sender, RoutedEventArgs e) {
            AdShutdownPCClick();
        }

        private void Options_Click(object sender, RoutedEventArgs e) {
            AdOptionsClick();
        }

        private void Help_Click(object sender, RoutedEventArgs e) {
            AdHelpClick();
        }

        private void AddClock_Click(object sender, RoutedEventArgs e) {
            AdClockClick();
        }

        private static void OnShutdownPCActionNameChanged(DependencyObject o, DependencyPropertyChangedEventArgs e) {
            ((ShutdownPCWin)o).txtShutdownPCName.Text = (string)e.NewValue;
        }


        /// <summary>
        /// Any time property change triggers a full hh:mm:ss redraw.
        /// </summary>
        private static void OnTimeValueChanged(DependencyObject o, DependencyPropertyChangedEventArgs e) {

            ((ShutdownPCWin)o).UpdateTimeValue();

        }

        private static void OnPanelColorChanged(DependencyObject o, DependencyPropertyChangedEventArgs e) {
            ((ShutdownPCWin)o).TimePanel.Background = new SolidColorBrush((Color)e.NewValue);
        }

        private static void OnFontcolorChanged(DependencyObject o, DependencyPropertyChangedEventArgs e) {
            ShutdownPCWin s = (ShutdownPCWin)o;
            Color c = (Color)e.NewValue;
            s.txtTime.Foreground = new SolidColorBrush(c);
            s.txtOpacity.Foreground = new SolidColorBrush(c);
            s.txtShutdownPCName.Foreground = new SolidColorBrush(c);           
        }

        private static void OnFontfamilyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e) {
            ShutdownPCWin s = (ShutdownPCWin)o;
            FontFamily f = (FontFamily)e.NewValue;
            s.txtTime.FontFamily = f;
            s.txtShutdownPCName.FontFamily = f;     
        }

        /// <summary>
        /// Assumes the second menu item is a MenuItem; the cast throws otherwise.
        /// </summary>
        private static void OnFloatWinTopmostChanged(DependencyObject o, DependencyPropertyChangedEventArgs e) {
            ShutdownPCWin s = (ShutdownPCWin)o;
            ((MenuItem)s.menu.Items[1]).IsChecked = (bool)e.NewValue;
        }

        private void UpdateTimeValue() {
            // The "00" format pads to at least two digits, so 5 shows as 05 while 125 hours shows
            // as 125.
            txtTime.Text = Hours.ToString("00") + ":" + Minutes.ToString("00") + ":" + Seconds.ToString("00");
        }

    }
}
