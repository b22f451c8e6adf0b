/*
 * Dialog that creates a new sticker or edits an existing one. The constructor fills the style
 * list, adding built-in brush styles to the shared App._stickerstyles when it has no entries. It
 * then either loads the passed sticker into the controls or gives a fresh sticker its defaults.
 * While the window is open, the colour picker, style list and radio-button handlers keep the
 * preview panel's background and the working _sticker in step. Saving, optionally deferred until a
 * tips window closes, derives a short display text, updates App.Stickers, writes the rich text to
 * the sticker's file name, raises StickerSetupSaved and closes the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Cute_Timer.Code.Styles;
using System.IO.IsolatedStorage;
using System.Windows.Controls.Primitives;
using Cute_Timer.Controls;
using System.Windows.Threading;
namespace Cute_Timer
{
    /// <summary> 
    /// StickerSetupWin.xaml 的互動邏輯
    /// </summary>
    public partial class StickerSetupWin : Window
    {

        /// <summary>
        /// Invoked directly in SaveStickers without a null check, so a handler is expected to be
        /// attached before the user saves.
        /// </summary>
        public event Action StickerSetupSaved;
        /// <summary>
        /// Working sticker: a new instance in create mode, or the caller's own instance in edit
        /// mode, so the handlers change that object directly.
        /// </summary>
        StickerItem _sticker;
        /// <summary>
        /// True when the constructor received a sticker; it decides whether saving replaces an
        /// existing entry or appends a new one.
        /// </summary>
        bool IsEditMode = false;
        /// <summary>
        /// Stays false during InitializeComponent, so change events raised while the XAML loads are
        /// ignored. It is set true before the style list and sticker setup run, so their changes do
        /// reach the handlers.
        /// </summary>
        bool _WindowIsActived;

        #region Method
        /// <summary>
        /// Order matters: the style list must be filled before iniStickerSetup, which searches
        /// App._stickerstyles for the edited sticker's style.
        /// </summary>
        public StickerSetupWin(StickerItem _Sticker)
        {
            _sticker = new StickerItem();
            this.InitializeComponent();

            imgSticker.Source = Cute_Timer.Code.LoadImage._load("plus.png");
            _WindowIsActived = true;
            iniStyleList();
            iniStickerSetup(_Sticker);
        }
        /// <summary>
        /// Reuses App._stickerstyles when it has entries. Otherwise it adds eleven built-in styles,
        /// binds the list and selects the first entry.
        /// </summary>
        void iniStyleList()
        {
            if (App._stickerstyles != null)
            {
                if (App._stickerstyles.Count != 0)
                {
                    StickerStyleList.ItemsSource = App._stickerstyles;
                    StickerStyleList.SelectedIndex = 0; return;
                }
            }
            StickerStyles one = new StickerStyles();
            one.StyleName = "Dark_Red_Chrome";
            one.Fontcolor = new SolidColorBrush(System.Windows.Media.Colors.White);
            // Each StyleName doubles as the key of a VisualBrush in this window's resources;
            // FindResource throws if the key is missing.
            one.BackgroundBrush = (VisualBrush)this.FindResource("Dark_Red_Chrome");
            App._stickerstyles.Add(one);

            StickerStyles two = new StickerStyles();
            two.StyleName = "Dark_Red_Chrome_Rust";
            two.Fontcolor = new SolidColorBrush(System.Windows.Media.Colors.White);
            two.BackgroundBrush = (VisualBrush)this.FindResource("Dark_Red_Chrome_Rust");
            App._stickerstyles.Add(two);

            StickerStyles tree = new StickerStyles();
            tree.StyleName = "Plastic";
            tree.Fontcolor = new SolidColorBrush(System.Windows.Media.Colors.Black);
            tree.BackgroundBrush = (VisualBrush)this.FindResource("Plastic");
            App._stickerstyles.Add(tree);
            StickerStyles four = new StickerStyles();
            four.StyleName = "Chrome_Effect";
            four.Fontcolor = new SolidColorBrush(System.Windows.Media.Colors.White);
            four.BackgroundBrush = (VisualBrush)this.FindResource("Chrome_Effect");
            App._stickerstyles.Add(four);

            StickerStyles five = new StickerStyles();
            five.StyleName = "Dark_Red";
            five.Fontcolor = new SolidColorBrush(System.Windows.Media.Colors.White);
            five.BackgroundBrush = (VisualBrush)this.FindResource("Dark_Red");
            App._stickerstyles.Add(five);

            StickerStyles six = new StickerStyles();
            six.StyleName = "Brown";
            six.Fontcolor = new SolidColorBrush(System.Windows.Media.Colors.Black);
            six.BackgroundBrush = (VisualBrush)this.FindResource("Brown");
            App._stickerstyles.Add(six);

            StickerStyles seven = new StickerStyles();
            seven.StyleName = "Blue_Burst";
            seven.Fontcolor = new SolidColorBrush(System.Windows.Media.Colors.White);
            seven.BackgroundBrush = (VisualBrush)this.FindResource("Blue_Burst");
            App._stickerstyles.Add(seven);

            StickerStyles eight = new StickerStyles();
            eight.StyleName = "Red_Burst";
            eight.Fontcolor = new SolidColorBrush(System.Windows.Media.Colors.White);
            eight.BackgroundBrush = (VisualBrush)this.FindResource("Red_Burst");
            App._stickerstyles.Add(eight);

            StickerStyles nine = new StickerStyles();
            nine.StyleName = "Gold";
            nine.Fontcolor = new SolidColorBrush(System.Windows.Media.Colors.Black);
            nine.BackgroundBrush = (VisualBrush)this.FindResource("Gold");
            App._stickerstyles.Add(nine);

            StickerStyles tweleve1 = new StickerStyles();
            tweleve1.StyleName = "Red_Fabric";
            tweleve1.Fontcolor = new SolidColorBrush(System.Windows.Media.Colors.Black);
            tweleve1.BackgroundBrush = (VisualBrush)this.FindResource("Red_Fabric");
            App._stickerstyles.Add(tweleve1);

            StickerStyles tweleve2 = new StickerStyles();
            tweleve2.StyleName = "Graph_Paper";
            tweleve2.Fontcolor = new SolidColorBrush(System.Windows.Media.Colors.Black);
            tweleve2.BackgroundBrush = (VisualBrush)this.FindResource("Graph_Paper");
            App._stickerstyles.Add(tweleve2);

            StickerStyleList.ItemsSource = App._stickerstyles;
            StickerStyleList.SelectedIndex = 0;
        }
        /// <summary>
        /// In edit mode, restores the background or template choice and loads the saved rich text;
        /// in create mode, fills in defaults instead.
        /// </summary>
        void iniStickerSetup(StickerItem _Sticker)
        {

            // Set before the mode check, so create mode starts on the same light yellow as the
            // default BackgroundColor below; because the window is already flagged active, this
            // also paints the preview.
            this.ColorPicker_bg.SelectedColor = Colors.LightYellow;
            if (_Sticker != null)
            {
                IsEditMode = true;
            }
            else { IsEditMode = false; }


            if (IsEditMode)
            {
                _sticker = _Sticker;

                if (_sticker.SelectType == SelectStickerStyleType.SelectBackground)
                {

                    ColorPicker_bg.SelectedColor = _sticker.BackgroundColor;
                    rBackgroundColor.IsChecked = true;
                }
                else if (_sticker.SelectType == SelectStickerStyleType.SelectTemplate)
                {
                    if (!string.IsNullOrEmpty(_sticker.StyleName))
                    {
                        // Shows the saved template straight away. The loop below selects the
                        // matching list entry, so that rStickerStyle_Checked, raised when the
                        // radio button is checked, reads the same style.
                        this.EditPanel.Background = (VisualBrush)this.FindResource(_sticker.StyleName);
                    }
                    foreach (StickerStyles item in App._stickerstyles)
                    {
                        if (item.StyleName == _sticker.StyleName)
                        {
                            StickerStyleList.SelectedItem = item;
                            break;
                        }
                    }

                    rStickerStyle.IsChecked = true;
                }

                // Loads the content stored under FileName into the whole document range.
                RichTextBoxIO.LoadRichTextBox(
                    _sticker.FileName,
                    txtContent.Document.ContentStart,
                    txtContent.Document.ContentEnd);

                return;
            }

            _sticker.DisplayText = Strings.Text._current.Display_Default;
            // The format is two-digit year through seconds plus seven fraction digits, 19
            // characters in all; _Name is the key SaveStickers matches on in edit mode.
            _sticker._Name = DateTime.Now.ToString("yyMMddHHmmssfffffff");
            _sticker.FileName = DateTime.Now.ToString("yyMMddHHmmssfffffff");
            _sticker.SelectType = SelectStickerStyleType.SelectBackground;
            _sticker.BackgroundColor = Colors.LightYellow;
            _sticker.StyleName = "Blue_Burst";

            _sticker.FloatWinLeft = 0;
            _sticker.FloatWinTop = 0;
            _sticker.FloatWinWidth = 457;
            _sticker.FloatWinHeight = 119;
            _sticker.FloatWinOpacity = 8;
            _sticker.FloatWinStayOnTop = true;
        }

        #endregion

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove needs the left button to be down, which this handler guarantees.
            this.DragMove();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }



        /// <summary>
        /// When the StickerTipPrompt setting is on, the save runs only after the tips window
        /// closes, however it is closed; otherwise it runs at once.
        /// </summary>
        private void btSave_Click(object sender, RoutedEventArgs e)
        {
            if (Properties.Settings.Default.StickerTipPrompt)
            {
                TipsWin.TipsWin AlertTip = new TipsWin.TipsWin();
                AlertTip.Closed += delegate
                {
                    SaveStickers();
                };
                AlertTip.Owner = this;
                AlertTip.Show();
            }
            else
            {
                SaveStickers();
            }

        }
        /// <summary>
        /// When the derived display text is empty, nothing is saved and the window stays open.
        /// </summary>
        void SaveStickers()
        {
            string str = GetDisplayText();
            // A changed display text gets a new timestamp file name, so the content is written to
            // a new file instead of over the old one; unchanged text reuses FileName.
            if (_sticker.DisplayText != str)
            {
                _sticker.FileName = DateTime.Now.ToString("yyMMddHHmmssfffffff"); //重新設置文件名
            }
            if (!string.IsNullOrEmpty(str))
            {
                _sticker.DisplayText = str;
                // If neither radio button is checked, the previous SelectType is kept.
                if (this.rBackgroundColor.IsChecked == true) _sticker.SelectType = SelectStickerStyleType.SelectBackground;
                else if (this.rStickerStyle.IsChecked == true) _sticker.SelectType = SelectStickerStyleType.SelectTemplate;
                _sticker.BackgroundColor = ColorPicker_bg.SelectedColor;

                if (IsEditMode)
                {
                    // Replaces the entry with the same _Name in place, keeping its position in the
                    // list; if no entry matches, nothing is added.
                    for (int i = 0; i < App.Stickers.Count; i++)
                    {
                        if (App.Stickers[i]._Name == _sticker._Name)
                        {
                            App.Stickers.RemoveAt(i);
                            App.Stickers.Insert(i, _sticker);
                            break;
                        }
                    }
                }
                else
                {
                    App.Stickers.Add(_sticker);
                }

                RichTextBoxIO.SaveRichTextBox(
                                _sticker.FileName,
                                this.txtContent.Document.ContentStart,
                                this.txtContent.Document.ContentEnd);
                // Raised only after the list and the content file are updated, so handlers see the
                // saved state.
                StickerSetupSaved();
                this.Close();
            }
        }
        private void btExit_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Takes the document's plain text. Over 30 characters, it keeps the first 30 and adds
        /// "...", so 40 characters become 33. Otherwise it drops the last two characters, the line
        /// break that text from a whole FlowDocument ends with, so a single empty paragraph yields
        /// an empty string.
        /// </summary>
        string GetDisplayText()
        {
            TextRange textRange = new TextRange(
                txtContent.Document.ContentStart,
                txtContent.Document.ContentEnd);
            string str = textRange.Text;
            if (str.Length > 30)
            {
                str = str.Substring(0, 30);
                return str + "...";
            }
            else
            {
                str = str.Substring(0, str.Length - 2);
                return str;
            }
        }



        /// <summary>
        /// Updates the preview and BackgroundColor on every colour change, whichever radio button
        /// is checked.
        /// </summary>
        private void ColorPicker_bg_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<System.Windows.Media.Color> e)
        {
            if (_WindowIsActived)
            {
                EditPanel.Background = new SolidColorBrush(ColorPicker_bg.SelectedColor);
                _sticker.BackgroundColor = ColorPicker_bg.SelectedColor;
            }
        }

        /// <summary>
        /// Changes the preview and StyleName only while the template option is checked; otherwise
        /// rStickerStyle_Checked applies the selection later.
        /// </summary>
        private void StickerStyleList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_WindowIsActived)
            {
                if (this.rStickerStyle.IsChecked == true)
                {
                    StickerStyles ss = StickerStyleList.SelectedItem as StickerStyles;
                    this.EditPanel.Background = (VisualBrush)this.FindResource(ss.StyleName);
                    _sticker.StyleName = ss.StyleName;
                }
            }
        }

        /// <summary>
        /// Applies the currently selected template when the user switches to the template option.
        /// </summary>
        private void rStickerStyle_Checked(object sender, RoutedEventArgs e)
        {
            if (_WindowIsActived)
            {
                if (this.rStickerStyle.IsChecked == true)
                {
                    StickerStyles ss = StickerStyleList.SelectedItem as StickerStyles;
                    this.EditPanel.Background = (VisualBrush)this.FindResource(ss.StyleName);
                    _sticker.StyleName = ss.StyleName;
                }
            }
        }

        /// <summary>
        /// Switching to the background option repaints the preview with the picker's colour;
        /// StyleName is left unchanged.
        /// </summary>
        private void rBackgroundColor_Checked(object sender, RoutedEventArgs e)
        {
            if (_WindowIsActived)
            {
                EditPanel.Background = new SolidColorBrush(ColorPicker_bg.SelectedColor);
                _sticker.BackgroundColor = ColorPicker_bg.SelectedColor;
            }
        }

    }
}
