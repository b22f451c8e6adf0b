/*
 * Window for creating a new stopwatch or editing an existing one in the shared App.Stopwatches
 * list. The constructor loads the style and font lists, then iniStopwatchSetup fills the controls
 * either from the given item (edit mode) or from defaults for a fresh item (create mode). While
 * the window is open, the style list and the radio buttons update the working item and the current
 * template. Save copies the control values into that item, replaces the matching list entry or
 * appends a new one, raises StopwatchSetupSaved and closes the window.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Cute_Timer.Code;
using Cute_Timer.Code.Styles;
using Cute_Timer.Controls;
using System.Windows.Media;
using System.Windows.Controls;

namespace Cute_Timer
{
    /// <summary>
    /// StopwatchSetupWin.xaml 的交互逻辑
    /// </summary>
    public partial class StopwatchSetupWin : Window
    {
        /// <summary>
        /// 用于添加秒表或编辑秒表后，保存数据时，通知更新秒表列表
        /// </summary>
        public event Action StopwatchSetupSaved;

        private StopwatchItem _stopwatch;
        /// <summary>
        /// Set once from whether the constructor received an item; it decides whether Save replaces
        /// an existing entry or appends a new one.
        /// </summary>
        private bool IsEditMode;
        /// <summary>
        /// Template currently picked in StyleList; Save reads its colors and font when the template
        /// radio button is checked.
        /// </summary>
        private FloatWinStyleDataType _floatwinstyle;


        public StopwatchSetupWin(StopwatchItem _Stopwatch)
        {
            // Replaced by the passed-in stopwatch when editing; in edit mode Save changes that
            // instance directly.
            _stopwatch = new StopwatchItem();
            InitializeComponent();
            this.imgStopwatch.Source = LoadImage._load(Properties.Resources.stopwatch.ToString());
            this.FontFamilyList.ItemsSource = FontUtility.GetSystemFontFamilies();

            _floatwinstyle = new FloatWinStyleDataType();
            this.iniStopwatchSetup(_Stopwatch);

        }


        private void iniStopwatchSetup(StopwatchItem stopWatch)
        {
            // The style list is bound before any selection is made, because the create path below
            // reads SelectedItem right after setting index 0.
            this.StyleList.ItemsSource = FloatWinStyles.IniStyleWins(); //此处绑定的已经是特定类型了.

            if (stopWatch != null)
            {
                IsEditMode = true;
            }
            else
            {
                IsEditMode = false;
            }

            if (stopWatch!=null)
            {
                this._stopwatch = stopWatch;

                this.txtID.Text = this._stopwatch.ClockName;
                this.HourPicker.Value = this._stopwatch.StartHours;
                this.MinutePicker.Value = this._stopwatch.StartMinutes;
                this.SecondPicker.Value = this._stopwatch.StartSeconds;

                // Both branches also fill the custom pickers with the saved values, so switching
                // the radio button starts from the stopwatch's current look.
                if (this._stopwatch.SelectStyle == SelectStyleType.SelectFromCustom)
                {
                    this.SelectFromCustom.IsChecked = true;
                    this.ColorPicker_bg.SelectedColor = this._stopwatch.PanelColor;
                    this.ColorPicker_font.SelectedColor = this._stopwatch.FontColor;
                    this.FontFamilyList.Text = this._stopwatch.Fontfamily.ToString();
                }
                else
                {
                    this.SelectFromStyle.IsChecked = true;
                    // A new template object is built from the saved colors and font and offered as
                    // the list selection, since the saved item keeps only those values and not a
                    // template reference.
                    this._floatwinstyle.StyleName = this._stopwatch.Fontfamily.ToString();
                    this._floatwinstyle.Fontfamily = this._stopwatch.Fontfamily;
                    this._floatwinstyle.Fontcolor = new SolidColorBrush(this._stopwatch.FontColor);
                    this._floatwinstyle.PanelColor = new SolidColorBrush(this._stopwatch.PanelColor);
                    this.StyleList.SelectedItem = this._floatwinstyle;

                    this.ColorPicker_bg.SelectedColor = this._stopwatch.PanelColor;
                    this.ColorPicker_font.SelectedColor = this._stopwatch.FontColor;
                    this.FontFamilyList.Text = this._stopwatch.Fontfamily.ToString();
                }
            }
            else
            {
                // The default display name is the localized resource text plus the next position,
                // e.g. with 2 stopwatches already in the list the suffix is 3.
                this.txtID.Text = Application.Current.Resources["StopWatch"].ToString() + (App.Stopwatches.Count + 1).ToString();
                this.HourPicker.Value = 0;
                this.MinutePicker.Value = 0;
                this.SecondPicker.Value = 0;
                this.StyleList.SelectedIndex = 0;
                this.SelectFromStyle.IsChecked = true;
                this.ColorPicker_bg.SelectedColor = Colors.LightGray;
                this.ColorPicker_font.SelectedColor = Colors.Black;
                this.FontFamilyList.Text = "黑体";

                // The timestamp down to milliseconds becomes the item's key; Save's edit path
                // matches list entries by this key, not by display name.
                this._stopwatch._name = DateTime.Now.ToString("_yyyyMMddHHmmssfff");
                this._stopwatch.ClockName = this.txtID.Text;
                this._stopwatch.StartHours = 0;
                this._stopwatch.StartMinutes = 0;
                this._stopwatch.StartSeconds = 0;

                // Starts from the first template's colors and font, so the new item has a full
                // style even if the user saves without touching anything.
                this._floatwinstyle = (FloatWinStyleDataType)StyleList.SelectedItem;
                this._stopwatch.PanelColor = this._floatwinstyle.PanelColor.Color;
                this._stopwatch.FontColor = this._floatwinstyle.Fontcolor.Color;
                this._stopwatch.Fontfamily = this._floatwinstyle.Fontfamily;
                this._stopwatch.SelectStyle = SelectStyleType.SelectFromTemplate;
                this._stopwatch.FloatWinOpacity = 8;
            }

        }



        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void StyleList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only the first newly selected item is taken; it becomes the template Save uses.
            this._floatwinstyle = e.AddedItems[0] as FloatWinStyleDataType;
            // In create mode, choosing a template marks the item as template-styled; in edit mode
            // SelectStyle is left for Save to set.
            if (!IsEditMode) this._stopwatch.SelectStyle = SelectStyleType.SelectFromTemplate;
        }

        private void btSave_Click(object sender, RoutedEventArgs e)
        {
            this._stopwatch.ClockName = this.txtID.Text;
            // A picker with no value is stored as 0.
            this._stopwatch.StartHours = this.HourPicker.Value ?? 0;
            this._stopwatch.StartMinutes = this.MinutePicker.Value ?? 0;
            this._stopwatch.StartSeconds = this.SecondPicker.Value ?? 0;


            // Template styling takes priority; the custom pickers are read only when the custom
            // radio button is checked. If neither is checked, the item keeps the colors it already
            // had.
            if (this.SelectFromStyle.IsChecked == true && this.SelectFromStyle.IsChecked != null)
            {
                this._stopwatch.PanelColor = this._floatwinstyle.PanelColor.Color;
                this._stopwatch.FontColor = this._floatwinstyle.Fontcolor.Color;
                this._stopwatch.Fontfamily = this._floatwinstyle.Fontfamily;
                this._stopwatch.SelectStyle = SelectStyleType.SelectFromTemplate;
            }
            else
            {
                if (this.SelectFromCustom.IsChecked == true && this.SelectFromCustom.IsChecked != null)
                {
                    this._stopwatch.PanelColor = (Color)this.ColorPicker_bg.SelectedColor;
                    this._stopwatch.FontColor = (Color)this.ColorPicker_font.SelectedColor;
                    // The font is created from whatever text is in the font box, so typed names
                    // are accepted as well as list picks.
                    this._stopwatch.Fontfamily = new FontFamily(this.FontFamilyList.Text);
                    this._stopwatch.SelectStyle = SelectStyleType.SelectFromCustom;
                }
            }

            if (IsEditMode)
            {
                // The entry with the same key is removed and the edited item inserted at the same
                // index, so list order is kept. If no key matches, the list is left unchanged.
                for (int i = 0; i < App.Stopwatches.Count; i++)
                {
                    if (App.Stopwatches[i]._name == this._stopwatch._name)
                    {
                        App.Stopwatches.RemoveAt(i);
                        App.Stopwatches.Insert(i, this._stopwatch);
                        break;
                    }
                }
            }
            else
            {
                App.Stopwatches.Add(this._stopwatch);
            }

            // Listeners refresh the stopwatch list here, after App.Stopwatches has already been
            // updated.
            StopwatchSetupSaved();

            this.Close();
        }

        private void btExit_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void SelectFromStyle_Checked(object sender, RoutedEventArgs e)
        {
            if (!IsEditMode) this._stopwatch.SelectStyle = SelectStyleType.SelectFromTemplate;
        }

        private void SelectFromCustom_Checked(object sender, RoutedEventArgs e)
        {
            // Mirrors SelectFromStyle_Checked so that in create mode the item's style source
            // follows the radio button chosen.
            if (!IsEditMode) this._stopwatch.SelectStyle = SelectStyleType.SelectFromCustom;
        }
    }
}
