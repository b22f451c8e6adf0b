using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Xaml.Schema;

namespace Cute_Timer
{
    public partial class StartupWin : Window
    {
        /// <summary>
        /// RegisterRoutedEvent throws when a name is already registered for StartupWin, so each of
        /// these ids must give a different name; a clash fails when the type is first used. The
        /// window has no parent, so bubbling from it reaches only handlers added on this window
        /// through the events below.
        /// </summary>
        public static readonly RoutedEvent AlarmClickedEvent = EventManager.RegisterRoutedEvent(ProtectedStrings.Get(0x88BA), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StartupWin));
        public static readonly RoutedEvent ClockClickedEvent = EventManager.RegisterRoutedEvent(ProtectedStrings.Get(0x88D6), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StartupWin));
        public static readonly RoutedEvent CountdownClickedEvent = EventManager.RegisterRoutedEvent(ProtectedStrings.Get(0x88F2), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StartupWin));
        public static readonly RoutedEvent StopwatchClickedEvent = EventManager.RegisterRoutedEvent(ProtectedStrings.Get(0x8916), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StartupWin));
        public static readonly RoutedEvent PowerPointClickedEvent = EventManager.RegisterRoutedEvent(ProtectedStrings.Get(0x893A), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StartupWin));
        public static readonly RoutedEvent ReminderClickedEvent = EventManager.RegisterRoutedEvent(ProtectedStrings.Get(0x8960), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StartupWin));
        public static readonly RoutedEvent StickerClickedEvent = EventManager.RegisterRoutedEvent(ProtectedStrings.Get(0x8982), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StartupWin));
        public static readonly RoutedEvent ShutdownPCClickedEvent = EventManager.RegisterRoutedEvent(ProtectedStrings.Get(0x89A2), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StartupWin));

        /// <summary>
        /// Each feature button raises its routed event and then closes this window; what opens next
        /// is up to whoever handles the event.
        /// </summary>
        public StartupWin()
        {
            InitializeComponent();
            // Runs after InitializeComponent, which creates the named image controls that it
            // fills.
            LoadImages();
            if (App.CanUseCuteTimer)
            {
                // Collapsed rather than Hidden, so the two buttons give up their layout space.
                btBuy.Visibility = Visibility.Collapsed;
                btRegister.Visibility = Visibility.Collapsed;
            }
        }

        public event RoutedEventHandler AlarmClicked
        {
            add { AddHandler(AlarmClickedEvent, value); }
            remove { RemoveHandler(AlarmClickedEvent, value); }
        }

        public event RoutedEventHandler ClockClicked
        {
            add { AddHandler(ClockClickedEvent, value); }
            remove { RemoveHandler(ClockClickedEvent, value); }
        }

        public event RoutedEventHandler CountdownClicked
        {
            add { AddHandler(CountdownClickedEvent, value); }
            remove { RemoveHandler(CountdownClickedEvent, value); }
        }

        public event RoutedEventHandler StopwatchClicked
        {
            add { AddHandler(StopwatchClickedEvent, value); }
            remove { RemoveHandler(StopwatchClickedEvent, value); }
        }

        public event RoutedEventHandler PowerPointClicked
        {
            add { AddHandler(PowerPointClickedEvent, value); }
            remove { RemoveHandler(PowerPointClickedEvent, value); }
        }

        public event RoutedEventHandler ReminderClicked
        {
            add { AddHandler(ReminderClickedEvent, value); }
            remove { RemoveHandler(ReminderClickedEvent, value); }
        }

        public event RoutedEventHandler StickerClicked
        {
            add { AddHandler(StickerClickedEvent, value); }
            remove { RemoveHandler(StickerClickedEvent, value); }
        }

        public event RoutedEventHandler ShutdownPCClicked
        {
            add { AddHandler(ShutdownPCClickedEvent, value); }
            remove { RemoveHandler(ShutdownPCClickedEvent, value); }
        }

        private void LoadImages()
        {
            imgAlarm.Source = Code.LoadImage._load(ProtectedStrings.Get(0x8784));
            imgCountDown.Source = Code.LoadImage._load(ProtectedStrings.Get(0x879E));
            imgStopWatch.Source = Code.LoadImage._load(ProtectedStrings.Get(0x87C0));
            imgPPT.Source = Code.LoadImage._load(ProtectedStrings.Get(0x87E2));
            imgReminder.Source = Code.LoadImage._load(ProtectedStrings.Get(0x87F8));
            imgSticker.Source = Code.LoadImage._load(ProtectedStrings.Get(0x8818));
            imgShutdownPC.Source = Code.LoadImage._load(ProtectedStrings.Get(0x8832));
            imgClock.Source = Code.LoadImage._load(ProtectedStrings.Get(0x8852));
        }

        private void Window_MouseLeftButtonDown(Object sender, MouseButtonEventArgs e)
        {
            // DragMove throws unless the left mouse button is pressed, which this event
            // guarantees; it returns once the button is released.
            DragMove();
        }

        private void btBuy_Click(Object sender, RoutedEventArgs e)
        {
            Process.Start(App.BuyLink);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btRegister_Click(Object sender, RoutedEventArgs e)
        {
            // Shown modelessly and owned by this window, so it stays in front of it and closes
            // with it.
            var wp = new WhiteboardPanel();
            wp.ContinueEvalClick += () => wp.Close();
            // The day count is copied once, when the panel opens.
            wp.DaysLeft = EvalVerstion.CountingDays.Days;
            wp.Owner = this;
            wp.Show();
        }

        private void btOptions_Click(Object sender, RoutedEventArgs e)
        {
            // Show, not ShowDialog: the start window stays usable and each click opens another
            // options window.
            var ow = new OptionsWin();
            ow.Owner = this;
            ow.Show();
        }

        private void btHelp_Click(Object sender, RoutedEventArgs e)
        {
            // Modeless like the options window, with a new window on every click.
            var helpWin = new HelpWin();
            helpWin.Owner = this;
            helpWin.Show();
        }

        private void btExit_Click(Object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void chkShowStartWin_Click(Object sender, RoutedEventArgs e)
        {
            // IsChecked is bool?; the indeterminate null state counts as unchecked.
            if (chkShowStartWin.IsChecked == true)
            {
                Cute_Timer.Properties.Settings.Default.ShowStartWin = true;
            }
            else
            {
                Cute_Timer.Properties.Settings.Default.ShowStartWin = false;
            }
            // Saved on every click, so the choice persists without waiting for an orderly exit.
            Cute_Timer.Properties.Settings.Default.Save();
        }

        // 报警
        private void btAlarm_Click(Object sender, RoutedEventArgs e)
        {
            // Raised before Close so handlers run, synchronously, while this window is still open;
            // every feature button below keeps this order.
            RaiseEvent(new RoutedEventArgs(StartupWin.AlarmClickedEvent));

            // 退出
            Close();
        }

        // 定时器
        private void btCountdownTimer_Click(Object sender, RoutedEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(StartupWin.CountdownClickedEvent));

            // 退出
            Close();
        }

        // 表
        private void btStopwatch_Click(Object sender, RoutedEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(StartupWin.StopwatchClickedEvent));

            // 退出
            Close();
        }

        // PPT计时
        private void btPPTCountdown_Click(Object sender, RoutedEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(StartupWin.PowerPointClickedEvent));

            // 退出
            Close();
        }

        // 提醒
        private void btReminder_Click(Object sender, RoutedEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(StartupWin.ReminderClickedEvent));

            // 退出
            Close();
        }

        // 便签
        private void btSticker_Click(Object sender, RoutedEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(StartupWin.StickerClickedEvent));

            // 退出
            Close();
        }

        //关闭电脑
        private void btShutdownPC_Click(Object sender, RoutedEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(StartupWin.ShutdownPCClickedEvent));
            Close();
        }

        private void btClock_Click(Object sender, RoutedEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(StartupWin.ClockClickedEvent));

            // 退出
            Close();
        }
    }
}
