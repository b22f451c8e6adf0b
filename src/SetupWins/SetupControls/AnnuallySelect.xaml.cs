/*
 * A WPF user control that collects an annual repeat schedule: an interval in years, a time of day,
 * a day number, a month, and a start mode with an optional start time and date. Each public
 * property setter stores its backing field and then writes the value into its child control. Each
 * child control's change handler copies the control's current value back into the same field and
 * raises a bubbling routed event that carries it, so a parent element can listen once for all of
 * them. Assigning a property can therefore also raise the matching event through the child
 * control's handler. The constructor fills the combo boxes and selects their first items, which
 * runs the selection handlers once before any outside listener can be attached.
 */
namespace Cute_Timer.SetupWins.SetupControls
{
    using Cute_Timer.Code;
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using Xceed.Wpf.Toolkit;

    /// <summary>
    /// AnnuallySelect.xaml 的交互逻辑
    /// </summary>
    public partial class AnnuallySelect : UserControl
    {
        #region 事件声明
        /// <summary>
        /// Routed event identifiers, assigned once in the static constructor; each one backs the
        /// CLR event of the same name below.
        /// </summary>
        public static readonly RoutedEvent EveryYearValueChangedEvent;
        public static readonly RoutedEvent EveryYearAtTimeValueChangedEvent;
        public static readonly RoutedEvent DayOfYearValueChangedEvent;
        public static readonly RoutedEvent YearMonthListValueChangedEvent;
        public static readonly RoutedEvent StartAfterTimeTypeValueChangedEvent;
        public static readonly RoutedEvent StartTimeValueChangedEvent;
        public static readonly RoutedEvent StartDateValueChangedEvent;

