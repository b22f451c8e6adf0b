/*
 * Lets the user set a repeat interval in hours, minutes and seconds, pick a repeat kind from a
 * localized list, and set a start time and date. Each change is published as a bubbling routed
 * event that carries the new value. Each control's ValueChanged or SelectionChanged handler copies
 * the value into a private field and then raises the matching event. The public properties write
 * the field and push the value into the control, which can run that handler as well. The interval
 * handlers keep the interval at ten seconds or more and call EvaluateEveryHourValue, which may
 * move the combo selection to a shorter repeat kind; that raises the combo's event before the
 * interval's own event.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Cute_Timer.Code;

namespace Cute_Timer.SetupWins.SetupControls
{
    public partial class HourlySelect
    {
        /// <summary>
        /// The six events bubble, so any ancestor element can handle them without a reference to
        /// this control. The three interval events carry DigitUpDownValueChangedEventArgs, the
        /// combo event carries ComboBoxValueChangedEventArgs, and the two picker events carry
        /// DateTimePickerValueChangedEventArgs.
        /// </summary>
        public static readonly RoutedEvent EveryHourValueChangedEvent = EventManager.RegisterRoutedEvent("EveryHourValueChanged", RoutingStrategy.Bubble, typeof(EventHandler<DigitUpDownValueChangedEventArgs>), typeof(HourlySelect));
        public static readonly RoutedEvent EveryMinuteValueChangedEvent = EventManager.RegisterRoutedEvent("EveryMinuteValueChanged", RoutingStrategy.Bubble, typeof(EventHandler<DigitUpDownValueChangedEventArgs>), typeof(HourlySelect));
        public static readonly RoutedEvent EverySecondValueChangedEvent = EventManager.RegisterRoutedEvent("EverySecondValueChanged", RoutingStrategy.Bubble, typeof(EventHandler<DigitUpDownValueChangedEventArgs>), typeof(HourlySelect));
        public static readonly RoutedEvent StartAfterTimeTypeValueChangedEvent = EventManager.RegisterRoutedEvent("StartAfterTimeTypeValueChanged", RoutingStrategy.Bubble, typeof(EventHandler<ComboBoxValueChangedEventArgs>), typeof(HourlySelect));
        public static readonly RoutedEvent StartTimeValueChangedEvent = EventManager.RegisterRoutedEvent("StartTimeValueChanged", RoutingStrategy.Bubble, typeof(EventHandler<DateTimePickerValueChangedEventArgs>), typeof(HourlySelect));
        public static readonly RoutedEvent StartDateValueChangedEvent = EventManager.RegisterRoutedEvent("StartDateValueChanged", RoutingStrategy.Bubble, typeof(EventHandler<DateTimePickerValueChangedEventArgs>), typeof(HourlySelect));

        /// <summary>
        /// Last accepted values, written by both the ValueChanged handlers and the property
        /// setters. A cleared selector leaves its field at the previous value, and each floor check
        /// reads the fields of the other two selectors.
        /// </summary>
        private int _hourlyeveryhour;
        private int _hourlyeveryminute;
        private int _hourlyeverysecond;
        private string _startaftertimetype;
        private DateTime _startattime;
        private DateTime _startatdate;

        /// <summary>
        /// Stays false until InitializeComponent returns, so selector changes made while the XAML
        /// loads raise no interval events and skip the floor and combo checks.
        /// </summary>
        private bool ControlIsLoaded;

        //CLR Properties
        public int HourlyEveryHour
        {
            get { return _hourlyeveryhour; }
            // If writing the selector changes its value, hourSelector_ValueChanged runs, applies
            // the ten-second floor and raises EveryHourValueChanged, so setting this property from
            // code publishes the change like a user edit.
            set
            {
                _hourlyeveryhour = value;
                hourSelector.Value = _hourlyeveryhour;
            }
        }

        public int HourlyEveryMinute
        {
            get { return _hourlyeveryminute; }
            // Same pattern as HourlyEveryHour, going through minuteSelector and
            // minuteSelector_ValueChanged.
            set
            {
                _hourlyeveryminute = value;
                minuteSelector.Value = _hourlyeveryminute;
            }
        }

        public int HourlyEverySecond
        {
            get { return _hourlyeverysecond; }
            // Same pattern, going through secondSelector, whose handler may raise the value to 10
            // when hours and minutes are both 0.
            set
            {
                _hourlyeverysecond = value;
                secondSelector.Value = _hourlyeverysecond;
            }
        }

        public string StartAfterTimeType
        {
            get { return _startaftertimetype; }
            // When assigning Text changes the selection, comStartAfterTimeType_SelectionChanged
            // overwrites the field with the selected item and raises
            // StartAfterTimeTypeValueChanged.
            set
            {
                _startaftertimetype = value;
                comStartAfterTimeType.Text = _startaftertimetype;
            }
        }

        public DateTime Startattime
        {
            get { return _startattime; }
            // Writing the picker can run StartAtTime_ValueChanged, which copies the value again
            // and raises StartTimeValueChanged; Startatdate works the same way through
            // StartAtDatePicker.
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

        public event EventHandler<DigitUpDownValueChangedEventArgs> EveryHourValueChanged
        {
            add { AddHandler(EveryHourValueChangedEvent, value); }
            remove { RemoveHandler(EveryHourValueChangedEvent, value); }
        }

        public event EventHandler<DigitUpDownValueChangedEventArgs> EveryMinuteValueChanged
        {
            add { AddHandler(EveryMinuteValueChangedEvent, value); }
            remove { RemoveHandler(EveryMinuteValueChangedEvent, value); }
        }

        public event EventHandler<DigitUpDownValueChangedEventArgs> EverySecondValueChanged
        {
            add { AddHandler(EverySecondValueChangedEvent, value); }
            remove { RemoveHandler(EverySecondValueChangedEvent, value); }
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
        //End CLR Properties

        //Constructor
        public HourlySelect()
        {
            // Gives the getter a non-null value until iniCombo's first selection replaces it with
            // the first list entry.
            _startaftertimetype = String.Empty;
            InitializeComponent();
            // Set between InitializeComponent and iniCombo. The combo and picker handlers do not
            // check this flag, so the selection and time reset in iniCombo raise their events from
            // inside the constructor.
            ControlIsLoaded = true;
            iniCombo();
        }
        //End Constructor

        //Methods
        private void iniCombo()
        {
            // Entries are localized strings, and every later check compares SelectedItem with
            // these same resource strings, so the resource text, not the list position, decides
            // the repeat kind.
            comStartAfterTimeType.ItemsSource = new List<string>
                          {
                              Application.Current.Resources["every_hour"].ToString(),
                              Application.Current.Resources["every_day"].ToString(),
                              Application.Current.Resources["every_week"].ToString(),
                              Application.Current.Resources["every_month"].ToString(),
                              Application.Current.Resources["every_3months"].ToString(),
                              Application.Current.Resources["every_6months"].ToString(),
                              Application.Current.Resources["every_year"].ToString(),
                              Application.Current.Resources["panel_combobox"].ToString()
                          };
            // Runs the selection handler for "every_hour", which shows the time, the date and the
            // now button and raises StartAfterTimeTypeValueChanged during construction.
            comStartAfterTimeType.SelectedIndex = 0;
            // Starts both pickers at the current moment.
            setTimeToNow();
        }
        //End Methods

        //Events
        private void hourSelector_ValueChanged(object sender, RoutedPropertyChangedEventArgs<Object> e)
        {
            // A cleared box has no value and keeps the last count.
            if (ControlIsLoaded && hourSelector.Value.HasValue)
            {
                _hourlyeveryhour = hourSelector.Value.Value;

                // Keeps the interval at the 10-second floor of the seconds handler. Setting the
                // seconds runs secondSelector_ValueChanged first, so the seconds event is raised
                // before this handler raises its own event.
                if ((_hourlyeveryhour == 0) && (_hourlyeveryminute == 0) && (_hourlyeverysecond < 10))
                    secondSelector.Value = 10;

                // Runs after the floor, so the hours total includes any raised seconds. It may
                // change the combo selection, which raises StartAfterTimeTypeValueChanged before
                // EveryHourValueChanged below.
                EvaluateEveryHourValue();

                var newEventArgs = new DigitUpDownValueChangedEventArgs(EveryHourValueChangedEvent, this)
                                   {
                                       IntValue = _hourlyeveryhour
                                   };
                RaiseEvent(newEventArgs);
                
            }
        }

        private void minuteSelector_ValueChanged(object sender, RoutedPropertyChangedEventArgs<Object> e)
        {
            if (ControlIsLoaded && minuteSelector.Value.HasValue)
            {
                _hourlyeveryminute = minuteSelector.Value.Value;

                // Same floor as the hour handler: with hours and minutes both 0, an interval of
                // 0:0:5 becomes 0:0:10.
                if ((_hourlyeveryhour == 0) && (_hourlyeveryminute == 0) && (_hourlyeverysecond < 10))
                    secondSelector.Value = 10;

                EvaluateEveryHourValue();

                var newEventArgs = new DigitUpDownValueChangedEventArgs(EveryMinuteValueChangedEvent, this)
                                   {
                                       IntValue = _hourlyeveryminute
                                   };
                RaiseEvent(newEventArgs);
                
            }
        }

        private void secondSelector_ValueChanged(object sender, RoutedPropertyChangedEventArgs<Object> e)
        {
            if (ControlIsLoaded && secondSelector.Value.HasValue)
            {
                _hourlyeverysecond = secondSelector.Value.Value;

                // When this assignment re-enters the method with 10, the inner call stores 10,
                // evaluates and raises the event. The outer call then continues with the field
                // already at 10, so it evaluates again and raises a second event that also carries
                // 10.
                if ((_hourlyeveryhour == 0) && (_hourlyeveryminute == 0) && (_hourlyeverysecond < 10))
                    secondSelector.Value = 10;
                EvaluateEveryHourValue();

                var newEventArgs = new DigitUpDownValueChangedEventArgs(EverySecondValueChangedEvent, this)
                                   {
                                       IntValue = _hourlyeverysecond
                                   };
                RaiseEvent(newEventArgs);
            }
        }

        private void comStartAfterTimeType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Checks the selected string against each localized entry in list order. "every_hour"
            // shows the time, date and now button, "every_day" shows only the time and button, and
            // every later entry hides all three. A null selection matches no branch and leaves
            // visibility as it was.
            if ((string)comStartAfterTimeType.SelectedItem == Application.Current.Resources["every_hour"].ToString())
            {
                StartAtTime.Visibility = Visibility.Visible;
                StartAtDatePicker.Visibility = Visibility.Visible;
                btSetTimeToNow.Visibility = Visibility.Visible;
            }
            else
                if ((string)comStartAfterTimeType.SelectedItem == Application.Current.Resources["every_day"].ToString())
                {
                    StartAtDatePicker.Visibility = Visibility.Collapsed;
                    StartAtTime.Visibility = Visibility.Visible;
                    btSetTimeToNow.Visibility = Visibility.Visible;
                    // Resetting the hidden date picker goes through
                    // StartAtDatePicker_ValueChanged, so StartDateValueChanged can fire with the
                    // current date before the selection event below.
                    StartAtDatePicker.Value = DateTime.Now; //Restore DatePicker.Value, if it was changed before
                }
                else
                    if ((string)comStartAfterTimeType.SelectedItem == Application.Current.Resources["every_week"].ToString())
                    {
                        HideDateTimeSelect();
                    }
                    else
                        if ((string)comStartAfterTimeType.SelectedItem == Application.Current.Resources["every_month"].ToString())
                        {
                            HideDateTimeSelect();
                        }
                        else
                            if ((string)comStartAfterTimeType.SelectedItem == Application.Current.Resources["every_3months"].ToString())
                            {
                                HideDateTimeSelect();
                            }

                            else
                                if ((string)comStartAfterTimeType.SelectedItem == Application.Current.Resources["every_6months"].ToString())
                                {
                                    HideDateTimeSelect();
                                }

                                else
                                    if ((string)comStartAfterTimeType.SelectedItem == Application.Current.Resources["every_year"].ToString())
                                    {
                                        HideDateTimeSelect();
                                    }

                                    else
                                        if ((string)comStartAfterTimeType.SelectedItem == Application.Current.Resources["panel_combobox"].ToString())
                                        {
                                            HideDateTimeSelect();
                                        }
            // Runs after visibility is updated and stores and publishes whatever item is now
            // selected, including null when nothing is selected.
            _startaftertimetype = (string)comStartAfterTimeType.SelectedItem;
            var newEventArgs = new ComboBoxValueChangedEventArgs(StartAfterTimeTypeValueChangedEvent, this);
            newEventArgs.ComboBoxText = _startaftertimetype;
            RaiseEvent(newEventArgs);
        }

        private void StartAtTime_ValueChanged(object sender, RoutedPropertyChangedEventArgs<Object> e)
        {
            // A cleared picker neither updates the field nor raises an event. With no
            // ControlIsLoaded check here, the value written by setTimeToNow during construction is
            // published too.
            if (!StartAtTime.Value.HasValue) return;
            _startattime = StartAtTime.Value.Value;
            var newEventArgs = new DateTimePickerValueChangedEventArgs(StartTimeValueChangedEvent, this);
            newEventArgs.DateTimeValue = _startattime;
            RaiseEvent(newEventArgs);
        }

        private void StartAtDatePicker_ValueChanged(object sender, RoutedPropertyChangedEventArgs<Object> e)
        {
            if (!StartAtDatePicker.Value.HasValue) return;
            _startatdate = StartAtDatePicker.Value.Value;
            var newEventArgs = new DateTimePickerValueChangedEventArgs(StartDateValueChangedEvent, this);
            newEventArgs.DateTimeValue = _startatdate;
            RaiseEvent(newEventArgs);
        }

        private void btSetTimeToNow_Click(object sender, RoutedEventArgs e)
        {
            // Resets both pickers to now, which publishes them through their ValueChanged
            // handlers.
            setTimeToNow();
        }

        private void setTimeToNow()
        {
            // The fields are written before the pickers, so they hold the new moment even if the
            // picker handlers do not run. Each DateTime.Now call reads the clock separately, so
            // the four values can differ by a few ticks.
            _startattime = DateTime.Now;
            _startatdate = DateTime.Now;
            StartAtTime.Value = DateTime.Now;
            StartAtDatePicker.Value = DateTime.Now;
        }

        /// <summary>
        /// Used for the weekly and longer kinds and for "panel_combobox", none of which shows a
        /// start time or date.
        /// </summary>
        private void HideDateTimeSelect()
        {
            StartAtTime.Visibility = Visibility.Collapsed;
            StartAtDatePicker.Visibility = Visibility.Collapsed;
            btSetTimeToNow.Visibility = Visibility.Collapsed;
        }

        private void EvaluateEveryHourValue()
        {
            // The sum is divided as integers before it becomes a double, so the result is whole
            // hours rounded down. For example, 1 h 59 min 59 s gives 7199 / 3600 = 1, and 23 h 59
            // min 59 s gives 23, which changes nothing below.
            double myHours = (_hourlyeveryhour*3600 + _hourlyeveryminute*60 + _hourlyeverysecond) / 3600;

            // Each band only moves a selection listed there to a shorter kind, and below 24 hours
            // nothing changes. For example, 30 h with "every_week" or "every_month" selected
            // switches to "every_day", while "every_3months" at 30 h stays as it is.
            if ((myHours >= 24) && (myHours < 24*7))
            {
                if (((string)comStartAfterTimeType.SelectedItem == Application.Current.Resources["every_week"].ToString())
                    || ((string)comStartAfterTimeType.SelectedItem == Application.Current.Resources["every_month"].ToString()))
                {
                    // Assigning SelectedItem runs comStartAfterTimeType_SelectionChanged, which
                    // updates visibility, stores the new kind and raises
                    // StartAfterTimeTypeValueChanged.
                    comStartAfterTimeType.SelectedItem = Application.Current.Resources["every_day"].ToString();
                }
            }
            else
                if ((myHours >= 24*7) && (myHours < 24*30))
                {
                    // Covers 168 to 719 hours, where only "every_3months" is moved, to
                    // "every_week".
                    if ((string)comStartAfterTimeType.SelectedItem == Application.Current.Resources["every_3months"].ToString())
                    {
                        comStartAfterTimeType.SelectedItem = Application.Current.Resources["every_week"].ToString();
                    }

                }
                else
                    if ((myHours >= 24*30) && (myHours < 24*365))
                    {
                        // Covers 720 to 8759 hours, where only "every_6months" is moved, to
                        // "every_month".
                        if ((string)comStartAfterTimeType.SelectedItem == Application.Current.Resources["every_6months"].ToString())
                        {
                            comStartAfterTimeType.SelectedItem = Application.Current.Resources["every_month"].ToString();
                        }
                    }
                    else
                        if ((myHours >= 24*365) &&
                            ((string)comStartAfterTimeType.SelectedItem == Application.Current.Resources["every_year"].ToString()))
                            {
                                    // At 8760 hours or more, "every_year" is moved to
                                    // "every_6months"; other kinds are left as they are.
                                    comStartAfterTimeType.SelectedItem = Application.Current.Resources["every_6months"].ToString();
                            }
        }
        //End Events
    }
}
