/*
 * Shows a language picker whose combo box lists the available cultures, with the saved default
 * preselected. Picking an item records it, and confirming applies that culture and raises
 * LanguageSelectedClick. Cancelling or exiting closes the window without changing anything.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Cute_Timer.Code;

namespace Cute_Timer
{
    /// <summary>
    /// SelectLanguageWin.xaml 的交互逻辑
    /// </summary>
    public partial class SelectLanguageWin : Window
    {
        public event Action LanguageSelectedClick;
        Code.CustomCultureInfo SelectedCulture;

        public SelectLanguageWin()
        {
            InitializeComponent();
            IniLanguageBox();
            imgURL.Source = Cute_Timer.Code.LoadImage._load(@"/Resource/images/icon.png");            
        }

        private void IniLanguageBox()
        {
            comboLanguage.ItemsSource = Code.CulturesHelper.GetCultures();
            // Items are matched by culture name against the saved setting. Setting SelectedItem
            // fires SelectionChanged, which fills SelectedCulture, and if no name matches, nothing
            // is selected.
            foreach (Code.CustomCultureInfo item in comboLanguage.Items)
            {
                if (item.CultureName == Properties.Settings.Default.DefaultCulture.ToString())
                {
                    comboLanguage.SelectedItem = item;
                    break;
                }
            }
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove lets the window be moved by dragging any area while the left button is
            // held.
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
        private void btConfirm_Click(object sender, RoutedEventArgs e)
        {
            // SelectedCulture is null until the combo box raises a selection change, which happens
            // only after an item is selected; with none, the saved language is kept.
            Code.CulturesHelper.ChangeCulture(SelectedCulture != null ? SelectedCulture.CultureName : Properties.Settings.Default.DefaultCulture.ToString());
            // The event is invoked without a null check, so a handler must be attached before
            // confirm is clicked; the window itself is not closed here.
            LanguageSelectedClick();
        }

        private void comboLanguage_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SelectedCulture = (Code.CustomCultureInfo)comboLanguage.SelectedItem;
        }
    }
}
