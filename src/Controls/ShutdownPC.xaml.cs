/*
 * Provides the panel where the user sets an hours, minutes and seconds delay, picks one of five
 * localized actions, and chooses either a template style or custom colors and font, then opens a
 * ShutdownPCWin floating window that runs the countdown. The shared static record
 * Code.AllClocks.ShutdownPC mirrors these settings: it gets defaults at construction, the chosen
 * values on start, and position, opacity and topmost changes from the window's callbacks while it
 * is open. A single button toggles between start and stop by comparing its text with localized
 * resource strings. Menu clicks in the floating window are re-raised from this control as bubbling
 * routed events so a containing element can handle them. shutdownPCAddNew refills the controls
 * from the shared record when a ClocksData/ShutdownPC.txt file exists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Cute_Timer.Code.Styles;
using System.Windows.Controls.Primitives;
using Xceed.Wpf.Toolkit.Primitives;

namespace Cute_Timer.Controls
{
    /// <summary>
    /// Interaction logic for ShutdownPC.xaml
    /// </summary>
    public partial class ShutdownPC : UserControl
    {
        /// <summary>
        /// 悬浮窗样式
        /// </summary>
        FloatWinStyleDataType _floatwinstyle;
        /// <summary>
        /// 关机窗口
        /// </summary>
        ShutdownPCWin spcWin;

        #region 添加路由事件

        /// <summary>
        /// Each event in this region uses the Bubble strategy and is raised from btStart_Click when
        /// the matching menu item of the floating window is clicked, so any ancestor element can
        /// handle it.
        /// </summary>
        public static readonly RoutedEvent AddAlarmClockEvent = EventManager.RegisterRoutedEvent("AddAlarmClock", RoutingStrategy.Bubble,
                                                                   typeof(RoutedEventHandler), typeof(ShutdownPC));
        public event RoutedEventHandler AddAlarmClock
        {
            add { AddHandler(AddAlarmClockEvent, value); }
            remove { RemoveHandler(AddAlarmClockEvent, value); }
        }

        public static readonly RoutedEvent AddClockEvent = EventManager.RegisterRoutedEvent("AddClock", RoutingStrategy.Bubble,
                                                                    typeof(RoutedEventHandler), typeof(ShutdownPC));
        public event RoutedEventHandler AddClock
        {
            add { AddHandler(AddClockEvent, value); }
            remove { RemoveHandler(AddClockEvent, value); }
        }

        public static readonly RoutedEvent AddCountdownTimerEvent = EventManager.RegisterRoutedEvent("AddCountdownTimer", RoutingStrategy.Bubble,
                                                                    typeof(RoutedEventHandler), typeof(ShutdownPC));
        public event RoutedEventHandler AddCountdownTimer
        {
            add { AddHandler(AddCountdownTimerEvent, value); }
            remove { RemoveHandler(AddCountdownTimerEvent, value); }
        }

        public static readonly RoutedEvent AddStopwatchEvent = EventManager.RegisterRoutedEvent("AddStopwatch", RoutingStrategy.Bubble,
                                                                    typeof(RoutedEventHandler), typeof(ShutdownPC));
        public event RoutedEventHandler AddStopwatch
        {
            add { AddHandler(AddStopwatchEvent, value); }
            remove { RemoveHandler(AddStopwatchEvent, value); }
        }

        public static readonly RoutedEvent AddReminderEvent = EventManager.RegisterRoutedEvent("AddReminder", RoutingStrategy.Bubble,
                                                                    typeof(RoutedEventHandler), typeof(ShutdownPC));
        public event RoutedEventHandler AddReminder
        {
            add { AddHandler(AddReminderEvent, value); }
            remove { RemoveHandler(AddReminderEvent, value); }
        }

        public static readonly RoutedEvent AddStickerEvent = EventManager.RegisterRoutedEvent("AddSticker", RoutingStrategy.Bubble,
                                                                   typeof(RoutedEventHandler), typeof(ShutdownPC));
        public event RoutedEventHandler AddSticker
        {
            add { AddHandler(AddStickerEvent, value); }
            remove { RemoveHandler(AddStickerEvent, value); }
        }

        public static readonly RoutedEvent PowerpointCountdownEvent = EventManager.RegisterRoutedEvent("PowerpointCountdown", RoutingStrategy.Bubble,
                                                                    typeof(RoutedEventHandler), typeof(ShutdownPC));
        public event RoutedEventHandler PowerpointCountdown
        {
            add { AddHandler(PowerpointCountdownEvent, value); }
            remove { RemoveHandler(PowerpointCountdownEvent, value); }
        }

        public static readonly RoutedEvent ShutdownPCEvent = EventManager.RegisterRoutedEvent("shutdownPC", RoutingStrategy.Bubble,
                                                                     typeof(RoutedEventHandler), typeof(ShutdownPC));
        public event RoutedEventHandler shutdownPC
        {
            add { AddHandler(ShutdownPCEvent, value); }
            remove { RemoveHandler(ShutdownPCEvent, value); }
        }

        public static readonly RoutedEvent OptionsClickEvent = EventManager.RegisterRoutedEvent("OptionsClick", RoutingStrategy.Bubble,
                                                                    typeof(RoutedEventHandler), typeof(ShutdownPC));
        public event RoutedEventHandler OptionsClick
        {
            add { AddHandler(OptionsClickEvent, value); }
            remove { RemoveHandler(OptionsClickEvent, value); }
        }

        public static readonly RoutedEvent HelpClickEvent = EventManager.RegisterRoutedEvent("HelpClick", RoutingStrategy.Bubble,
                                                                    typeof(RoutedEventHandler), typeof(ShutdownPC));
        public event RoutedEventHandler HelpClick
        {
            add { AddHandler(HelpClickEvent, value); }
            remove { RemoveHandler(HelpClickEvent, value); }
        }

        #endregion

        /// <summary>
        /// InitializeComponent must run first so the named controls exist, and the font list is
        /// filled before IniStyle sets FontFamilyList.Text. _floatwinstyle gets an instance before
        /// IniStyle selects the first entry of StyleList.
        /// </summary>
        public ShutdownPC()
        {
            InitializeComponent();

            FontFamilyList.ItemsSource = FontUtility.GetSystemFontFamilies();
            _floatwinstyle = new FloatWinStyleDataType();
            IniStyle();
        }

        /// <summary>
        /// Sets the controls and the shared record to the same defaults: zero time, first action,
        /// first template, dark teal background (0, 51, 51), white font, stay on top, window at
        /// 0,0. The colors and font name appear twice, once for the controls and once for the
        /// record, so changing a default means changing both places.
        /// </summary>
        private void IniStyle()
        {
            HourPicker.Value = 0;
            MinutePicker.Value = 0;
            SecondPicker.Value = 0;

            // Five action names come from application resources, so the list follows the loaded
            // language; index 0 matches the ActionType stored below from ShutdownPCActionOne.
            comAction.ItemsSource = new List<string>() { System.Windows.Application.Current.Resources["ShutdownPCActionOne"].ToString(), 
                System.Windows.Application.Current.Resources["ShutdownPCActionTwo"].ToString(), 
                System.Windows.Application.Current.Resources["ShutdownPCActionThree"].ToString(),
                System.Windows.Application.Current.Resources["ShutdownPCActionFour"].ToString(), 
                System.Windows.Application.Current.Resources["ShutdownPCActionFive"].ToString()
            };
            comAction.SelectedIndex = 0;

            StyleList.ItemsSource = FloatWinStyles.IniStyleWins();
            StyleList.SelectedIndex = 0;
            SelectFromStyle.IsChecked = true;
            ColorPicker_bg.SelectedColor = System.Windows.Media.Color.FromRgb(0, 51, 51);
            ColorPicker_font.SelectedColor = System.Windows.Media.Color.FromRgb(255, 255, 255);
            FontFamilyList.Text = "Arial Rounded MT";

            // The record holds colors as strings through ColorConverters.M2S, and shutdownPCAddNew
            // turns them back with S2M.
            Code.AllClocks.ShutdownPC.Hours = 0;
            Code.AllClocks.ShutdownPC.Minutes = 0;
            Code.AllClocks.ShutdownPC.Seconds = 0;
            Code.AllClocks.ShutdownPC.ActionType = System.Windows.Application.Current.Resources["ShutdownPCActionOne"].ToString();
            Code.AllClocks.ShutdownPC.PanelColor = Code.ColorConverters.M2S(System.Windows.Media.Color.FromRgb(0, 51, 51));
            Code.AllClocks.ShutdownPC.FontColor = Code.ColorConverters.M2S(System.Windows.Media.Color.FromRgb(255, 255, 255));
            Code.AllClocks.ShutdownPC.Fontfamily = "Arial Rounded MT";
            Code.AllClocks.ShutdownPC.SelectType = SelectStyleType.SelectFromTemplate;
            Code.AllClocks.ShutdownPC.StayOnTop = true;
            Code.AllClocks.ShutdownPC.FloatWinLeft = 0;
            Code.AllClocks.ShutdownPC.FloatWinTop = 0;
            Code.AllClocks.ShutdownPC.FloatWinOpacity = 10;
        }

        /// <summary>
        /// 开始、停止
        /// </summary>
        private void btStart_Click(object sender, RoutedEventArgs e)
        {
            // The button's text serves as the start/stop state: it is compared with the localized
            // ShutdownPCStart and ShutdownPCStop strings, and if it equals neither, the click does
            // nothing.
            if ((string)btStart.Content == System.Windows.Application.Current.Resources["ShutdownPCStart"].ToString())
            {
                btStart.Content = System.Windows.Application.Current.Resources["ShutdownPCStop"].ToString();

                // A fresh window is built on every start, and every handler below is attached to
                // that instance only.
                spcWin = new ShutdownPCWin();
                spcWin.ShutdownPCActionName = comAction.Text;//名称
                // These callbacks keep the shared record in step with the window while it is open.
                // Closed puts the button back to Start, so closing the window itself also resets
                // the panel.
                spcWin.OpacityChanged += () => { Code.AllClocks.ShutdownPC.FloatWinOpacity = spcWin.Opacity; };
                spcWin.TopMostChanged += () => { Code.AllClocks.ShutdownPC.StayOnTop = spcWin.Topmost; };
                spcWin.Closed += delegate(object s, EventArgs ee) { btStart.Content = System.Windows.Application.Current.Resources["ShutdownPCStart"].ToString(); };
                spcWin.UpdatePosition += () => { Code.AllClocks.ShutdownPC.FloatWinLeft = spcWin.Left; Code.AllClocks.ShutdownPC.FloatWinTop = spcWin.Top; };

                // Each menu click in the floating window is re-raised here as this control's
                // routed event, which bubbles up from this control.
                spcWin.AdAlarmClick += () => { this.RaiseEvent(new RoutedEventArgs(AddAlarmClockEvent)); };
                spcWin.AdClockClick += () => { this.RaiseEvent(new RoutedEventArgs(AddClockEvent)); };
                spcWin.AdCountdownTimerClick += () => { this.RaiseEvent(new RoutedEventArgs(AddCountdownTimerEvent)); };
                spcWin.AdStopwatchClick += () => { this.RaiseEvent(new RoutedEventArgs(AddStopwatchEvent)); };
                spcWin.AdReminderClick += () => { this.RaiseEvent(new RoutedEventArgs(AddReminderEvent)); };
                spcWin.AdStickerClick += () => { this.RaiseEvent(new RoutedEventArgs(AddStickerEvent)); };
                spcWin.AdPowerPointClick += () => { this.RaiseEvent(new RoutedEventArgs(PowerpointCountdownEvent)); };
                spcWin.AdShutdownPCClick += () => { this.RaiseEvent(new RoutedEventArgs(ShutdownPCEvent)); };
                spcWin.AdOptionsClick += () => { this.RaiseEvent(new RoutedEventArgs(OptionsClickEvent)); };
                spcWin.AdHelpClick += () => { this.RaiseEvent(new RoutedEventArgs(HelpClickEvent)); };

                // The picker values are nullable, so an empty picker counts as zero; for example,
                // 1 hour, an empty minute field and 30 seconds give 1, 0, 30.
                spcWin.Hours = HourPicker.Value ?? 0;
                spcWin.Minutes = MinutePicker.Value ?? 0;
                spcWin.Seconds = SecondPicker.Value ?? 0;
                spcWin.ActionType = comAction.Text;

                // Template mode takes brushes and font from _floatwinstyle, and custom mode takes
                // them from the pickers. If neither radio button is checked, the window keeps its
                // own defaults and SelectType is left as it was.
                if (SelectFromStyle.IsChecked == true && SelectFromStyle.IsChecked != null)
                {
                    spcWin.PanelColor = _floatwinstyle.PanelColor.Color;
                    spcWin.Fontcolor = _floatwinstyle.Fontcolor.Color;
                    spcWin.Fontfamily = _floatwinstyle.Fontfamily;
                    Code.AllClocks.ShutdownPC.SelectType = SelectStyleType.SelectFromTemplate;
                }
                else if (SelectFromCustom.IsChecked == true && SelectFromCustom.IsChecked != null)
                {
                    spcWin.PanelColor = ColorPicker_bg.SelectedColor;
                    spcWin.Fontcolor = ColorPicker_font.SelectedColor;
                    spcWin.Fontfamily = new FontFamily(FontFamilyList.Text);
                    Code.AllClocks.ShutdownPC.SelectType = SelectStyleType.SelectFromCustom;
                }

                // Topmost, position and opacity come from the record before Show, so the window
                // opens with the placement and opacity the previous window last reported.
                spcWin.Topmost = Code.AllClocks.ShutdownPC.StayOnTop;
                spcWin.FloatWinTopmost = Code.AllClocks.ShutdownPC.StayOnTop;
                spcWin.Left = Code.AllClocks.ShutdownPC.FloatWinLeft;
                spcWin.Top = Code.AllClocks.ShutdownPC.FloatWinTop;
                spcWin.Opacity = Code.AllClocks.ShutdownPC.FloatWinOpacity;

                //显示倒计时窗口
                spcWin.Show();

                //启动倒计时器
                spcWin.StartShutdownTimer();

                // Values are read back from spcWin after the timer starts and saved to the record,
                // with colors converted to strings.
                Code.AllClocks.ShutdownPC.Hours = spcWin.Hours;
                Code.AllClocks.ShutdownPC.Minutes = spcWin.Minutes;
                Code.AllClocks.ShutdownPC.Seconds = spcWin.Seconds;
                Code.AllClocks.ShutdownPC.ActionType = comAction.Text;
                Code.AllClocks.ShutdownPC.PanelColor = Code.ColorConverters.M2S(spcWin.PanelColor);
                Code.AllClocks.ShutdownPC.FontColor = Code.ColorConverters.M2S(spcWin.Fontcolor);
                // If no font family was set on the window, the record falls back to the same
                // default font name IniStyle uses.
                if (spcWin.Fontfamily != null)
                    Code.AllClocks.ShutdownPC.Fontfamily = spcWin.Fontfamily.ToString();
                else
                    Code.AllClocks.ShutdownPC.Fontfamily = "Arial Rounded MT";
            }
            else if ((string)btStart.Content == System.Windows.Application.Current.Resources["ShutdownPCStop"].ToString())
            {
                // Stopping sets the text, stops the timer, then closes the window; Close also
                // raises Closed, which sets the same Start text again.
                btStart.Content = System.Windows.Application.Current.Resources["ShutdownPCStart"].ToString();

                spcWin.StopTimer();
                spcWin.Close();
            }
        }

        /// <summary>
        /// Cute Timer界面添加关机项目时使用
        /// </summary>
        public void shutdownPCAddNew()
        {
            // Only the file's existence is checked here; all values come from the shared record,
            // which is expected to hold the saved settings already.
            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + @"ClocksData/ShutdownPC.txt"))
            {
                HourPicker.Value = Code.AllClocks.ShutdownPC.Hours;
                MinutePicker.Value = Code.AllClocks.ShutdownPC.Minutes;
                SecondPicker.Value = Code.AllClocks.ShutdownPC.Seconds;
                comAction.Text = Code.AllClocks.ShutdownPC.ActionType;

                if (Code.AllClocks.ShutdownPC.SelectType == SelectStyleType.SelectFromTemplate)
                {
                    SelectFromStyle.IsChecked = true;

                    // The style name is set to the font family text, and the template's font, font
                    // color and panel color are rebuilt from the record's strings.
                    _floatwinstyle.StyleName = Code.AllClocks.ShutdownPC.Fontfamily.ToString();
                    _floatwinstyle.Fontfamily = new FontFamily(Code.AllClocks.ShutdownPC.Fontfamily);
                    _floatwinstyle.Fontcolor = new SolidColorBrush(Code.ColorConverters.S2M(Code.AllClocks.ShutdownPC.FontColor));
                    _floatwinstyle.PanelColor = new SolidColorBrush(Code.ColorConverters.S2M(Code.AllClocks.ShutdownPC.PanelColor));
                    _floatwinstyle.SelectType = SelectStyleType.SelectFromTemplate;

                    StyleList.SelectedItem = _floatwinstyle;//SelectedItem属性写在SelectedIndex属性前面的话，它会在SelectedIndex属性改变后再被初始化一次

                    // Moving the selection to index 1 and back to 0 forces two selection changes,
                    // so the list ends on its first entry even if it was already selected; this
                    // needs at least two styles in the list.
                    StyleList.SelectedIndex = 1;
                    StyleList.SelectedIndex = 0;
                }
                else if (Code.AllClocks.ShutdownPC.SelectType == SelectStyleType.SelectFromCustom)
                {
                    // Custom mode only checks the radio button; the pickers it uses are filled
                    // below.
                    SelectFromCustom.IsChecked = true;
                }

                // The custom pickers and font box are loaded in both modes, so switching to custom
                // later shows the saved colors and font.
                ColorPicker_bg.SelectedColor = Code.ColorConverters.S2M(Code.AllClocks.ShutdownPC.PanelColor);
                ColorPicker_font.SelectedColor = Code.ColorConverters.S2M(Code.AllClocks.ShutdownPC.FontColor);
                FontFamilyList.Text = Code.AllClocks.ShutdownPC.Fontfamily;
            }
        }

        /// <summary>
        /// Checking a radio button writes the chosen mode to the record at once, before any start.
        /// </summary>
        private void SelectFromStyle_Checked(object sender, RoutedEventArgs e)
        {
            Code.AllClocks.ShutdownPC.SelectType = SelectStyleType.SelectFromTemplate;
        }

        private void StyleList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Keeps the newly selected template as the style btStart_Click applies, and marks
            // template mode in the record.
            _floatwinstyle = e.AddedItems[0] as FloatWinStyleDataType;
            Code.AllClocks.ShutdownPC.SelectType = SelectStyleType.SelectFromTemplate;
        }

        /// <summary>
        /// Records custom mode as soon as it is checked, so the record matches the panel even if no
        /// run is started.
        /// </summary>
        private void SelectFromCustom_Checked(object sender, RoutedEventArgs e)
        {
            Code.AllClocks.ShutdownPC.SelectType = SelectStyleType.SelectFromCustom;
        }
    }
}
