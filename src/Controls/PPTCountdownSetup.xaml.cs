/*
 * Provides the setup panel for a presentation countdown: the user enters a speech length, a
 * reminder lead time, an alarm sound, a screen corner and colours, and Start opens a topmost
 * PPTWin timer built from those values. After a start, the values the window received are copied
 * into the shared PowerPointCountdown settings, and pptAddNew reads those settings back into the
 * controls when the saved settings file exists. Two private fields decide whether the alarm is a
 * named built-in sound taken from comboAlarm or a file picked from disk. The Start button's
 * caption doubles as the running/stopped state.
 */
using Cute_Timer.Code;
using static Cute_Timer.Code.AllClocks;
using Cute_Timer.Code.Styles;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Cute_Timer.Controls
{
    /// <summary>
    /// PPTCountdownSetup.xaml 的交互逻辑
    /// </summary>
    public partial class PPTCountdownSetup : UserControl
    {
        /// <summary>
        /// True when the alarm is the disk file in _alarmsoundfile, false when comboAlarm.Text
        /// names a built-in sound. The folder dialog sets it, and clicking the combo clears it.
        /// </summary>
        private bool _alarmsoundfromharddrive;
        private string _alarmsoundfile;
        PPTWin pptwin;
        /// <summary>
        /// Template used in template mode. It is replaced whenever StyleList's selection changes,
        /// and Start reads its colours and font.
        /// </summary>
        FloatWinStyleDataType _floatwinstyle;
        public PPTCountdownSetup()
        {
            // Starts empty so trial play does nothing with a disk source until a file has been
            // chosen.
            _alarmsoundfile = string.Empty;
            InitializeComponent();
            this.LoadImages();
            FontFamilyList.ItemsSource = FontUtility.GetSystemFontFamilies();
            _floatwinstyle = new FloatWinStyleDataType();
            // Runs after _floatwinstyle is created, because selecting the first template in
            // IniStyle replaces that placeholder with the list entry.
            this.IniStyle();
        }

        private void LoadImages()
        {
            imgAudios.Source = LoadImage._load(Properties.Resources.audios);
            imgPlay.Source = LoadImage._load(Properties.Resources.play);          
            imgStopClick.Source = LoadImage._load(Properties.Resources.stopClick);
        }

        /// <summary>
        /// Puts every control in its default state and writes matching defaults into
        /// PowerPointCountdown. The colour, font, position and sound values here must stay in step
        /// with those assigned to the controls above.
        /// </summary>
        private void IniStyle()
        {
            HourPicker.Value = 0;
            MinutePicker.Value = 0;
            SecondPicker.Value = 0;
            txtRemind.Text = Properties.Resources.time_to_remind;
            chkEnableSound.IsChecked = true;
            comboAlarm.DataContext = App.soundList;
            comboAlarm.IsEditable = true;
            comboAlarm.Text = Properties.Resources.sound_signal;
            ReminderTimeCombo.ItemsSource = new List<string>()
            {
                Application.Current.Resources[clsResources.byMinute].ToString(),
                Application.Current.Resources[clsResources.bySecond].ToString()
            };
            ReminderTimeCombo.Text = Application.Current.Resources[clsResources.byMinute].ToString();

            comboPosition.ItemsSource = new List<string>()
            {
                Application.Current.Resources[clsResources.LeftTop].ToString(),
                Application.Current.Resources[clsResources.RightTop].ToString(),
                Application.Current.Resources[clsResources.LeftBottom].ToString(),
                Application.Current.Resources[clsResources.RightBottom].ToString()
            };
            comboPosition.Text = Application.Current.Resources[clsResources.RightTop].ToString();

            // Same RGB value as the default PanelColor stored further down.
            ColorPicker_bg.SelectedColor = System.Windows.Media.Color.FromRgb(0, 51, 51);
            ColorPicker_font.SelectedColor = System.Windows.Media.Colors.White;
            FontFamilyList.Text = Properties.Resources.fontfamily;

            StyleList.ItemsSource = FloatWinStyles.IniStyleWins();
            StyleList.SelectedIndex = 0;

            SelectFromStyle.IsChecked = true;

            // basic setting
            PowerPointCountdown.ShowUpTimeType = Application.Current.Resources[clsResources.byMinute].ToString();
            PowerPointCountdown.SelectType = SelectStyleType.SelectFromTemplate;
            PowerPointCountdown.ShowUpTime = 5;
            PowerPointCountdown.SpeechHours = 0;
            PowerPointCountdown.SpeechMinutes = 0;
            PowerPointCountdown.SpeechSeconds = 0;
            PowerPointCountdown.EnableSound = true;
            PowerPointCountdown.AlarmSoundFromHardDrive = false;
            PowerPointCountdown.AlarmSoundFile = Properties.Resources.sound_signal;
            PowerPointCountdown.Position = Application.Current.Resources[clsResources.RightTop].ToString();
            PowerPointCountdown.PanelColor = ColorConverters.M2S(System.Windows.Media.Color.FromRgb(0, 51, 51));
            PowerPointCountdown.FontColor = ColorConverters.M2S(System.Windows.Media.Colors.White);
            PowerPointCountdown.Fontfamily = Properties.Resources.fontfamily;
        }
        /// <summary>
        /// Only a confirmed dialog switches the alarm to the chosen disk file.
        /// </summary>
        private void btAlarmFolderOpen_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.DefaultExt = clsResources.AudiosExt;
            dialog.Filter = clsResources.AduioFilter;
            bool? result = dialog.ShowDialog();
            // A cancelled dialog leaves the previous sound choice as it was.
            if (result == true)
            {
                _alarmsoundfile = dialog.FileName;
                _alarmsoundfromharddrive = true;
                // Blanks the combo so it does not show a built-in sound name while a disk file is
                // the active source.
                comboAlarm.Text = "";
            }
        }

        /// <summary>
        /// Plays from whichever source the flag selects and skips an empty name or path, so nothing
        /// plays before a sound is set.
        /// </summary>
        private void btAlarmTrialPlay_Click(object sender, RoutedEventArgs e)
        {
            if (!_alarmsoundfromharddrive)
            {
                if (!string.IsNullOrEmpty(comboAlarm.Text))
                {
                    MediaPlay.SoundPlay(comboAlarm.Text);
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(_alarmsoundfile))
                {
                    MediaPlay.SoundPlayFromHardDrive(_alarmsoundfile);
                }
            }
        }

        /// <summary>
        /// Stops the player that matches the current source flag.
        /// </summary>
        private void btAlarmStop_Click(object sender, RoutedEventArgs e)
        {
            if (!_alarmsoundfromharddrive)
            {
                MediaPlay.StopSound();
            }
            else
            {
                MediaPlay.StopSoundFromHardDrive();
            }
        }

        /// <summary>
        /// Any click on the sound combo switches back to built-in sounds. The last disk path stays
        /// in _alarmsoundfile but is ignored while the flag is false.
        /// </summary>
        private void comAlarmSound_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            _alarmsoundfromharddrive = false;
        }

        /// <summary>
        /// The caption is compared with the localized Start and Stop strings, so the toggle only
        /// works while the caption holds exactly one of those resource texts.
        /// </summary>
        private void btStart_Click(object sender, RoutedEventArgs e)
        {
            if ((string)btStart.Content == Application.Current.Resources[clsResources.CUTETIMER_START].ToString())
            {
                // Each start builds a fresh window. The Closed handler restores the Start caption
                // even when the user closes the timer window directly.
                this.pptwin = new PPTWin();
                this.pptwin.Closed += delegate(object s, EventArgs ee)
                {
                    this.btStart.Content = Application.Current.Resources[clsResources.CUTETIMER_START].ToString();
                };
                this.pptwin.ShowUpTimeType = ReminderTimeCombo.Text;
                try
                {
                    // An empty box is highlighted but keeps its text, while unparsable input is
                    // cleared in the catch below. For example, " 10 " trims and parses to 10, and
                    // "abc" throws and lands in the catch.
                    if (string.IsNullOrEmpty(this.txtRemind.Text))
                    {
                        this.txtRemind.Focus();
                        this.txtRemind.Background = new SolidColorBrush(Colors.Yellow);
                        return;
                    }
                    this.pptwin.ShowUpTime = int.Parse(this.txtRemind.Text.Trim());
                }
                catch
                {
                    this.txtRemind.Text = "";
                    this.txtRemind.Focus();
                    this.txtRemind.Background = new SolidColorBrush(Colors.Yellow);
                    return;
                }
                // The caption is switched to Stop only once the reminder value is valid, so the
                // early returns above leave it on Start.
                this.btStart.Content = Application.Current.Resources[clsResources.CUTETIMER_STOP].ToString();
                // An empty picker reads as 0 through GetValueOrDefault.
                this.pptwin.SpeechHours = this.HourPicker.Value.GetValueOrDefault();
                this.pptwin.SpeechMinutes = this.MinutePicker.Value.GetValueOrDefault();
                this.pptwin.SpeechSeconds = this.SecondPicker.Value.GetValueOrDefault();
                // If the check box is indeterminate (null), neither branch runs and EnableSound
                // keeps whatever default PPTWin has.
                if (this.chkEnableSound.IsChecked.GetValueOrDefault() && this.chkEnableSound.IsChecked.HasValue)
                {
                    this.pptwin.EnableSound = true;
                }
                else if (!this.chkEnableSound.IsChecked.GetValueOrDefault() && this.chkEnableSound.IsChecked.HasValue)
                {
                    this.pptwin.EnableSound = false;
                }
                // The sound file handed over is the disk path or the combo text, depending on the
                // same flag that trial play uses.
                this.pptwin.AlarmSoundFromHardDrive = this._alarmsoundfromharddrive;
                if (this._alarmsoundfromharddrive)
                {
                    this.pptwin.AlarmSoundFile = this._alarmsoundfile;
                }
                else
                {
                    this.pptwin.AlarmSoundFile = this.comboAlarm.Text;
                }
                this.pptwin.Position = this.comboPosition.Text;
                // If neither style radio is checked, no colours or font are set on the window.
                if (this.SelectFromStyle.IsChecked.GetValueOrDefault() && this.SelectFromStyle.IsChecked.HasValue)
                {
                    this.pptwin.PanelColor = this._floatwinstyle.PanelColor.Color;
                    this.pptwin.Fontcolor = this._floatwinstyle.Fontcolor.Color;
                    this.pptwin.Fontfamily = this._floatwinstyle.Fontfamily;
                    PowerPointCountdown.SelectType = SelectStyleType.SelectFromTemplate;
                }
                else if (this.SelectFromCustom.IsChecked.GetValueOrDefault() && this.SelectFromCustom.IsChecked.HasValue)
                {
                    this.pptwin.PanelColor = this.ColorPicker_bg.SelectedColor;
                    this.pptwin.Fontcolor = this.ColorPicker_font.SelectedColor;
                    this.pptwin.Fontfamily = new FontFamily(this.FontFamilyList.Text);
                    PowerPointCountdown.SelectType = SelectStyleType.SelectFromCustom;
                }
                // The window is shown before its timer is started.
                this.pptwin.Topmost = true;
                this.pptwin.Show();
                this.pptwin.StartPPTimer();
                // The settings are copied from the window rather than from the controls, so the
                // stored values are exactly what the running timer was given.
                PowerPointCountdown.ShowUpTimeType = pptwin.ShowUpTimeType;
                PowerPointCountdown.ShowUpTime = pptwin.ShowUpTime;
                PowerPointCountdown.SpeechHours = pptwin.SpeechHours;
                PowerPointCountdown.SpeechMinutes = pptwin.SpeechMinutes;
                PowerPointCountdown.SpeechSeconds = pptwin.SpeechSeconds;
                PowerPointCountdown.EnableSound = pptwin.EnableSound;
                PowerPointCountdown.AlarmSoundFromHardDrive = pptwin.AlarmSoundFromHardDrive;
                PowerPointCountdown.AlarmSoundFile = pptwin.AlarmSoundFile;
                PowerPointCountdown.Position = pptwin.Position;
                PowerPointCountdown.PanelColor = ColorConverters.M2S(pptwin.PanelColor);
                PowerPointCountdown.FontColor = ColorConverters.M2S(pptwin.Fontcolor);
                // Fontfamily can be null when no style option was applied, so Arial is stored
                // instead.
                if (pptwin.Fontfamily != null)
                {
                    PowerPointCountdown.Fontfamily = pptwin.Fontfamily.ToString();
                }
                else
                {
                    PowerPointCountdown.Fontfamily = "Arial";
                }
            }
            else if ((string)btStart.Content == Application.Current.Resources[clsResources.CUTETIMER_STOP].ToString())
            {
                // The caption is reset first, and closing the window also fires the Closed
                // handler, which sets the same Start caption again.
                this.btStart.Content = Application.Current.Resources[clsResources.CUTETIMER_START].ToString();
                this.pptwin.Stop_Click(sender, e);
                this.pptwin.Close();
            }
        }

        /// <summary>
        /// Public entry that refills the controls from PowerPointCountdown. The settings path is
        /// the executable's base directory joined by plain string concatenation.
        /// </summary>
        public void pptAddNew()
        {
            // Fields are only restored when the saved settings file exists beside the executable.
            // Otherwise the defaults from IniStyle remain.
            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + ClsConstants.PowerPointCountdownFile))
            {
                HourPicker.Value = PowerPointCountdown.SpeechHours;
                MinutePicker.Value = PowerPointCountdown.SpeechMinutes;
                SecondPicker.Value = PowerPointCountdown.SpeechSeconds;
                ReminderTimeCombo.Text = PowerPointCountdown.ShowUpTimeType;
                // For the byMinute3 type the stored count is divided by 60 with integer division.
                // For example, 300 shows as "5" and 90 shows as "1".
                if (PowerPointCountdown.ShowUpTimeType == Application.Current.Resources[clsResources.byMinute3].ToString())
                {
                    txtRemind.Text = (PowerPointCountdown.ShowUpTime / 60).ToString();
                }
                else
                {
                    txtRemind.Text = PowerPointCountdown.ShowUpTime.ToString();
                }
                chkEnableSound.IsChecked = PowerPointCountdown.EnableSound;
                if (PowerPointCountdown.AlarmSoundFromHardDrive)
                {
                    _alarmsoundfromharddrive = true;
                    comboAlarm.Text = "";//清空下，防止出现名称
                }
                else
                {
                    _alarmsoundfromharddrive = false;
                    comboAlarm.Text = PowerPointCountdown.AlarmSoundFile;
                }
                // Copied in both cases. When the flag is false this holds a built-in sound name,
                // which is harmless because only the combo text is used then.
                _alarmsoundfile = PowerPointCountdown.AlarmSoundFile;
                comboPosition.Text = PowerPointCountdown.Position;

                if (PowerPointCountdown.SelectType == SelectStyleType.SelectFromTemplate)
                {
                    SelectFromStyle.IsChecked = true;
                    // StyleName is filled from the saved font family string, since no separate
                    // style name is stored.
                    _floatwinstyle.StyleName = PowerPointCountdown.Fontfamily.ToString();
                    _floatwinstyle.Fontfamily = new FontFamily(PowerPointCountdown.Fontfamily);
                    _floatwinstyle.Fontcolor = new SolidColorBrush(ColorConverters.S2M(PowerPointCountdown.FontColor));
                    _floatwinstyle.PanelColor = new SolidColorBrush(ColorConverters.S2M(PowerPointCountdown.PanelColor));
                    _floatwinstyle.SelectType = SelectStyleType.SelectFromTemplate;
                    // IniStyle selected index 0, so _floatwinstyle is the first template entry
                    // itself and the saved values above are written into that entry.
                    StyleList.SelectedItem = _floatwinstyle;
                    // Selecting index 1 and then 0 forces SelectionChanged to fire even when the
                    // list already sits at 0, so _floatwinstyle is taken again from that entry and
                    // the list shows it. This needs at least two templates in the list.
                    StyleList.SelectedIndex = 1;
                    StyleList.SelectedIndex = 0;
                }
                else if (PowerPointCountdown.SelectType == SelectStyleType.SelectFromCustom)
                {
                    SelectFromCustom.IsChecked = true;
                }
                // The custom pickers are refilled in both modes, so switching to custom later
                // shows the saved colours and font.
                ColorPicker_bg.SelectedColor = ColorConverters.S2M(PowerPointCountdown.PanelColor);
                ColorPicker_font.SelectedColor = ColorConverters.S2M(PowerPointCountdown.FontColor);
                FontFamilyList.Text = PowerPointCountdown.Fontfamily;
            }
        }

        private void StyleList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Takes the first newly selected item as the active template and marks template mode,
            // so picking from the list also updates SelectType.
            this._floatwinstyle = e.AddedItems[0] as FloatWinStyleDataType;
            PowerPointCountdown.SelectType = SelectStyleType.SelectFromTemplate;
        }

        private void SelectFromStyle_Checked(object sender, RoutedEventArgs e)
        {
            // Keeps the shared SelectType in step with the radio buttons as soon as the choice
            // changes, not only at Start.
            PowerPointCountdown.SelectType = SelectStyleType.SelectFromTemplate;
        }

        private void SelectFromCustom_Checked(object sender, RoutedEventArgs e)
        {
            // Same as above, for the custom colours and font option.
            PowerPointCountdown.SelectType = SelectStyleType.SelectFromCustom;
        }
    }
}