        /// <summary>
        /// The accessors only forward to AddHandler and RemoveHandler, so the handler type here
        /// must match the type registered for the identifier, or WPF rejects the handler at
        /// runtime.
        /// </summary>
        public event EventHandler<DigitUpDownValueChangedEventArgs> EveryYearValueChanged
        {
            add { AddHandler(EveryYearValueChangedEvent, value); }
            remove { RemoveHandler(EveryYearValueChangedEvent, value); }
        }
        public event EventHandler<DateTimePickerValueChangedEventArgs> EveryYearAtTimeValueChanged
        {
            add { AddHandler(EveryYearAtTimeValueChangedEvent, value); }
            remove { RemoveHandler(EveryYearAtTimeValueChangedEvent, value); }
        }
        public event EventHandler<ComboBoxValueChangedEventArgs> DayOfYearValueChanged
        {
            add { AddHandler(DayOfYearValueChangedEvent, value); }
            remove { RemoveHandler(DayOfYearValueChangedEvent, value); }
        }
        public event EventHandler<ComboBoxValueChangedEventArgs> YearMonthListValueChanged
        {
            add { AddHandler(YearMonthListValueChangedEvent, value); }
            remove { RemoveHandler(YearMonthListValueChangedEvent, value); }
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
        #endregion

        #region property
        /// <summary>
        /// Each backing field holds the last value seen from either side: the setter below, or the
        /// child control's change handler.
        /// </summary>
        private int _yearlyeveryyear;
        public int YearlyEveryYear
        {
            get { return _yearlyeveryyear; }
            set
            {
                _yearlyeveryyear = value;
                // Setting Value on the up-down fires yearSelector_ValueChanged when the value
                // differs, which rewrites this field and raises EveryYearValueChanged.
                yearSelector.Value = _yearlyeveryyear;
            }
        }
        private DateTime _yearlyattime;
        public DateTime YearlyAtTime
        {
            get { return _yearlyattime; }
            set
            {
                _yearlyattime = value;
                EveryYearAtTimePicker.Value = _yearlyattime;
            }
        }
        /// <summary>
        /// The string fields stay empty only until iniCombo selects the first item in each combo,
        /// because the selection handlers overwrite them.
        /// </summary>
        private string _ondateofyear = string.Empty;
        public string OnDateOfYear
        {
            get { return _ondateofyear; }
            set
            {
                _ondateofyear = value;
                // The value goes in through Text, so it should equal one of the item strings, for
                // example "15", to match an existing entry.
                ComboDateOfYear.Text = _ondateofyear;
            }
        }
        private string _yearlymonthlist = string.Empty;
        public string YearlyMonthlyList
        {
            get { return _yearlymonthlist; }
            set
            {
                _yearlymonthlist = value;
                ComboYearMonthList.Text = _yearlymonthlist;
            }
        }
        private string _startaftertimetype = string.Empty;
        /// <summary>
        /// Only the three localized texts built in iniCombo drive the picker visibility in
        /// comStartAfterTimeType_SelectionChanged; any other text leaves visibility as it was.
        /// </summary>
        public string StartAfterTimeType
        {
            get { return _startaftertimetype; }
            set
            {
                _startaftertimetype = value;
                comStartAfterTimeType.Text = _startaftertimetype;
            }
        }
        private DateTime _startattime;
        public DateTime Startattime
        {
            get { return _startattime; }
            set
            {
                _startattime = value;
                StartAtTime.Value = _startattime;
            }
        }
        private DateTime _startatdate;
        public DateTime Startatdate
        {
            get { return _startatdate; }
            set
            {
                _startatdate = value;
                StartAtDatePicker.Value = _startatdate;
            }
        }
        #endregion

        /// <summary>
        /// Registers every routed event once per type with the Bubble strategy, so a raised event
        /// travels up from this control through its ancestors.
        /// </summary>
        static AnnuallySelect()
        {
            EveryYearValueChangedEvent = EventManager.RegisterRoutedEvent("EveryYearValueChanged", RoutingStrategy.Bubble, typeof(EventHandler<DigitUpDownValueChangedEventArgs>), typeof(AnnuallySelect));
            EveryYearAtTimeValueChangedEvent = EventManager.RegisterRoutedEvent("EveryYearAtTimeValueChanged", RoutingStrategy.Bubble, typeof(EventHandler<DateTimePickerValueChangedEventArgs>), typeof(AnnuallySelect));
            DayOfYearValueChangedEvent = EventManager.RegisterRoutedEvent("DayOfYearValueChanged", RoutingStrategy.Bubble, typeof(EventHandler<ComboBoxValueChangedEventArgs>), typeof(AnnuallySelect));
            YearMonthListValueChangedEvent = EventManager.RegisterRoutedEvent("YearMonthListValueChanged", RoutingStrategy.Bubble, typeof(EventHandler<ComboBoxValueChangedEventArgs>), typeof(AnnuallySelect));
            StartAfterTimeTypeValueChangedEvent = EventManager.RegisterRoutedEvent("StartAfterTimeTypeValueChanged", RoutingStrategy.Bubble, typeof(EventHandler<ComboBoxValueChangedEventArgs>), typeof(AnnuallySelect));
            StartTimeValueChangedEvent = EventManager.RegisterRoutedEvent("StartTimeValueChanged", RoutingStrategy.Bubble, typeof(EventHandler<DateTimePickerValueChangedEventArgs>), typeof(AnnuallySelect));
            StartDateValueChangedEvent = EventManager.RegisterRoutedEvent("StartDateValueChanged", RoutingStrategy.Bubble, typeof(EventHandler<DateTimePickerValueChangedEventArgs>), typeof(AnnuallySelect));
        }

        public AnnuallySelect()
        {
            // InitializeComponent must run first, because it creates the named child controls that
            // iniCombo and all the setters use.
            InitializeComponent();
            iniCombo();
        }

        /// <summary>
        /// Fills all three combo boxes from application resources and literals, then gives the time
        /// pickers their starting values.
        /// </summary>
        private void iniCombo()
        {
            // The items are localized resource strings, so the mode text raised in events depends
            // on the current resource dictionary, not on a fixed key.
            List<string> startaftertimetype = new List<string>() { Application.Current.Resources["SETUP_Word_StartAfterProgramLaunch"].ToString(), 
                                                                   Application.Current.Resources["SETUP_Word_StartAfterCurrentTime"].ToString(),
                                                                   Application.Current.Resources["SETUP_Word_StartAtTimeAndDate"].ToString() };
            comStartAfterTimeType.ItemsSource = startaftertimetype;
            // Selecting index 0 fires comStartAfterTimeType_SelectionChanged, which hides the
            // start pickers and sets _startaftertimetype to the launch-mode text.
            comStartAfterTimeType.SelectedIndex = 0;

            List<string> dateofyear = new List<string>();
            // Builds the strings "1" through "31"; the list does not depend on which month is
            // selected.
            for (int i = 1; i <= 31; i++)
            {
                dateofyear.Add(i.ToString());
            }
            ComboDateOfYear.ItemsSource = dateofyear;
            // Index 0 selects "1", and the selection handler copies it into _ondateofyear.
            ComboDateOfYear.SelectedIndex = 0;

            List<string> yearmonths = new List<string>() { Application.Current.Resources["Word_January"].ToString(),
                                                           Application.Current.Resources["Word_February"].ToString(), 
                                                           Application.Current.Resources["Word_March"].ToString(), 
                                                           Application.Current.Resources["Word_April"].ToString(), 
                                                           Application.Current.Resources["Word_May"].ToString(), 
                                                           Application.Current.Resources["Word_June"].ToString(), 
                                                           Application.Current.Resources["Word_July"].ToString(), 
                                                           Application.Current.Resources["Word_August"].ToString(), 
                                                           Application.Current.Resources["Word_September"].ToString(), 
                                                           Application.Current.Resources["Word_October"].ToString(), 
                                                           Application.Current.Resources["Word_November"].ToString(), 
                                                           Application.Current.Resources["Word_December"].ToString() };
            // The event for this combo carries the localized month name, such as the January text
            // at index 0, not a month number.
            ComboYearMonthList.ItemsSource = yearmonths;
            ComboYearMonthList.SelectedIndex = 0;

            EveryYearAtTimePicker.Value = DateTime.Now;
            // Gives the start pickers a value up front, so switching to the time-and-date mode
            // shows the current moment rather than an empty picker.
            setTimeToNow();
        }

        private void yearSelector_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // The up-down has Minimum="1" in the XAML, so the interval is at least one year. A
            // cleared box has no value and keeps the last interval.
            if (!yearSelector.Value.HasValue) return;
            // An interval of 3 stored here is raised as IntValue = 3 on the event args below.
            _yearlyeveryyear = yearSelector.Value.Value;
            DigitUpDownValueChangedEventArgs digitUpDownValueChangedEventArgs = new DigitUpDownValueChangedEventArgs(EveryYearValueChangedEvent, this);
            digitUpDownValueChangedEventArgs.IntValue = _yearlyeveryyear;
            RaiseEvent(digitUpDownValueChangedEventArgs);
        }

