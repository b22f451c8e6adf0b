/*
 * Shows a countdown clock in one corner of the primary screen, with a panel that can slide shut
 * and open again. Dependency properties hold the settings: duration, warning threshold, corner,
 * colours, font and alarm sound. Their change callbacks push each new value straight into the
 * named controls. StartPPTimer turns the hours, minutes and seconds into one seconds count and
 * starts a one-second DispatcherTimer. Each tick counts down and writes the time back into those
 * three properties, which redraws both text blocks. Near the end the text turns red, at zero the
 * alarm can play, and the right-click menu's Start, Pause, Stop, Restart and Exit items drive the
 * same timer.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Cute_Timer.Code;

namespace Cute_Timer
{
    /// <summary>
    /// PPTWin.xaml 的交互逻辑
    /// </summary>
    public partial class PPTWin : System.Windows.Window
    {
        #region PPT Window Properties

        /// <summary>
        /// Defaults to true and decides both whether timer_Tick plays the alarm at zero and whether
        /// Stop_Click stops it.
        /// </summary>
        public bool EnableSound
        {
            get
            {
                return (bool)GetValue(EnableSoundProperty);
            }
            set
            {
                SetValue(EnableSoundProperty, value);
            }
        }

        // Using a DependencyProperty as the backing store for EnableSound.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty EnableSoundProperty =
            DependencyProperty.Register("EnableSound", typeof(bool), typeof(PPTWin), new PropertyMetadata(true));


        /// <summary>
        /// Compared by string against the application resources "UR", "UL", "BL" and "BR"; its
        /// change callback moves the window, and timer_Tick uses it to choose which panel to turn
        /// red.
        /// </summary>
        public string Position
        {
            get
            {
                return (string)GetValue(PositionProperty);
            }
            set
            {
                SetValue(PositionProperty, value);
            }
        }

        // Using a DependencyProperty as the backing store for Position.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty PositionProperty =
            DependencyProperty.Register("Position", typeof(string), typeof(PPTWin), new PropertyMetadata(string.Empty, OnPositionChanged));


        /// <summary>
        /// Warning threshold in seconds, written only by OnShowUpTimeChanged and read by
        /// timer_Tick; it starts at 0, so with no threshold set the text never turns red before
        /// zero.
        /// </summary>
        private int _showuptime;
        /// <summary>
        /// Raw threshold value, taken as seconds or minutes depending on ShowUpTimeType at the
        /// moment this value changes.
        /// </summary>
        public int ShowUpTime
        {
            get
            {
                return (int)GetValue(ShowUpTimeProperty);
            }
            set
            {
                SetValue(ShowUpTimeProperty, value);
            }
        }

        // Using a DependencyProperty as the backing store for ShowUpTime.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ShowUpTimeProperty =
            DependencyProperty.Register("ShowUpTime", typeof(int), typeof(PPTWin), new PropertyMetadata(0, OnShowUpTimeChanged));


        /// <summary>
        /// Has no change callback, so it must be set before ShowUpTime for the minutes conversion
        /// to take effect.
        /// </summary>
        public string ShowUpTimeType
        {
            get
            {
                return (string)GetValue(ShowUpTimeTypeProperty);
            }
            set
            {
                SetValue(ShowUpTimeTypeProperty, value);
            }
        }

        // Using a DependencyProperty as the backing store for ShowUpTimeType.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ShowUpTimeTypeProperty =
            DependencyProperty.Register("ShowUpTimeType", typeof(string), typeof(PPTWin), new PropertyMetadata(string.Empty));


        /// <summary>
        /// Serves both as the input duration and as the live display: timer_Tick overwrites it on
        /// every tick, and the change callback reformats the text.
        /// </summary>
        public int SpeechHours
        {
            get
            {
                return (int)GetValue(SpeechHoursProperty);
            }
            set
            {
                SetValue(SpeechHoursProperty, value);
            }
        }

        // Using a DependencyProperty as the backing store for Hours.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty SpeechHoursProperty =
            DependencyProperty.Register("SpeechHours", typeof(int), typeof(PPTWin), new PropertyMetadata(0, OnTimeValueChanged));


        public int SpeechMinutes
        {
            get
            {
                return (int)GetValue(SpeechMinutesProperty);
            }
            set
            {
                SetValue(SpeechMinutesProperty, value);
            }
        }

        // Using a DependencyProperty as the backing store for Minutes.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty SpeechMinutesProperty =
            DependencyProperty.Register("SpeechMinutes", typeof(int), typeof(PPTWin), new PropertyMetadata(0, OnTimeValueChanged));


        public int SpeechSeconds
        {
            get
            {
                return (int)GetValue(SpeechSecondsProperty);
            }
            set
            {
                SetValue(SpeechSecondsProperty, value);
            }
        }

        // Using a DependencyProperty as the backing store for Seconds.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty SpeechSecondsProperty =
            DependencyProperty.Register("SpeechSeconds", typeof(int), typeof(PPTWin), new PropertyMetadata(0, OnTimeValueChanged));

        /// <summary>
        /// Default is Transparent; each change paints both time panels with a new brush.
        /// </summary>
        public System.Windows.Media.Color PanelColor
        {
            get
            {
                return (System.Windows.Media.Color)GetValue(PanelColorProperty);
            }
            set
            {
                SetValue(PanelColorProperty, value);
            }
        }

        // Using a DependencyProperty as the backing store for PanelColor.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty PanelColorProperty =
            DependencyProperty.Register("PanelColor", typeof(System.Windows.Media.Color), typeof(PPTWin), new PropertyMetadata(System.Windows.Media.Colors.Transparent, OnPanelColorChanged));


        /// <summary>
        /// Besides its change callback, Restart_Click reads this to replace the red warning colour.
        /// </summary>
        public System.Windows.Media.Color Fontcolor
        {
            get
            {
                return (System.Windows.Media.Color)GetValue(FontcolorProperty);
            }
            set
            {
                SetValue(FontcolorProperty, value);
            }
        }

        // Using a DependencyProperty as the backing store for Fontcolor.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty FontcolorProperty =
            DependencyProperty.Register("Fontcolor", typeof(System.Windows.Media.Color), typeof(PPTWin), new PropertyMetadata(System.Windows.Media.Colors.Black, OnFontcolorChanged));


        /// <summary>
        /// This and AlarmSoundFile are passed unchanged to PlayAlarmSound when the alarm starts,
        /// and this one is passed again when it stops.
        /// </summary>
        public bool AlarmSoundFromHardDrive
        {
            get
            {
                return (bool)GetValue(AlarmSoundFromHardDriveProperty);
            }
            set
            {
                SetValue(AlarmSoundFromHardDriveProperty, value);
            }
        }

        // Using a DependencyProperty as the backing store for AlarmSoundFromHardDrive.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty AlarmSoundFromHardDriveProperty =
            DependencyProperty.Register("AlarmSoundFromHardDrive", typeof(bool), typeof(PPTWin), new PropertyMetadata(false));


        public string AlarmSoundFile
        {
            get
            {
                return (string)GetValue(AlarmSoundFileProperty);
            }
            set
            {
                SetValue(AlarmSoundFileProperty, value);
            }
        }

        // Using a DependencyProperty as the backing store for AlarmSoundFile.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty AlarmSoundFileProperty =
            DependencyProperty.Register("AlarmSoundFile", typeof(string), typeof(PPTWin), new PropertyMetadata(string.Empty));


        /// <summary>
        /// Applied to both text blocks on each change.
        /// </summary>
        public System.Windows.Media.FontFamily Fontfamily
        {
            get
            {
                return (System.Windows.Media.FontFamily)GetValue(FontfamilyProperty);
            }
            set
            {
                SetValue(FontfamilyProperty, value);
            }
        }

        // Using a DependencyProperty as the backing store for Fontfamily.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty FontfamilyProperty =
            DependencyProperty.Register("Fontfamily", typeof(System.Windows.Media.FontFamily), typeof(PPTWin), new PropertyMetadata(new System.Windows.Media.FontFamily("Comic sam ms bold"), OnFontfamilyChanged));
        #endregion

        private PlayAlarmSound _playsound;
        /// <summary>
        /// The show/hide buttons keep their state in their Content, so these two strings double as
        /// the toggle's two states; each is two copies of a single character.
        /// </summary>
        private string DoubleArrowRight;
        private string DoubleArrowLeft;

        #region PPT Windows

        /// <summary>
        /// The arrow strings are built before iniPPTWin, which assigns them, and iniPPTWin runs
        /// after InitializeComponent because only then do the named buttons exist.
        /// </summary>
        public PPTWin()
        {
            _playsound = new PlayAlarmSound();
            DoubleArrowRight = ((char)0x25b6).ToString() + ((char)0x25b6).ToString();
            DoubleArrowLeft = ((char)0x25c0).ToString() + ((char)0x25c0).ToString();
            InitializeComponent();
            iniPPTWin();
        }

        private DispatcherTimer timer;

        /// <summary>
        /// The menu handlers use the timer created here, so this must be called before any of them.
        /// Each call re-reads the duration and builds a fresh one-second timer.
        /// </summary>
        public void StartPPTimer()
        {
            iniTimer();
            timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromMilliseconds(1000);
            timer.Tick += new EventHandler(timer_Tick);
            timer.IsEnabled = true;
            timer.Start();
        }

        /// <summary>
        /// seconds is the live remaining count; LastSeconds keeps the starting count so
        /// Restart_Click can go back to it.
        /// </summary>
        int TotalSeconds;
        int LastSeconds;
        int seconds;
        TimeSpan ts;

        /// <summary>
        /// Example: 1 h, 2 min, 5 s gives 3600 + 120 + 5 = 3725 seconds.
        /// </summary>
        private void iniTimer()
        {
            seconds = SpeechHours * 3600 + SpeechMinutes * 60 + SpeechSeconds;
            LastSeconds = seconds;
            TotalSeconds = seconds;
        }

        /// <summary>
        /// Each tick takes exactly one of three branches: at zero it ends the run, at or below the
        /// threshold it counts down and warns, and above the threshold it only counts down.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            // The timer stops here, so the alarm is started once per run, one tick after the
            // display reached 00:00:00.
            if (seconds == 0)
            {
                timer.Stop();
                timer.IsEnabled = false;

                if (EnableSound == true)
                {
                    _playsound.SoundAlarmPlay(AlarmSoundFromHardDrive, AlarmSoundFile);
                }
            }

            else if (seconds <= _showuptime)
            {
                // The count drops before the warning is applied. With a 60-second threshold, the
                // tick that finds 60 shows 00:00:59 in red.
                seconds = seconds - 1;
                ts = TimeSpan.FromSeconds(Convert.ToDouble(seconds));
                // Days are folded into hours so long durations still display: 90000 s is 1 day 1
                // hour, shown as 25:00:00.
                SpeechHours = ts.Days * 24 + ts.Hours;
                SpeechMinutes = ts.Minutes;
                SpeechSeconds = ts.Seconds;

                // The UR and BR corners use the right panel, and UL and BL use the left one,
                // matching the grids the Move methods make visible.
                if (Position == Application.Current.Resources["UR"].ToString())
                {
                    txtTime_right.Foreground = new SolidColorBrush(Colors.Red);

                    // A width of 0 means BorderHide has collapsed the panel. Raising Click reuses
                    // the toggle handler, so the panel opens and the arrow flips together.
                    if (TimePanel_right.Width == 0)
                    {
                        btShowHide_right.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                    }
                }
                else if (Position == Application.Current.Resources["UL"].ToString())
                {
                    txtTime_left.Foreground = new SolidColorBrush(Colors.Red);

                    if (TimePanel_left.Width == 0)
                    {
                        btShowHide_left.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                    }
                }
                else if (Position == Application.Current.Resources["BL"].ToString())
                {
                    txtTime_left.Foreground = new SolidColorBrush(Colors.Red);

                    if (TimePanel_left.Width == 0)
                    {
                        btShowHide_left.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                    }
                }
                else if (Position == Application.Current.Resources["BR"].ToString())
                {
                    txtTime_right.Foreground = new SolidColorBrush(Colors.Red);

                    if (TimePanel_right.Width == 0)
                    {
                        btShowHide_right.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                    }
                }
            }

            else if (seconds > 0 && seconds > _showuptime)
            {
                // Plain countdown above the threshold: the colour and the panel are left alone.
                seconds = seconds - 1;
                ts = TimeSpan.FromSeconds(Convert.ToDouble(seconds));
                SpeechHours = ts.Days * 24 + ts.Hours;
                SpeechMinutes = ts.Minutes;
                SpeechSeconds = ts.Seconds;
            }
        }

        private void iniPPTWin()
        {
            btShowHide_right.Content = DoubleArrowRight;
            btShowHide_left.Content = DoubleArrowLeft;
        }

        /// <summary>
        /// Aligns the window's right edge with the primary screen's right edge by subtracting the
        /// window width, then shows only the right-hand grid.
        /// </summary>
        private void MoveUpperRight()
        {
            this.Left = SystemParameters.PrimaryScreenWidth - this.Width;
            this.Top = 0;

            rightGrid.Visibility = Visibility.Visible;
            leftGrid.Visibility = Visibility.Hidden;
        }

        private void MoveUpperLeft()
        {
            this.Left = 0;
            this.Top = 0;

            leftGrid.Visibility = Visibility.Visible;
            rightGrid.Visibility = Visibility.Hidden;

        }

        /// <summary>
        /// The bottom corners sit the window height plus a further 70 pixels above the bottom of
        /// the primary screen.
        /// </summary>
        private void MoveBottomRight()
        {
            this.Left = SystemParameters.PrimaryScreenWidth - this.Width;
            this.Top = SystemParameters.PrimaryScreenHeight - this.Height - 70;

            rightGrid.Visibility = Visibility.Visible;
            leftGrid.Visibility = Visibility.Hidden;
        }

        private void MoveBottomLeft()
        {
            this.Left = 0;
            this.Top = SystemParameters.PrimaryScreenHeight - this.Height - 70;

            leftGrid.Visibility = Visibility.Visible;
            rightGrid.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// The button's current arrow decides the direction. The first click after startup hides
        /// the panel, because iniPPTWin sets the right arrow.
        /// </summary>
        private void btShowHide_right_Click(object sender, RoutedEventArgs e)
        {
            if ((string)btShowHide_right.Content == DoubleArrowRight)
            {
                btShowHide_right.Content = DoubleArrowLeft;

                BorderHide(TimePanel_right);
            }

            else if ((string)btShowHide_right.Content == DoubleArrowLeft)
            {
                btShowHide_right.Content = DoubleArrowRight;

                BorderShow(TimePanel_right);
            }
        }

        /// <summary>
        /// Mirror of the right-hand toggle with the arrows swapped, so the left panel hides when
        /// the button shows the left-pointing pair.
        /// </summary>
        private void btShowHide_left_Click(object sender, RoutedEventArgs e)
        {
            if ((string)btShowHide_left.Content == DoubleArrowLeft)
            {
                btShowHide_left.Content = DoubleArrowRight;

                BorderHide(TimePanel_left);
            }

            else if ((string)btShowHide_left.Content == DoubleArrowRight)
            {
                btShowHide_left.Content = DoubleArrowLeft;

                BorderShow(TimePanel_left);
            }
        }

        #region Form Menu
        /// <summary>
        /// The menu comes from the window resource "cmButton", the same one the menu handlers look
        /// up to swap item visibility.
        /// </summary>
        private void Window_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            ((ContextMenu)this.FindResource("cmButton")).IsOpen = true;
        }

        /// <summary>
        /// Items 0 and 1 swap visibility here and in Pause_Click, so only one of the two is offered
        /// at a time.
        /// </summary>
        private void Start_Click(object sender, RoutedEventArgs e)
        {
            ContextMenu cm = (ContextMenu)this.FindResource("cmButton");

            ((MenuItem)cm.Items[0]).Visibility = Visibility.Collapsed;
            ((MenuItem)cm.Items[1]).Visibility = Visibility.Visible;

            // The count is rebuilt from the displayed values, which each tick keeps equal to the
            // remaining seconds, so Start after Pause resumes where it stopped. When all three are
            // 0 the timer is not started, but the menu still swaps.
            if (SpeechHours != 0 || SpeechMinutes != 0 || SpeechSeconds != 0)
            {
                seconds = SpeechHours * 3600 + SpeechMinutes * 60 + SpeechSeconds;

                timer.IsEnabled = true;
                timer.Start();
                TotalSeconds = seconds;
            }

        }

        /// <summary>
        /// Only the timer stops; seconds and the display keep their values for a later Start.
        /// </summary>
        private void Pause_Click(object sender, RoutedEventArgs e)
        {
            ContextMenu cm = (ContextMenu)this.FindResource("cmButton");

            ((MenuItem)cm.Items[1]).Visibility = Visibility.Collapsed;
            ((MenuItem)cm.Items[0]).Visibility = Visibility.Visible;

            timer.Stop();
        }

        /// <summary>
        /// Zeroing the three time properties fires OnTimeValueChanged, so the display reads
        /// 00:00:00 straight away.
        /// </summary>
        public void Stop_Click(object sender, RoutedEventArgs e)
        {
            ContextMenu cm = (ContextMenu)this.FindResource("cmButton");

            ((MenuItem)cm.Items[1]).Visibility = Visibility.Collapsed;
            ((MenuItem)cm.Items[0]).Visibility = Visibility.Visible;


            SpeechHours = 0;
            SpeechMinutes = 0;
            SpeechSeconds = 0;

            TotalSeconds = 0;
            seconds = 0;

            timer.Stop();
            timer.IsEnabled = false;

            // Stopping the sound depends on EnableSound at the time of the call.
            if (EnableSound == true)
            {
                _playsound.SoundAlarmStop(AlarmSoundFromHardDrive);
            }
        }

        /// <summary>
        /// The red warning colour is replaced with Fontcolor first, so a restarted run begins in
        /// the normal colour.
        /// </summary>
        private void Restart_Click(object sender, RoutedEventArgs e)
        {
            txtTime_right.Foreground = new SolidColorBrush(Fontcolor);
            txtTime_left.Foreground = new SolidColorBrush(Fontcolor);

            timer.Stop();
            timer.IsEnabled = false;
            // LastSeconds is written only by iniTimer, so Restart returns to the duration
            // StartPPTimer read, even after a Start that used other values. The display keeps its
            // old digits until the next tick writes new ones.
            seconds = LastSeconds;
            TotalSeconds = seconds;
            if (TotalSeconds != 0)
            {
                // The menu shows Pause again, as Start_Click does, so the countdown can be paused.
                ContextMenu cm = (ContextMenu)this.FindResource("cmButton");
                ((MenuItem)cm.Items[0]).Visibility = Visibility.Collapsed;
                ((MenuItem)cm.Items[1]).Visibility = Visibility.Visible;

                timer.IsEnabled = true;
                timer.Start();
            }
        }

        /// <summary>
        /// The timer is stopped before closing, so no tick runs against the closed window.
        /// </summary>
        private void Exit_Click(object sender, RoutedEventArgs e)
        {
            timer.Stop();
            timer.IsEnabled = false;

            this.Close();
        }
        #endregion

        /// <summary>
        /// Animates Width from 330 to 0 and Opacity from 1 to 0 over 700 ms. The storyboard holds
        /// the end values after it finishes, so Width then reads 0, which is what timer_Tick checks
        /// to reopen the panel. The start value is fixed at 330, whatever the panel's current
        /// width.
        /// </summary>
        private void BorderHide(Border bd)
        {
            Storyboard animation = new Storyboard();
            DoubleAnimation widthAnimation = new DoubleAnimation(330, 0, new Duration(TimeSpan.FromMilliseconds(700)));
            Storyboard.SetTarget(widthAnimation, bd);
            Storyboard.SetTargetProperty(widthAnimation, new PropertyPath("Width"));
            animation.Children.Add(widthAnimation);
            DoubleAnimation opacityAnimation = new DoubleAnimation(1, 0, new Duration(TimeSpan.FromMilliseconds(700)));
            Storyboard.SetTarget(opacityAnimation, bd);
            Storyboard.SetTargetProperty(opacityAnimation, new PropertyPath("Opacity"));
            animation.Children.Add(opacityAnimation);
            FrameworkElement fe = new FrameworkElement();
            fe.Resources.Add("Animation", animation);
            animation.Begin();
        }

        /// <summary>
        /// Reverse of BorderHide: Width goes from 0 to 330 and Opacity from 0 to 1 over the same
        /// 700 ms, with the end values held.
        /// </summary>
        private void BorderShow(Border bd)
        {
            Storyboard animation = new Storyboard();
            DoubleAnimation widthAnimation = new DoubleAnimation(0, 330, new Duration(TimeSpan.FromMilliseconds(700)));
            Storyboard.SetTarget(widthAnimation, bd);
            Storyboard.SetTargetProperty(widthAnimation, new PropertyPath("Width"));
            animation.Children.Add(widthAnimation);
            DoubleAnimation opacityAnimation = new DoubleAnimation(0, 1, new Duration(TimeSpan.FromMilliseconds(700)));
            Storyboard.SetTarget(opacityAnimation, bd);
            Storyboard.SetTargetProperty(opacityAnimation, new PropertyPath("Opacity"));
            animation.Children.Add(opacityAnimation);
            FrameworkElement fe = new FrameworkElement();
            fe.Resources.Add("Animation", animation);
            animation.Begin();
        }

        #endregion

        #region DependencyProperty Actions
        /// <summary>
        /// A value that matches none of the four resource strings leaves the window where it is.
        /// The position math uses the window's current Width and Height, so these must be set
        /// before Position changes.
        /// </summary>
        private static void OnPositionChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var pptwin = (PPTWin)o;

            var position = (string)e.NewValue;

            if (position == Application.Current.Resources["UR"].ToString())
            {
                pptwin.MoveUpperRight();
            }
            else if (position == Application.Current.Resources["UL"].ToString())
            {
                pptwin.MoveUpperLeft();
            }
            else if (position == Application.Current.Resources["BL"].ToString())
            {
                pptwin.MoveBottomLeft();
            }
            else if (position == Application.Current.Resources["BR"].ToString())
            {
                pptwin.MoveBottomRight();
            }

        }

        /// <summary>
        /// Example: ShowUpTime 2 with ShowUpTimeType equal to the "Minute" resource stores 120; any
        /// other type stores 2, taken as seconds. Changing the type later does not recompute the
        /// stored value.
        /// </summary>
        private static void OnShowUpTimeChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var pptwin = (PPTWin)o;

            pptwin._showuptime = (int)e.NewValue;

            if (pptwin.ShowUpTimeType == Application.Current.Resources["Minute"].ToString())
            {
                pptwin._showuptime = pptwin._showuptime * 60;
            }
        }

        /// <summary>
        /// Shared by all three time properties, so every write of hours, minutes or seconds,
        /// whether by a tick, Stop_Click or a binding, redraws both text blocks.
        /// </summary>
        private static void OnTimeValueChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ((PPTWin)o).UpdateTimeString();
        }

        /// <summary>
        /// "d2" pads each part to two digits, so 5 becomes "05". Hours above 99 print with more
        /// digits, as in 100:00:00.
        /// </summary>
        private void UpdateTimeString()
        {
            string strTime = this.SpeechHours.ToString("d2") + ":" + this.SpeechMinutes.ToString("d2") + ":" + this.SpeechSeconds.ToString("d2");
            this.txtTime_right.Text = strTime;
            this.txtTime_left.Text = strTime;
        }

        /// <summary>
        /// Each panel gets its own brush built from the new colour.
        /// </summary>
        private static void OnPanelColorChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var pptwin = (PPTWin)o;

            var pc = (System.Windows.Media.Color)e.NewValue;

            pptwin.TimePanel_right.Background = new SolidColorBrush(pc);
            pptwin.TimePanel_left.Background = new SolidColorBrush(pc);

        }

        /// <summary>
        /// This also overrides the red warning colour that timer_Tick sets, if the colour changes
        /// during a warning.
        /// </summary>
        private static void OnFontcolorChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var pptwin = (PPTWin)o;

            var fc = (System.Windows.Media.Color)e.NewValue;

            pptwin.txtTime_right.Foreground = new SolidColorBrush(fc);
            pptwin.txtTime_left.Foreground = new SolidColorBrush(fc);
        }

        /// <summary>
        /// The same font object is assigned to both text blocks, so the left and right displays
        /// always match.
        /// </summary>
        private static void OnFontfamilyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var pptwin = (PPTWin)o;

            var ff = (System.Windows.Media.FontFamily)e.NewValue;

            pptwin.txtTime_right.FontFamily = ff;
            pptwin.txtTime_left.FontFamily = ff;

        }
        #endregion
    }
}
