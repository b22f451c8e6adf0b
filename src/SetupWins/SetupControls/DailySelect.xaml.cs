/*
 * Lets the user pick a repeat interval in days, a daily time, a repeat type from a localized list
 * and an optional start date and time, keeping each choice in a backing field. Public properties
 * write the field and push the value into its control; each control's change handler copies the
 * value back and raises a matching bubbling routed event so a parent can react. Raising the day
 * count can also step the repeat type up through EvaluateEveryDayValue. The resource keys read
 * here must exist in the application resources, or ToString on the missing entry throws.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Cute_Timer.Code;

namespace Cute_Timer.SetupWins.SetupControls
{
    /// <summary>
    /// DailySelect.xaml 的交互逻辑
    /// </summary>
    public partial class DailySelect : UserControl
    {
        /// <summary>
        /// Bubbles from this control carrying the new day count in IntValue; raised after the
        /// repeat type may already have been stepped up.
        /// </summary>
        public event EventHandler<DigitUpDownValueChangedEventArgs> EveryDayValueChanged
        {
            add { AddHandler(EveryDayValueChangedEvent, value); }
            remove { RemoveHandler(EveryDayValueChangedEvent, value); }
        }
        /// <summary>
        /// Registered with Bubble routing so ancestors can handle it through AddHandler without
        /// holding a reference to this instance.
        /// </summary>
        public static readonly RoutedEvent EveryDayValueChangedEvent = EventManager.RegisterRoutedEvent(
             "EveryDayValueChanged", RoutingStrategy.Bubble, typeof(EventHandler<DigitUpDownValueChangedEventArgs>),
             typeof(DailySelect));

        /// <summary>
        /// Carries the new daily time in DateTimeValue; not raised when the picker is cleared to
        /// null.
        /// </summary>
        public event EventHandler<DateTimePickerValueChangedEventArgs> EveryAtTimeValueChanged
        {
            add { AddHandler(EveryAtTimeValueChangedEvent, value); }
            remove { RemoveHandler(EveryAtTimeValueChangedEvent, value); }
        }
        public static readonly RoutedEvent EveryAtTimeValueChangedEvent = EventManager.RegisterRoutedEvent(
             "EveryAtTimeValueChanged", RoutingStrategy.Bubble, typeof(EventHandler<DateTimePickerValueChangedEventArgs>),
             typeof(DailySelect));

        public event EventHandler<ComboBoxValueChangedEventArgs> StartAfterTimeTypeValueChanged
        {
            add { AddHandler(StartAfterTimeTypeValueChangedEvent, value); }
            remove { RemoveHandler(StartAfterTimeTypeValueChangedEvent, value); }
        }
        public static readonly RoutedEvent StartAfterTimeTypeValueChangedEvent = EventManager.RegisterRoutedEvent(
             "StartAfterTimeTypeValueChanged", RoutingStrategy.Bubble, typeof(EventHandler<ComboBoxValueChangedEventArgs>),
             typeof(DailySelect));

        /// <summary>
        /// Start time and start date share one args type, so handlers tell them apart by which
        /// routed event fired.
        /// </summary>
        public event EventHandler<DateTimePickerValueChangedEventArgs> StartTimeValueChanged
        {
            add { AddHandler(StartTimeValueChangedEvent, value); }
            remove { RemoveHandler(StartTimeValueChangedEvent, value); }
        }
        public static readonly RoutedEvent StartTimeValueChangedEvent = EventManager.RegisterRoutedEvent(
             "StartTimeValueChanged", RoutingStrategy.Bubble, typeof(EventHandler<DateTimePickerValueChangedEventArgs>),
             typeof(DailySelect));

        public event EventHandler<DateTimePickerValueChangedEventArgs> StartDateValueChanged
        {
            add { AddHandler(StartDateValueChangedEvent, value); }
            remove { RemoveHandler(StartDateValueChangedEvent, value); }
        }
        public static readonly RoutedEvent StartDateValueChangedEvent = EventManager.RegisterRoutedEvent(
             "StartDateValueChanged", RoutingStrategy.Bubble, typeof(EventHandler<DateTimePickerValueChangedEventArgs>),
             typeof(DailySelect));

        /// <summary>
        /// 这里是给外部提供的公开属性，方便获取和设置的。
        /// </summary>
        private int _dailyeveryday;
        /// <summary>
        /// The setter writes the field first, then the spinner; if the spinner reports the change,
        /// its handler rewrites the same value, raises EveryDayValueChanged and may step the repeat
        /// type, so setting 7 while the first item is selected can switch the list to the weekly
        /// entry.
        /// </summary>
        public int DailyEveryDay
        {
            get
            {
                return _dailyeveryday;
            }
            set
            {
                _dailyeveryday = value;
                daySelector.Value = _dailyeveryday;
            }
        }

        private DateTime _dailyattime;
        public DateTime DailyAtTime
        {
            get
            {
                return _dailyattime;
            }
            set
            {
                _dailyattime = value;
                EveryDayAtTimePicker.Value = _dailyattime;
            }
        }

        private string _startaftertimetype;
        /// <summary>
        /// Pushed into the combo box through Text rather than SelectedItem; if the selection then
        /// changes, the selection handler overwrites the field with SelectedItem.
        /// </summary>
        public string StartAfterTimeType
        {
            get
            {
                return _startaftertimetype;
            }
            set
            {
                _startaftertimetype = value;
                comStartAfterTimeType.Text = _startaftertimetype;
            }
        }

        private DateTime _startattime;
        /// <summary>
        /// Seeded with the current moment by setTimeToNow during construction and again by the now
        /// button; the date part is tracked separately in Startatdate.
        /// </summary>
        public DateTime Startattime
        {
            get
            {
                return _startattime;
            }
            set
            {
                _startattime = value;
                StartAtTime.Value = _startattime;
            }
        }

        private DateTime _startatdate;
        public DateTime Startatdate
        {
            get
            {
                return _startatdate;
            }
            set
            {
                _startatdate = value;
                StartAtDatePicker.Value = _startatdate;
            }
        }

        public DailySelect()
        {
            // Gives the getter a non-null value before the combo exists; once iniCombo selects
            // index 0 and the selection handler runs, it holds the first list entry.
            _startaftertimetype = String.Empty;
            InitializeComponent();
            iniCombo();
        }

        /// <summary>
        /// Order matters: the item source must be set before SelectedIndex 0, which fires the
        /// selection handler and the first StartAfterTimeTypeValueChanged; the time pickers are
        /// then filled with the current moment.
        /// </summary>
        private void iniCombo()
        {
            // Six localized entries; their order puts the daily type first, and
            // EvaluateEveryDayValue steps up through the next three.
            List<string> timetype = new List<string>() { Application.Current.Resources["DailyI"].ToString(),
                                                         Application.Current.Resources["Weekly"].ToString(),
                                                         Application.Current.Resources["Monthly"].ToString(),
                                                         Application.Current.Resources["Yearly"].ToString(),
                                                         Application.Current.Resources["IsWorkdays"].ToString() , 
                                                         Application.Current.Resources["IsNonWorkdays"].ToString()
                                                        };

            comStartAfterTimeType.ItemsSource = timetype;
            comStartAfterTimeType.SelectedIndex = 0;
           EveryDayAtTimePicker.Value = DateTime.Now;

           setTimeToNow();
        }

        private void daySelector_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // A spinner cleared to null keeps the last day count.
            if (!daySelector.Value.HasValue) return;
            // The HasValue check above keeps this cast from throwing on a cleared spinner.
            _dailyeveryday =(int)daySelector.Value;

            // Runs before the event is raised, and any promotion re-enters the selection handler,
            // so a listener sees the repeat type change first and then the day count.
            EvaluateEveryDayValue();

            DigitUpDownValueChangedEventArgs myevent = new DigitUpDownValueChangedEventArgs(EveryDayValueChangedEvent, this);
            myevent.IntValue = _dailyeveryday;
            RaiseEvent(myevent);
        }

        private void EveryDayAtTimePicker_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (!EveryDayAtTimePicker.Value.HasValue) return;
            _dailyattime = (DateTime)EveryDayAtTimePicker.Value;

            DateTimePickerValueChangedEventArgs myevent = new DateTimePickerValueChangedEventArgs(EveryAtTimeValueChangedEvent, this);
            myevent.DateTimeValue = _dailyattime;
            RaiseEvent(myevent);
        }

        private void comStartAfterTimeType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The first matching key decides visibility: the custom time entry shows the date,
            // time and now button, the fixed-delay and inactive entries hide them, and text
            // matching none of these keys leaves visibility unchanged.
            if ((String)comStartAfterTimeType.SelectedItem == Application.Current.Resources["CustomTime"].ToString())
            {
                StartAtTime.Visibility = System.Windows.Visibility.Visible;
                StartAtDatePicker.Visibility = System.Windows.Visibility.Visible;
                btSetTimeToNow.Visibility = System.Windows.Visibility.Visible;
            }
            else if ((String)comStartAfterTimeType.SelectedItem == Application.Current.Resources["IsNotActive"].ToString())
            {
                HideDateTimeSelect();
            }
            else if ((String)comStartAfterTimeType.SelectedItem == Application.Current.Resources["AfterOneMinute"].ToString())
            {
                HideDateTimeSelect();
            }
            else if ((String)comStartAfterTimeType.SelectedItem == Application.Current.Resources["AfterOneHour"].ToString())
            {
                HideDateTimeSelect();
            }
            else if ((String)comStartAfterTimeType.SelectedItem == Application.Current.Resources["AfterOneDay"].ToString())
            {
                HideDateTimeSelect();
            }
            else if ((String)comStartAfterTimeType.SelectedItem == Application.Current.Resources["AfterOneWeek"].ToString())
            {
                HideDateTimeSelect();
            }
            else if ((String)comStartAfterTimeType.SelectedItem == Application.Current.Resources["AfterOneMonth"].ToString())
            {
                HideDateTimeSelect();
            }

            // Stored and raised for every selection change whichever branch ran above, including
            // changes made by EvaluateEveryDayValue; a null SelectedItem is passed on as null.
            _startaftertimetype = (String)comStartAfterTimeType.SelectedItem;

            ComboBoxValueChangedEventArgs myevent = new ComboBoxValueChangedEventArgs(StartAfterTimeTypeValueChangedEvent, this);
            myevent.ComboBoxText = _startaftertimetype;
            RaiseEvent(myevent);
        }

        private void StartAtTime_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (!StartAtTime.Value.HasValue) return;
            _startattime = (DateTime)StartAtTime.Value;

            DateTimePickerValueChangedEventArgs myevent = new DateTimePickerValueChangedEventArgs(StartTimeValueChangedEvent, this);
            myevent.DateTimeValue = _startattime;
            RaiseEvent(myevent);
        }

        private void StartAtDatePicker_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (!StartAtDatePicker.Value.HasValue) return;
            _startatdate = (DateTime)StartAtDatePicker.Value;

            DateTimePickerValueChangedEventArgs myevent = new DateTimePickerValueChangedEventArgs(StartDateValueChangedEvent, this);
            myevent.DateTimeValue = _startatdate;
            RaiseEvent(myevent);
        }
        private void btSetTimeToNow_Click(object sender, RoutedEventArgs e)
        {
            setTimeToNow();
        }

        private void setTimeToNow()
        {
            // Fields are written directly as well, so they hold the current moment even if a
            // picker does not raise its change event; DateTime.Now is read four times, so the
            // values can differ by a few ticks.
            _startattime = DateTime.Now;
            _startatdate = DateTime.Now;
            StartAtTime.Value = DateTime.Now;
            StartAtDatePicker.Value = DateTime.Now;

        }

        private void HideDateTimeSelect()
        {
            // Hidden rather than Collapsed keeps the controls' layout space, so the surrounding
            // layout does not shift.
            StartAtTime.Visibility = System.Windows.Visibility.Hidden;
            StartAtDatePicker.Visibility = System.Windows.Visibility.Hidden;
            btSetTimeToNow.Visibility = System.Windows.Visibility.Hidden;
        }

        private void EvaluateEveryDayValue()
        {
            // Steps the repeat type up one level only from the level directly below: a count moved
            // to 7 under the daily entry becomes weekly, and reaching 30 under weekly becomes
            // monthly, but typing 30 while daily is selected leaves it daily. Lowering the count
            // never steps back down, and counts under 7 change nothing.
            if (_dailyeveryday >= 7 && _dailyeveryday < 30)
            {
                // Compares against "DailyI", the key iniCombo loaded as the first entry.
                if ((String)comStartAfterTimeType.SelectedItem == Application.Current.Resources["DailyI"].ToString())
                {
                    comStartAfterTimeType.SelectedItem = Application.Current.Resources["Weekly"].ToString();
                }
            }
            else if (_dailyeveryday >= 30 && _dailyeveryday < 365)
            {
                if ((String)comStartAfterTimeType.SelectedItem == Application.Current.Resources["Weekly"].ToString())
                {
                    comStartAfterTimeType.SelectedItem = Application.Current.Resources["Monthly"].ToString();
                }
            }
            else if (_dailyeveryday >= 365)
            {
                if ((String)comStartAfterTimeType.SelectedItem == Application.Current.Resources["Monthly"].ToString())
                {
                    comStartAfterTimeType.SelectedItem = Application.Current.Resources["Yearly"].ToString();
                }
            }
        }
    }
}
