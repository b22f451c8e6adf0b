/*
 * Collects the settings for a monthly schedule in a WPF user control and reports each change as a
 * bubbling routed event. Each setting is kept twice, in a private field and in a child control.
 * The public setters write the field and then push the value into the control, while the control
 * change handlers copy the control's value back into the field and raise the matching event with
 * that value in typed args. The static constructor registers the seven routed events once for the
 * type. The instance constructor builds the child controls, fills the combo boxes from application
 * resources, selects the first item of each, and sets the time pickers to the current moment.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Xceed.Wpf.Toolkit.Primitives;
using Cute_Timer.Code;


namespace Cute_Timer.SetupWins.SetupControls
{
    /// <summary>
    /// Interaction logic for MonthlySelect.xaml
    /// </summary>
    public partial class MonthlySelect : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Each field holds the last value set through its property or reported by its child
        /// control, and the getters return the field without reading the control.
        /// </summary>
        private int _monthlyeverymonth;
        private DateTime _monthlyattime;
        /// <summary>
        /// The three string fields are set to empty strings in the constructor; afterwards they
        /// hold the selected combo text.
        /// </summary>
        private string _ondateofmonth;
        private string _monthlydatetype;
        private string _startaftertimetype;
        private DateTime _startattime;
        private DateTime _startatdate;

        #region event handlers
        /// <summary>
        /// Routed event identifiers. Being static readonly, they can only be assigned in the static
        /// constructor.
        /// </summary>
        public static readonly System.Windows.RoutedEvent EveryMonthValueChangedEvent;
        public static readonly System.Windows.RoutedEvent EveryMonthAtTimeValueChangedEvent;
        public static readonly System.Windows.RoutedEvent DayOfMonthValueChangedEvent;
        public static readonly System.Windows.RoutedEvent MonthDayTypeValueChangedEvent;
        public static readonly System.Windows.RoutedEvent StartAfterTimeTypeValueChangedEvent;
        public static readonly System.Windows.RoutedEvent StartTimeValueChangedEvent;
        public static readonly System.Windows.RoutedEvent StartDateValueChangedEvent;
 
        /// <summary>
        /// Each CLR event wraps its routed event with AddHandler and RemoveHandler. Subscribing
        /// here attaches to this control, and because the events bubble, ancestor elements can
        /// handle them as well.
        /// </summary>
        public event EventHandler<DigitUpDownValueChangedEventArgs> EveryMonthValueChanged
        {
            add { AddHandler(EveryMonthValueChangedEvent, value); }
            remove { RemoveHandler(EveryMonthValueChangedEvent, value); }
        }
        public event EventHandler<DateTimePickerValueChangedEventArgs> EveryMonthAtTimeValueChanged
        {
            add { AddHandler(EveryMonthAtTimeValueChangedEvent, value); }
            remove { RemoveHandler(EveryMonthAtTimeValueChangedEvent, value); }
        }
        public event EventHandler<ComboBoxValueChangedEventArgs> DayOfMonthValueChanged
        {
            add { AddHandler(DayOfMonthValueChangedEvent, value); }
            remove { RemoveHandler(DayOfMonthValueChangedEvent, value); }
        }
        public event EventHandler<ComboBoxValueChangedEventArgs> MonthDayTypeValueChanged
        {
            add { AddHandler(MonthDayTypeValueChangedEvent, value); }
            remove { RemoveHandler(MonthDayTypeValueChangedEvent, value); }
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

        #region set/get
        /// <summary>
        /// The setter writes the field before the control. If the control reports the change back
        /// through monthSelector_ValueChanged, the field already holds the value and the event
        /// carries it.
        /// </summary>
        public int MonthlyEveryMonth
        {
            get { return _monthlyeverymonth; }
            set { _monthlyeverymonth = value; 
                  monthSelector.Value=_monthlyeverymonth;
            }
        }
        public DateTime MonthlyAtTime
        {
            get { return _monthlyattime; }
            set { _monthlyattime = value;
            EveryMonthAtTimePicker.Value = _monthlyattime;
            }
        } 
        /// <summary>
        /// Sets the combo's Text, not its SelectedItem. The field keeps the given string whether or
        /// not it matches one of the day items.
        /// </summary>
        public string OnDateOfMonth 
        { 
            get { return _ondateofmonth; } 
            set { _ondateofmonth = value;
            ComboDateOfMonth.Text=_ondateofmonth;
        } 
        }
        public string MonthlyDateType 
        { 
            get { return _monthlydatetype;} 
            set { _monthlydatetype = value;
        ComboMonthDateType.Text=_monthlydatetype;
        }
        }
        
        public string StartAfterTimeType 
        { 
            get { return _startaftertimetype; } 
            set { _startaftertimetype = value;
            comStartAfterTimeType.Text=_startaftertimetype;
        } 
        }
        public DateTime Startattime
        { 
            get { return _startattime; } 
            set { _startattime = value;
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
        #endregion

        /// <summary>
        /// Each name matches its CLR event wrapper, and each handler type matches the args class
        /// that the raising handler builds, so the wrappers and RaiseEvent agree.
        /// </summary>
        static MonthlySelect()
        {
            EveryMonthValueChangedEvent = EventManager.RegisterRoutedEvent("EveryMonthValueChanged", RoutingStrategy.Bubble, typeof(EventHandler<DigitUpDownValueChangedEventArgs>), typeof(MonthlySelect));
            EveryMonthAtTimeValueChangedEvent = EventManager.RegisterRoutedEvent("EveryMonthAtTimeValueChanged", RoutingStrategy.Bubble, typeof(EventHandler<DateTimePickerValueChangedEventArgs>), typeof(MonthlySelect));
            DayOfMonthValueChangedEvent = EventManager.RegisterRoutedEvent("DayOfMonthValueChanged", RoutingStrategy.Bubble, typeof(EventHandler<ComboBoxValueChangedEventArgs>), typeof(MonthlySelect));
            MonthDayTypeValueChangedEvent = EventManager.RegisterRoutedEvent("MonthDayTypeValueChanged", RoutingStrategy.Bubble, typeof(EventHandler<ComboBoxValueChangedEventArgs>), typeof(MonthlySelect));
            StartAfterTimeTypeValueChangedEvent = EventManager.RegisterRoutedEvent("StartAfterTimeTypeValueChanged", RoutingStrategy.Bubble, typeof(EventHandler<ComboBoxValueChangedEventArgs>), typeof(MonthlySelect));
            StartTimeValueChangedEvent = EventManager.RegisterRoutedEvent("StartTimeValueChanged", RoutingStrategy.Bubble, typeof(EventHandler<DateTimePickerValueChangedEventArgs>), typeof(MonthlySelect));
            StartDateValueChangedEvent = EventManager.RegisterRoutedEvent("StartDateValueChanged", RoutingStrategy.Bubble, typeof(EventHandler<DateTimePickerValueChangedEventArgs>), typeof(MonthlySelect));
        }

        public MonthlySelect()
        {
            // The strings are given values before InitializeComponent, so the getters never return
            // null before a selection is made.
            _ondateofmonth = string.Empty;
            _monthlydatetype=string.Empty;
            _startaftertimetype = string.Empty;
            // InitializeComponent must come before iniCombo, which uses the named child controls
            // that it creates.
            InitializeComponent();
            iniCombo();
        }

        private void iniCombo()
        {
            List<string> comList = new List<string>();
            // The order matters. Index 0 is selected below, and the selection handler shows the
            // start pickers only for WIN6COMBO1, so the control starts with them visible. A
            // missing key yields null from the resource dictionary, and ToString would then throw
            // here.
            comList.Add(Application.Current.Resources["WIN6COMBO1"].ToString());
            comList.Add(Application.Current.Resources["WIN6COMBO2"].ToString());
            comList.Add(Application.Current.Resources["WIN6COMBO3"].ToString());
            comList.Add(Application.Current.Resources["WIN6COMBO4"].ToString());

            comStartAfterTimeType.ItemsSource = comList;
            comStartAfterTimeType.SelectedIndex = 0;

            List<string> daysOfMonth = new List<string>();
            //add numbers to combos (1-31)
            for (int i = 1; i <= 31; i++)
            {
                // The days are stored as strings, so ComboDateOfMonth_SelectionChanged can
                // int.Parse the selected item and the OnDateOfMonth text matches them.
                daysOfMonth.Add(i.ToString());
            }
            ComboDateOfMonth.ItemsSource = daysOfMonth;
            ComboDateOfMonth.SelectedIndex = 0;

            List<string> comList2 = new List<string>();
            comList2.Add(Application.Current.Resources["WIN6MONTHDATE1"].ToString());
            comList2.Add(Application.Current.Resources["WIN6DOTW"].ToString());
            // Monday to Wednesday have keys of their own: WIN6COMBO2 to WIN6COMBO4 are start types
            // in the list above, and one key cannot hold both texts.
            comList2.Add(Application.Current.Resources["WIN6DOTW2"].ToString());
            comList2.Add(Application.Current.Resources["WIN6DOTW3"].ToString());
            comList2.Add(Application.Current.Resources["WIN6DOTW4"].ToString());
            comList2.Add(Application.Current.Resources["WIN6COMBO5"].ToString());
            comList2.Add(Application.Current.Resources["WIN6COMBO6"].ToString());
            comList2.Add(Application.Current.Resources["WIN6COMBO7"].ToString());

            // Index 0 is WIN6MONTHDATE1, the entry that ComboDateOfMonth_SelectionChanged falls
            // back to for days above 5.
            ComboMonthDateType.ItemsSource = comList2;
            ComboMonthDateType.SelectedIndex = 0;

            // Only the monthly time picker is set here. setTimeToNow sets the start time and date
            // pickers and their fields.
            EveryMonthAtTimePicker.Value = DateTime.Now;
            setTimeToNow();
        }

        

        private void monthSelector_ValueChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<object> e)
        {
            // The value is copied into the field before the event is raised, so a handler that
            // reads MonthlyEveryMonth sees the new value.
            // A cleared box has no value and keeps the last interval.
            if (!monthSelector.Value.HasValue) return;
            _monthlyeverymonth = (int)monthSelector.Value;
            //raise event
            DigitUpDownValueChangedEventArgs args = new DigitUpDownValueChangedEventArgs(EveryMonthValueChangedEvent, this);
            args.IntValue = _monthlyeverymonth;
            this.RaiseEvent(args);
        }

        /// <summary>
        /// This follows the same pattern as monthSelector_ValueChanged. An empty picker is ignored,
        /// leaving the last time in the field.
        /// </summary>
        private void EveryMonthAtTimePicker_ValueChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<object> e)
        {
            if (!EveryMonthAtTimePicker.Value.HasValue) return;
            _monthlyattime = (DateTime)EveryMonthAtTimePicker.Value;
            //raise event
            DateTimePickerValueChangedEventArgs args = new DateTimePickerValueChangedEventArgs(EveryMonthAtTimeValueChangedEvent, this);
            args.DateTimeValue = _monthlyattime;
            this.RaiseEvent(args);
        }

        /// <summary>
        /// Both sides are typed string, so == compares text, not references. WIN6COMBO1 shows the
        /// start time, the start date and the now button, and the other three entries collapse
        /// them. A selection matching none of the four changes no visibility.
        /// </summary>
        private void comStartAfterTimeType_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if ((string)comStartAfterTimeType.SelectedItem == Application.Current.Resources["WIN6COMBO1"].ToString())
            {
                StartAtTime.Visibility = System.Windows.Visibility.Visible;
                StartAtDatePicker.Visibility = System.Windows.Visibility.Visible;
                btSetTimeToNow.Visibility = System.Windows.Visibility.Visible;
            }
            else if ((string)comStartAfterTimeType.SelectedItem == Application.Current.Resources["WIN6COMBO2"].ToString())
            {
                HideDateTimeSelect();
            }
            else if ((string)comStartAfterTimeType.SelectedItem == Application.Current.Resources["WIN6COMBO3"].ToString())
            {
                HideDateTimeSelect();
            }
            else if ((string)comStartAfterTimeType.SelectedItem == Application.Current.Resources["WIN6COMBO4"].ToString())
            {
                HideDateTimeSelect();
            }
            // This step is stored and raised after the visibility change for every selection,
            // whatever entry was picked.
            _startaftertimetype = (string)comStartAfterTimeType.SelectedItem;
            //raise event
            ComboBoxValueChangedEventArgs args = new ComboBoxValueChangedEventArgs(StartAfterTimeTypeValueChangedEvent, this);
            args.ComboBoxText = _startaftertimetype;
            this.RaiseEvent(args);
        }
        /// <summary>
        /// An empty picker is ignored. Otherwise the full DateTime from the picker is stored and
        /// sent out.
        /// </summary>
        private void StartAtTime_ValueChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<object> e)
        {
            if (!StartAtTime.Value.HasValue) return;
            _startattime = (DateTime)StartAtTime.Value;
            //raise event
            DateTimePickerValueChangedEventArgs args = new DateTimePickerValueChangedEventArgs(StartTimeValueChangedEvent, this);
            args.DateTimeValue = _startattime;
            this.RaiseEvent(args);
        }

        /// <summary>
        /// The date is stored exactly as the picker gives it, including any time part.
        /// </summary>
        private void StartAtDatePicker_ValueChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<object> e)
        {
            if (!StartAtDatePicker.Value.HasValue) return;
            _startatdate = (DateTime)StartAtDatePicker.Value;
            // raise event
            DateTimePickerValueChangedEventArgs args = new DateTimePickerValueChangedEventArgs(StartDateValueChangedEvent, this);
            args.DateTimeValue = _startatdate;
            this.RaiseEvent(args);
        }
        private void btSetTimeToNow_Click(object sender, RoutedEventArgs e)
        {
            setTimeToNow();
            
        }
        /// <summary>
        /// The fields are set directly as well as through the controls, so they hold the current
        /// moment even if a control's value does not change and raises nothing. Each DateTime.Now
        /// call reads the clock separately, so the four values may differ by a few ticks.
        /// </summary>
        private void setTimeToNow()
        {
            _startattime = DateTime.Now;
            _startatdate = DateTime.Now;
            this.StartAtTime.Value = DateTime.Now;
            this.StartAtDatePicker.Value = DateTime.Now;
        }

        /// <summary>
        /// Collapsed, not Hidden, so the three controls take no layout space while hidden.
        /// </summary>
        private void HideDateTimeSelect()
        {
            this.StartAtTime.Visibility = System.Windows.Visibility.Collapsed;
            this.StartAtDatePicker.Visibility = System.Windows.Visibility.Collapsed;
            this.btSetTimeToNow.Visibility = System.Windows.Visibility.Collapsed;
        }

        private void ComboDateOfMonth_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // For example, picking 15 sets ComboMonthDateType to WIN6MONTHDATE1, while days 1 to 5
            // leave the chosen type in place.
            _ondateofmonth = (string)ComboDateOfMonth.SelectedItem;
            if (int.Parse(_ondateofmonth) > 5)
            {
                // Changing the index raises ComboMonthDateType's SelectionChanged at once, so its
                // event goes out before DayOfMonthValueChanged below. If the index is already 0,
                // nothing is raised.
                this.ComboMonthDateType.SelectedIndex = 0;
            }

            //raise event
            ComboBoxValueChangedEventArgs args = new ComboBoxValueChangedEventArgs(DayOfMonthValueChangedEvent, this);
            args.ComboBoxText = _ondateofmonth;
            this.RaiseEvent(args);
        }

        private void ComboMonthDateType_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Stores the entry's text, not its index, so receivers compare against the resource
            // strings.
            _monthlydatetype = (string)ComboMonthDateType.SelectedItem;            

            ComboBoxValueChangedEventArgs args = new ComboBoxValueChangedEventArgs(MonthDayTypeValueChangedEvent, this);
            args.ComboBoxText = _monthlydatetype;
            this.RaiseEvent(args);
        }

        private void EvaluateEveryMonthValue()
        {
            if (_monthlyeverymonth >= 12)
            {
                if ((string)comStartAfterTimeType.SelectedItem == Application.Current.Resources["WIN6COMBO3"].ToString())
                {
                    comStartAfterTimeType.SelectedItem = Application.Current.Resources["WIN6COMBO1"].ToString();
                }
            }
        }
    }
}
