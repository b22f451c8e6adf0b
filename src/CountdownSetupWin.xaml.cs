/*
 * Dialog for adding or editing one countdown clock. The constructor fills the controls either from
 * a given clock or with defaults, and the handlers record the alarm source and the chosen template
 * in fields. Save copies the controls into the clock and puts it into App.CountdownClocks. A null
 * argument means a new clock that Save appends; a non-null one is edited in place, and its list
 * entry is replaced by matching _name. The alarm is either a built-in sound named in the combo or
 * a file from disk, tracked by _soundFromHardDrive and _soundFile.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Win32;
using Cute_Timer.Code.Styles;
using Cute_Timer.Code;
using Cute_Timer.Controls;

namespace Cute_Timer
{
    /// <summary>
    /// Interaction logic for CountdownSetupWin.xaml
    /// </summary>
    public partial class CountdownSetupWin : Window
    {
        /// <summary>
        /// Raised by Save after App.CountdownClocks has been updated and before the window closes.
        /// </summary>
        public event Action CountdownClockSetupSaved;
        /// <summary>
        /// Starts as a fresh item for the add case. In edit mode it is replaced by the caller's
        /// instance, so Save changes that object directly.
        /// </summary>
        CountdownClockItem _countdownClock = new CountdownClockItem();
        /// <summary>
        /// Set once during construction from whether a clock was passed. Save uses it to choose
        /// between replacing and appending, and the style handlers write SelectStyle at once only
        /// when it is false.
        /// </summary>
        bool IsEditMode;
        /// <summary>
        /// The template whose panel colour, font colour and font Save copies when the template
        /// option is checked; each StyleList selection change replaces it.
        /// </summary>
        FloatWinStyleDataType _floatwinstyle;
        // The alarm source chosen in this dialog; it is written to the clock only on Save.
        bool _soundFromHardDrive;
        /// <summary>
        /// Disk path of the alarm. It stays null until a file is browsed or an edited clock already
        /// uses one, and Save treats null as no disk file.
        /// </summary>
        string _soundFile;
        /// <summary>
        /// Pass null to create a new clock, or an existing clock to edit it.
        /// </summary>
        public CountdownSetupWin(CountdownClockItem _CountdownClock)
        {
            InitializeComponent();
            LoadImages();
            // Fonts are listed before the init call because it sets FontFamilyList.Text.
            this.FontFamilyList.ItemsSource = FontUtility.GetSystemFontFamilies();
            _floatwinstyle = new FloatWinStyleDataType();
            iniCountdownClockSetup(_CountdownClock);
        }

        void LoadImages()
        {
            this.imgCountDown.Source = Cute_Timer.Code.LoadImage._load("countdownBell.png");
            this.imgAudios.Source = Cute_Timer.Code.LoadImage._load( "music_icon.png");
            this.imgPlay.Source = Cute_Timer.Code.LoadImage._load( "music_play1(26-26).png");
            this.imgStopClick.Source = Cute_Timer.Code.LoadImage._load( "music_stop(26-26).png");
        }

        void iniCountdownClockSetup(CountdownClockItem countDownClock)
        {
            // The style list is filled first because both branches below select an entry in it.
            this.StyleList.ItemsSource = FloatWinStyles.IniStyleWins();
            iniCombo();

            if (countDownClock != null)
            {
                IsEditMode = true;
            }
            else
            {
                IsEditMode = false;
            }

            if (countDownClock != null)
            {
                _countdownClock = countDownClock;
                this.txtID.Text = _countdownClock.ClockName;
                // The Saved values are shown rather than Hours, Minutes and Seconds, so the dialog
                // offers the duration last saved.
                this.HourPicker.Value = _countdownClock.SavedHours;
                this.MinutePicker.Value = _countdownClock.SavedMinutes;
                this.SecondPicker.Value = _countdownClock.SavedSeconds;

                if (_countdownClock.SelectStyle == SelectStyleType.SelectFromCustom)
                {
                    this.SelectFromCustom.IsChecked = true;
                    this.ColorPicker_bg.SelectedColor = _countdownClock.PanelColor;
                    this.ColorPicker_font.SelectedColor = _countdownClock.FontColor;
                    this.FontFamilyList.Text = _countdownClock.Fontfamily.ToString();
                }
                else
                {
                    this.SelectFromStyle.IsChecked = true;
                    // A template object is rebuilt from the clock's own colours and font, using
                    // the font name as its StyleName. If the template option stays checked, Save
                    // copies the same values back.
                    _floatwinstyle.StyleName = _countdownClock.Fontfamily.ToString();
                    _floatwinstyle.Fontfamily = _countdownClock.Fontfamily;
                    _floatwinstyle.Fontcolor = new SolidColorBrush(_countdownClock.FontColor);
                    _floatwinstyle.PanelColor = new SolidColorBrush(_countdownClock.PanelColor);
                    this.StyleList.SelectedItem = _floatwinstyle;

                    // The custom pickers are filled too, so switching to the custom option starts
                    // from the current look.
                    this.ColorPicker_bg.SelectedColor = _countdownClock.PanelColor;
                    this.ColorPicker_font.SelectedColor = _countdownClock.FontColor;
                    this.FontFamilyList.Text = _countdownClock.Fontfamily.ToString();
                }

                if (_countdownClock.AlarmSoundFromHardDrive)
                {
                    // The combo is cleared so that Save's empty-text check keeps the disk file
                    // when no built-in name is picked.
                    this.comboAlarm.Text = "";
                    this._soundFromHardDrive = true;
                    this._soundFile = _countdownClock.AlarmSoundFile;
                }
                else
                {
                    this.comboAlarm.Text = _countdownClock.AlarmSoundFile;
                }
                if (_countdownClock.OnZero == OnZeroAction.RestartTimer)
                {
                    // Index 1 is the Loop entry and index 0 the Stop entry, in the order iniCombo
                    // builds the list.
                    this.comboOnZero.SelectedIndex = 1;
                }
                else
                {
                    this.comboOnZero.SelectedIndex = 0;
                }
            }
            else
            {
                // The default name is the localized Countdown text followed by the next ordinal;
                // with two clocks already in the list, the suffix is 3.
                this.txtID.Text = Application.Current.Resources["Countdown"].ToString() + (App.CountdownClocks.Count + 1).ToString();
                this.HourPicker.Value = 0;
                this.MinutePicker.Value = 0;
                this.SecondPicker.Value = 0;

                this.StyleList.SelectedIndex = 0;
                this.SelectFromStyle.IsChecked = true;

                this.ColorPicker_bg.SelectedColor = Colors.LightGray;
                this.ColorPicker_font.SelectedColor = Colors.Black;
                this.FontFamilyList.Text = "그림자";
                this.comboAlarm.Text = "Alarm_Fanfare";

                // _name is a timestamp to the millisecond. In edit mode Save finds the list entry
                // by comparing it, so it has to stay unchanged after creation.
                this._countdownClock._name = DateTime.Now.ToString("yyyy.MM.dd.HH.mm.ss.fff");
                this._countdownClock.ClockName = this.txtID.Text;
                this._countdownClock.Hours = 0;
                this._countdownClock.Minutes = 0;
                this._countdownClock.Seconds = 0;
                // The new clock starts with the first template's look, matching the StyleList
                // selection made above.
                this._floatwinstyle = this.StyleList.SelectedItem as FloatWinStyleDataType;
                this._countdownClock.PanelColor = _floatwinstyle.PanelColor.Color;
                this._countdownClock.FontColor = _floatwinstyle.Fontcolor.Color;
                this._countdownClock.Fontfamily = _floatwinstyle.Fontfamily;
                this._countdownClock.SelectStyle = SelectStyleType.SelectFromTemplate;

                this._countdownClock.AlarmSoundFile = comboAlarm.Text;
                this._countdownClock.AlarmSoundFromHardDrive = false;
                this._countdownClock.OnZero = OnZeroAction.StopTimer;
                this._countdownClock.FloatWinOpacity = 8;
            }
        }

        void iniCombo()
        {
            // Sound names come from App.soundList through the data context. Making the combo
            // editable lets its text be set to a name or cleared when a disk file is used.
            this.comboAlarm.DataContext = App.soundList;
            this.comboAlarm.IsEditable = true;

            // Stop has to stay first and Loop second, because the index mapping used when editing
            // and Save's text comparison both rely on these resource strings.
            List<string> litm = new List<string>()
            {
                Application.Current.Resources["Stop"].ToString(),
                Application.Current.Resources["Loop"].ToString()
            };
            this.comboOnZero.DataContext = litm;
            this.comboOnZero.IsEditable = true;
            this.comboOnZero.SelectedIndex = 0;
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btAlarmFolderOpen_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog fDialog = new OpenFileDialog();
            fDialog.DefaultExt = ".mp3";
            fDialog.Filter = "Audio Files (*.mp3, *.wma, *.wav) |*.MP3;*.WMA;*.WAV";
            // A cancelled dialog leaves the earlier choice unchanged.
            if ((bool)fDialog.ShowDialog() == true)
            {
                // Choosing a file switches the source to disk and empties the combo, which Save
                // reads as keeping that file.
                this._soundFile = fDialog.FileName;
                this._soundFromHardDrive = true;
                this.comboAlarm.Text = "";
            }
        }

        private void btAlarmTrialPlay_Click(object sender, RoutedEventArgs e)
        {
            // Plays what Save would store: the combo's sound name for a built-in alarm, or the
            // browsed path for a disk alarm. An empty name or path plays nothing.
            if (!_soundFromHardDrive)
            {
                if (!string.IsNullOrEmpty(this.comboAlarm.Text))
                {
                    MediaPlay.SoundPlay(this.comboAlarm.Text);
                }
            }
            else if (!string.IsNullOrEmpty(_soundFile))
            {
                MediaPlay.SoundPlayFromHardDrive(this._soundFile);
            }
        }

        private void btAlarmStop_Click(object sender, RoutedEventArgs e)
        {
            // The stop call is picked by the current source flag.
            if (!_soundFromHardDrive)
            {
                MediaPlay.StopSound();
            }
            else
            {
                MediaPlay.StopSoundFromHardDrive();
            }
        }

        /// <summary>
        /// Clicking the combo switches the alarm back to a built-in sound, so Save takes a sound
        /// name in the combo as the file.
        /// </summary>
        private void comAlarmSound_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this._soundFromHardDrive = false;
        }

        private void btSave_Click(object sender, RoutedEventArgs e)
        {
            //Validate the clock name
            if (string.IsNullOrEmpty(this.txtID.Text))
            {
                // An empty name aborts Save with nothing written, leaving the dialog open.
                this.txtID.Focus();
                return;
            }

            this._countdownClock.ClockName = this.txtID.Text;
            // A cleared IntegerUpDown has a null Value, which counts as 0.
            this._countdownClock.Hours = this.HourPicker.Value ?? 0;
            this._countdownClock.Minutes = this.MinutePicker.Value ?? 0;
            this._countdownClock.Seconds = this.SecondPicker.Value ?? 0;

            // The Saved fields keep the entered duration alongside Hours, Minutes and Seconds, and
            // the dialog reads them back when editing.
            this._countdownClock.SavedHours = this._countdownClock.Hours;
            this._countdownClock.SavedMinutes = this._countdownClock.Minutes;
            this._countdownClock.SavedSeconds = this._countdownClock.Seconds;

            // If neither option is checked, the clock keeps its earlier look.
            if ((bool)this.SelectFromStyle.IsChecked)
            {
                this._countdownClock.PanelColor = _floatwinstyle.PanelColor.Color;
                this._countdownClock.FontColor = _floatwinstyle.Fontcolor.Color;
                this._countdownClock.Fontfamily = _floatwinstyle.Fontfamily;
                this._countdownClock.SelectStyle = SelectStyleType.SelectFromTemplate;
            }
            else if ((bool)this.SelectFromCustom.IsChecked)
            {
                this._countdownClock.PanelColor = this.ColorPicker_bg.SelectedColor;
                this._countdownClock.FontColor = this.ColorPicker_font.SelectedColor;
                // The font is built from whatever text is in the font box.
                this._countdownClock.Fontfamily = new FontFamily(this.FontFamilyList.Text);
                this._countdownClock.SelectStyle = SelectStyleType.SelectFromCustom;
            }

            // The choice is compared by text against the Loop resource; any other text, including
            // an empty one, yields StopTimer.
            if (comboOnZero.Text == Application.Current.Resources["Loop"].ToString())
            {
                this._countdownClock.OnZero = OnZeroAction.RestartTimer;
            }
            else
            {
                this._countdownClock.OnZero = OnZeroAction.StopTimer;
            }

            // A click on the combo that picks no sound name keeps the disk file.
            if (string.IsNullOrEmpty(comboAlarm.Text) && _soundFile != null)
            {
                this._soundFromHardDrive = true;
            }
            // The flag and the file are written together, so AlarmSoundFile holds either a sound
            // name or a disk path, as the flag says.
            this._countdownClock.AlarmSoundFromHardDrive = _soundFromHardDrive;
            if (!_soundFromHardDrive)
            {
                this._countdownClock.AlarmSoundFile = comboAlarm.Text;
            }
            else
            {
                this._countdownClock.AlarmSoundFile = _soundFile;
            }

            if (IsEditMode)
            {
                // The entry with the same _name is removed and the edited object is inserted at
                // the same index, keeping list order. If no entry matches, the list is unchanged.
                for (int i = 0; i < App.CountdownClocks.Count; i++)
                {
                    if(App.CountdownClocks[i]._name == this._countdownClock._name)
                    {
                        App.CountdownClocks.RemoveAt(i);
                        App.CountdownClocks.Insert(i,_countdownClock);
                        break;
                    }
                }
            }
            else
            {
                // A new clock is appended after the existing ones.
                App.CountdownClocks.Add(_countdownClock);
            }

            this.CountdownClockSetupSaved();

            this.Close();
        }

        private void btExit_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void SelectFromStyle_Checked(object sender, RoutedEventArgs e)
        {
            // In edit mode SelectStyle is written only by Save, so closing without saving leaves
            // the caller's clock style as it was.
            if (!IsEditMode) this._countdownClock.SelectStyle = SelectStyleType.SelectFromTemplate;
        }

        private void SelectFromCustom_Checked(object sender, RoutedEventArgs e)
        {
            if (!IsEditMode) this._countdownClock.SelectStyle = SelectStyleType.SelectFromCustom;
        }

        private void StyleList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Keeps the picked template for Save; the first added item is the new selection.
            _floatwinstyle = e.AddedItems[0] as FloatWinStyleDataType;
            if (!IsEditMode) this._countdownClock.SelectStyle = SelectStyleType.SelectFromTemplate;
        }
    }
}
