/*
 * A WPF user control that edits a repeating schedule: an interval in minutes, a repeat type chosen
 * from localized resource strings, and a start time and start date. Each editor's change handler
 * copies the new value into a backing field and raises a matching bubbling routed event, so a
 * parent can react without reaching into the control. The public properties work the other way,
 * writing both the field and the editor. Changing the minute count while a smaller repeat type is
 * selected can promote the type to the next larger one, which in turn runs the selection handler
 * and raises its own event.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Cute_Timer.Code;
using Xceed.Wpf.Toolkit;

namespace Cute_Timer.SetupWins.SetupControls
{
    /// <summary>
    /// MinutelySelect.xaml 的交互逻辑
    /// </summary>
    public partial class MinutelySelect : System.Windows.Controls.UserControl
    {
        // Create a custom routed event by first registering a RoutedEventID
        // This event uses the bubbling routing strategy
        public static readonly RoutedEvent EveryMinuteValueChangedEvent =
            EventManager.RegisterRoutedEvent("EveryMinuteValueChanged", RoutingStrategy.Bubble,
                typeof (EventHandler<DigitUpDownValueChangedEventArgs>), typeof (MinutelySelect));

        // This event uses the bubbling routing strategy
        public static readonly RoutedEvent StartAfterTimeTypeValueChangedEvent =
            EventManager.RegisterRoutedEvent("StartAfterTimeTypeValueChanged", RoutingStrategy.Bubble,
                typeof (EventHandler<ComboBoxValueChangedEventArgs>), typeof (MinutelySelect));

        // This event uses the bubbling routing strategy
        public static readonly RoutedEvent StartTimeValueChangedEvent =
            EventManager.RegisterRoutedEvent("StartTimeValueChanged", RoutingStrategy.Bubble,
                typeof (EventHandler<DateTimePickerValueChangedEventArgs>), typeof (MinutelySelect));

        // This event uses the bubbling routing strategy
        public static readonly RoutedEvent StartDateValueChangedEvent =
            EventManager.RegisterRoutedEvent("StartDateValueChanged", RoutingStrategy.Bubble,
                typeof (EventHandler<DateTimePickerValueChangedEventArgs>), typeof (MinutelySelect));

        /// <summary>
        /// Interval in minutes, starting at 1. These four fields mirror the editors, and the change
        /// handlers below keep them in sync.
        /// </summary>
        private int _everyminute = 1;
        private string _startaftertimetype = string.Empty;
        private DateTime _startattime;
        private DateTime _startatdate;

        /// <summary>
        /// Gate for minuteSelector_ValueChanged. It stays false during InitializeComponent, so any
        /// ValueChanged raised while the XAML is applied is ignored and raises no event.
        /// </summary>
        private bool ControlIsLoaded = false;

        // Provide CLR accessors for the event
        public event EventHandler<DigitUpDownValueChangedEventArgs> EveryMinuteValueChanged
        {
            // The CLR wrapper routes subscriptions through AddHandler, so handlers attached here
            // or on an ancestor both receive the bubbling event.
            add { AddHandler(EveryMinuteValueChangedEvent, value); }
            remove { RemoveHandler(EveryMinuteValueChangedEvent, value); }
        }

        public event EventHandler<ComboBoxValueChangedEventArgs> StartAfterTimeTypeValueChanged
        {
            add { AddHandler(StartAfterTimeTypeValueChangedEvent, value); }
            remove { RemoveHandler(StartAfterTimeTypeValueChangedEvent, value); }
        }

        public event EventHandler<DateTimePickerValueChangedEventArgs> StartTimeValueChanged
        {
            add { AddHandler(StartTimeValueChangedEvent, value); }
            remove { RemoveHandler(StartTimeValueChangedEvent, value); }
        }

        public event EventHandler<DateTimePickerValueChangedEventArgs> StartDateValueChanged
        {
            add { AddHandler(StartDateValueChangedEvent, value); }
            remove { RemoveHandler(StartDateValueChangedEvent, value); }
        }

        public int EveryMinute
        {
            get { return _everyminute; }
            set
            {
                _everyminute = value;
                // Assigning the editor's Value may run minuteSelector_ValueChanged. For example,
                // setting 90 while the minutely type is selected can snap the value to 60 and
                // switch the type to hourly.
                minuteSelector.Value = _everyminute;
            }
        }

        public string StartAfterTimeType
        {
            get { return _startaftertimetype; }
            set
            {
                _startaftertimetype = value;
                // This writes Text rather than SelectedItem. The selection handler reads
                // SelectedItem, so the string has to match one of the localized items for the
                // visibility update and its event to follow.
                comStartAfterTimeType.Text = _startaftertimetype;
            }
        }

        public DateTime Startattime
        {
            get { return _startattime; }
            set
            {
                _startattime = value;
                StartAtTime.Value = _startattime;
            }
        }

        public DateTime Startatdate
        {
            get { return _startatdate; }
            set
            {
                _startatdate = value;
                StartAtDatePicker.Value = _startatdate;
            }
        }

        public MinutelySelect()
        {
            InitializeComponent();
            // The flag is set after InitializeComponent but before iniCombo, so the default
            // selection and the time reset done in iniCombo do reach their handlers.
            ControlIsLoaded = true;
            iniCombo();
        }

        private void iniCombo()
        {
            // The handlers compare SelectedItem against these same resource lookups, so each entry
            // has to come from the same StrKey as those comparisons. The first entry is the
            // minutely type.
            comStartAfterTimeType.ItemsSource = new System.Collections.Generic.List<string>
            {
                Application.Current.Resources[StrKey.EveryMinutely].ToString(),
                Application.Current.Resources[StrKey.EveryHourly].ToString(),
                Application.Current.Resources[StrKey.EveryDaily].ToString(),
                Application.Current.Resources[StrKey.EveryWeekly].ToString(),
                Application.Current.Resources[StrKey.EveryMonthly].ToString(),
                Application.Current.Resources[StrKey.Everyyearly].ToString(),
                Application.Current.Resources[StrKey.StartInNDays].ToString(),
                Application.Current.Resources[StrKey.StartInNHours].ToString(),
                Application.Current.Resources[StrKey.SpecificTimeToday].ToString()
            };
            // Selecting index 0 runs comStartAfterTimeType_SelectionChanged during construction.
            // It shows the time picker, the date picker and the "now" button, and raises
            // StartAfterTimeTypeValueChanged.
            comStartAfterTimeType.SelectedIndex = 0;
            // Fills both pickers with the current time. Their ValueChanged handlers then raise the
            // start time and start date events.
            setTimeToNow();
        }

        private void StartAtTime_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // A cleared picker reports null. The early return keeps the previous _startattime and
            // raises nothing.
            if (!StartAtTime.Value.HasValue) return;
            _startattime = (DateTime) StartAtTime.Value;
            var args = new DateTimePickerValueChangedEventArgs(
                StartTimeValueChangedEvent, this)
            {
                DateTimeValue = _startattime
            };
            RaiseEvent(args);
        }

        private void StartAtDatePicker_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Same rule as the time picker: an empty date leaves _startatdate unchanged and raises
            // no event.
            if (!StartAtDatePicker.Value.HasValue) return;
            _startatdate = (DateTime) StartAtDatePicker.Value;
            var args = new DateTimePickerValueChangedEventArgs(
                StartDateValueChangedEvent, this)
            {
                DateTimeValue = _startatdate
            };
            RaiseEvent(args);
        }

        private void btSetTimeToNow_Click(object sender, RoutedEventArgs e)
        {
            setTimeToNow();
        }

        private void setTimeToNow()
        {
            // The fields are assigned directly, so they hold the current time even if a picker's
            // ValueChanged does not fire because its value did not change.
            _startattime = DateTime.Now;
            _startatdate = DateTime.Now;
            StartAtTime.Value = DateTime.Now;
            StartAtDatePicker.Value = DateTime.Now;
        }

        private void minuteSelector_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Values reported before construction finishes, or an empty editor, are ignored
            // entirely.
            if (ControlIsLoaded && minuteSelector.Value.HasValue)
            {
                _everyminute = (int) minuteSelector.Value;
                // Promotion is checked only against the currently selected type and moves up one
                // step at a time, at 60 (hour), 1440 (day), 10080 (week), 43200 (30 days) and
                // 525600 (365 days) minutes. For example, with minutely selected, 90 lies in [60,
                // 1440), so it becomes 60 and the type becomes hourly. But 2000 lies outside that
                // range and stays 2000 under minutely.
                if ((string) comStartAfterTimeType.SelectedItem == Application.Current.Resources[StrKey.EveryMinutely].ToString())
                {
                    if ((_everyminute >= 60) && (_everyminute < 1440))
                    {
                        _everyminute = 60;
                        // Value is set before SelectedItem, so a nested run of this handler still
                        // sees the minutely type and snaps to 60 again, giving the same result.
                        minuteSelector.Value = 60;
                        comStartAfterTimeType.SelectedItem = Application.Current.Resources[StrKey.EveryHourly].ToString();
                    }
                }
                else if ((string) comStartAfterTimeType.SelectedItem == Application.Current.Resources[StrKey.EveryHourly].ToString())
                {
                    if ((_everyminute >= 1440) && (_everyminute < 10080))
                    {
                        _everyminute = 1440;
                        minuteSelector.Value = 1440;
                        comStartAfterTimeType.SelectedItem = Application.Current.Resources[StrKey.EveryDaily].ToString();
                    }
                }
                else if ((string) comStartAfterTimeType.SelectedItem == Application.Current.Resources[StrKey.EveryDaily].ToString())
                {
                    if ((_everyminute >= 10080) && (_everyminute < 43200))
                    {
                        _everyminute = 10080;
                        minuteSelector.Value = 10080;
                        comStartAfterTimeType.SelectedItem = Application.Current.Resources[StrKey.EveryWeekly].ToString();
                    }
                }
                else if ((string) comStartAfterTimeType.SelectedItem == Application.Current.Resources[StrKey.EveryWeekly].ToString())
                {
                    if ((_everyminute >= 43200) && (_everyminute < 525600))
                    {
                        _everyminute = 43200;
                        minuteSelector.Value = 43200;
                        comStartAfterTimeType.SelectedItem = Application.Current.Resources[StrKey.EveryMonthly].ToString();
                    }
                }
                else if ((string) comStartAfterTimeType.SelectedItem == Application.Current.Resources[StrKey.EveryMonthly].ToString())
                {
                    // The monthly branch has no upper bound. Any count of 525600 or more is
                    // clamped to 525600 and promoted to yearly.
                    if (_everyminute >= 525600)
                    {
                        _everyminute = 525600;
                        minuteSelector.Value = 525600;
                        comStartAfterTimeType.SelectedItem = Application.Current.Resources[StrKey.Everyyearly].ToString();
                    }
                }
                // Raised for every accepted change. It carries the value after any clamping, not
                // the number the user typed.
                var args = new DigitUpDownValueChangedEventArgs(
                    EveryMinuteValueChangedEvent, this)
                {
                    IntValue = _everyminute
                };
                RaiseEvent(args);
            }
        }

        private void comStartAfterTimeType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The minutely type shows the time, date and "now" controls, hourly shows time only,
            // and every other known type hides all three. If the selection matches none of the
            // strings, visibility is left as it was.
            if ((string) comStartAfterTimeType.SelectedItem == Application.Current.Resources[StrKey.EveryMinutely].ToString())
            {
                StartAtTime.Visibility = Visibility.Visible;
                StartAtDatePicker.Visibility = Visibility.Visible;
                btSetTimeToNow.Visibility = Visibility.Visible;
            }
            else if ((string) comStartAfterTimeType.SelectedItem == Application.Current.Resources[StrKey.EveryHourly].ToString())
            {
                StartAtDatePicker.Visibility = Visibility.Collapsed;
                StartAtTime.Visibility = Visibility.Visible;
                btSetTimeToNow.Visibility = Visibility.Visible;
            }
            else if ((string) comStartAfterTimeType.SelectedItem == Application.Current.Resources[StrKey.EveryDaily].ToString())
            {
                HideDateTimeSelect();
            }
            else if ((string) comStartAfterTimeType.SelectedItem == Application.Current.Resources[StrKey.EveryWeekly].ToString())
            {
                HideDateTimeSelect();
            }
            else if ((string) comStartAfterTimeType.SelectedItem == Application.Current.Resources[StrKey.StartInNDays].ToString())
            {
                HideDateTimeSelect();
            }
            else if ((string) comStartAfterTimeType.SelectedItem == Application.Current.Resources[StrKey.StartInNHours].ToString())
            {
                HideDateTimeSelect();
            }
            else if ((string) comStartAfterTimeType.SelectedItem == Application.Current.Resources[StrKey.SpecificTimeToday].ToString())
            {
                HideDateTimeSelect();
            }
            else if ((string) comStartAfterTimeType.SelectedItem == Application.Current.Resources[StrKey.EveryMonthly].ToString())
            {
                HideDateTimeSelect();
            }
            else if ((string) comStartAfterTimeType.SelectedItem == Application.Current.Resources[StrKey.Everyyearly].ToString())
            {
                HideDateTimeSelect();
            }
            // The field and the event take the selection as it is, including null when nothing is
            // selected.
            _startaftertimetype = (string) comStartAfterTimeType.SelectedItem;
            var args = new ComboBoxValueChangedEventArgs(
                StartAfterTimeTypeValueChangedEvent, this)
            {
                ComboBoxText = _startaftertimetype
            };
            RaiseEvent(args);
        }

        /// <summary>
        /// The "now" button is hidden along with the pickers, because it only fills them.
        /// </summary>
        private void HideDateTimeSelect()
        {
            StartAtTime.Visibility = Visibility.Collapsed;
            StartAtDatePicker.Visibility = Visibility.Collapsed;
            btSetTimeToNow.Visibility = Visibility.Collapsed;
        }
    }
}
