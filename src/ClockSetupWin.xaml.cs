/*
 * Shows a dialog that either creates a new clock or edits an existing one, and on Save copies the
 * form's values into a ClockItem and puts it in App.Clocks. The constructor fills the font, style,
 * time-zone and time-format lists. iniClockSetup then loads the form either from the passed clock
 * or from defaults for a new one. Selection handlers never write into a clock passed in for
 * editing, so in edit mode every value reaches it through btSave_Click. After the list is updated,
 * Save raises ClockSetupSaved and closes the window.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Serialization;
using System.Windows.Threading;
using Cute_Timer.Code;
using Cute_Timer.Code.Styles;
using Microsoft.Win32;
using Cute_Timer.Controls;
using Xceed.Wpf.Toolkit;


namespace Cute_Timer
{
    /// <summary>
    /// ClockSetupWin.xaml 的交互逻辑
    /// </summary>
    public partial class ClockSetupWin : Window
    {



        /// <summary>
        /// Invoked directly by btSave_Click without a null check, so the opener must subscribe
        /// before the user can press Save; it fires only after App.Clocks has been updated.
        /// </summary>
        public event Action ClockSetupSaved;

        /// <summary>
        /// The clock being built or edited: it starts as a fresh ClockItem, is replaced by the
        /// caller's instance in edit mode, and Save copies every form value into it.
        /// </summary>
        ClockItem _Clock;

       

        /// <summary>
        /// Set by iniClockSetup once it knows whether a clock was passed in; it is still false
        /// while iniCombo runs, so selection events fired then write into the fresh ClockItem,
        /// never the caller's clock.
        /// </summary>
        private bool IsEditMode = false; //true, false

        /// <summary>
        /// Style applied when Save runs with the template option; each StyleList selection replaces
        /// it, and in edit mode it is first rebuilt from the clock's own font and colors.
        /// </summary>
        FloatWinStyleDataType _floatwinstyle;

        /// <summary>
        /// Already true before iniClockSetup runs, so handlers gated on it also act while the form
        /// is being filled.
        /// </summary>
        bool WindowIsLoaded = false;

        /// <summary>
        /// Pass null to create a clock, or an existing ClockItem to edit it; _Clock must exist
        /// before iniClockSetup because selection handlers raised while the lists are filled use
        /// it.
        /// </summary>
        public ClockSetupWin( ClockItem _clock)
        {

            InitializeComponent();


            imgClock.Source = LoadImage._load("pack://application:,,,/Images/clock.png");

            FontFamilyList.ItemsSource = FontUtility.GetSystemFontFamilies();

            _Clock = new ClockItem();
            WindowIsLoaded = true;

            _floatwinstyle = new FloatWinStyleDataType();

            iniClockSetup(_clock);

        }


        void iniClockSetup(ClockItem clock)
        {
            StyleList.ItemsSource = FloatWinStyles.IniStyleWins();
            iniCombo();

            if (clock != null)
            {
                IsEditMode = true;

            }
            else
            {
                IsEditMode = false;
            }

            //编辑时钟
            if (clock != null)
            {
                // In edit mode the caller's instance is edited in place, but only by Save. The
                // selection handlers leave it alone, so Cancel keeps the clock as it was.
                _Clock = clock;

                //初始化位置 和 内容对应起来


                txtID.Text = _Clock.ClockName;

                switch (_Clock.timeZoneType)
                {
                    case TimeZoneType.UseSystemTimeZone:

                        rUseSystemTimeZone.IsChecked = true;

                        break;
                    case TimeZoneType.UseDefinedTimeZone:


                        rUseDefinedTimeZone.IsChecked = true;

                        // Zones are matched by StandardName rather than by reference; if none
                        // matches, the combo keeps the local-zone selection made in iniCombo.
                        foreach (TimeZoneInfo zi in comboUTCTimeZone.Items)
                        {
                          
                            if (zi.StandardName == _Clock.DefinedTimeZone.StandardName)
                            {
                                comboUTCTimeZone.SelectedItem = zi;

                                break;
                            }
                            
                        }
                       

                        break;
                    case TimeZoneType.UseDefinedTimeOffset:

                        rUseDefinedTimeOffset.IsChecked = true;


                        intOffSet.Value = _Clock.DefinedTimeOffSet;

                        break;
                    default:
                        break;
                }

                comTimeFormat.SelectedItem = _Clock.TimeFormat;


                chkShowID.IsChecked = _Clock.ShowID;
                chkShowTimeCaption.IsChecked = _Clock.ShowTimeCaption;

                switch (_Clock.hourFormat)
                {
                    case HourFormat.Hours12:

                        r12.IsChecked = true;
                        break;
                    case HourFormat.Hours24:

                        r24.IsChecked = true;
                        break;
            
                    default:
                        break;
                }
               
                chkShortYear.IsChecked = _Clock.ShortYear;


                if (_Clock.SelectStyle == SelectStyleType.SelectFromCustom)
                {
                    SelectFromCustom.IsChecked = true;

                    ColorPicker_bg.SelectedColor = _Clock.PanelColor;
                    ColorPicker_font.SelectedColor = _Clock.FontColor;
                    FontFamilyList.Text = _Clock.Fontfamily.ToString();

                }
                else
                {
                    
                    SelectFromStyle.IsChecked = true;

                    // StyleName is set from the font name, and the rebuilt style carries the
                    // clock's current look, so saving in template mode keeps it unless another
                    // style is picked from the list.
                    _floatwinstyle.StyleName = _Clock.Fontfamily.ToString();
                    _floatwinstyle.Fontfamily = _Clock.Fontfamily;
                    _floatwinstyle.Fontcolor = new SolidColorBrush(_Clock.FontColor);
                    _floatwinstyle.PanelColor = new SolidColorBrush(_Clock.PanelColor);

                    this.StyleList.SelectedItem = _floatwinstyle;
                   
                    ColorPicker_bg.SelectedColor = _Clock.PanelColor;
                    ColorPicker_font.SelectedColor = _Clock.FontColor;
                    FontFamilyList.Text = _Clock.Fontfamily.ToString();
                }
                
               
              

            }
            else//新建时钟
            {

              
                // The suggested ID is a resource prefix plus the next count, so with two clocks
                // already in App.Clocks the suffix is 3; this window matches clocks by _name, not
                // by this ID.
                txtID.Text =Application.Current.Resources["Titles_Setup_Clock_Add_ID"].ToString() + (App.Clocks.Count + 1).ToString();//Clock ID 1

                ColorPicker_bg.SelectedColor = Colors.LightGray;
                ColorPicker_font.SelectedColor = Colors.Black;
                FontFamilyList.Text = "SimSun";
                // The first style seeds _floatwinstyle below, which supplies the new clock's
                // colors and font.
                StyleList.SelectedIndex = 0;

               

                SelectFromStyle.IsChecked = true;

                // _name is the key Save uses to find the clock again when editing; the timestamp
                // goes down to ten-thousandths of a second so clocks created in quick succession
                // get different keys.
                _Clock._name = DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss-ffff");
                _Clock.ClockName = txtID.Text;
                _Clock.timeZoneType = TimeZoneType.UseSystemTimeZone;
                // Reads the local zone chosen in iniCombo, or null if no system zone shared its
                // StandardName.
                _Clock.DefinedTimeZone = (TimeZoneInfo)comboUTCTimeZone.SelectedItem;
                _Clock.DefinedTimeOffSet = 0;
                _Clock.TimeFormat = (string)comTimeFormat.SelectedItem;
                _Clock.ShowID = true;
                _Clock.ShowTimeCaption = true;

                _Clock.ShortYear = false;
                _Clock.hourFormat = HourFormat.Hours12;
                _floatwinstyle =(FloatWinStyleDataType)StyleList.SelectedItem;

              _Clock.PanelColor = _floatwinstyle.PanelColor.Color;
              _Clock.FontColor = _floatwinstyle.Fontcolor.Color;
              _Clock.Fontfamily = _floatwinstyle.Fontfamily;
              _Clock.SelectStyle = SelectStyleType.SelectFromTemplate;

              _Clock.FloatWinOpacity = 8;

            }
        }


        void iniCombo()
        {

            ReadOnlyCollection<TimeZoneInfo> timezones = TimeZoneInfo.GetSystemTimeZones();

            comboUTCTimeZone.ItemsSource = timezones;

            foreach (TimeZoneInfo zi in  comboUTCTimeZone.Items)
            {
                // The local zone is found by StandardName; the combo stays disabled until
                // rUseDefinedTimeZone is checked.
                if (zi.StandardName == TimeZoneInfo.Local.StandardName)
                {
                    comboUTCTimeZone.SelectedItem = zi ;
                   
                    break;
                }

            }


            comboUTCTimeZone.IsEnabled = false;

            //comTimeFormat
            {
                // Ten localized format strings come from application resources; selecting index 0
                // raises comTimeFormat_SelectionChanged, which at this point writes into the fresh
                // ClockItem because IsEditMode is still false.
                var _format = new List<string>
                    {
                        Application.Current.Resources["TimeFormat_1"].ToString(),
                        Application.Current.Resources["TimeFormat_2"].ToString(),
                        Application.Current.Resources["TimeFormat_3"].ToString(),
                        Application.Current.Resources["TimeFormat_4"].ToString(),
                        Application.Current.Resources["TimeFormat_5"].ToString(),
                        Application.Current.Resources["TimeFormat_6"].ToString(),
                        Application.Current.Resources["TimeFormat_7"].ToString(),
                        Application.Current.Resources["TimeFormat_8"].ToString(),
                        Application.Current.Resources["TimeFormat_9"].ToString(),
                        Application.Current.Resources["TimeFormat_10"].ToString(),
                    };
                comTimeFormat.ItemsSource = _format;
                comTimeFormat.SelectedIndex = 0;

            }
        }


        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Lets the window be moved by dragging anywhere on it while the left button is held.
            this.DragMove();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btSave_Click(object sender, RoutedEventArgs e)
        {

            // An empty ID blocks Save and returns focus to the box; whitespace-only text still
            // passes.
            if (string.IsNullOrEmpty(txtID.Text))
            {
                txtID.Focus();
                return;
            }

            _Clock.ClockName = txtID.Text;

            if (rUseSystemTimeZone.IsChecked == true)
            {
                _Clock.timeZoneType = TimeZoneType.UseSystemTimeZone;

                // Only the spin box is reset to 0; the clock's stored DefinedTimeOffSet is left as
                // it was.
                intOffSet.Value = 0;
               
            }else if (rUseDefinedTimeZone.IsChecked == true)
            {
                _Clock.timeZoneType = TimeZoneType.UseDefinedTimeZone;
                _Clock.DefinedTimeZone =(TimeZoneInfo)comboUTCTimeZone.SelectedItem;
                
                intOffSet.Value = 0;
            }
            else if (rUseDefinedTimeOffset.IsChecked == true)
            {
                _Clock.timeZoneType = TimeZoneType.UseDefinedTimeOffset;
                // IntegerUpDown limits the value to -24..24.
                // An emptied box keeps the stored offset.
                _Clock.DefinedTimeOffSet = intOffSet.Value ?? _Clock.DefinedTimeOffSet;
            }

            _Clock.ShortYear = (bool)chkShortYear.IsChecked;


            if (r12.IsChecked==true)
            {
                _Clock.hourFormat = HourFormat.Hours12;
            }
            else if (r24.IsChecked==true)
            {
                _Clock.hourFormat = HourFormat.Hours24;
            }
            _Clock.TimeFormat = (string)comTimeFormat.SelectedItem;
           
            _Clock.ShowID = (bool)chkShowID.IsChecked;
            _Clock.ShowTimeCaption = (bool)chkShowTimeCaption.IsChecked;
            
            // In template mode colors and font come from _floatwinstyle, the last style chosen; in
            // custom mode they come from the pickers and the typed font name.
            if (SelectFromStyle.IsChecked == true)
            {
                _Clock.PanelColor = _floatwinstyle.PanelColor.Color;
                _Clock.FontColor = _floatwinstyle.Fontcolor.Color;
                _Clock.Fontfamily = _floatwinstyle.Fontfamily;
                _Clock.SelectStyle = SelectStyleType.SelectFromTemplate;
            }
            else if (SelectFromCustom.IsChecked == true)
            {
                _Clock.PanelColor = ColorPicker_bg.SelectedColor;
                _Clock.FontColor = ColorPicker_font.SelectedColor;
                _Clock.Fontfamily = new FontFamily(FontFamilyList.Text);
                _Clock.SelectStyle = SelectStyleType.SelectFromCustom;
            }

            if (IsEditMode)
            {
                // Remove then Insert at the same index replaces the entry while keeping its
                // position; if no entry has a matching _name, nothing is added.
                for (int i = 0; i < App.Clocks.Count; i++)
                {
                    if (App.Clocks[i]._name == _Clock._name)
                    {
                        App.Clocks.RemoveAt(i);
                        App.Clocks.Insert(i, _Clock); //Insert Instead of Edit..
                        break;
                    }
                }
            }
            else
            {
                // A new clock is appended at the end of the list.
                App.Clocks.Add(_Clock);
            }
                       
            ClockSetupSaved();

            this.Close();
        }

        /// <summary>
        /// Closes without saving, like CancelButton_Click; in edit mode the caller's clock is left
        /// unchanged.
        /// </summary>
        private void btExit_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void StyleList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
           
            if (WindowIsLoaded)
            {
                // AddedItems[0] is the newly selected style; in edit mode only _floatwinstyle
                // changes, and Save copies it into the clock.
                _floatwinstyle = (e.AddedItems[0] as FloatWinStyleDataType);
                if (!IsEditMode) this._Clock.SelectStyle = SelectStyleType.SelectFromTemplate;
               

            }
        }

        /// <summary>
        /// Records the style source on a new clock only; Save sets SelectStyle again from whichever
        /// option is checked.
        /// </summary>
        private void SelectFromStyle_Checked(object sender, RoutedEventArgs e)
        {
            if (WindowIsLoaded && !IsEditMode)
            {
                this._Clock.SelectStyle = SelectStyleType.SelectFromTemplate;
                
            }
        }

        private void SelectFromCustom_Checked(object sender, RoutedEventArgs e)
        {
            if (WindowIsLoaded && !IsEditMode)
            {
                this._Clock.SelectStyle = SelectStyleType.SelectFromCustom;
               
            }
        }

        /// <summary>
        /// Not gated on WindowIsLoaded, so it also runs when iniCombo selects the first format.
        /// </summary>
        private void comTimeFormat_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!IsEditMode) this._Clock.TimeFormat = (string)comTimeFormat.SelectedItem;
        }

        private void rUseDefinedTimeZone_Checked(object sender, RoutedEventArgs e)
        {
            // Because WindowIsLoaded is already true during setup, checking this option while
            // loading an edited clock also enables the combo.
            if (WindowIsLoaded)
            {
                this.comboUTCTimeZone.IsEnabled = true;
                
            }
        }

        /// <summary>
        /// Disabling the combo leaves its selection in place; Save reads it only when the
        /// defined-zone option is checked.
        /// </summary>
        private void rUseDefinedTimeZone_Unchecked(object sender, RoutedEventArgs e)
        {
            if (WindowIsLoaded)
            {
                this.comboUTCTimeZone.IsEnabled = false;
            }
        }

        /// <summary>
        /// Writes into _Clock only for a new clock. In edit mode Save takes the zone, so the
        /// caller's clock does not change before Save is pressed.
        /// </summary>
        private void comboUTCTimeZone_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!IsEditMode) _Clock.DefinedTimeZone = (TimeZoneInfo)comboUTCTimeZone.SelectedItem;
            
        }
    }
}
