/*
 * Window that closes itself when its tips control raises the closed event handled below.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Cute_Timer.TipsWin
{
    /// <summary>
    /// TipsWin.xaml 的交互逻辑
    /// </summary>
    public partial class TipsWin : Window
    {
        public TipsWin()
        {
            this.InitializeComponent();
        }

        private void TipsControl_richtextbox_TipWinClosed(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
