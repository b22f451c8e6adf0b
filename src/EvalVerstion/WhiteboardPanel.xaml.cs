using System;
using System.Diagnostics;
using System.Windows;

namespace Cute_Timer
{
    /// <summary>
    /// Shows the days left of the trial. Continue goes on with the trial while days are left; at
    /// 0 days it is disabled, and closing the panel ends the program.
    /// </summary>
    public partial class WhiteboardPanel : Window
    {
        public event Action ContinueEvalClick;

        private int daysLeft;

        public WhiteboardPanel()
        {
            InitializeComponent();
        }

        public int DaysLeft
        {
            get { return daysLeft; }
            set
            {
                daysLeft = value;
                txtDaysLeft.Text = string.Format("Days left in the trial: {0}", value);
                btContinue.IsEnabled = value > 0;
            }
        }

        private void btBuy_Click(object sender, RoutedEventArgs e)
        {
            Process.Start(App.BuyLink);
        }

        private void btContinue_Click(object sender, RoutedEventArgs e)
        {
            ContinueEvalClick?.Invoke();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            if (daysLeft <= 0)
            {
                Application.Current.Shutdown();
            }
        }
    }
}
