/*
 * User control for a one-time schedule, made of a time picker, a date picker and a stop-at-zero
 * check box. The RunAtTime, RunOnDate and StopCountingOnZero setters store their value and push it
 * into the matching control. The change handlers copy picker values back into the same fields and
 * raise bubbling routed events that carry the new value, so a parent can listen through the CLR
 * event wrappers or in XAML.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Cute_Timer.Code;

namespace Cute_Timer.SetupWins.SetupControls
{
    /// <summary>
    /// OnceSelect.xaml 的交互逻辑
    /// </summary>
    public partial class OnceSelect : UserControl
    {
        #region 路由事件
        /// <summary>
        /// 定义路由事件（当RunAtTime改变时发生）
        /// </summary>
        public static readonly RoutedEvent TimeValueChangedEvent = EventManager.RegisterRoutedEvent("TimeValueChangedEvent", RoutingStrategy.Bubble, typeof(EventHandler<DateTimePickerValueChangedEventArgs>), typeof(OnceSelect));

        /// <summary>
        /// 定义路由事件（当RunOnDate改变时发生）
        /// </summary>
        public static readonly RoutedEvent DateValueChangedEvent = EventManager.RegisterRoutedEvent("DateValueChangedEvent", RoutingStrategy.Bubble, typeof(EventHandler<DateTimePickerValueChangedEventArgs>), typeof(OnceSelect));

        /// <summary>
        /// 定义路由事件（当StopCountingOnZero改变时发生）
        /// </summary>
        public static readonly RoutedEvent StopCountingCheckValueChangedEvent = EventManager.RegisterRoutedEvent("StopCountingCheckValueChangedEvent", RoutingStrategy.Bubble, typeof(EventHandler<CheckBoxValueChangedEventArgs>), typeof(OnceSelect));
        #endregion

        #region 事件
        /// <summary>
        /// TimeDownUp的数值发生改变时引发的事件
        /// </summary>
        public event EventHandler<DateTimePickerValueChangedEventArgs> TimeValueChanged
        {
            // Forwards to the routed-event system, so handlers receive the event raised by
            // OnceRunAtTime_ValueChanged as it bubbles up through the parent elements.
            add { AddHandler(TimeValueChangedEvent, value); }
            remove { RemoveHandler(TimeValueChangedEvent, value); }
        }

        /// <summary>
        /// DatePick的数值发生改变时引发的事件
        /// </summary>
        public event EventHandler<DateTimePickerValueChangedEventArgs> DateValueChanged
        {
            add { AddHandler(DateValueChangedEvent, value); }
            remove { RemoveHandler(DateValueChangedEvent, value); }
        }

        /// <summary>
        /// CheckBox的数值发生改变时发生的事件
        /// </summary>
        public event EventHandler<CheckBoxValueChangedEventArgs> StopCountingCheckValueChanged
        {
            add { AddHandler(StopCountingCheckValueChangedEvent, value); }
            remove { RemoveHandler(StopCountingCheckValueChangedEvent, value); }
        }
        #endregion

        #region 用于外部调用的属性
        /// <summary>
        /// Written both by the RunAtTime setter and by the time picker's handler, so it holds
        /// whichever of the two ran last.
        /// </summary>
        private DateTime _timevalue;
        public DateTime RunAtTime
        {
            get { return _timevalue; }
            set
            {
                // The field is stored before the picker is updated, so the getter returns the new
                // value right away.
                _timevalue = value;
                this.OnceRunAtTime.Value = _timevalue;
            }
        }

        private DateTime _datevalue;
        public DateTime RunOnDate
        {
            get { return _datevalue; }
            set
            {
                _datevalue = value;
                this.OnceDatePicker.Value = _datevalue;
            }
        }

        private bool _stopcountingonzero;
        public bool StopCountingOnZero
        {
            get { return _stopcountingonzero; }
            set
            {
                _stopcountingonzero = value;
                // Setting IsChecked to a different state raises the Checked or Unchecked handler
                // below, which raises StopCountingCheckValueChanged.
                this.chkStopCountingOnZero.IsChecked = _stopcountingonzero;
            }
        }
        #endregion

        public OnceSelect()
        {
            InitializeComponent();
            // Seeds both pickers with the current time; the backing fields are filled only through
            // the setters or the ValueChanged handlers.
            this.OnceRunAtTime.Value = DateTime.Now;
            this.OnceDatePicker.Value = DateTime.Now;
        }


        private void OnceRunAtTime_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Value is nullable; a cleared picker keeps the last time.
            if (!OnceRunAtTime.Value.HasValue) return;
            // Copies the value into the field before raising, so a listener that reads RunAtTime
            // sees the new time.
            _timevalue = OnceRunAtTime.Value.Value;
            // The routed event id and this control as source make the args bubble from here with
            // the new time attached.
            DateTimePickerValueChangedEventArgs eArgs = new DateTimePickerValueChangedEventArgs(TimeValueChangedEvent, this);
            eArgs.DateTimeValue = _timevalue;
            this.RaiseEvent(eArgs);
        }

        private void OnceDatePicker_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Same rule as the time picker: a cleared date picker keeps the last date and raises
            // nothing.
            if (!OnceDatePicker.Value.HasValue) return;
            _datevalue = OnceDatePicker.Value.Value;
            DateTimePickerValueChangedEventArgs eArgs = new DateTimePickerValueChangedEventArgs(DateValueChangedEvent, this);
            eArgs.DateTimeValue = _datevalue;
            this.RaiseEvent(eArgs);
        }

        private void chkStopCountingOnZero_Checked(object sender, RoutedEventArgs e)
        {
            // Checked and Unchecked each raise the same routed event, so listeners get a single
            // event whose bool tells the new state.
            CheckBoxValueChangedEventArgs eArgs = new CheckBoxValueChangedEventArgs(StopCountingCheckValueChangedEvent, this);
            eArgs.CheckBoxIsCheck = true;
            this.RaiseEvent(eArgs);
        }

        private void chkStopCountingOnZero_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBoxValueChangedEventArgs eArgs = new CheckBoxValueChangedEventArgs(StopCountingCheckValueChangedEvent, this);
            eArgs.CheckBoxIsCheck = false;
            this.RaiseEvent(eArgs);
        }
    }
}
