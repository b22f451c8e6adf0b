/*
 * Dialog that creates a new alarm or edits an existing one, then stores it in App.AlarmClocks. The
 * constructor loads images, font and style lists, then fills the controls either from the given
 * item or from defaults. The user picks a template style or custom colors and font, and a sound
 * that is either a built-in name typed in the combo or a file path chosen through a file dialog.
 * _soundFromHardDrive and _soundFile track that source until Save copies everything onto the item.
 * Save then raises AlarmClockSetupSaved and closes the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;

using Cute_Timer.Code;
using Cute_Timer.Controls;
using Cute_Timer.Code.Styles;
using Microsoft.Win32;

namespace Cute_Timer
{
    public partial class AlarmSetupWin : Window
    {
        /// <summary>
        /// Raised after the alarm has been stored in App.AlarmClocks and just before the window
        /// closes.
        /// </summary>
        public event Action AlarmClockSetupSaved;
        /// <summary>
        /// In new mode this fresh item is filled and added on Save; in edit mode it is replaced by
        /// the item passed in.
        /// </summary>
        AlarmClockItem _alarmClock = new AlarmClockItem();
        bool IsEditMode;
        /// <summary>
        /// Holds the currently chosen template style; Save reads its colors and font when the style
        /// option is checked.
        /// </summary>
        FloatWinStyleDataType _floatwinstyle;
        // The sound source chosen in this dialog; it is written to the alarm only on Save.
        bool _soundFromHardDrive;
        string _soundFile;

        /// <summary>
        /// Null opens the dialog for a new alarm. An existing item opens edit mode and is changed
        /// in place on Save.
        /// </summary>
        public AlarmSetupWin(AlarmClockItem _AlarmClock)
        {
            this.InitializeComponent();
            LoadImages();
            FontFamilyList.ItemsSource = FontUtility.GetSystemFontFamilies();
            _floatwinstyle = new FloatWinStyleDataType();
            iniAlarmClockSetup(_AlarmClock);
        }
        #region Initialize
        private void LoadImages()
        {
            // Load Images for project
            this.imgAlarm.Source = LoadImage._load("alarm2.png");
            this.imgAudios.Source = LoadImage._load("audio.png");
            this.imgPlay.Source = LoadImage._load("play.png");
            this.imgStopClick.Source = LoadImage._load("stop.png");
        }
        private void iniAlarmClockSetup(AlarmClockItem alarmClock)
        {
            StyleList.ItemsSource = FloatWinStyles.IniStyleWins();
            iniCombo();
            if (alarmClock != null)
            {
                IsEditMode = true;
            }
            else
            {
                IsEditMode = false;
            }
            if (alarmClock != null)
            {
                _alarmClock = alarmClock;
                txtID.Text = _alarmClock.ClockName;
                TimePicker.Value = _alarmClock.dAlarm;
                if (_alarmClock.SelectStyle == SelectStyleType.SelectFromCustom)
                {
                    SelectFromCustom.IsChecked = true;
                    ColorPicker_bg.SelectedColor = _alarmClock.PanelColor;
                    ColorPicker_font.SelectedColor = _alarmClock.FontColor;
                    FontFamilyList.Text = _alarmClock.Fontfamily.ToString();
                }
                else
                {
                    SelectFromStyle.IsChecked = true;
                    // Rebuilds a style object from the stored colors and font, so that a Save with
                    // the style option checked keeps them unless another style is picked.
                    _floatwinstyle.StyleName = _alarmClock.Fontfamily.ToString();
                    _floatwinstyle.Fontfamily = _alarmClock.Fontfamily;
                    _floatwinstyle.Fontcolor = new SolidColorBrush(_alarmClock.FontColor);
                    _floatwinstyle.PanelColor = new SolidColorBrush(_alarmClock.PanelColor);
                    StyleList.SelectedItem = _floatwinstyle;
                    ColorPicker_bg.SelectedColor = _alarmClock.PanelColor;
                    ColorPicker_font.SelectedColor = _alarmClock.FontColor;
                    FontFamilyList.Text = _alarmClock.Fontfamily.ToString();
                }
                if (_alarmClock.AlarmSoundFromHardDrive)
                {
                    // An empty combo plus a non-null _soundFile is what Save reads as a file-based
                    // sound.
                    comboAlarm.Text = "";
                    _soundFromHardDrive = true;
                    _soundFile = _alarmClock.AlarmSoundFile;
                }
                else
                {
                    comboAlarm.Text = _alarmClock.AlarmSoundFile;
                }
            }
            else
            {
                // The default name is the AlarmName resource plus the next count; with two alarms
                // stored it ends in "3".
                txtID.Text = System.Windows.Application.Current.Resources["AlarmName"].ToString() + (App.AlarmClocks.Count + 1);
                TimePicker.Value = DateTime.Now;
                ColorPicker_bg.SelectedColor = Colors.LightGray;
                ColorPicker_font.SelectedColor = Colors.Black;
                FontFamilyList.Text = "Arial";
                comboAlarm.Text = "MarimbaRing";
                StyleList.SelectedIndex = 0;
                SelectFromStyle.IsChecked = true;

                // Set _alarmClock Item
                _alarmClock._name = DateTime.Now.ToString();
                _alarmClock.ClockName = txtID.Text;
                _alarmClock.dAlarm = TimePicker.Value.Value;
                // Relies on index 0 having been selected above, so the style list must hold at
                // least one item.
                _floatwinstyle = StyleList.SelectedItem as FloatWinStyleDataType;
                _alarmClock.PanelColor = _floatwinstyle.PanelColor.Color;
                _alarmClock.FontColor = _floatwinstyle.Fontcolor.Color;
                _alarmClock.Fontfamily = _floatwinstyle.Fontfamily;
                _alarmClock.SelectStyle = SelectStyleType.SelectFromTemplate;
                _alarmClock.AlarmSoundFile = comboAlarm.Text;
                _alarmClock.AlarmSoundFromHardDrive = false;
                _alarmClock.FloatWinOpacity = 8;

            }

        }
        private void iniCombo()
        {
            // Editable so the user can type a sound name and the code can clear the text; Save
            // takes the text as the built-in sound name.
            comboAlarm.DataContext = App.soundList;
            comboAlarm.IsEditable = true;
        }
        #endregion
        /// <summary>
        /// Pressing the left button anywhere on the window starts a drag that moves it.
        /// </summary>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// A chosen file marks the sound as file-based and clears the box. Cancelling leaves the
        /// earlier choice unchanged.
        /// </summary>
        private void btAlarmFolderOpen_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.DefaultExt = ".wav";
            dlg.Filter = "Media files (*.wav;*.mp3;*.wma)|*.wav;*.mp3;*.wma";
            bool? result = dlg.ShowDialog(); 

            if (result == true)
            {
                _soundFile = dlg.FileName;
                _soundFromHardDrive = true;
                comboAlarm.Text = ""; 
            }
        }
        /// <summary>
        /// Plays whichever source the flag points at; an empty name or path plays nothing.
        /// </summary>
        private void btAlarmTrialPlay_Click(object sender, RoutedEventArgs e)
        {
            if (_soundFromHardDrive == false)
            {
                if (!string.IsNullOrEmpty(comboAlarm.Text))
                {
                    MediaPlay.SoundPlay(comboAlarm.Text);
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(_soundFile))
                {
                    MediaPlay.SoundPlayFromHardDrive(_soundFile);
                }
            }
        }
        /// <summary>
        /// Stops the player that matches the current value of the source flag.
        /// </summary>
        private void btAlarmStop_Click(object sender, RoutedEventArgs e)
        {
            if (_soundFromHardDrive == false)
            {
                MediaPlay.StopSound();
            }
            else
            {
                MediaPlay.StopSoundFromHardDrive();
            }
        }
        /// <summary>
        /// Touching the combo switches back to built-in sounds. On Save a sound name in the combo
        /// then replaces the stored path.
        /// </summary>
        private void comAlarmSound_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _soundFromHardDrive = false; 
        }
        private void btSave_Click(object sender, RoutedEventArgs e)
        {
            // An empty name blocks saving and puts the cursor back in the name box.
            if (string.IsNullOrEmpty(txtID.Text))
            {
                txtID.Focus();
                return;
            }

            _alarmClock.ClockName = this.txtID.Text;
            // If the picker holds no value, the earlier alarm time is kept.
            _alarmClock.dAlarm = TimePicker.Value ?? _alarmClock.dAlarm;

            // If neither option is checked, the stored colors, font and style type stay as they
            // were.
            if (SelectFromStyle.IsChecked == true)
            {
                _alarmClock.PanelColor = _floatwinstyle.PanelColor.Color;
                _alarmClock.FontColor = _floatwinstyle.Fontcolor.Color;
                _alarmClock.Fontfamily = _floatwinstyle.Fontfamily;
                _alarmClock.SelectStyle = SelectStyleType.SelectFromTemplate;
            }
            else if (SelectFromCustom.IsChecked == true)
            {
                _alarmClock.PanelColor = (Color)ColorPicker_bg.SelectedColor;
                _alarmClock.FontColor = (Color)ColorPicker_font.SelectedColor;
                _alarmClock.Fontfamily = new FontFamily(FontFamilyList.Text);
                _alarmClock.SelectStyle = SelectStyleType.SelectFromCustom;
            }
            
            // A file-based sound keeps the path chosen in the file dialog rather than the cleared
            // combo text, also when the combo was touched but no sound name was picked.
            if (string.IsNullOrEmpty(comboAlarm.Text) && _soundFile != null)
            {
                _soundFromHardDrive = true;
            }
            _alarmClock.AlarmSoundFromHardDrive = _soundFromHardDrive;
            if (_soundFromHardDrive == false)
            {
                _alarmClock.AlarmSoundFile = comboAlarm.Text;
            }
            else
            {
                _alarmClock.AlarmSoundFile = _soundFile;
            }

            //Save
            if (IsEditMode)
            {
                // The matching entry is replaced at the same index so list order is kept; if no
                // entry has the same _name, the list is left unchanged.
                for (int i = 0; i < App.AlarmClocks.Count; i++)
                {
                    if (App.AlarmClocks[i]._name == _alarmClock._name)
                    {
                        App.AlarmClocks.RemoveAt(i);
                        App.AlarmClocks.Insert(i, _alarmClock);
                        break;
                    }
                }

            }
            else
            {
                App.AlarmClocks.Add(_alarmClock);
            }

            // Fire Event
            AlarmClockSetupSaved();
            this.Close();
        }

        private void btExit_Click(object sender, RoutedEventArgs e)
        {
            this.Close();

        }

        /// <summary>
        /// Keeps _floatwinstyle in step with the list, since Save reads the style from this field
        /// and not from the list.
        /// </summary>
        private void StyleList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _floatwinstyle = e.AddedItems[0] as FloatWinStyleDataType;
            // In new mode the choice is recorded on the item at once; in edit mode only Save
            // changes SelectStyle.
            if (!IsEditMode) _alarmClock.SelectStyle = SelectStyleType.SelectFromTemplate;
        }

        private void SelectFromStyle_Checked(object sender, RoutedEventArgs e)
        {
            if (!IsEditMode) _alarmClock.SelectStyle = SelectStyleType.SelectFromTemplate;
        }

        private void SelectFromCustom_Checked(object sender, RoutedEventArgs e)
        {
            if (!IsEditMode) _alarmClock.SelectStyle = SelectStyleType.SelectFromCustom;
        }
    }
      
}
