/*
 * A dialog for editing a substitute message: the caller sets SubstituteMsg to fill the text box,
 * shows the window, then reads SubstituteMsg back, which holds the edited text only if Save was
 * pressed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Cute_Timer.Code;

namespace Cute_Timer.SetupWins
{
    /// <summary>
    /// Interaction logic for ReminderSubstituteMsgSetup.xaml
    /// </summary>
    public partial class ReminderSubstituteMsgSetup : Window
    {
        private String _substitutemsg;

        /// <summary>
        /// The setter also writes to txtMsg, so it works only after the constructor has run
        /// InitializeComponent.
        /// </summary>
        public String SubstituteMsg
        { set { _substitutemsg = value; txtMsg.Text = _substitutemsg; } get { return _substitutemsg; } }

        public ReminderSubstituteMsgSetup()
        {
            // Sets the field directly because txtMsg does not exist yet at this point.
            _substitutemsg = String.Empty;
            InitializeComponent();
            imgMessage.Source = LoadImage._load(Properties.Resources.pnlRmdrMessage);
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btSave_Click(object sender, RoutedEventArgs e)
        {
            // Only Save copies the text back; Cancel and Exit leave the previous value unchanged.
            _substitutemsg = txtMsg.Text;
            this.Close();
        }

        private void btExit_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