        private void EveryYearAtTimePicker_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // A cleared picker has no value, so the handler returns and keeps the previous time
            // without raising an event.
            if (!EveryYearAtTimePicker.Value.HasValue) return;
            _yearlyattime = EveryYearAtTimePicker.Value.Value;
            DateTimePickerValueChangedEventArgs dateTimePickerValueChangedEventArgs = new DateTimePickerValueChangedEventArgs(EveryYearAtTimeValueChangedEvent, this);
            dateTimePickerValueChangedEventArgs.DateTimeValue = _yearlyattime;
            RaiseEvent(dateTimePickerValueChangedEventArgs);
        }

        private void comStartAfterTimeType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedItem is cast to string, so == compares text values against the resource
            // strings; if none matches, visibility is left unchanged.
            if ((string)comStartAfterTimeType.SelectedItem == Application.Current.Resources["SETUP_Word_StartAtTimeAndDate"].ToString())
            {
                StartAtTime.Visibility = Visibility.Visible;
                StartAtDatePicker.Visibility = Visibility.Visible;
                btSetTimeToNow.Visibility = Visibility.Visible;
            }
            else if ((string)comStartAfterTimeType.SelectedItem == Application.Current.Resources["SETUP_Word_StartAfterProgramLaunch"].ToString())
            {
                HideDateTimeSelect();
            }
            else if ((string)comStartAfterTimeType.SelectedItem == Application.Current.Resources["SETUP_Word_StartAfterCurrentTime"].ToString())
            {
                HideDateTimeSelect();
            }
            // The event is raised for every selection change, including the two modes that hide
            // the pickers, and may carry null when nothing is selected.
            _startaftertimetype = (string)comStartAfterTimeType.SelectedItem;
            ComboBoxValueChangedEventArgs comboBoxValueChangedEventArgs = new ComboBoxValueChangedEventArgs(StartAfterTimeTypeValueChangedEvent, this);
            comboBoxValueChangedEventArgs.ComboBoxText = _startaftertimetype;
            RaiseEvent(comboBoxValueChangedEventArgs);
        }

        private void StartAtTime_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // As with the other pickers, a cleared value is ignored so that _startattime keeps its
            // previous time.
            if (!StartAtTime.Value.HasValue) return;
            _startattime = StartAtTime.Value.Value;
            DateTimePickerValueChangedEventArgs dateTimePickerValueChangedEventArgs = new DateTimePickerValueChangedEventArgs(StartTimeValueChangedEvent, this);
            dateTimePickerValueChangedEventArgs.DateTimeValue = _startattime;
            RaiseEvent(dateTimePickerValueChangedEventArgs);
        }

        private void StartAtDatePicker_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // The date picker writes its own field, separate from the time picker, and raises
            // StartDateValueChanged.
            if (!StartAtDatePicker.Value.HasValue) return;
            _startatdate = StartAtDatePicker.Value.Value;
            DateTimePickerValueChangedEventArgs dateTimePickerValueChangedEventArgs = new DateTimePickerValueChangedEventArgs(StartDateValueChangedEvent, this);
            dateTimePickerValueChangedEventArgs.DateTimeValue = _startatdate;
            RaiseEvent(dateTimePickerValueChangedEventArgs);
        }

        private void btSetTimeToNow_Click(object sender, RoutedEventArgs e)
        {
            setTimeToNow();
        }

        /// <summary>
        /// Writes the fields directly and then the controls; each control assignment that changes
        /// its value runs its ValueChanged handler, which raises the start time and start date
        /// events.
        /// </summary>
        private void setTimeToNow()
        {
            _startattime = DateTime.Now;
            _startatdate = DateTime.Now;
            StartAtTime.Value = DateTime.Now;
            StartAtDatePicker.Value = DateTime.Now;
        }

        private void HideDateTimeSelect()
        {
            // Hidden, unlike Collapsed, keeps the layout space, so the rest of the control does
            // not shift when the mode changes.
            StartAtTime.Visibility = Visibility.Hidden;
            StartAtDatePicker.Visibility = Visibility.Hidden;
            btSetTimeToNow.Visibility = Visibility.Hidden;
        }

        private void ComboDateOfYear_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The text stored and raised is the day string, for example "1" right after iniCombo.
            _ondateofyear = (string)ComboDateOfYear.SelectedItem;
            ComboBoxValueChangedEventArgs comboBoxValueChangedEventArgs = new ComboBoxValueChangedEventArgs(DayOfYearValueChangedEvent, this);
            comboBoxValueChangedEventArgs.ComboBoxText = _ondateofyear;
            RaiseEvent(comboBoxValueChangedEventArgs);
        }

        private void ComboYearMonthList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The stored value is the localized month name of the selected item, kept in the same
            // string form that YearlyMonthlyList accepts.
            _yearlymonthlist = (string)ComboYearMonthList.SelectedItem;
            ComboBoxValueChangedEventArgs comboBoxValueChangedEventArgs = new ComboBoxValueChangedEventArgs(YearMonthListValueChangedEvent, this);
            comboBoxValueChangedEventArgs.ComboBoxText = _yearlymonthlist;
            RaiseEvent(comboBoxValueChangedEventArgs);
        }
    }
}
