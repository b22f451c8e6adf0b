/*
 * Help window that shows a setup help image and offers buttons to close it, move it by dragging,
 * open the online help link and start an email to App.EmailLink.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

using Cute_Timer.Code;
namespace Cute_Timer
{
    public partial class HelpWin : Window
    {
        public HelpWin()
        {
            this.InitializeComponent();
            this.imgHelp.Source = LoadImage._load("setuphelp.png");
        }
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btExit_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btOnlinHelp_Click(object sender, RoutedEventArgs e)
        {
            // Passing the link string to Process.Start lets the system's default handler for that
            // link open it.
            System.Diagnostics.Process.Start(App.HelpLink);
        }

        private void btMailTo_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(App.EmailLink));
        }
    }
}
