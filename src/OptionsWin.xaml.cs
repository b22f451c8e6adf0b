/*
 * Options window that fills its check boxes and combo boxes from the saved settings when it is
 * built, and writes them back when Save is clicked. A theme picked in the combo is applied at
 * once, but a language pick is only recorded and applied on Save, by comparing it with the culture
 * captured at load. The launch-on-start check box edits the machine-wide Run registry key as soon
 * as it is clicked, apart from Save and Cancel.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using Cute_Timer.Code;

namespace Cute_Timer
{
    /// <summary>
    /// OptionsWin.xaml 的交互逻辑
    /// </summary>
    public partial class OptionsWin : Window
    {
        public OptionsWin()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because it reads and sets the named controls and
            // the combo handlers are wired by then.
            iniCheckBox();
            this.imgOptions.Source = LoadImage._load("Cute Timer.ico");
        }

        private void iniCheckBox()
        { 
            //加载配置选项
            this.chkLanuchOnWinStart.IsChecked = Properties.Settings.Default.LanuchOnWindowStart;
            this.chkStartInSystemTray.IsChecked = Properties.Settings.Default.StartInSystemTray;
            this.chkPreventHibernation.IsChecked = Properties.Settings.Default.PreventHibernation;
            //加载语言列表
            this.comboLanguage.ItemsSource = CulturesHelper.GetCultures();
            // Matches the saved culture's string form against each item's name; if nothing
            // matches, CurrentCultureName stays empty and no language is preselected.
            foreach (CustomCultureInfo item in comboLanguage.Items)
            {
                if (item.CultureName == Properties.Settings.Default.DefaultCulture.ToString())
                {
                    CurrentCultureName = item.CultureName;
                    // Selecting here fires comboLanguage_SelectionChanged, so selectedCulture
                    // starts as the current culture and an unchanged Save does not ask for a
                    // restart.
                    comboLanguage.SelectedItem = item;
                    break;
                }
            }
            //加载主题列表
            List<string> themes = new List<string>();
            // Entries are the resource display strings, so the saved Themes value is one of these
            // strings and preselection works only if it equals one of them exactly.
            themes.Add(Application.Current.Resources["SimpleStyle"].ToString());
            themes.Add(Application.Current.Resources["FullColorfulStyle"].ToString());
            comboTheme.ItemsSource = themes;
            // Setting the selection fires comboTheme_SelectionChanged, which re-applies the saved
            // theme while the window opens.
            comboTheme.SelectedItem = Properties.Settings.Default.Themes;
        }

        /// <summary>
        /// Language chosen in the combo, held until Save; null until the combo first raises
        /// SelectionChanged.
        /// </summary>
        private CustomCultureInfo selectedCulture;
        /// <summary>
        /// Culture name matched at load; Save compares the chosen culture against it to decide
        /// whether a change and restart message are needed.
        /// </summary>
        private string CurrentCultureName = string.Empty;

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btSave_Click(object sender, RoutedEventArgs e)
        {
            //Main主程序
            if (chkLanuchOnWinStart.IsChecked == true)
                Properties.Settings.Default.LanuchOnWindowStart = true;
            else
                Properties.Settings.Default.LanuchOnWindowStart = false;

            if (chkStartInSystemTray.IsChecked == true)
                Properties.Settings.Default.StartInSystemTray = true;
            else
                Properties.Settings.Default.StartInSystemTray = false;

            if (chkPreventHibernation.IsChecked == true)
                Properties.Settings.Default.PreventHibernation = true;
            else
                Properties.Settings.Default.PreventHibernation = false;



            // If no theme is selected, the cast yields null and null is stored.
            Properties.Settings.Default.Themes = (string)comboTheme.SelectedItem;
            // Settings are persisted before the culture change, so the restart message is shown
            // after they are saved.
            Properties.Settings.Default.Save();
            // selectedCulture is set only by the language combo's SelectionChanged; if no item was
            // ever selected it is null here and the current language is kept.
            if (selectedCulture != null && selectedCulture.CultureName != CurrentCultureName)
            {
                CulturesHelper.ChangeCulture(selectedCulture.CultureName);
                MessageBox.Show(Application.Current.Resources["NeedRestart"].ToString());
            }
            this.Close();
        }

        private void btExit_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Creates or opens the subkey under baseKey and stores Value under the upper-cased
        /// KeyName; any exception is shown with the key name and turned into a false result.
        /// Registry value names are case-insensitive, so a later delete of "Cute Timer" finds the
        /// upper-cased "CUTE TIMER".
        /// </summary>
        public bool Write(RegistryKey baseKey, string keyPath, string KeyName, object Value)
        {
            try
            {
                //创建（如果不存在）、打开CU下一个指定子项
                RegistryKey regKey = baseKey.CreateSubKey(keyPath);
                //写入子项名称和键值
                regKey.SetValue(KeyName.ToUpper(), Value);
                regKey.Close();
                return true;
            }
            catch (System.Exception e)
            {
                //异常信息
                MessageBox.Show(e.Message, "写入[ " + KeyName.ToUpper());
                return false;
            }
        }

        private void chkLanuchOnWinStart_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (chkLanuchOnWinStart.IsChecked == true)
                {
                    // Quotes the executable path so spaces survive, and appends -WhileWinStart so
                    // the program can tell it was started at logon; errors from the write are
                    // reported inside Write.
                    Write(Registry.LocalMachine, "Software\\Microsoft\\Windows\\CurrentVersion\\Run", "Cute Timer", "\"" + System.Windows.Forms.Application.ExecutablePath.ToString() + "\" -WhileWinStart");
                }
                else
                {
                    RegistryKey Key;
                    Key = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run", true);
                    // Passing false means no exception is thrown if the value does not exist; if
                    // the Run key itself cannot be opened, the exception is shown by the catch
                    // below.
                    Key.DeleteValue("Cute Timer", false);
                    Key.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            
        }

        private void btCheckUpdate_Click(object sender, RoutedEventArgs e)
        {
            CheckForUpdate.CheckUpdate();
        }

        private void Window_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Lets the borderless window be dragged from any point; DragMove needs the left button
            // held down, which this event guarantees.
            DragMove();
        }

        private void comboLanguage_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            selectedCulture = (CustomCultureInfo)comboLanguage.SelectedItem;
        }

        private void comboTheme_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Takes effect immediately; Cancel only closes, so the theme stays applied for this
            // session while the saved Themes setting is unchanged.
            ThemesHelper.ChangeTheme((string)comboTheme.SelectedItem);
        }
    }
}
