/*
 * Backs a small draggable window that shows one timer's caption: a name, a time display, an
 * optional progress bar and a red alarm marker, with a hover command bar, an opacity panel and a
 * right-click menu. The owner drives the display by setting the dependency properties, and their
 * callbacks copy each value onto the named child controls or onto the time display element. User
 * actions travel the other way: button, menu and mouse handlers do any local work, such as hiding
 * the window or changing its Topmost or Opacity, and then raise a parameterless event. Each event
 * is invoked without a null check, so the owner must subscribe to every event whose action the
 * user can reach before that action happens.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Cute_Timer.Controls;
using Cute_Timer.Code;


namespace Cute_Timer
{
    /// <summary>
    /// TimeCaptionFloatWin.xaml 的交互逻辑
    /// </summary>
    public partial class TimeCaptionFloatWin : System.Windows.Window
    {
        /// <summary>
        /// 鼠标放计时器的控制条上点击鼠标左键开始事件
        /// </summary>
        public event Action StartPauseClick;
        /// <summary>
        /// 鼠标放计时器的控制条上点击鼠标左键结束事件
        /// </summary>
        public event Action StopClick;
        /// <summary>
        /// 鼠标放计时器的控制条上点击鼠标左键全屏事件
        /// </summary>
        public event Action FullScreenClick;
        /// <summary>
        /// 点击编辑按钮事件
        /// </summary>
        public event Action EditClick;
        /// <summary>
        /// 点击隐藏按钮事件
        /// </summary>
        public event Action HideClick;
        /// <summary>
        /// 鼠标放计时器悬浮窗内的鼠标右键菜单上的更新位置事件
        /// </summary>
        public event Action UpdatePosition;
        /// <summary>
        /// 悬浮窗大小发生变化
        /// </summary>
        public event Action UpdateSize;
        /// <summary>
        /// 悬浮窗透明度发生变化
        /// </summary>
        public event Action OpacityChanged;
        /// <summary>
        /// 悬浮窗是否置顶改变
        /// </summary>
        public event Action TopMostChanged;
        /// <summary>
        /// 点击删除按钮事件
        /// </summary>
        public event Action DeleteClick;
        /// <summary>
        /// 计时器重置
        /// </summary>
        public event Action ResetClick;
        /// <summary>
        /// 点击复制按钮事件
        /// </summary>
        public event Action CopyClick;
        /// <summary>
        /// 鼠标放计时器的控制条上点击鼠标左键新建闹钟事件
        /// </summary>
        public event Action AdAlarmClick;
        /// <summary>
        /// 鼠标放计时器的控制条上点击鼠标左键新建时钟事件
        /// </summary>
        public event Action AdClockClick;
        /// <summary>
        /// 鼠标放计时器的控制条上点击鼠标左键新建倒计时器事件
        /// </summary>
        public event Action AdCountdownTimerClick;
        /// <summary>
        /// 鼠标放计时器的控制条上点击鼠标左键新建秒表事件
        /// </summary>
        public event Action AdStopwatchClick;
        /// <summary>
        /// 鼠标放计时器的控制条上点击鼠标左键新建日程表事件
        /// </summary>
        public event Action AdReminderClick;
        /// <summary>
        /// 鼠标放计时器的控制条上点击鼠标左键新建便签事件
        /// </summary>
        public event Action AdStickerClick;
        /// <summary>
        /// 悬浮窗内的鼠标右键菜单上的创建PPT倒计时事件
        /// </summary>
        public event Action AdPowerPointClick;
        /// <summary>
        /// 悬浮窗内的鼠标右键菜单上的创建电脑关机时间事件
        /// </summary>
        public event Action AdShutdownPCClick;
        /// <summary>
        /// 悬浮窗内的鼠标右键菜单上的选项事件
        /// </summary>
        public event Action AdOptionsClick;
        /// <summary>
        /// 悬浮窗内的鼠标右键菜单上的帮助事件
        /// </summary>
        public event Action AdHelpClick;

        //在前台界面添加依赖属性
        //是否显示名称
        public static readonly DependencyProperty ShowIDNameProperty = DependencyProperty.Register("ShowIDName",typeof(bool),typeof(TimeCaptionFloatWin), new PropertyMetadata(true , OnShowIDNameChanged));

        /// <summary>
        /// Each CLR wrapper in this class only reads or writes its dependency property, so a
        /// binding that bypasses the wrapper still reaches the same callback.
        /// </summary>
        public bool ShowIDName { get { return (bool)this.GetValue(ShowIDNameProperty); } set { this.SetValue(ShowIDNameProperty , value); } }

        /// <summary>
        /// Runs only when the effective value changes, so the default true never reaches IDValue,
        /// and the name's first visibility is the one the XAML gives it. False uses Hidden rather
        /// than Collapsed, so the name keeps its layout space and the rest of the panel does not
        /// shift.
        /// </summary>
        private static void OnShowIDNameChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            TimeCaptionFloatWin _win = (TimeCaptionFloatWin)o;
            if ((bool)e.NewValue == false)
            {
                _win.IDValue.Visibility = Visibility.Hidden;
            }
            else
            {
                _win.IDValue.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Uses a coerce callback instead of a change callback. It runs on every set, even when the
        /// value is unchanged, and its return value becomes the stored value. The default Alarm is
        /// not pushed to the children until a value is set.
        /// </summary>
        public static readonly DependencyProperty FloatWinClockTypeProperty = DependencyProperty.Register("FloatWinClockType", typeof(ClockType), typeof(TimeCaptionFloatWin) , new PropertyMetadata(ClockType.Alarm , null , (d , value) => OnFloatWinClockTypeChanged(d , value)));

        public ClockType FloatWinClockType { get { return (ClockType)this.GetValue(FloatWinClockTypeProperty); } set { this.SetValue(FloatWinClockTypeProperty , value); } }

        /// <summary>
        /// Forwards the type to the command bar and to the time display element, then returns it
        /// unchanged, so coercion never alters what the caller set.
        /// </summary>
        private static object OnFloatWinClockTypeChanged(DependencyObject o, object value)
        {
            TimeCaptionFloatWin _win = (TimeCaptionFloatWin)o;
            var _v = (ClockType)value;
            _win.CommandPanel.FloatWinClockType = _v;
            _win._captiontime.clockType = _v;
            return _v;
        }

        //计时器名称
        public static readonly DependencyProperty TimerNameProperty = DependencyProperty.Register("TimerName", typeof(string), typeof(TimeCaptionFloatWin), new PropertyMetadata(string.Empty, OnTimerNameChanged));

        public string TimerName { get { return (string)this.GetValue(TimerNameProperty); } set { this.SetValue(TimerNameProperty, value); } }

        

        /// <summary>
        /// Writes the new name straight into IDValue, so the caption text always matches the last
        /// value set.
        /// </summary>
        private static void OnTimerNameChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            TimeCaptionFloatWin _win = (TimeCaptionFloatWin)o;

            _win.IDValue.Text = (string)e.NewValue;
        }

        //进度条
        public static readonly DependencyProperty ProgressValueProperty = DependencyProperty.Register("ProgressValue", typeof(double), typeof(TimeCaptionFloatWin), new PropertyMetadata(0.0,OnProgressValueChanged));

        public double ProgressValue { get { return (double)this.GetValue(ProgressValueProperty); } set { this.SetValue(ProgressValueProperty, value); } }

        /// <summary>
        /// Copies the value into the progress bar with no clamping here, so the bar's own range
        /// handling decides what a value above ProgressMax or below its minimum shows.
        /// </summary>
        private static void OnProgressValueChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            TimeCaptionFloatWin _win = (TimeCaptionFloatWin)o;

            _win.progress.Value = (double)e.NewValue;
        }

        //进度条显示与否
        public static readonly DependencyProperty ProgressVisibleProperty = DependencyProperty.Register("ProgressVisible", typeof(bool), typeof(TimeCaptionFloatWin), new PropertyMetadata(false, OnProgressVisibleChanged));

        public bool ProgressVisible { get { return (bool)this.GetValue(ProgressVisibleProperty); } set { this.SetValue(ProgressVisibleProperty, value); } }

        /// <summary>
        /// Like the name, the bar is Hidden rather than Collapsed when off, so it keeps its space
        /// in the layout.
        /// </summary>
        private static void OnProgressVisibleChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            TimeCaptionFloatWin _win = (TimeCaptionFloatWin)o;

            if ((bool)e.NewValue)
            {
                _win.progress.Visibility = Visibility.Visible;
            }
            else
            {
                _win.progress.Visibility = Visibility.Hidden;
            }
        }

        //进度条最大值
        public static readonly DependencyProperty ProgressMaxProperty = DependencyProperty.Register("ProgressMax", typeof(double), typeof(TimeCaptionFloatWin), new PropertyMetadata(0.0, OnProgressMaxChanged));

        public double ProgressMax { get { return (double)this.GetValue(ProgressMaxProperty); } set { this.SetValue(ProgressMaxProperty, value); } }

        /// <summary>
        /// With the default maximum of 0.0 the bar cannot show progress until the owner sets a
        /// maximum. For example, with a minimum of zero, ProgressMax 60 and ProgressValue 15 fill a
        /// quarter of the bar.
        /// </summary>
        private static void OnProgressMaxChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            TimeCaptionFloatWin _win = (TimeCaptionFloatWin)o;

            _win.progress.Maximum = (double)e.NewValue;
        }

        //红色警报是否显示
        public static readonly DependencyProperty RedAlarmVisibleProperty = DependencyProperty.Register("RedAlarmVisible", typeof(bool), typeof(TimeCaptionFloatWin), new PropertyMetadata(false, OnRedAlarmVisibleChanged));

        public bool RedAlarmVisible { get { return (bool)this.GetValue(RedAlarmVisibleProperty); } set { this.SetValue(RedAlarmVisibleProperty, value); } }

        /// <summary>
        /// Shows or hides the red alarm marker, using Hidden so the layout around it stays put.
        /// </summary>
        private static void OnRedAlarmVisibleChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            TimeCaptionFloatWin _win = (TimeCaptionFloatWin)o;

            if ((bool)e.NewValue)
            {
                _win.RedAlarm.Visibility = Visibility.Visible;
            }
            else
            {
                _win.RedAlarm.Visibility = Visibility.Hidden;
            }
        }

        //悬浮窗背景色
        public static readonly DependencyProperty PanelColorProperty = DependencyProperty.Register("PanelColor", typeof(Color), typeof(TimeCaptionFloatWin), new PropertyMetadata(Colors.Transparent, OnPanelColorChanged));

        public Color PanelColor { get { return (Color)this.GetValue(PanelColorProperty); } set { this.SetValue(PanelColorProperty, value); } }

        /// <summary>
        /// Builds a new brush on each change because the property stores a Color, not a Brush. The
        /// default Transparent is not applied until a different color is set.
        /// </summary>
        private static void OnPanelColorChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            TimeCaptionFloatWin _win = (TimeCaptionFloatWin)o;

            var _c = (Color)e.NewValue;

            _win.FloatPanel.Background = new SolidColorBrush(_c);
        }

        //悬浮窗字体的颜色
        public static readonly DependencyProperty FontColorProperty = DependencyProperty.Register("FontColor" , typeof(Color) , typeof(TimeCaptionFloatWin) , new PropertyMetadata(Colors.Black , OnFontColorChanged));

        public Color FontColor { get { return (Color)this.GetValue(FontColorProperty); } set { this.SetValue(FontColorProperty, value); } }

        /// <summary>
        /// One color is fanned out to three places: the name text, the opacity panel and the time
        /// display, so all text on the window follows the same color.
        /// </summary>
        private static void OnFontColorChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            TimeCaptionFloatWin _win = (TimeCaptionFloatWin)o;

            var _c = (Color)e.NewValue;

            _win.IDValue.Foreground = new SolidColorBrush(_c);
            _win.OpacityPanel.Fontcolor = _c;
            _win._captiontime.FontColor = _c;
        }

        //字体
        public static readonly DependencyProperty FontfamilyProperty = DependencyProperty.Register("Fontfamily", typeof(FontFamily), typeof(TimeCaptionFloatWin), new PropertyMetadata(new FontFamily("黑体"), OnFontfamilyChanged));

        public FontFamily Fontfamily { get { return (FontFamily)this.GetValue(FontfamilyProperty); } set { this.SetValue(FontfamilyProperty, value); } }

        /// <summary>
        /// The family goes to the name and to the time display, but not to the opacity panel, which
        /// receives only the color.
        /// </summary>
        private static void OnFontfamilyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            TimeCaptionFloatWin _win = (TimeCaptionFloatWin)o;

            var _c = (FontFamily)e.NewValue;

            _win.IDValue.FontFamily = _c;
            _win._captiontime.Fontfamily = _c;
        }

        //开始暂停属性
        public static readonly DependencyProperty StartPauseProperty = DependencyProperty.Register("StartPause", typeof(TimeStartPause), typeof(TimeCaptionFloatWin), new PropertyMetadata(TimeStartPause.Idle, null, (d, value) => OnTimeStartPauseChanged(d, value)));

        public TimeStartPause StartPause { get { return (TimeStartPause)this.GetValue(StartPauseProperty); } set { this.SetValue(StartPauseProperty, value); } }

        /// <summary>
        /// Relabels the start/pause button from application resources. Start picks the resource
        /// keyed Start and Pause picks the one keyed Pause, while Idle or any other state leaves
        /// the label as it was. Both keys must exist, because the lookup result is converted with
        /// ToString.
        /// </summary>
        private static object OnTimeStartPauseChanged(DependencyObject o, Object value)
        {
            TimeCaptionFloatWin _win = (TimeCaptionFloatWin)o;
            TimeStartPause _time = (TimeStartPause)value;
            if (_time == TimeStartPause.Start)
            {
                _win.CommandPanel.StartPauseString = Application.Current.Resources["Start"].ToString();
            }
            else if (_time == TimeStartPause.Pause)
            {
                _win.CommandPanel.StartPauseString = Application.Current.Resources["Pause"].ToString();
            }

            return _time;
        }

        //关闭悬浮窗依赖属性
        public static readonly DependencyProperty CloseFloatWinProperty = DependencyProperty.Register("CloseFloatWin", typeof(bool), typeof(TimeCaptionFloatWin), new PropertyMetadata(false, OnCloseFloatWinChanged));

        public bool CloseFloatWin { get { return (bool)this.GetValue(CloseFloatWinProperty); } set { this.SetValue(CloseFloatWinProperty, value); } }

        /// <summary>
        /// Setting true only hides the window, so it can be shown again. Setting false afterwards
        /// does nothing, and setting true again has no effect until the value has gone back to
        /// false.
        /// </summary>
        private static void OnCloseFloatWinChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            TimeCaptionFloatWin _win = (TimeCaptionFloatWin)o;
            var _v = (bool)e.NewValue;
            if (_v)
            {
                _win.Hide();
            }
        }

        //悬浮窗是否置顶
        public static readonly DependencyProperty FloatWinTopmostProperty = DependencyProperty.Register("FloatWinTopmost" , typeof(bool) , typeof(TimeCaptionFloatWin) , new PropertyMetadata(true , OnFloatWinTopmostChanged));

        public bool FloatWinTopmost { get { return (bool)this.GetValue(FloatWinTopmostProperty); } set { this.SetValue(FloatWinTopmostProperty, value); } }

        /// <summary>
        /// Mirrors the value onto the check mark of the first context menu item, which must be a
        /// MenuItem. The window's own Topmost is changed only in TopMostOn and TopMostOff.
        /// </summary>
        private static void OnFloatWinTopmostChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            TimeCaptionFloatWin _win = (TimeCaptionFloatWin)o;
            ((MenuItem)_win.menu.Items[0]).IsChecked = (bool)e.NewValue;
        }

        //数据模式
        public static readonly DependencyProperty TimeDataTypeProperty = DependencyProperty.Register("TimeDataType" , typeof(TimeCaptionDataType), typeof(TimeCaptionFloatWin), new PropertyMetadata(null , null , (d , value) => OnTimeDataTypeChanged(d , value)));

        public TimeCaptionDataType TimeDataType { get { return (TimeCaptionDataType)this.GetValue(TimeDataTypeProperty); } set { this.SetValue(TimeDataTypeProperty, value); } }

        /// <summary>
        /// Passes the data mode to the time display element and keeps it unchanged. As a coerce
        /// callback, it also runs when the same mode is set again.
        /// </summary>
        private static object OnTimeDataTypeChanged(DependencyObject o, Object value)
        {
            TimeCaptionFloatWin _win = (TimeCaptionFloatWin)o;

            var _v = (TimeCaptionDataType)value;

            //调用Caption_Time的方法
            _win._captiontime.TimeDataType = _v;

            return _v;
        }

        //是否显示时间信息依赖属性
        public static readonly DependencyProperty ShowTimeCaptionProperty = DependencyProperty.Register("ShowTimeCaption" , typeof (bool) , typeof(TimeCaptionFloatWin) , new PropertyMetadata(false , null , (d , value) => OnShowTimeCaptionChanged(d , value)));

        public bool ShowTimeCaption { get { return (bool)this.GetValue(ShowTimeCaptionProperty); } set { this.SetValue(ShowTimeCaptionProperty, value); } }

        /// <summary>
        /// Forwards whether the time text is shown to the time display element; nothing in the
        /// window itself changes visibility here.
        /// </summary>
        private static object OnShowTimeCaptionChanged(DependencyObject o, Object value)
        {
            TimeCaptionFloatWin _win = (TimeCaptionFloatWin)o;

            var _v = (bool)value;

            //调用Caption_Time的方法
            _win._captiontime.ShowTimeCaption = _v;

            return _v;
        }

        

        /// <summary>
        /// The context menu taken from the window resources in the constructor and opened by hand
        /// on a right click.
        /// </summary>
        ContextMenu menu;

        //窗口初始化完成前为false，避免加载菜单时触发置顶与透明度处理
        private bool EnableOpacity;

        //构造函数
        public TimeCaptionFloatWin()
        {
            InitializeComponent();
            // The menu is taken from the window resources, so its Click and Checked handlers reach
            // this window.
            menu = (ContextMenu)this.FindResource("TimeCaptionWinMenu");

            // Set last, after InitializeComponent and the menu lookup, so the Topmost and opacity
            // handlers ignore anything fired while the controls are being built. Moving it earlier
            // would let those handlers raise owner events before anyone could have subscribed.
            this.EnableOpacity = true;
        }

        /// <summary>
        /// 更新不透明度
        /// </summary>
        /// <param name="op"></param>
        public void UpdateOpacity(double op)
        {
            // Only moves the opacity panel's own value. The window's Opacity is set in
            // OpacityPanel_OpacityValueChanged, and only if the panel raises that event.
            OpacityPanel.OpacityValue = op;
        }

        /// <summary>
        /// 实现窗口可拖动效果
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove moves the window with the mouse while the left button is held. It returns
            // on release and swallows that release, so the new position is reported here.
            this.DragMove();
            UpdatePosition();
        }

        /// <summary>
        /// 弹出右键菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Opens the menu directly instead of through the ContextMenu property, so it appears
            // at the mouse on each right button press over the window.
            menu.IsOpen = true;
        }

        /// <summary>
        /// 隐藏按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Hide_Click(object sender, RoutedEventArgs e)
        {
            // Hides before raising HideClick, so the owner already finds the window hidden when it
            // handles the event. The window is hidden, not closed, and can be shown again.
            this.Hide();
            HideClick();
        }

        /// <summary>
        /// 置顶模式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TopMostOn(object sender, RoutedEventArgs e)
        {
            // Sets Topmost first and then reports, so a TopMostChanged handler reads the new
            // value.
            if (EnableOpacity)
            {
                Topmost = true;
                TopMostChanged();
            }
        }

        /// <summary>
        /// 非置顶模式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TopMostOff(object sender, RoutedEventArgs e)
        {
            // Mirror of TopMostOn, with the same guard ignoring calls made before the constructor
            // finishes.
            if (EnableOpacity)
            {
                Topmost = false;
                TopMostChanged();
            }
        }

        private void Window_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // A release that reaches this window is reported as well; one that ends a drag is
            // reported after DragMove instead.
            UpdatePosition();
        }

        /// <summary>
        /// Swaps the command bar for the opacity panel. While the panel is open, Window_MouseEnter
        /// will not bring the command bar back.
        /// </summary>
        private void Opacity_Click(object sender, RoutedEventArgs e)
        {
            OpacityPanel.Visibility = System.Windows.Visibility.Visible;
            CommandPanel.Visibility = System.Windows.Visibility.Collapsed;
        }

        private void Window_MouseEnter(object sender, MouseEventArgs e)
        {
            // The command bar returns on hover only when the opacity panel is collapsed, so
            // hovering does not stack it over an open opacity panel.
            if (OpacityPanel.Visibility == System.Windows.Visibility.Collapsed)
            {
                CommandPanel.Visibility = System.Windows.Visibility.Visible;
            }
        }

        private void Window_MouseLeave(object sender, MouseEventArgs e)
        {
            // Leaving the window hides the command bar but leaves an open opacity panel in place.
            CommandPanel.Visibility = System.Windows.Visibility.Collapsed;
        }

        private void Delete_Click(object sender, RoutedEventArgs e)
        {
            // Asks for confirmation with localized texts. Only OK hides the window and raises
            // DeleteClick; Cancel, or closing the box, changes nothing.
            if (MessageBox.Show(Application.Current.Resources["AreYouSureToDelete"].ToString(), Application.Current.Resources["Delete"].ToString(), MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                this.Hide();
                DeleteClick();
            }
        }

        private void CommandPanel_StartPauseClicked(object sender, RoutedEventArgs e)
        {
            // The command bar handlers here only relay the click to the owner. The window keeps no
            // timer state of its own, and the owner reflects the result back through properties
            // such as StartPause.
            StartPauseClick();
        }

        private void CommandPanel_StopClicked(object sender, RoutedEventArgs e)
        {
            StopClick();
        }

        private void CommandPanel_FullScreenClicked(object sender, RoutedEventArgs e)
        {
            FullScreenClick();
        }

        private void CommandPanel_ResetClicked(object sender, RoutedEventArgs e)
        {
            ResetClick();
        }

        private void CommandPanel_CopyClicked(object sender, RoutedEventArgs e)
        {
            CopyClick();
        }

        private void CommandPanel_EditClicked(object sender, RoutedEventArgs e)
        {
            EditClick();
        }

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Raised for every size change, including the first layout when the window is shown,
            // so the owner can receive a size before any user resize.
            UpdateSize();
        }

        private void OpacityPanel_OpacityValueChanged(object sender, OpacityValueChangedEventArgs e)
        {
            if (EnableOpacity)
            {
                // Only values above 2 apply, and each value is read as tenths. For example, 7 sets
                // Opacity to 0.7 and 10 sets 1.0, while 2 or less is ignored and the window keeps
                // its previous opacity, so this path cannot make the window nearly invisible.
                if (e.OpacityValue > 2)
                {
                    this.Opacity = e.OpacityValue / 10.0;
                    OpacityChanged();
                }
            }
        }

        private void OpacityPanel_OpacityClosed(object sender, RoutedEventArgs e)
        {
            // Closing the opacity panel shows the command bar at once, even if the mouse has
            // already left the window.
            OpacityPanel.Visibility = Visibility.Collapsed;
            CommandPanel.Visibility = Visibility.Visible;
        }

        private void AddAlarm_Click(object sender, RoutedEventArgs e)
        {
            // This handler and the ones after it each relay one menu or button click to its
            // matching event, with no checks or local changes.
            AdAlarmClick();
        }

        
        private void AddCountdownTimer_Click(object sender, RoutedEventArgs e)
        {
            AdCountdownTimerClick();
        }

        private void AddStopwatch_Click(object sender, RoutedEventArgs e)
        {
            AdStopwatchClick();
        }

        private void AddReminder_Click(object sender, RoutedEventArgs e)
        {
            AdReminderClick();
        }

        private void AddSticker_Click(object sender, RoutedEventArgs e)
        {
            AdStickerClick();
        }

        private void PowerpointCountdown_Click(object sender, RoutedEventArgs e)
        {
            AdPowerPointClick();
        }

        private void ShutdownPC_Click(object sender, RoutedEventArgs e)
        {
            AdShutdownPCClick();
        }

        private void Options_Click(object sender, RoutedEventArgs e)
        {
            AdOptionsClick();
        }

        private void Help_Click(object sender, RoutedEventArgs e)
        {
            AdHelpClick();
        }

        private void AddClock_Click(object sender, RoutedEventArgs e)
        {
            // Relays the new clock request in the same way as the other add handlers.
            AdClockClick();
        }
        
    }
}
