/*
 * Dialog where the user picks what happens when the countdown ends: one of five radio-button
 * choices (Shutdown, Restart, LockComputer, TurnOffMonitor, LogOff) or a list of applications and
 * links held in Apps. Entries are added or edited in two overlay panels, AppPanel for executables
 * and LinkPanel for URLs. Selecting a list row stores its FileName in _editfilename, and a panel's
 * OK removes the entry with that name before appending the new one. OK copies the outcome into
 * ActionType and ShutdownPCType, raises ActionsDataSaved and closes. Stored values are the
 * localized resource strings themselves.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Cute_Timer.Code;
using Microsoft.Win32;

namespace Cute_Timer.SetupWins
{
    public partial class ActionsSetupWin : Window
    {
        /// <summary>
        /// Backing delegate for ActionsDataSaved; btOK_Click invokes it directly rather than
        /// through the event.
        /// </summary>
        private Action _actionsDataSaved;

        /// <summary>
        /// Raised by btOK_Click after ActionType and ShutdownPCType are filled, so handlers can
        /// read both before the window closes.
        /// </summary>
        public event Action ActionsDataSaved
        {
            add { _actionsDataSaved += value; }
            remove { _actionsDataSaved -= value; }
        }
        

        private string _actiontype;
        public string ActionType
        {
            get { return _actiontype; }
            set { _actiontype = value; }
        }


        private string _shudownpctype;
        public string ShutdownPCType
        {
            get { return _shudownpctype; }
            // Keeps the radio buttons in step with the value by exact comparison against the
            // current resource strings; an empty value or one matching none of the five leaves
            // every radio as it was.
            set {
                _shudownpctype = value;
                if (!string.IsNullOrEmpty(_shudownpctype))
                {
                    if (_shudownpctype == (string)Application.Current.Resources["Shutdown"])
                        this.rShutdown.IsChecked = true;
                    else if (_shudownpctype == (string)Application.Current.Resources["Restart"])
                        this.rRestart.IsChecked = true;
                    else if (_shudownpctype == (string)Application.Current.Resources["LockComputer"])
                        this.rLockComputer.IsChecked = true;
                    else if (_shudownpctype == (string)Application.Current.Resources["TurnOffMonitor"])
                        this.rTurnOffMonitor.IsChecked = true;
                    else if (_shudownpctype == (string)Application.Current.Resources["LogOff"])
                        this.rLogOff.IsChecked = true;
                }
            }
        }


        private List<AppDataType> _apps;
        public List<AppDataType> Apps
        {
            get { return _apps; }
            set
            {
                _apps = value;
                if (_apps != null)
                {
                    // Clearing ItemsSource first forces the ListBox to re-read the list, because
                    // List<T> raises no change notifications; the same null-then-assign pattern
                    // follows every edit below.
                    this.AppList.ItemsSource = null;
                    this.AppList.ItemsSource = _apps;
                }
            }
        }

        /// <summary>
        /// Row last chosen in AppList; EditItem and btDelete_Click read it, and it is not cleared
        /// when the list is rebuilt.
        /// </summary>
        private AppDataType _listboxSelectedItem;

        /// <summary>
        /// FileName of the entry a panel's OK will replace; empty means OK only appends. Set by
        /// AppList_SelectionChanged, cleared by the Add buttons and after a replacement.
        /// </summary>
        private string _editfilename;


        public ActionsSetupWin()
        {
            this._actiontype = string.Empty;

            this._shudownpctype = string.Empty;

            _apps = new List<AppDataType>();

            _editfilename = string.Empty;

            InitializeComponent();

            // Must follow InitializeComponent, since it touches named controls that
            // InitializeComponent creates.
            iniWindows();

            _listboxSelectedItem = new AppDataType();
        }

        private void iniWindows()
        {
            this.imgEnableActions.Source = LoadImage._load("actionsOn");

            // Index 0 (normal) is the default and the value the app panel resets to; EditItem
            // reselects an entry's stored WindowState by matching these strings.
            List<string> myWindowState = new List<string>() { 
                (string)Application.Current.Resources["WindowNormal"],
                (string)Application.Current.Resources["WindowMaximized"],
                (string)Application.Current.Resources["WindowMinimize"],
                (string)Application.Current.Resources["WindowHidden"]
            };
            this.comWindowState.ItemsSource = myWindowState;
            this.comWindowState.SelectedIndex = 0;
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btOK_Click(object sender, RoutedEventArgs e)
        {
            // Example: with two entries in Apps, ActionType becomes the ActionAfterCountdownFails
            // string and ShutdownPCType the Shutdown string, whatever radio was checked; with
            // none, the checked radio decides.
            if (this.Apps.Count > 0)
            {
                this.ActionType = (string)Application.Current.Resources["ActionAfterCountdownFails"];
                this.ShutdownPCType = (string)Application.Current.Resources["Shutdown"];
                this.rShutdown.IsChecked = true;
            }
            else
            {
                this.ActionType = (string)Application.Current.Resources["ActionAfterCountdownSucceeds"];
                // If no radio is checked, ShutdownPCType keeps its previous value; assigning it
                // reruns the setter, which rechecks the same radio.
                if (this.rShutdown.IsChecked ?? false)
                    this.ShutdownPCType = (string)Application.Current.Resources["Shutdown"];
                else if (this.rRestart.IsChecked ?? false)
                    this.ShutdownPCType = (string)Application.Current.Resources["Restart"];
                else if (this.rLockComputer.IsChecked ?? false)
                    this.ShutdownPCType = (string)Application.Current.Resources["LockComputer"];
                else if (this.rTurnOffMonitor.IsChecked ?? false)
                    this.ShutdownPCType = (string)Application.Current.Resources["TurnOffMonitor"];
                else if (this.rLogOff.IsChecked ?? false)
                    this.ShutdownPCType = (string)Application.Current.Resources["LogOff"];
            }

            
            // Handlers run synchronously here, while the window is still open.
            _actionsDataSaved();
            this.Close();
        }

        private void btCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btAddApps_Click(object sender, RoutedEventArgs e)
        {
            // Cleared so that OK appends a new entry instead of replacing the row selected
            // earlier.
            this._editfilename = string.Empty;

            this.AppPanel.Visibility = Visibility.Visible;

            // Only one editing panel is shown at a time.
            this.LinkPanel.Visibility = Visibility.Hidden;
        }

        private void btAddLink_Click(object sender, RoutedEventArgs e)
        {
            this._editfilename = string.Empty;

            this.LinkPanel.Visibility = Visibility.Visible;

            this.AppPanel.Visibility = Visibility.Hidden;
        }

        private void btEdit_Click(object sender, RoutedEventArgs e)
        {
            if (this.AppList.SelectedIndex == -1)
                return;

            this.EditItem();
        }

        private void AppListBoxItem_MouseDoubleClick(object sender, RoutedEventArgs e)
        {
            if (this.AppList.SelectedIndex == -1)
                return;

            this.EditItem();
        }

        /// <summary>
        /// Only fills a panel from the selected row; the replacement itself happens in the panel's
        /// OK, keyed by the _editfilename that selection recorded.
        /// </summary>
        private void EditItem()
        {
            if (_listboxSelectedItem != null)
            {
                if (_listboxSelectedItem.appType == AppType.Application)
                {
                    this.txtSelectedFile.Text = _listboxSelectedItem.FileName;

                    this.txtParameters.Text = _listboxSelectedItem.Parameters;

                    // Matched by string equality against the four localized window-state strings.
                    this.comWindowState.SelectedItem = _listboxSelectedItem.WindowState;

                    this.AppPanel.Visibility = Visibility.Visible;

                }
                else if (_listboxSelectedItem.appType == AppType.Link)
                {
                    this.txtSelectedUrl.Text = _listboxSelectedItem.FileName;

                    this.LinkPanel.Visibility = Visibility.Visible;
                }
            }
        }

        private void btDelete_Click(object sender, RoutedEventArgs e)
        {
            if (_listboxSelectedItem != null)
            {
                // Entries are matched by FileName, so with duplicate paths the first one in the
                // list is removed. The break is required: changing a List<T> during foreach makes
                // the next iteration throw.
                foreach (var item in this.Apps)
                {
                    if (item.FileName == _listboxSelectedItem.FileName)
                    {
                        this.Apps.Remove(item);
                        break;
                    }
                }

                // Rebuilding sets SelectedIndex to -1, and the guard in AppList_SelectionChanged
                // then leaves _listboxSelectedItem and _editfilename as they were.
                this.AppList.ItemsSource = null;
                this.AppList.ItemsSource = this.Apps;
            }
        }


        private void btAppPanelClose_Click(object sender, RoutedEventArgs e)
        {
            this.AppPanel.Visibility = Visibility.Hidden;
        }

        private void btSelectFile_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var openFileDialog = new OpenFileDialog();
                openFileDialog.DefaultExt = ".exe";
                openFileDialog.Filter = "Execute Files|*.exe";
                bool? result = openFileDialog.ShowDialog();

                // A null dialog result is treated like Cancel.
                if (result ?? false)
                {
                    // Example: "C:\Tools\app.exe" splits into three parts and the last, "app.exe",
                    // becomes _fileNamevalue.
                    string[] _spString = openFileDialog.FileName.Split('\\');

                    string _fileNamevalue = _spString[_spString.Length - 1];

                    // Accepts a name only when its first dot sits after at least one character:
                    // "app.exe" gives 3 and is taken, ".exe" gives 0 and shows a message.
                    if (_fileNamevalue.IndexOf('.') > 0)
                        this.txtSelectedFile.Text = openFileDialog.FileName;
                    else
                        MessageBox.Show((string)Application.Current.Resources["Txt_SelectThePlace"]);
                }
            }
            catch
            {
                // Any exception from building or showing the dialog ends here with the same
                // message.
                MessageBox.Show((string)Application.Current.Resources["ExceptionPerm"]);
            }

        }

        private void btAppPanelCancel_Click(object sender, RoutedEventArgs e)
        {
            this.AppPanel.Visibility = Visibility.Hidden;
        }

        private void btAppPanelOK_Click(object sender, RoutedEventArgs e)
        {
            // Returns without hiding the panel, so the user can fix the path in place.
            if (string.IsNullOrEmpty(this.txtSelectedFile.Text))
            {
                MessageBox.Show((string)Application.Current.Resources["Txt_SelectNotValid"]);
                this.txtSelectedFile.Focus();
                return;
            }

            AppDataType _appdttype = new AppDataType();
            _appdttype.appType = AppType.Application;
            _appdttype.FileName = this.txtSelectedFile.Text;
            _appdttype.Parameters = this.txtParameters.Text;
            // Text is the displayed string of the selected window state, which EditItem later
            // matches.
            _appdttype.WindowState = this.comWindowState.Text;

            // Example: editing "C:\a.exe" into "C:\b.exe" removes the first entry named "C:\a.exe"
            // and appends the new one, so edited entries move to the end. With no match,
            // _editfilename is kept and the entry is only added.
            if (!string.IsNullOrEmpty(_editfilename))
            {
                foreach (var item in this.Apps)
                {
                    if (item.FileName == _editfilename)
                    {
                        this.Apps.Remove(item);

                        _editfilename = string.Empty;

                        break;
                    }
                }
            }


            this.Apps.Add(_appdttype);

            this.AppList.ItemsSource = null;
            this.AppList.ItemsSource = this.Apps;

            // Resets the form so the next Add starts blank.
            this.txtSelectedFile.Text = string.Empty;
            this.txtParameters.Text = string.Empty;
            this.comWindowState.SelectedIndex = 0;

            this.AppPanel.Visibility = Visibility.Hidden;

        }


        private void btLinkPanelClose_Click(object sender, RoutedEventArgs e)
        {
            this.LinkPanel.Visibility = Visibility.Hidden;
        }

        private void btLinkPanelOK_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(this.txtSelectedUrl.Text))
            {
                MessageBox.Show((string)Application.Current.Resources["Txt_WriteThePlace"]);
                this.txtSelectedUrl.Focus();
                return;
            }

            AppDataType _appdttype = new AppDataType();
            _appdttype.appType = AppType.Link;
            _appdttype.FileName = this.txtSelectedUrl.Text;
            // Links carry only their URL; EditItem reads nothing else for them.
            _appdttype.Parameters = string.Empty;
            _appdttype.WindowState = string.Empty;


            // Same replace-then-append rule as the application panel.
            if (!string.IsNullOrEmpty(_editfilename))
            {
                foreach (var item in this.Apps)
                {
                    if (item.FileName == _editfilename)
                    {
                        this.Apps.Remove(item);

                        _editfilename = string.Empty;

                        break;
                    }
                }
            }


            this.Apps.Add(_appdttype);

            this.AppList.ItemsSource = null;
            this.AppList.ItemsSource = this.Apps;

            this.txtSelectedUrl.Text = string.Empty;

            this.LinkPanel.Visibility = Visibility.Hidden;
        }

        private void btLinkPanelCancel_Click(object sender, RoutedEventArgs e)
        {
            this.LinkPanel.Visibility = Visibility.Hidden;
        }

        private void AppList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Also fires when ItemsSource is reset and the selection clears; the guard skips that
            // case.
            if (this.AppList.SelectedIndex != -1)
            {
                _listboxSelectedItem = new AppDataType();

                // AddedItems[0] is the first newly selected row; its FileName becomes the key for
                // a later replace.
                _listboxSelectedItem = (AppDataType)(e.AddedItems[0]);

                _editfilename = _listboxSelectedItem.FileName;
            }
        }
    }
}
