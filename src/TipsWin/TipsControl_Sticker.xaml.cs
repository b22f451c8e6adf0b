using System.Windows;
using System.Windows.Controls;
using Cute_Timer.Code;
using Cute_Timer.Properties;

namespace Cute_Timer.TipsWin
{
    /// <summary>
    /// TipsControl.xaml 的交互逻辑
    /// </summary>
    public partial class TipsControl_richtextbox : System.Windows.Controls.UserControl
    {
        // Create a custom routed event by first registering a RoutedEventID
        // This event uses the bubbling routing strategy
        public static readonly RoutedEvent CloseTipsEvent =
            EventManager.RegisterRoutedEvent("TipWinClosed", RoutingStrategy.Bubble,
                typeof (RoutedEventHandler), typeof (TipsControl_richtextbox));

        // Provide CLR accessors for the event
        public event RoutedEventHandler TipWinClosed
        {
            add { AddHandler(CloseTipsEvent, value); }
            remove { RemoveHandler(CloseTipsEvent, value); }
        }

        public TipsControl_richtextbox()
        {
            InitializeComponent();
            imgRBoxTip.Source = LoadImage._load("/TipsWin/Tips_Sticker.png");
        }


        private void btExit_Click(object sender, RoutedEventArgs e)
        {
            // Only an explicit check turns the prompt off; null and false leave the saved setting
            // untouched, so the tip shows again next time.
            if (chkDontShowAgain.IsChecked == true)
            {
                Settings.Default.StickerTipPrompt = false;
                // Saved right away so the choice survives even if the app closes before settings
                // are saved anywhere else.
                Settings.Default.Save();
            }
            // Bubbles to the host, which owns closing or removing this panel; the control never
            // hides itself.
            RaiseEvent(new RoutedEventArgs(CloseTipsEvent));
        }
    }
}
