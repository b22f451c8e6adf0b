/*
 * Shows reminder text in a topmost MessageWin and launches programs or URLs for reminders.
 * ShowMessage uses the shared App.MessageIsShowed flag so that only one reminder message window is
 * open at a time. The window's Closed handler clears that flag, so the two must stay paired. Both
 * RunApp overloads report launch failures in their own topmost MessageWin, which ignores the flag.
 */
namespace Cute_Timer.Code.ReminderProcess
{
    using Cute_Timer;
    using System;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Windows;

    public class DoReminder
    {
        public static void ShowMessage(string strMsg)
        {
            // While a reminder window is already open, further messages are dropped rather than
            // queued.
            if (!App.MessageIsShowed)
            {
                App.MessageIsShowed = true;
                MessageWin messageWin = new MessageWin(strMsg);
                // Without this handler the flag would stay true after the window closes, and every
                // later reminder message would be silently dropped.
                messageWin.Closed += new EventHandler(DoReminder.DoReminder_Closed);
                messageWin.Topmost = true;
                messageWin.Show();
            }
        }

        public static void RunApp(string _FileName, string _Parameters, string _WindowState)
        {
            try
            {
                ProcessStartInfo p = new ProcessStartInfo();
                if (!string.IsNullOrEmpty(_FileName))
                {
                    p.FileName = _FileName;
                }
                if (!string.IsNullOrEmpty(_Parameters))
                {
                    p.Arguments = _Parameters;
                }
                // The window-state text is compared against the current values of the application
                // resources, so it must match one of them exactly. Any other text leaves the start
                // info's default window style.
                if (!string.IsNullOrEmpty(_WindowState))
                {
                    if (_WindowState == Application.Current.Resources["wsNormal"].ToString())
                    {
                        p.WindowStyle = ProcessWindowStyle.Normal;
                    }
                    else if (_WindowState == Application.Current.Resources["wsMinimized"].ToString())
                    {
                        p.WindowStyle = ProcessWindowStyle.Minimized;
                    }
                    else if (_WindowState == Application.Current.Resources["wsMaximized"].ToString())
                    {
                        p.WindowStyle = ProcessWindowStyle.Maximized;
                    }
                    else if (_WindowState == Application.Current.Resources["wsHide"].ToString())
                    {
                        p.WindowStyle = ProcessWindowStyle.Hidden;
                    }
                }
                // An empty _FileName leaves FileName unset, so Process.Start throws and the catch
                // shows the error next to a blank name.
                Process.Start(p);
            }
            catch (Exception ex)
            {
                new MessageWin(_FileName + ": " + ex.Message) { Topmost = true }.Show();
            }
        }

        /// <summary>
        /// Overload for a single target string, such as a URL or path, started with no arguments or
        /// window style.
        /// </summary>
        public static void RunApp(string _url)
        {
            try
            {
                Process.Start(_url);
            }
            catch (Exception ex)
            {
                new MessageWin(_url + ": " + ex.Message) { Topmost = true }.Show();
            }
        }

        /// <summary>
        /// Runs only when a window opened by ShowMessage closes, which allows the next reminder
        /// message to appear.
        /// </summary>
        private static void DoReminder_Closed(object sender, EventArgs e)
        {
            App.MessageIsShowed = false;
        }
    }
}
