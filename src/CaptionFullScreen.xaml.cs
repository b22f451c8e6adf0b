/*
 * A full-screen clock window whose settings are applied through write-only properties (only
 * FullScreenClockType can also be read). Each setter stores the value in its backing field and
 * then pushes it at once into XAML elements or into the embedded _captiontime control. Settings
 * therefore take effect whenever they are assigned, but only after the constructor has run
 * InitializeComponent. The defaults set in the constructor only fill the fields, so elements keep
 * their XAML values until a setter is called.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Cute_Timer
{
    public partial class CaptionFullScreenWin : Window
    {
        private string _fullscreenclockname;
        private FontFamily _clocknamefontfamily;
        private string _Value;
        private string _alarmtext;

        private Color _bgcolor;
        private Color _fontcolor;

        private bool _displayalarm;
        private Cute_Timer.Code.TimeCaptionDataType _timedatatype;
        private bool _showtimecaption;
        private bool _showname;
        private ClockType _clocktype; 

        public ClockType FullScreenClockType
        {
            set
            {
                _clocktype = value;
                // The caption control gets the same value, so the window and _captiontime agree on
                // the clock type.
                _captiontime.clockType = _clocktype;
            }
            get { return _clocktype; }
        }

        public bool ShowName
        {
            set
            {
                _showname = value;
                // Hidden still reserves the element's layout space, so the rest of the layout
                // stays put when the name is turned off.
                if (!_showname)
                    txtFullScreenName.Visibility = System.Windows.Visibility.Hidden;
                else
                    txtFullScreenName.Visibility = System.Windows.Visibility.Visible;
            }
        }

        public string FullScreenClockName
        {
            set
            {
                _fullscreenclockname = value;
                txtFullScreenName.Text = _fullscreenclockname;
            }
        }

        public FontFamily ClockNameFontFamily
        {
            set
            {
                _clocknamefontfamily = value;
                txtFullScreenName.FontFamily = _clocknamefontfamily;
                // The one font family is shared by the name, the time caption, the alarm label and
                // the alarm text.
                _captiontime.Fontfamily = _clocknamefontfamily;
                txtAlarmSetFor.FontFamily = _clocknamefontfamily;
                txtAlarm.FontFamily = _clocknamefontfamily;
                txtFullScreenName.FontFamily = _clocknamefontfamily;
            }
        }

        public string AlarmClockText
        {
            set
            {
                _alarmtext = value;
                txtAlarm.Text = value;
            }
        }

        public Color BgColor
        {
            set
            {
                _bgcolor = value;
                // Each assignment builds a new brush from the colour rather than changing the
                // existing background.
                this.Background = new SolidColorBrush(_bgcolor);
            }
        }

        public Color FontColor
        {
            set
            {
                _fontcolor = value;
                _captiontime.FontColor = _fontcolor;
                // Each text element gets its own brush, while _captiontime receives the raw Color
                // and handles it itself.
                txtAlarmSetFor.Foreground = new SolidColorBrush(_fontcolor);
                txtAlarm.Foreground = new SolidColorBrush(_fontcolor);
                txtFullScreenName.Foreground = new SolidColorBrush(_fontcolor);
            }
        }

        public bool DisplayAlarm
        {
            set
            {
                _displayalarm = value;
                // The alarm panel and rec are always shown or hidden together.
                if (_displayalarm)
                {
                    AlarmPanel.Visibility = System.Windows.Visibility.Visible;
                    rec.Visibility = Visibility.Visible;
                }
                else
                {
                    AlarmPanel.Visibility = System.Windows.Visibility.Hidden;
                    rec.Visibility = Visibility.Hidden;
                }
            }
        }
        public Cute_Timer.Code.TimeCaptionDataType TimeDataType
        {
            set
            {
                _timedatatype = value;
                _captiontime.TimeDataType = _timedatatype;
            }
        }
        public bool ShowTimeCaption
        {
            set
            {
                _showtimecaption = value;
                _captiontime.ShowTimeCaption = _showtimecaption;
            }
        }
        public CaptionFullScreenWin()
        {
            _fullscreenclockname = string.Empty;
            _clocknamefontfamily = new FontFamily("Times New Roman");
            _Value = string.Empty;
            _alarmtext = string.Empty;

            _bgcolor = Colors.Black;
            _fontcolor = Colors.Black;

            _showname = true;

            // This must come before the logo line, because imgLogo and the other named elements
            // exist only after it runs.
            InitializeComponent();
            imgLogo.Source = Code.LoadImage._load("logo.png");
        }

        private void btExit_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
