/*
 * Carries out the computer actions. Shut down, restart and log off each start the shutdown command
 * with the matching switch. Lock calls LockWorkStation. The monitor is turned off by broadcasting
 * a system command message to all top-level windows.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Cute_Timer.Code
{
    /// <summary>
    /// The computer actions of reminders and the shut-down timer.
    /// </summary>
    public class MyComputer
    {
        private const int HWND_BROADCAST = 0xFFFF;
        private const int WM_SYSCOMMAND = 0x0112;
        private const int SC_MONITORPOWER = 0xF170;

        [DllImport("user32.dll")]
        private static extern bool LockWorkStation();

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        public static void ShutDown()
        {
            // "/t 0" sets a delay of zero seconds, so the shutdown begins at once.
            RunShutdown("/s /t 0");
        }

        public static void Restart()
        {
            RunShutdown("/r /t 0");
        }

        public static void LogOff()
        {
            RunShutdown("/l");
        }

        public static void LockPC()
        {
            LockWorkStation();
        }

        /// <summary>
        /// 2 in lParam turns the monitor off.
        /// </summary>
        public static void Turnoffmonitor()
        {
            SendMessage((IntPtr)HWND_BROADCAST, WM_SYSCOMMAND, (IntPtr)SC_MONITORPOWER, (IntPtr)2);
        }

        /// <summary>
        /// CreateNoWindow only takes effect when UseShellExecute is false. The started process is
        /// neither awaited nor checked, so a failed command goes unnoticed here.
        /// </summary>
        private static void RunShutdown(string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo("shutdown", arguments);
            info.CreateNoWindow = true;
            info.UseShellExecute = false;
            Process.Start(info);
        }
    }
}
