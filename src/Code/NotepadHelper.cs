/*
 * Starts a new Notepad process and, once it is idle, optionally sets its window caption and fills
 * its edit box with the given text through user32 calls on the main window handle. Disposing the
 * Process object at the end leaves Notepad itself running.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
namespace Cute_Timer.Code
{
    public static class NotepadHelper
    {
        #region Interop

        [DllImport("user32.dll", EntryPoint = "SetWindowText")]
        static extern int SetWindowText(IntPtr hWnd, string text);

        [DllImport("user32.dll", EntryPoint = "FindWindowEx")]
        private static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        static extern int SendMessage(IntPtr hWnd, int uMsg, int wParam, string lParam);



        #endregion

        public static void ShowMessage(string message = null, string title = null)
        {
            var process = Process.Start(new ProcessStartInfo("notepad"));
            // Waits until Notepad's message loop is idle, so that MainWindowHandle and its Edit
            // child window exist before they are used.
            process.WaitForInputIdle();

            if (!string.IsNullOrEmpty(title))
            {
                SetWindowText(process.MainWindowHandle, title);
            }

            if (process != null && !string.IsNullOrEmpty(message))
            {
                IntPtr child = FindWindowEx(process.MainWindowHandle, new IntPtr(0), "Edit", null);
                // 0x000C is WM_SETTEXT, which replaces the whole Edit content with the message.
                SendMessage(child, 0x000C, 0, message);
            }
            process.Dispose();
        }
    }
}
