/*
 * Starts the application: applies the saved theme, estimates when the system started, asks for a
 * language on first run, then either shows a panel with days left or opens the main window
 * directly. Application_Startup leads to ContinueToLoad, which leads to ShowMainWindow, and each
 * window's click handler carries control to the next step. Static fields hold the item lists,
 * flags and settings that the rest of the program reads from App. AppDataType is a serializable
 * record that describes one program entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using Cute_Timer.Code;
using Cute_Timer.Code.Styles;
using Cute_Timer.EvalVerstion;
using Cute_Timer.Controls;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Cute_Timer
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// These static lists are the shared, program-wide collections of timer items; each starts
        /// empty and lives for the whole process.
        /// </summary>
        public static List<AlarmClockItem> AlarmClocks = new List<AlarmClockItem>();
        public static List<CountdownClockItem> CountdownClocks = new List<CountdownClockItem>();
        public static List<StopwatchItem> Stopwatches = new List<StopwatchItem>();
        public static List<StickerItem> Stickers = new List<StickerItem>();
        public static List<ReminderItem> Reminders = new List<ReminderItem>();
        public static List<StickerStyles> _stickerstyles = new List<StickerStyles>();
        public static List<ClockItem> Clocks = new List<ClockItem>();

        public static string BuyLink = @"https://store.timer-vendor.example/buy";
        public static string HelpLink = @"http://www.timer-vendor.example/cutetimer/gethelp.html";
        public static string EmailLink = @"https://store.timer-vendor.example/order";

        /// <summary>
        /// Starts false and is set true only when StartCheck returns false; the panel path never
        /// sets it here.
        /// </summary>
        public static bool CanUseCuteTimer = false;

        /// <summary>
        /// Filled at startup with the estimated system start time, not the time this window opened.
        /// </summary>
        public static DateTime WindowStartDateTime = new DateTime();
        public static bool MessageIsShowed = false;

        public static List<string> soundList = new List<string> { "simple", "dingdong", "Chimes", "chy", "chrsing", "Cow", "Crystal", "Doorbell", "Drop", "Duck", "fh", "gd", "guitar", "jlby", "hryh", "lh", "m_music", "m_Spring", "Motor", "pigeon", "Spot", "wtzx", "xpweb" };

        public static IniStyle iniStyle = new IniStyle();
        public static Dispatcher dispatcher;

        private MainWindow w1;

        /// <summary>
        /// Returns the milliseconds since the system started as a 64-bit count.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        private static extern ulong GetTickCount64();

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            ThemesHelper.LoadTheme(Cute_Timer.Properties.Settings.Default.Themes);
            App.CanUseCuteTimer = false;
            // Subtracting the milliseconds since system start from the current time gives roughly
            // when the system started. For example, 60000 gives one minute before now. The 64-bit
            // count does not wrap after 24.9 days of uptime as Environment.TickCount does.
            WindowStartDateTime = DateTime.Now.AddMilliseconds(-(double)GetTickCount64()); //Begin Time

            // The marker file in the program folder exists only after a language has been chosen,
            // so its absence means a first start.
            if (!System.IO.File.Exists(System.Windows.Forms.Application.StartupPath + @"\lng.lngs"))
            {
                SelectLanguageWin selectLanguage = new SelectLanguageWin();
                // ContinueToLoad runs before the picker closes, so the next window is already open
                // when the picker disappears.
                selectLanguage.LanguageSelectedClick += () =>
                {
                    // The marker makes the picker show only on the first start.
                    System.IO.File.WriteAllText(System.Windows.Forms.Application.StartupPath + @"\lng.lngs", string.Empty);
                    this.ContinueToLoad();
                    selectLanguage.Close();
                };
                selectLanguage.Topmost = true;
                selectLanguage.Show();
            }
            else
            {
                // On later starts the culture saved in settings is applied instead of asking
                // again.
                CulturesHelper.ChangeCulture(Cute_Timer.Properties.Settings.Default.DefaultCulture.ToString());
                this.ContinueToLoad();
            }

        }

        /// <summary>
        /// The main window is created and shown only once the trial question is settled.
        /// </summary>
        private void ContinueToLoad()
        {
            // When StartCheck returns true, a panel showing the remaining days comes first, and
            // the main window opens only when the user continues from it.
            if (CheckV.StartCheck())
            {
                WhiteboardPanel w = new WhiteboardPanel();
                w.DaysLeft = CountingDays.Days;
                w.ContinueEvalClick += () =>
                {
                    this.ShowMainWindow();
                    w.Close();
                };
                w.Topmost = true;
                w.Show();
            }
            else if (!CheckV.StartCheck())
            {
                App.CanUseCuteTimer = true;
                this.ShowMainWindow();
            }
        }

        private void ShowMainWindow()
        {
            w1 = new MainWindow();
            w1.Show();
        }

         #region ResourceDictionary
        /// <summary>
        /// Loads the fixed US resource dictionary by relative URI; the as-cast yields null if the
        /// loaded component is not a ResourceDictionary.
        /// </summary>
        private ResourceDictionary initResourceDictionaryByLanguage()
        {
            Uri uri = new Uri(@"Language/Resource.US.xaml", UriKind.Relative);
            return Application.LoadComponent(uri) as ResourceDictionary;
        }
        #endregion
    }

    /// <summary>
    /// Plain serializable record of an entry's kind, file name, parameters and window state, each
    /// with a direct get and set.
    /// </summary>
    [Serializable]
    public class AppDataType
    {
        private AppType _appType;

        public AppType appType
        {
            get { return _appType; }
            set { _appType = value; }
        }

        private string filename;

        public string FileName
        {
            get { return filename; }
            set { filename = value; }
        }
        private string parameters;

        public string Parameters
        {
            get { return parameters; }
            set { parameters = value; }
        }

        private string windowstate;

        public string WindowState
        {
            get { return windowstate; }
            set { windowstate = value; }
        }
    }
}
