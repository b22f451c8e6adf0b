/*
 * Runs the app's main window: a sidebar whose buttons each show one of eight child panels and hide
 * the other seven, plus a notification-area icon that restores the window or opens a menu. The
 * constructor loads the images, creates the icon and maps ten routed requests from each of seven
 * item control types onto shared handlers. Those handlers show the window, raise Click on the
 * matching sidebar button and, for most item kinds, ask that panel to start a new item. On Loaded
 * the saved items are read through ClocksIO and each panel adds its entries; minimizing and the
 * exit button only hide the window, saving items each time. When PreventHibernation is set, power
 * saving is turned off at load and turned back on at close.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Cute_Timer.Code;
using Cute_Timer.Controls;
using Cute_Timer.EvalVerstion;
using Application = System.Windows.Application;
using Control = System.Windows.Controls.Control;
using Process = System.Diagnostics.Process;

namespace Cute_Timer
{
    public partial class MainWindow
    {
        /// <summary>
        /// Created in the constructor and kept for the window's lifetime; its MouseDown drives
        /// ShowMe and the context menu, MenuItem_Click hides it, and MainWindow_Closing disposes
        /// it.
        /// </summary>
        readonly System.Windows.Forms.NotifyIcon ni;

        #region Events

        /// <summary>
        /// InitializeComponent has to run before LoadImages, because LoadImages assigns to image
        /// elements that InitializeComponent creates.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            LoadImages();
            ni = new System.Windows.Forms.NotifyIcon();
            // The resource path and the tooltip text below are both looked up by numeric key
            // through ProtectedStrings.Get, like the image paths in LoadImages.
            var iconStream = System.Windows.Application.GetResourceStream(new Uri(ProtectedStrings.Get(15318))).Stream;
            ni.Icon = new System.Drawing.Icon(iconStream);
            iconStream.Dispose();
            ni.Text = ProtectedStrings.Get(15438);
            ni.MouseDown += ni_MouseDown;
            // Once visible, the icon stays in the notification area after the window is hidden, so
            // it is the way back to a window hidden by minimize or exit.
            ni.Visible = true;

            Loaded += MainWindow_Loaded;
            Closing += MainWindow_Closing;

            //Events for setting one setting
            AddHandler(AlarmClockItem.AddAlarmClockEvent, new RoutedEventHandler(AddAlarmFromFloatWin));
            // The window itself registers these handlers, so a request raised by any of these item
            // controls inside its element tree is handled here when it routes through the window.
            // Each of the seven control types gets the same ten mappings, so every item kind
            // offers the same menu of actions.
            AddHandler(AlarmClockItem.AddClockEvent, new RoutedEventHandler(AddClockFromFloatWin));            
            AddHandler(AlarmClockItem.AddCountdownTimerEvent, new RoutedEventHandler(AddCountdownTimerFromFloatWin));
            AddHandler(AlarmClockItem.AddStopwatchEvent, new RoutedEventHandler(AddStopwatchFromFloatWin));
            AddHandler(AlarmClockItem.AddReminderEvent, new RoutedEventHandler(AddReminderFromFloatWin));
            AddHandler(AlarmClockItem.AddStickerEvent, new RoutedEventHandler(AddStickerFromFloatWin));
            AddHandler(AlarmClockItem.PowerpointCountdownEvent, new RoutedEventHandler(AddPowerPointFromFloatWin));
            AddHandler(AlarmClockItem.ShutdownPCEvent, new RoutedEventHandler(AddShutdownPCFromFloatWin));
            AddHandler(AlarmClockItem.OptionsClickEvent, new RoutedEventHandler(OpenOptionsFromFloatWin));
            AddHandler(AlarmClockItem.HelpClickEvent, new RoutedEventHandler(OpenHelpFromFloatWin));

            // The countdown items use the same ten mappings; a control type left out of this list
            // would raise its requests with no handler in this window.
            AddHandler(CountdownClockItem.AddAlarmClockEvent, new RoutedEventHandler(AddAlarmFromFloatWin));
            AddHandler(CountdownClockItem.AddClockEvent, new RoutedEventHandler(AddClockFromFloatWin));            
            AddHandler(CountdownClockItem.AddCountdownTimerEvent, new RoutedEventHandler(AddCountdownTimerFromFloatWin));
            AddHandler(CountdownClockItem.AddStopwatchEvent, new RoutedEventHandler(AddStopwatchFromFloatWin));
            AddHandler(CountdownClockItem.AddReminderEvent, new RoutedEventHandler(AddReminderFromFloatWin));
            AddHandler(CountdownClockItem.AddStickerEvent, new RoutedEventHandler(AddStickerFromFloatWin));
            AddHandler(CountdownClockItem.PowerpointCountdownEvent, new RoutedEventHandler(AddPowerPointFromFloatWin));
            AddHandler(CountdownClockItem.ShutdownPCEvent, new RoutedEventHandler(AddShutdownPCFromFloatWin));
            AddHandler(CountdownClockItem.OptionsClickEvent, new RoutedEventHandler(OpenOptionsFromFloatWin));
            AddHandler(CountdownClockItem.HelpClickEvent, new RoutedEventHandler(OpenHelpFromFloatWin));

            AddHandler(StopwatchItem.AddAlarmClockEvent, new RoutedEventHandler(AddAlarmFromFloatWin));
            AddHandler(StopwatchItem.AddClockEvent, new RoutedEventHandler(AddClockFromFloatWin));            
            AddHandler(StopwatchItem.AddCountdownTimerEvent, new RoutedEventHandler(AddCountdownTimerFromFloatWin));
            AddHandler(StopwatchItem.AddStopwatchEvent, new RoutedEventHandler(AddStopwatchFromFloatWin));
            AddHandler(StopwatchItem.AddReminderEvent, new RoutedEventHandler(AddReminderFromFloatWin));
            AddHandler(StopwatchItem.AddStickerEvent, new RoutedEventHandler(AddStickerFromFloatWin));
            AddHandler(StopwatchItem.PowerpointCountdownEvent, new RoutedEventHandler(AddPowerPointFromFloatWin));
            AddHandler(StopwatchItem.ShutdownPCEvent, new RoutedEventHandler(AddShutdownPCFromFloatWin));
            AddHandler(StopwatchItem.OptionsClickEvent, new RoutedEventHandler(OpenOptionsFromFloatWin));
            AddHandler(StopwatchItem.HelpClickEvent, new RoutedEventHandler(OpenHelpFromFloatWin));

            AddHandler(ShutdownPC.AddAlarmClockEvent, new RoutedEventHandler(AddAlarmFromFloatWin));
            AddHandler(ShutdownPC.AddClockEvent, new RoutedEventHandler(AddClockFromFloatWin));
            AddHandler(ShutdownPC.AddCountdownTimerEvent, new RoutedEventHandler(AddCountdownTimerFromFloatWin));
            AddHandler(ShutdownPC.AddStopwatchEvent, new RoutedEventHandler(AddStopwatchFromFloatWin));
            AddHandler(ShutdownPC.AddReminderEvent, new RoutedEventHandler(AddReminderFromFloatWin));
            AddHandler(ShutdownPC.AddStickerEvent, new RoutedEventHandler(AddStickerFromFloatWin));
            AddHandler(ShutdownPC.PowerpointCountdownEvent, new RoutedEventHandler(AddPowerPointFromFloatWin));
            AddHandler(ShutdownPC.ShutdownPCEvent, new RoutedEventHandler(AddShutdownPCFromFloatWin));
            AddHandler(ShutdownPC.OptionsClickEvent, new RoutedEventHandler(OpenOptionsFromFloatWin));
            AddHandler(ShutdownPC.HelpClickEvent, new RoutedEventHandler(OpenHelpFromFloatWin));

            AddHandler(StickerItem.AddAlarmClockEvent, new RoutedEventHandler(AddAlarmFromFloatWin));
            AddHandler(StickerItem.AddClockEvent, new RoutedEventHandler(AddClockFromFloatWin));
            AddHandler(StickerItem.AddCountdownTimerEvent, new RoutedEventHandler(AddCountdownTimerFromFloatWin));
            AddHandler(StickerItem.AddStopwatchEvent, new RoutedEventHandler(AddStopwatchFromFloatWin));
            AddHandler(StickerItem.AddReminderEvent, new RoutedEventHandler(AddReminderFromFloatWin));
            AddHandler(StickerItem.AddStickerEvent, new RoutedEventHandler(AddStickerFromFloatWin));
            AddHandler(StickerItem.PowerpointCountdownEvent, new RoutedEventHandler(AddPowerPointFromFloatWin));
            AddHandler(StickerItem.ShutdownPCEvent, new RoutedEventHandler(AddShutdownPCFromFloatWin));
            AddHandler(StickerItem.OptionsClickEvent, new RoutedEventHandler(OpenOptionsFromFloatWin));
            AddHandler(StickerItem.HelpClickEvent, new RoutedEventHandler(OpenHelpFromFloatWin));

            AddHandler(ReminderItem.AddAlarmClockEvent, new RoutedEventHandler(AddAlarmFromFloatWin));
            AddHandler(ReminderItem.AddClockEvent, new RoutedEventHandler(AddClockFromFloatWin));
            AddHandler(ReminderItem.AddCountdownTimerEvent, new RoutedEventHandler(AddCountdownTimerFromFloatWin));
            AddHandler(ReminderItem.AddStopwatchEvent, new RoutedEventHandler(AddStopwatchFromFloatWin));
            AddHandler(ReminderItem.AddReminderEvent, new RoutedEventHandler(AddReminderFromFloatWin));
            AddHandler(ReminderItem.AddStickerEvent, new RoutedEventHandler(AddStickerFromFloatWin));
            AddHandler(ReminderItem.PowerpointCountdownEvent, new RoutedEventHandler(AddPowerPointFromFloatWin));
            AddHandler(ReminderItem.ShutdownPCEvent, new RoutedEventHandler(AddShutdownPCFromFloatWin));
            AddHandler(ReminderItem.OptionsClickEvent, new RoutedEventHandler(OpenOptionsFromFloatWin));
            AddHandler(ReminderItem.HelpClickEvent, new RoutedEventHandler(OpenHelpFromFloatWin));

            // The clock items complete the set of seven control types, and their requests go to
            // the same handlers as all the others.
            AddHandler(ClockItem.AddAlarmClockEvent, new RoutedEventHandler(AddAlarmFromFloatWin));
            AddHandler(ClockItem.AddClockEvent, new RoutedEventHandler(AddClockFromFloatWin));
            AddHandler(ClockItem.AddCountdownTimerEvent, new RoutedEventHandler(AddCountdownTimerFromFloatWin));
            AddHandler(ClockItem.AddStopwatchEvent, new RoutedEventHandler(AddStopwatchFromFloatWin));
            AddHandler(ClockItem.AddReminderEvent, new RoutedEventHandler(AddReminderFromFloatWin));
            AddHandler(ClockItem.AddStickerEvent, new RoutedEventHandler(AddStickerFromFloatWin));
            AddHandler(ClockItem.PowerpointCountdownEvent, new RoutedEventHandler(AddPowerPointFromFloatWin));
            AddHandler(ClockItem.ShutdownPCEvent, new RoutedEventHandler(AddShutdownPCFromFloatWin));
            AddHandler(ClockItem.OptionsClickEvent, new RoutedEventHandler(OpenOptionsFromFloatWin));
            AddHandler(ClockItem.HelpClickEvent, new RoutedEventHandler(OpenHelpFromFloatWin));
        }

        /// <summary>
        /// Runs on every real close, including the Close call in MenuItem_Click, and never cancels
        /// it. Minimize and the exit button only hide the window, so they never reach this handler.
        /// </summary>
        private void MainWindow_Closing(object sender, CancelEventArgs e)
        {
            // This undoes the PowerSaveOff made in MainWindow_Loaded under the same setting.
            if (Cute_Timer.Properties.Settings.Default.PreventHibernation)
            {
                PowerManager.PowerSaveOn();
            }

            // Items are written here too, not only on hide, so a close that skips the hide path
            // still saves them.
            SaveSettings();
            // The tray icon goes with the window however it is closed.
            ni.Dispose();
        }

        /// <summary>
        /// The steps run in this order: buttons for a registered copy are hidden, the tray start is
        /// applied, power saving is set, the optional startup window opens, and saved items are
        /// loaded last.
        /// </summary>
        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            if (App.CanUseCuteTimer)
            {
                //Registered now hide register button
                btBuy.Visibility = Visibility.Collapsed;
                btRegister.Visibility = Visibility.Collapsed;
            }

            // The window is both minimized and hidden, which leaves only the tray icon; ShowMe
            // later brings it back to Normal.
            if (Cute_Timer.Properties.Settings.Default.StartInSystemTray)
            {
                WindowState = WindowState.Minimized;
                Hide();
            }

            if (Cute_Timer.Properties.Settings.Default.PreventHibernation)
            {
                PowerManager.PowerSaveOff();
            }

            // The main window is hidden while the startup window is open. Each of the startup
            // window's eight choices goes to the same click handler as the matching sidebar
            // button, and every one of those calls ShowMe, so picking a choice brings the main
            // window back with that panel in front.
            if (Cute_Timer.Properties.Settings.Default.ShowStartWin)
            {
                Hide();
                var startWin = new StartupWin();
                startWin.AlarmClicked += new RoutedEventHandler(btAlarm_Click);
                startWin.ClockClicked += new RoutedEventHandler(btClock_Click);
                startWin.CountdownClicked += new RoutedEventHandler(btCountDown_Click);
                startWin.StopwatchClicked += new RoutedEventHandler(btStopWatch_Click);
                startWin.PowerPointClicked += new RoutedEventHandler(btPowerPoint_Click);
                startWin.ReminderClicked += new RoutedEventHandler(btReminder_Click);
                startWin.StickerClicked += new RoutedEventHandler(btSticker_Click);
                startWin.ShutdownPCClicked += new RoutedEventHandler(btPCShutDown_Click);
                // The startup window is owned by this window, so WPF keeps it above its owner and
                // closes it along with the owner.
                startWin.Owner = this;
                startWin.Show();
            }

            // Items are loaded even when the window starts hidden, so the panels are filled before
            // the user first sees them.
            GetSettings();
        }

        /// <summary>
        /// WPF requires the left button to be down when DragMove is called, which always holds
        /// inside this handler.
        /// </summary>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        /// <summary>
        /// Minimizing also hides the window, so it leaves the taskbar and only the tray icon
        /// remains; items are saved each time.
        /// </summary>
        private void UpRightToolBar_FormMinimized(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
            Hide();
            SaveSettings();
        }

        /// <summary>
        /// A minimized window matches neither branch, so it is left as it is.
        /// </summary>
        private void UpRightToolBar_FormMaximized(object sender, RoutedEventArgs e)
        {
            if (WindowState == WindowState.Normal)
            {
                WindowState = WindowState.Maximized;
            }
            else if(WindowState == WindowState.Maximized)
            {
                WindowState = WindowState.Normal;
            }
        }

        /// <summary>
        /// The exit button does the same as minimize: the window is hidden and the process keeps
        /// running with its tray icon. MenuItem_Click is the path that really ends the program.
        /// </summary>
        private void UpRightToolBar_FormExit(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
            Hide();
            SaveSettings();            
        }

        /// <summary>
        /// The tray icon is hidden first so it does not remain after exit. Close then runs
        /// MainWindow_Closing, which saves items, restores power saving and disposes the icon.
        /// After that the application is shut down and KillMe runs.
        /// </summary>
        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            ni.Visible = false;
            Close();
            Application.Current.Shutdown();
            KillMe();
        }

        #endregion

        #region Button Menu

        /// <summary>
        /// Every panel handler here follows one rule: call ShowMe, make its own panel Visible and
        /// set the other seven to Hidden. Hidden still reserves layout space, while Collapsed would
        /// not. A new panel has to be added to every one of these handlers.
        /// </summary>
        private void btAlarm_Click(object sender, RoutedEventArgs e)
        {
            ShowMe();
            ChildAlarmClock.Visibility = Visibility.Visible;
            ChildCountdownClock.Visibility = Visibility.Hidden;
            ChildStopwatch.Visibility = Visibility.Hidden;
            ChildPPTCountdown.Visibility = Visibility.Hidden;
            ChildShutdownPC.Visibility = Visibility.Hidden;
            ChildSticker.Visibility = Visibility.Hidden;
            ChildReminder.Visibility = Visibility.Hidden;
            ChildClock.Visibility = Visibility.Hidden;
        }

        private void btClock_Click(object sender, RoutedEventArgs e)
        {
            ShowMe();
            ChildClock.Visibility = Visibility.Visible;
            ChildAlarmClock.Visibility = Visibility.Hidden;
            ChildCountdownClock.Visibility = Visibility.Hidden;
            ChildStopwatch.Visibility = Visibility.Hidden;
            ChildPPTCountdown.Visibility = Visibility.Hidden;
            ChildShutdownPC.Visibility = Visibility.Hidden;
            ChildSticker.Visibility = Visibility.Hidden;
            ChildReminder.Visibility = Visibility.Hidden;
        }

        private void btCountDown_Click(object sender, RoutedEventArgs e)
        {
            ShowMe();
            ChildCountdownClock.Visibility = Visibility.Visible;
            ChildAlarmClock.Visibility = Visibility.Hidden;
            ChildStopwatch.Visibility = Visibility.Hidden;
            ChildPPTCountdown.Visibility = Visibility.Hidden;
            ChildShutdownPC.Visibility = Visibility.Hidden;
            ChildSticker.Visibility = Visibility.Hidden;
            ChildReminder.Visibility = Visibility.Hidden;
            ChildClock.Visibility = Visibility.Hidden;
        }

        private void btStopWatch_Click(object sender, RoutedEventArgs e)
        {
            ShowMe();
            ChildStopwatch.Visibility = Visibility.Visible;
            ChildAlarmClock.Visibility = Visibility.Hidden;
            ChildCountdownClock.Visibility = Visibility.Hidden;
            ChildPPTCountdown.Visibility = Visibility.Hidden;
            ChildShutdownPC.Visibility = Visibility.Hidden;
            ChildSticker.Visibility = Visibility.Hidden;
            ChildReminder.Visibility = Visibility.Hidden;
            ChildClock.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// The PowerPoint panel follows the same one-visible, seven-hidden pattern as the other
        /// panel buttons.
        /// </summary>
        private void btPowerPoint_Click(object sender, RoutedEventArgs e)
        {
            ShowMe();
            ChildPPTCountdown.Visibility = Visibility.Visible;
            ChildAlarmClock.Visibility = Visibility.Hidden;
            ChildCountdownClock.Visibility = Visibility.Hidden;
            ChildStopwatch.Visibility = Visibility.Hidden;
            ChildShutdownPC.Visibility = Visibility.Hidden;
            ChildSticker.Visibility = Visibility.Hidden;
            ChildReminder.Visibility = Visibility.Hidden;
            ChildClock.Visibility = Visibility.Hidden;
        }

        private void btPCShutDown_Click(object sender, RoutedEventArgs e)
        {
            ShowMe();
            ChildShutdownPC.Visibility = Visibility.Visible;
            ChildAlarmClock.Visibility = Visibility.Hidden;
            ChildCountdownClock.Visibility = Visibility.Hidden;
            ChildStopwatch.Visibility = Visibility.Hidden;
            ChildPPTCountdown.Visibility = Visibility.Hidden;
            ChildSticker.Visibility = Visibility.Hidden;
            ChildReminder.Visibility = Visibility.Hidden;
            ChildClock.Visibility = Visibility.Hidden;
        }

        private void btSticker_Click(object sender, RoutedEventArgs e)
        {
            ShowMe();
            ChildSticker.Visibility = Visibility.Visible;
            ChildShutdownPC.Visibility = Visibility.Hidden;
            ChildAlarmClock.Visibility = Visibility.Hidden;
            ChildCountdownClock.Visibility = Visibility.Hidden;
            ChildStopwatch.Visibility = Visibility.Hidden;
            ChildPPTCountdown.Visibility = Visibility.Hidden;
            ChildReminder.Visibility = Visibility.Hidden;
            ChildClock.Visibility = Visibility.Hidden;
        }

        private void btReminder_Click(object sender, RoutedEventArgs e)
        {
            ShowMe();
            ChildReminder.Visibility = Visibility.Visible;
            ChildSticker.Visibility = Visibility.Hidden;
            ChildShutdownPC.Visibility = Visibility.Hidden;
            ChildAlarmClock.Visibility = Visibility.Hidden;
            ChildCountdownClock.Visibility = Visibility.Hidden;
            ChildStopwatch.Visibility = Visibility.Hidden;
            ChildPPTCountdown.Visibility = Visibility.Hidden;
            ChildClock.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Process.Start with a web address hands it to the shell, which opens it in the default
        /// browser.
        /// </summary>
        private void btBuy_Click(object sender, RoutedEventArgs e)
        {
            Process.Start("http://www.orders.example/Order.aspx");
        }

        /// <summary>
        /// NoInlining keeps this handler a separate method in JIT output, so it is never merged
        /// into a caller.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btRegister_Click(object sender, RoutedEventArgs e)
        {
            // The panel opens as a modeless window showing CountingDays.Days as the days left. Its
            // ContinueEvalClick only closes it, so the main window stays as it was.
            var wp = new WhiteboardPanel();
            wp.ContinueEvalClick += () => wp.Close();
            wp.DaysLeft = CountingDays.Days;
            wp.Owner = this;
            wp.Show();
        }

        private void btOptions_Click(object sender, RoutedEventArgs e)
        {
            // A new modeless window is created on every click, so repeated clicks open several
            // options windows; help works the same way below.
            var oW = new OptionsWin();
            oW.Owner = this;
            oW.Show();
        }

        private void btHelp_Click(object sender, RoutedEventArgs e)
        {
            var hW = new HelpWin();
            hW.Owner = this;
            hW.Show();
        }

        #endregion

        #region Settings

        /// <summary>
        /// SaveSettings only persists items through ClocksIO. It is called on minimize, on the exit
        /// button and in MainWindow_Closing.
        /// </summary>
        private void SaveSettings()
        {
            ClocksIO.SaveClocks();
        }

        /// <summary>
        /// Items are loaded through ClocksIO before each of the eight panels is asked, in a fixed
        /// order, to add its entries.
        /// </summary>
        private void GetSettings()
        {
            ClocksIO.GetClocks();
            ChildAlarmClock.alarmAddNew();
            ChildCountdownClock.countdownAddNew();
            ChildStopwatch.stopwatchAddNew();
            ChildPPTCountdown.pptAddNew();
            ChildShutdownPC.shutdownPCAddNew();
            ChildSticker.stickerAddNew();
            ChildReminder.reminderAddNew();
            ChildClock.clockAddNew();
        }

        #endregion

        #region Events for Setting one item

        /// <summary>
        /// ShowMe comes first so the window is on screen even if the button's Click handler does
        /// not run. Raising Click on btAlarm goes to whatever Click handler that button has, such
        /// as the panel switch in btAlarm_Click, and then MainWindowAddNew starts a new item on the
        /// alarm panel. The other add handlers below follow the same three steps.
        /// </summary>
        private void AddAlarmFromFloatWin(object sender, RoutedEventArgs e)
        {
            ShowMe();
            btAlarm.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent));
            ChildAlarmClock.MainWindowAddNew();
        }

        private void AddCountdownTimerFromFloatWin(object sender, RoutedEventArgs e)
        {
            ShowMe();
            btCountDown.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent));
            ChildCountdownClock.MainWindowAddNew();
        }

        private void AddStopwatchFromFloatWin(object sender, RoutedEventArgs e)
        {
            ShowMe();
            btStopWatch.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent));
            ChildStopwatch.MainWindowAddNew();
        }

        private void AddReminderFromFloatWin(object sender, RoutedEventArgs e)
        {
            ShowMe();
            btReminder.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent));
            ChildReminder.MainWindowAddNew();
        }

        private void AddStickerFromFloatWin(object sender, RoutedEventArgs e)
        {
            ShowMe();
            btSticker.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent));
            ChildSticker.MainWindowAddNew();
        }

        /// <summary>
        /// PowerPoint and shutdown requests only switch to their panel; unlike the other item
        /// kinds, nothing calls MainWindowAddNew for them.
        /// </summary>
        private void AddPowerPointFromFloatWin(object sender, RoutedEventArgs e)
        {
            ShowMe();
            btPowerPoint.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent));
        }

        private void AddShutdownPCFromFloatWin(object sender, RoutedEventArgs e)
        {
            ShowMe();
            btPCShutDown.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent));
        }

        /// <summary>
        /// Options and help requests open the same modeless windows as the sidebar buttons do,
        /// after the main window is shown.
        /// </summary>
        private void OpenOptionsFromFloatWin(object sender, RoutedEventArgs e)
        {
            ShowMe();
            btOptions.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent));
        }

        private void OpenHelpFromFloatWin(object sender, RoutedEventArgs e)
        {
            ShowMe();
            btHelp.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent));
        }

        private void AddClockFromFloatWin(object sender, RoutedEventArgs e)
        {
            ShowMe();
            btClock.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent));
            ChildClock.MainWindowAddNew();
        }

        #endregion

        #region Private

        /// <summary>
        /// Sets thirteen images in turn, each loaded through LoadImage._load from a path looked up
        /// by key. It runs from the constructor right after InitializeComponent.
        /// </summary>
        private void LoadImages()
        {
            imgLogo.Source = LoadImage._load(ProtectedStrings.Get(15554));
            imgAlarm.Source = LoadImage._load(ProtectedStrings.Get(15586));
            imgClock.Source = LoadImage._load(ProtectedStrings.Get(15612));
            imgCountDown.Source = LoadImage._load(ProtectedStrings.Get(15638));
            imgStopWatch.Source = LoadImage._load(ProtectedStrings.Get(15672));
            imgPPT.Source = LoadImage._load(ProtectedStrings.Get(15706));
            imgReminder.Source = LoadImage._load(ProtectedStrings.Get(15728));
            imgSticker.Source = LoadImage._load(ProtectedStrings.Get(15760));
            imgPCShutDown.Source = LoadImage._load(ProtectedStrings.Get(15786));
            imgBuy.Source = LoadImage._load(ProtectedStrings.Get(15818));
            imgRegister.Source = LoadImage._load(ProtectedStrings.Get(15836));
            imgOptions.Source = LoadImage._load(ProtectedStrings.Get(15860));
            imgHelp.Source = LoadImage._load(ProtectedStrings.Get(15890));
        }

        private void ShowMe()
        {
            Show();
            // Show alone leaves a minimized window minimized, so its state is set to Normal to
            // bring it back on screen; a maximized window stays maximized.
            if (WindowState == WindowState.Minimized)
                WindowState = WindowState.Normal;
        }

        /// <summary>
        /// Ends every process whose name matches the current process's name, the running process
        /// included. It runs after Application.Current.Shutdown in MenuItem_Click.
        /// </summary>
        private void KillMe()
        {
            foreach (var p in Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName))
            {
                p.Kill();
            }
        }

        /// <summary>
        /// A right click opens the menu from the TrayMenu resource, and a left click restores the
        /// window. Other buttons do nothing. FindResource throws if no resource has that key.
        /// </summary>
        private void ni_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                var menu = (System.Windows.Controls.ContextMenu)FindResource("TrayMenu");
                menu.IsOpen = true;

                // A new timer is made for each right click, and it stops itself on its first tick,
                // so it fires once. For example, after a right click at 0 s the tick at 5 s closes
                // the menu if the user has not already closed it.
                var tm = new System.Windows.Threading.DispatcherTimer();
                tm.Interval = TimeSpan.FromMilliseconds(5000);
                tm.Tick += (sss, eee) =>
                {
                    tm.Stop();
                    if (menu.IsOpen)
                        menu.IsOpen = false;
                };
                // Setting IsEnabled to true already starts a DispatcherTimer, so the Start call
                // that follows leaves it running.
                tm.IsEnabled = true;
                tm.Start();
            }
            else if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // ShowMe restores a minimized window to Normal but keeps a maximized one
                // maximized.
                ShowMe();
            }
        }

        #endregion
    }
}
