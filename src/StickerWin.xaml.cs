/*
 * Code-behind for a sticky-note window that shows a rich text box on a styled panel and passes
 * almost every user action to its owner through parameterless events. The owner pushes state in
 * through dependency properties: file name, background colour or named brush style, a hide request
 * and the topmost check mark. The window reports changes back out through events. Dragging,
 * resizing, the context menu and the opacity slider raise UpdatePosition, UpdateSize,
 * OpacityChanged, TopMostChanged and the Ad… events. The note text is filled only when the owner
 * calls LoadRichTextBox after FileName is set.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Interop;

//cute-timer
namespace Cute_Timer
{
    /// <summary>
    /// StickerWin.xaml 的交互逻辑
    /// </summary>
    public partial class StickerWin : Window
    {
        /// <summary>
        /// Each event carries no arguments, so a handler must read whatever it needs, such as
        /// position, size or opacity, from the window itself.
        /// </summary>
        public event Action EditClick, HideClick, UpdatePosition, UpdateSize, OpacityChanged, TopMostChanged, DeleteClick, AdAlarmClick, AdClockClick, AdCountdownTimerClick, AdStopwatchClick,
            AdReminderClick, AdStickerClick, AdPowerPointClick, AdShutdownPCClick, AdOptionsClick, AdHelpClick;
        /// <summary>
        /// Read only by LoadRichTextBox; there is no change callback, so setting a new name does
        /// not reload the note.
        /// </summary>
        public static readonly DependencyProperty FileNameProperty = DependencyProperty.Register("FileName", typeof(string), typeof(StickerWin), new PropertyMetadata(string.Empty));
        public string FileName
        {
            get { return (string)GetValue(FileNameProperty); }
            set { SetValue(FileNameProperty, value); }
        }
        /// <summary>
        /// WPF runs the callback only when the value really changes, so assigning Transparent to a
        /// fresh window leaves the XAML background of PanelBorder as it is.
        /// </summary>
        public static readonly DependencyProperty BackgroundColorProperty = DependencyProperty.Register("BackgroundColor", typeof(Color), typeof(StickerWin), new PropertyMetadata(Colors.Transparent, new PropertyChangedCallback(OnBackgroundColorChanged)));
        public Color BackgroundColor
        {
            get { return (Color)GetValue(BackgroundColorProperty); }
            set { SetValue(BackgroundColorProperty, value); }
        }
        /// <summary>
        /// Writes the same PanelBorder.Background as BackgroundColor, so whichever of the two
        /// changed last decides the look; the value is a resource key.
        /// </summary>
        public static readonly DependencyProperty StyleNameProperty = DependencyProperty.Register("StyleName", typeof(string), typeof(StickerWin), new PropertyMetadata(string.Empty, new PropertyChangedCallback(OnStyleNameChanged)));
        public string StyleName
        {
            get { return (string)GetValue(StyleNameProperty); }
            set { SetValue(StyleNameProperty, value); }
        }
        /// <summary>
        /// Only a change to true has an effect, which is to hide the window; setting it back to
        /// false does not show it again.
        /// </summary>
        public static readonly DependencyProperty CloseFloatWinProperty = DependencyProperty.Register("CloseFloatWin", typeof(bool), typeof(StickerWin), new PropertyMetadata(false, new PropertyChangedCallback(OnCloseFloatWinChanged)));
        public bool CloseFloatWin
        {
            get { return (bool)GetValue(CloseFloatWinProperty); }
            set { SetValue(CloseFloatWinProperty, value); }
        }
        /// <summary>
        /// Defaults to true; the callback only mirrors the value onto the check mark of a menu item
        /// and does not itself change Topmost.
        /// </summary>
        public static readonly DependencyProperty FloatWinTopmostProperty = DependencyProperty.Register("FloatWinTopmost", typeof(bool), typeof(StickerWin), new PropertyMetadata(true, new PropertyChangedCallback(OnFloatWinTopmostChanged)));
        public bool FloatWinTopmost
        {
            get { return (bool)GetValue(FloatWinTopmostProperty); }
            set { SetValue(FloatWinTopmostProperty, value); }
        }

        /// <summary>
        /// Gates the topmost and opacity handlers; the constructor sets it to true and nothing else
        /// in this class changes it.
        /// </summary>
        private bool EnableOpacity;
        private ContextMenu menu;

        public StickerWin()
        {
            InitializeComponent();
            // The menu is looked up once and cached, so every right-click opens the same instance
            // and the topmost callback can reach its items.
            menu = (ContextMenu)this.FindResource("menuSticker");
            EnableOpacity = true;
        }
        private void Window_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {//右键显示菜单
            menu.IsOpen = true;
        }
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {//左键拖动
            // DragMove returns when the button is released and swallows that release, so the
            // position the drag ended at is reported here.
            this.DragMove();
            UpdatePosition();
        }
        private void Window_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {//更新窗口位置
            UpdatePosition();
        }

        #region 右键菜单事件
        private void TopMostOn(object sender, RoutedEventArgs e)
        {//置顶
            if (EnableOpacity)
            {
                this.Topmost = true;
                TopMostChanged();
            }
        }
        private void TopMostOff(object sender, RoutedEventArgs e)
        {//取消置顶
            if (EnableOpacity)
            {
                this.Topmost = false;
                TopMostChanged();
            }
        }
        private void Opacity_Click(object sender, RoutedEventArgs e)
        {//透明度
            this.OpacityPanel.Visibility = Visibility.Visible;
        }
        private void Hide_Click(object sender, RoutedEventArgs e)
        {//隐藏
            // The window is hidden before HideClick is raised, so handlers already see it hidden.
            this.Hide();
            HideClick();
        }
        #endregion

        #region 透明度面板
        private void sOpacity_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The slider value is divided by ten, so 5 gives an opacity of 0.5 and 7.5 gives 0.75.
            // Values of 2 or less are ignored and the last opacity stays, so the note never
            // becomes fainter than 0.2 from here.
            if (EnableOpacity && sOpacity.Value > 2)
            {
                this.Opacity = sOpacity.Value / 10;
                OpacityChanged();
            }
        }
        private void btHideOpacityPanel_Click(object sender, RoutedEventArgs e)
        {
            // Hidden keeps the panel's layout space, unlike Collapsed.
            this.OpacityPanel.Visibility = Visibility.Hidden;
        }
        #endregion

        /// <summary>
        /// 载入富文本框的内容
        /// </summary>
        public void LoadRichTextBox() // Load of RichTextBox Content
        {
            // With no file name, nothing is loaded and the box keeps whatever content it already
            // has.
            if (!string.IsNullOrEmpty(FileName))// When FileName has assigned some text content
            {
                // Reload the richtextbox document from the stored rich text file.
                // This will make the formats of text are same as last time it was saved.
                RichTextBoxIO.LoadRichTextBox(FileName, this.txtSticker.Document.ContentStart, this.txtSticker.Document.ContentEnd);
            }
        }
        /// <summary>
        /// 依赖属性改变时触发
        /// </summary>
        private static void OnBackgroundColorChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            StickerWin s = (StickerWin)o;
            s.PanelBorder.Background = new SolidColorBrush((Color)e.NewValue);
        }
        private static void OnStyleNameChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            StickerWin s = (StickerWin)o;
            // FindResource throws when the key is not found, and the cast requires the resource to
            // be a VisualBrush.
            s.PanelBorder.Background = (VisualBrush)s.FindResource((string)e.NewValue);
        }
        private static void OnCloseFloatWinChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {//关闭悬浮窗
            StickerWin s = (StickerWin)o;
            bool nValue = (bool)e.NewValue;
            if (nValue)
                s.Hide();
        }
        private static void OnFloatWinTopmostChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {//是否置顶
            // Relies on the topmost toggle being the first item of menuSticker; reordering the
            // menu in XAML would set the check mark on a different item.
            StickerWin s = (StickerWin)o;
            ((MenuItem)(s.menu.Items[0])).IsChecked = (bool)e.NewValue;
        }

        private void Edit_Click(object sender, RoutedEventArgs e)
        {//右键菜单-编辑
            EditClick();
        }

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // This also fires for the first layout pass, so the owner gets a size report before
            // any user resize.
            UpdateSize();
        }

        /// <summary>
        /// These menu handlers only forward the click to the matching event; creating the new
        /// alarm, timer, note and so on is left to the event's handlers.
        /// </summary>
        private void AddAlarm_Click(object sender, RoutedEventArgs e)
        {//新建闹钟
            AdAlarmClick();
        }

        private void AddCountdownTimer_Click(object sender, RoutedEventArgs e)
        {//新建倒计事项
            AdCountdownTimerClick();
        }

        private void AddStopwatch_Click(object sender, RoutedEventArgs e)
        {//新建记时事项
            AdStopwatchClick();
        }

        private void AddReminder_Click(object sender, RoutedEventArgs e)
        {//新建提醒事项
            AdReminderClick();
        }

        private void AddSticker_Click(object sender, RoutedEventArgs e)
        {//新建便签
            AdStickerClick();
        }

        private void PowerpointCountdown_Click(object sender, RoutedEventArgs e)
        {//Powerpoint里的倒计时器
            AdPowerPointClick();
        }

        private void ShutdownPC_Click(object sender, RoutedEventArgs e)
        {//关机定时器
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
            AdClockClick();
        }

        private void Delete_Click(object sender, RoutedEventArgs e)
        {
            // Both texts come from application resources. Cancel, or closing the box, which
            // returns Cancel for OKCancel, leaves the note untouched.
            if (MessageBox.Show(Application.Current.Resources["strComfirmDelete"].ToString(), Application.Current.Resources["strNotify"].ToString(), MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                // The window is hidden rather than closed before DeleteClick is raised.
                this.Hide();
                DeleteClick();
            }
        }
    }
}
