/*
 * A dialog that shows the given message along with the current local date and time, plus an image.
 * Its OK button closes the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Cute_Timer
{
    public partial class MessageWin : Window
    {
        public MessageWin(string msg)
        {
            InitializeComponent();
            DisplayText.Text = msg;
            strTime.Text = DateTime.Now.ToString();
            imgMessage.Source = Code.LoadImage._load("moresport.png");
        }

        private void btOK_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
