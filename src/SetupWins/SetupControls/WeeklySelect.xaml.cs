/*
 * A WPF user control for the settings of a weekly schedule: the interval in weeks, a time of day,
 * a set of weekdays, and a "start after" unit with an optional start time and date. Each child
 * control's change handler copies the new value into a backing field and raises a bubbling routed
 * event that carries it. The public properties write into the child controls, so those same
 * handlers also run when a property is set from code. The weekday toggles add and remove fixed
 * "…Toggle" strings in one shared list, and that list is sent with every toggle change.
 */
namespace Cute_Timer.SetupWins.SetupControls
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Threading;
    using Cute_Timer.Code;

    /// <summary>
    /// Interaction logic for WeeklySelect.xaml
    /// </summary>
    public partial class WeeklySelect : UserControl
    {
        /// <summary>
        /// Backing fields for the public properties below. The change handlers keep them in step
        /// with the child controls.
        /// </summary>
        private int _weeklyeveryweek;
        private DateTime _weeklyattime;
        /// <summary>
        /// Holds one "…Toggle" string for each checked day. The constructor starts it empty, and
        /// the toggle handlers edit it in place.
        /// </summary>
        private List<String> _weeklyweekdays;
        /// <summary>
        /// Set to the selected combo item each time the selection changes. It starts empty until
        /// iniCombo selects the first item.
        /// </summary>
        private String _startaftertimetype;
        private DateTime _startattime;
        private DateTime _startatdate;
        /// <summary>
        /// Stays false until InitializeComponent has returned. Any toggle Checked or Unchecked
        /// event raised while the XAML is being built is therefore ignored and leaves the weekday
        /// list untouched.
        /// </summary>
        private Boolean ControlIsLoaded;

        /// <summary>
        /// CLR wrappers over the routed events. Handlers added here receive the bubbling event
        /// raised by this control.
        /// </summary>
        public event EventHandler<DigitUpDownValueChangedEventArgs> EveryWeekValueChanged
        {
            add { this.AddHandler(EveryWeekValueChangedEvent, value); }
            remove { this.RemoveHandler(EveryWeekValueChangedEvent, value); }
        }
        public event EventHandler<DateTimePickerValueChangedEventArgs> EveryWeekAtTimeValueChanged
        {
            add { this.AddHandler(EveryWeekAtTimeValueChangedEvent, value); }
            remove { this.RemoveHandler(EveryWeekAtTimeValueChangedEvent, value); }
        }
        public event EventHandler<ToggleButtonsChangedEventArgs> ToggleButtonsCheckChanged
        {
            add { this.AddHandler(ToggleButtonsCheckChangedEvent, value); }
            remove { this.RemoveHandler(ToggleButtonsCheckChangedEvent, value); }
        }
        public event EventHandler<ComboBoxValueChangedEventArgs> StartAfterTimeTypeValueChanged
        {
            add { this.AddHandler(StartAfterTimeTypeValueChangedEvent, value); }
            remove { this.RemoveHandler(StartAfterTimeTypeValueChangedEvent, value); }
        }
        public event EventHandler<DateTimePickerValueChangedEventArgs> StartTimeValueChanged
        {
            add { this.AddHandler(StartTimeValueChangedEvent, value); }
            remove { this.RemoveHandler(StartTimeValueChangedEvent, value); }
        }
        public event EventHandler<DateTimePickerValueChangedEventArgs> StartDateValueChanged
        {
            add { this.AddHandler(StartDateValueChangedEvent, value); }
            remove { this.RemoveHandler(StartDateValueChangedEvent, value); }
        }

        /// <summary>
        /// Each event uses the Bubble strategy, so an ancestor element can handle it without
        /// holding a direct reference to this control.
        /// </summary>
        public static readonly RoutedEvent EveryWeekValueChangedEvent =
        EventManager.RegisterRoutedEvent("EveryWeekValueChangedEvent", RoutingStrategy.Bubble,
            typeof(EventHandler<DigitUpDownValueChangedEventArgs>), typeof(WeeklySelect));

        public static readonly RoutedEvent EveryWeekAtTimeValueChangedEvent =
        EventManager.RegisterRoutedEvent("EveryWeekAtTimeValueChangedEvent", RoutingStrategy.Bubble,
            typeof(EventHandler<DateTimePickerValueChangedEventArgs>), typeof(WeeklySelect));

        public static readonly RoutedEvent ToggleButtonsCheckChangedEvent =
        EventManager.RegisterRoutedEvent("ToggleButtonsCheckChangedEvent", RoutingStrategy.Bubble,
            typeof(EventHandler<ToggleButtonsChangedEventArgs>), typeof(WeeklySelect));

        public static readonly RoutedEvent StartAfterTimeTypeValueChangedEvent =
        EventManager.RegisterRoutedEvent("StartAfterTimeTypeValueChangedEvent", RoutingStrategy.Bubble,
            typeof(EventHandler<ComboBoxValueChangedEventArgs>), typeof(WeeklySelect));

        public static readonly RoutedEvent StartTimeValueChangedEvent =
        EventManager.RegisterRoutedEvent("StartTimeValueChangedEvent", RoutingStrategy.Bubble,
            typeof(EventHandler<DateTimePickerValueChangedEventArgs>), typeof(WeeklySelect));

        public static readonly RoutedEvent StartDateValueChangedEvent =
        EventManager.RegisterRoutedEvent("StartDateValueChangedEvent", RoutingStrategy.Bubble,
            typeof(EventHandler<DateTimePickerValueChangedEventArgs>), typeof(WeeklySelect));

        /// <summary>
        /// Setting this from code pushes the value into weekSelector. weekSelector_ValueChanged
        /// then runs the interval check and raises EveryWeekValueChanged with the new number.
        /// </summary>
        public int WeeklyEveryWeek
        {
            get { return _weeklyeveryweek; }
            set
            {
                _weeklyeveryweek = value;
                weekSelector.Value = _weeklyeveryweek;
            }
        }
        public DateTime WeeklyAtTime
        {
            get { return _weeklyattime;}
            set { _weeklyattime = value; EveryWeekAtTimePicker.Value = _weeklyattime; }
        }
        /// <summary>
        /// The setter keeps the caller's list instance and edits it. Each known day string is
        /// removed, then its toggle is set to checked, and the toggle's Checked handler adds the
        /// string back and raises ToggleButtonsCheckChanged. Strings that match no day are left in
        /// the list unchanged.
        /// </summary>
        public List<String> WeeklyWeekDays 
        { 
            get { return _weeklyweekdays; }
            set 
            {
                _weeklyweekdays = value;
                // A null list only replaces the field. No toggle is changed in that case.
                if (_weeklyweekdays != null)
                {
                    //Sunday (already checked by the constructor, so it is unchecked first for
                    // togSun_Checked to add it back)
                    if (_weeklyweekdays.Contains("SundayToggle")) { _weeklyweekdays.Remove("SundayToggle"); togSun.IsChecked = false; togSun.IsChecked = true; }
                    else { togSun.IsChecked = false; }
                    //Monday
                    if (_weeklyweekdays.Contains("MondayToggle")) { _weeklyweekdays.Remove("MondayToggle"); togMon.IsChecked = true; }
                    else { togMon.IsChecked = false; }
                    //Tuesday
                    if (_weeklyweekdays.Contains("TuesdayToggle")) { _weeklyweekdays.Remove("TuesdayToggle"); togTues.IsChecked = true; }
                    else { togTues.IsChecked = false; }
                    //Wednesday
                    if (_weeklyweekdays.Contains("WednesdayToggle")) { _weeklyweekdays.Remove("WednesdayToggle"); togWed.IsChecked = true; }
                    else { togWed.IsChecked = false; }
                    //Thursday
                    if (_weeklyweekdays.Contains("ThursdayToggle")) { _weeklyweekdays.Remove("ThursdayToggle"); togThur.IsChecked = true; }
                    else { togThur.IsChecked = false; }
                    //Friday
                    if (_weeklyweekdays.Contains("FridayToggle")) { _weeklyweekdays.Remove("FridayToggle"); togFri.IsChecked = true; }
                    else { togFri.IsChecked = false; }
                    //Saturday
                    if (_weeklyweekdays.Contains("SaturdayToggle")) { _weeklyweekdays.Remove("SaturdayToggle"); togSat.IsChecked = true; }
                    else { togSat.IsChecked = false; }
                }
            } 
        }
        /// <summary>
        /// Setting Text selects the matching combo item, so comStartAfterTimeType_SelectionChanged
        /// updates which pickers are visible.
        /// </summary>
        public String StartAfterTimeType
        {
            get { return _startaftertimetype; }
            set
            {
                _startaftertimetype = value;
                comStartAfterTimeType.Text = _startaftertimetype;
            }
        }
        /// <summary>
        /// As with the other properties, the picker's ValueChanged handler stores the value again
        /// and raises StartTimeValueChanged.
        /// </summary>
        public DateTime Startattime 
        {
            get { return _startattime;}
            set { _startattime = value; StartAtTime.Value = _startattime; }
        }
        public DateTime Startatdate
        {
            get { return _startatdate; }
            set { _startatdate = value; StartAtDatePicker.Value = _startatdate; }
        }

        /// <summary>
        /// The field setup comes first, so the list exists before any toggle handler can run.
        /// </summary>
        public WeeklySelect()
        {
            _weeklyweekdays = new List<string>();
            _startaftertimetype = String.Empty;
            InitializeComponent();
            // This must be set after InitializeComponent and before togSun is checked. Otherwise
            // that check would be ignored and "SundayToggle" would not be added.
            ControlIsLoaded = true;
            // iniCombo selects an item and sets the pickers, so routed events are already raised
            // during construction.
            iniCombo();
            // Sunday is the default day. The WeeklyWeekDays setter depends on this starting state.
            togSun.IsChecked = true;
        }

        /// <summary>
        /// Fills the combo from five application resource strings, in the order Weeks, Hours,
        /// Minutes, Seconds, WhatAboutNow. Each key must be present, because ToString is called on
        /// the result of each lookup.
        /// </summary>
        private void iniCombo()
        {
            List<String> resSource = new List<string>
                                        {
                                            Application.Current.Resources["TimeModel_RefreshStarAfterTimeTypeWeeksValue"].ToString(),
                                            Application.Current.Resources["TimeModel_RefreshStarAfterTimeTypeHoursValue"].ToString(),
                                            Application.Current.Resources["TimeModel_RefreshStarAfterTimeTypeMinutesValue"].ToString(),
                                            Application.Current.Resources["TimeModel_RefreshStarAfterTimeTypeSecondsValue"].ToString(),
                                            Application.Current.Resources["TimeModel_RefreshStarAfterTimeTypeWhatAboutNowValue"].ToString()
                                        };
            comStartAfterTimeType.ItemsSource = resSource;
            // Index 0 is the Weeks entry. Selecting it fires SelectionChanged, which shows the
            // start pickers and sets _startaftertimetype.
            comStartAfterTimeType.SelectedIndex = 0;
            EveryWeekAtTimePicker.Value = DateTime.Now;
            // Both start pickers start at the current time.
            setTimeToNow();
        }

        #region WeeklyChanges
        private void weekSelector_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // A cleared box has no value and keeps the last interval.
            if (!weekSelector.Value.HasValue) return;
            _weeklyeveryweek = (weekSelector.Value.Value);
            // This runs before the event is raised. If it changes the combo selection,
            // StartAfterTimeTypeValueChanged is raised ahead of EveryWeekValueChanged.
            EvaluateEveryWeekValue();
            DigitUpDownValueChangedEventArgs arg = new DigitUpDownValueChangedEventArgs(EveryWeekValueChangedEvent, this);
            arg.IntValue = _weeklyeveryweek;
            RaiseEvent(arg);
        }

        /// <summary>
        /// An empty picker is ignored, so _weeklyattime keeps its last value.
        /// </summary>
        private void EveryWeekAtTimePicker_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (!EveryWeekAtTimePicker.Value.HasValue) return;
            _weeklyattime = EveryWeekAtTimePicker.Value.Value;
            DateTimePickerValueChangedEventArgs arg = new DateTimePickerValueChangedEventArgs(EveryWeekAtTimeValueChangedEvent, this);
            arg.DateTimeValue = _weeklyattime;
            RaiseEvent(arg);
        }

        /// <summary>
        /// Weeks shows the start time, date and "now" button, while Hours, Minutes and Seconds hide
        /// them. WhatAboutNow matches no branch, so it leaves visibility as it was. The event is
        /// raised in every case.
        /// </summary>
        private void comStartAfterTimeType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Both sides are typed as String, so == compares the text and not the references.
            if ((String)comStartAfterTimeType.SelectedItem == Application.Current.Resources["TimeModel_RefreshStarAfterTimeTypeWeeksValue"].ToString())
            {
                StartAtTime.Visibility = System.Windows.Visibility.Visible;
                StartAtDatePicker.Visibility = System.Windows.Visibility.Visible;
                btSetTimeToNow.Visibility = System.Windows.Visibility.Visible;
            }
            else if ((String)comStartAfterTimeType.SelectedItem == Application.Current.Resources["TimeModel_RefreshStarAfterTimeTypeHoursValue"].ToString()) { HideDateTimeSelect(); }
            else if ((String)comStartAfterTimeType.SelectedItem == Application.Current.Resources["TimeModel_RefreshStarAfterTimeTypeMinutesValue"].ToString()) { HideDateTimeSelect(); }
            else if ((String)comStartAfterTimeType.SelectedItem == Application.Current.Resources["TimeModel_RefreshStarAfterTimeTypeSecondsValue"].ToString()) { HideDateTimeSelect(); }
            // SelectedItem is null when nothing is selected, in which case the event carries null.
            _startaftertimetype = ((String)comStartAfterTimeType.SelectedItem);
            ComboBoxValueChangedEventArgs arg = new ComboBoxValueChangedEventArgs(StartAfterTimeTypeValueChangedEvent, this);
            arg.ComboBoxText = _startaftertimetype;
            RaiseEvent(arg);
        }

        /// <summary>
        /// An empty picker is ignored, so _startattime keeps its last value.
        /// </summary>
        private void StartAtTime_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (!StartAtTime.Value.HasValue) return;
            _startattime = (StartAtTime.Value.Value);
            DateTimePickerValueChangedEventArgs arg = new DateTimePickerValueChangedEventArgs(StartTimeValueChangedEvent, this);
            arg.DateTimeValue = _startattime;
            RaiseEvent(arg);
        }

        /// <summary>
        /// An empty picker is ignored, so _startatdate keeps its last value.
        /// </summary>
        private void StartAtDatePicker_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (!StartAtDatePicker.Value.HasValue) return;
            _startatdate = StartAtDatePicker.Value.Value;
            DateTimePickerValueChangedEventArgs arg = new DateTimePickerValueChangedEventArgs(StartDateValueChangedEvent, this);
            arg.DateTimeValue = _startatdate;
            RaiseEvent(arg);
        }

        private void btSetTimeToNow_Click(object sender, RoutedEventArgs e)
        {
            setTimeToNow();
        }

        /// <summary>
        /// Writing to the pickers fires their ValueChanged handlers, which raise
        /// StartTimeValueChanged and StartDateValueChanged. DateTime.Now is read four times, so the
        /// values can differ by a few ticks.
        /// </summary>
        private void setTimeToNow()
        {
            _startattime = DateTime.Now;
            _startatdate = DateTime.Now;
            StartAtTime.Value = DateTime.Now;
            StartAtDatePicker.Value = DateTime.Now;
        }

        /// <summary>
        /// Collapsed also removes the three elements from layout, not only from view.
        /// </summary>
        private void HideDateTimeSelect()
        {
            StartAtTime.Visibility = System.Windows.Visibility.Collapsed;
            StartAtDatePicker.Visibility = System.Windows.Visibility.Collapsed;
            btSetTimeToNow.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Changes the start-after unit to fit the interval, and only when a specific unit is
        /// selected. For example, 10 weeks with Minutes selected becomes Weeks, and 60 weeks with
        /// Hours selected becomes WhatAboutNow. Values of 4 or less never change the selection.
        /// </summary>
        private void EvaluateEveryWeekValue()
        {
            if ((_weeklyeveryweek > 4) && (_weeklyeveryweek <= 51))
            {
                // Assigning SelectedItem fires comStartAfterTimeType_SelectionChanged. That
                // handler updates visibility and raises StartAfterTimeTypeValueChanged.
                if ((String)comStartAfterTimeType.SelectedItem == Application.Current.Resources["TimeModel_RefreshStarAfterTimeTypeMinutesValue"].ToString())
                { comStartAfterTimeType.SelectedItem = Application.Current.Resources["TimeModel_RefreshStarAfterTimeTypeWeeksValue"].ToString(); }
            }
            else if (_weeklyeveryweek > 51)
            {
                // Only Hours is replaced here. An interval above 51 with Minutes, Seconds or Weeks
                // selected keeps that selection.
                if ((String)comStartAfterTimeType.SelectedItem == Application.Current.Resources["TimeModel_RefreshStarAfterTimeTypeHoursValue"].ToString())
                { comStartAfterTimeType.SelectedItem = Application.Current.Resources["TimeModel_RefreshStarAfterTimeTypeWhatAboutNowValue"].ToString(); }
            }
        }

        #endregion WeeklyChanges

        #region Day Select Changed

        /// <summary>
        /// Add does not check for duplicates. In the WeeklyWeekDays setter, that is why the string
        /// is removed before the toggle is set to checked.
        /// </summary>
        private void togSun_Checked(object sender, RoutedEventArgs e)
        {
            if (ControlIsLoaded)
            {
                _weeklyweekdays.Add("SundayToggle");
                updateToggleButton();
            }
        }

        /// <summary>
        /// Remove has no effect if the string is absent, but the event is raised anyway.
        /// </summary>
        private void togSun_Unchecked(object sender, RoutedEventArgs e)
        {
            if (ControlIsLoaded)
            {
                _weeklyweekdays.Remove("SundayToggle");
                updateToggleButton();
            }
        }

        private void togMon_Checked(object sender, RoutedEventArgs e)
        {
            if (ControlIsLoaded)
            {
                _weeklyweekdays.Add("MondayToggle");
                updateToggleButton();
            }
        }

        private void togMon_Unchecked(object sender, RoutedEventArgs e)
        {
            if (ControlIsLoaded)
            {
                _weeklyweekdays.Remove("MondayToggle");
                updateToggleButton();
            }
        }

        private void togTues_Checked(object sender, RoutedEventArgs e)
        {
            if (ControlIsLoaded)
            {
                _weeklyweekdays.Add("TuesdayToggle");
                updateToggleButton();
            }
        }

        private void togTues_Unchecked(object sender, RoutedEventArgs e)
        {
            if (ControlIsLoaded)
            {
                _weeklyweekdays.Remove("TuesdayToggle");
                updateToggleButton();
            }
        }

        private void togWed_Checked(object sender, RoutedEventArgs e)
        {
            if (ControlIsLoaded)
            {
                _weeklyweekdays.Add("WednesdayToggle");
                updateToggleButton();
            }
        }

        private void togWed_Unchecked(object sender, RoutedEventArgs e)
        {
            if (ControlIsLoaded)
            {
                _weeklyweekdays.Remove("WednesdayToggle");
                updateToggleButton();
            }
        }

        private void togThur_Checked(object sender, RoutedEventArgs e)
        {
            if (ControlIsLoaded)
            {
                _weeklyweekdays.Add("ThursdayToggle");
                updateToggleButton();
            }
        }

        private void togThur_Unchecked(object sender, RoutedEventArgs e)
        {
            if (ControlIsLoaded)
            {
                _weeklyweekdays.Remove("ThursdayToggle");
                updateToggleButton();
            }
        }

        private void togFri_Checked(object sender, RoutedEventArgs e)
        {
            if (ControlIsLoaded)
            {
                _weeklyweekdays.Add("FridayToggle");
                updateToggleButton();
            }
        }

        private void togFri_Unchecked(object sender, RoutedEventArgs e)
        {
            if (ControlIsLoaded)
            {
                _weeklyweekdays.Remove("FridayToggle");
                updateToggleButton();
            }
        }

        private void togSat_Checked(object sender, RoutedEventArgs e)
        {
            if (ControlIsLoaded)
            {
                _weeklyweekdays.Add("SaturdayToggle");
                updateToggleButton();
            }
        }

        private void togSat_Unchecked(object sender, RoutedEventArgs e)
        {
            if (ControlIsLoaded)
            {
                _weeklyweekdays.Remove("SaturdayToggle");
                updateToggleButton();
            }
        }

        /// <summary>
        /// Called after every edit of the weekday list, so listeners get the list as it stands
        /// after that change.
        /// </summary>
        private void updateToggleButton()
        {
            ToggleButtonsChangedEventArgs arg = new ToggleButtonsChangedEventArgs(ToggleButtonsCheckChangedEvent, this);
            // The argument is given the field's list instance itself, not a new list built for the
            // event.
            arg.ListStrings = _weeklyweekdays;
            RaiseEvent(arg);
        }
        #endregion Day Select Changed
    }
}
