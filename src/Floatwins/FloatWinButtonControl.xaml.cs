/*
 * A button bar that re-raises each button click as its own bubbling routed event. A containing
 * window can then handle StartPause, Stop, Reset, Copy, FullScreen and Edit without reaching into
 * the buttons. A clock-type dependency property collapses a set of buttons chosen per clock type,
 * and a string property sets the Start/Pause caption. The static constructor registers the events
 * for the type, and the CLR event wrappers attach handlers through AddHandler.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Cute_Timer.Floatwins
{
    /// <summary>
    /// FloatWinButtonControl.xaml 的交互逻辑
    /// </summary>
    public partial class FloatWinButtonControl : UserControl
    {
        public static readonly RoutedEvent StartPauseClickedEvent;
        public static readonly RoutedEvent StopClickedEvent;
        public static readonly RoutedEvent ResetClickedEvent;
        public static readonly RoutedEvent CopyClickedEvent;
        public static readonly RoutedEvent FullScreenClickedEvent;
        public static readonly RoutedEvent EditClickedEvent;

        /// <summary>
        /// Routed event names are registered once per owner type, since registering a name twice
        /// for the same owner throws. Bubble routing lets ancestors such as the hosting window
        /// catch these events.
        /// </summary>
        static FloatWinButtonControl()
        {
            StartPauseClickedEvent = EventManager.RegisterRoutedEvent("StartPauseClicked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(FloatWinButtonControl));
            StopClickedEvent = EventManager.RegisterRoutedEvent("StopClicked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(FloatWinButtonControl));
            ResetClickedEvent = EventManager.RegisterRoutedEvent("ResetClicked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(FloatWinButtonControl));
            CopyClickedEvent = EventManager.RegisterRoutedEvent("CopyClicked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(FloatWinButtonControl));
            FullScreenClickedEvent = EventManager.RegisterRoutedEvent("FullScreenClicked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(FloatWinButtonControl));
            EditClickedEvent = EventManager.RegisterRoutedEvent("EditClicked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(FloatWinButtonControl));
        }

        /// <summary>
        /// The accessors forward to AddHandler and RemoveHandler, so a handler added with += on
        /// this control receives the routed event raised by the matching button click.
        /// </summary>
        public event RoutedEventHandler StartPauseClicked
        {
            add { this.AddHandler(FloatWinButtonControl.StartPauseClickedEvent, value); }
            remove { this.RemoveHandler(FloatWinButtonControl.StartPauseClickedEvent, value); }
        }
        public event RoutedEventHandler StopClicked
        {
            add { this.AddHandler(FloatWinButtonControl.StopClickedEvent, value); }
            remove { this.RemoveHandler(FloatWinButtonControl.StopClickedEvent, value); }
        }
        public event RoutedEventHandler ResetClicked
        {
            add { this.AddHandler(FloatWinButtonControl.ResetClickedEvent, value); }
            remove { this.RemoveHandler(FloatWinButtonControl.ResetClickedEvent, value); }
        }
        public event RoutedEventHandler CopyClicked
        {
            add { this.AddHandler(FloatWinButtonControl.CopyClickedEvent, value); }
            remove { this.RemoveHandler(FloatWinButtonControl.CopyClickedEvent, value); }
        }
        public event RoutedEventHandler FullScreenClicked
        {
            add { this.AddHandler(FloatWinButtonControl.FullScreenClickedEvent, value); }
            remove { this.RemoveHandler(FloatWinButtonControl.FullScreenClickedEvent, value); }
        }
        public event RoutedEventHandler EditClicked
        {
            add { this.AddHandler(FloatWinButtonControl.EditClickedEvent, value); }
            remove { this.RemoveHandler(FloatWinButtonControl.EditClickedEvent, value); }
        }

        public FloatWinButtonControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The third metadata argument is a coerce callback, not a changed callback.
        /// OnClockTypeChanged runs when a value is set, but not for the Alarm default, so a control
        /// whose type is never set keeps all its buttons visible.
        /// </summary>
        public static readonly DependencyProperty FloatWinClockTypeProperty = DependencyProperty.Register("FloatWinClockType", typeof(ClockType), typeof(FloatWinButtonControl), new PropertyMetadata(ClockType.Alarm, null, OnClockTypeChanged));

        public ClockType FloatWinClockType
        {
            get { return (ClockType)GetValue(FloatWinClockTypeProperty); }
            set { SetValue(FloatWinClockTypeProperty, value); }
        }
        /// <summary>
        /// Each handler raises new args with no source, so RaiseEvent makes this control the
        /// e.Source that listeners see, not the inner button.
        /// </summary>
        private void btStartPause_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseEvent(new RoutedEventArgs(StartPauseClickedEvent));
        }

        private void btStop_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseEvent(new RoutedEventArgs(StopClickedEvent));
        }

        private void btReset_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseEvent(new RoutedEventArgs(ResetClickedEvent));
        }

        private void btCopy_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseEvent(new RoutedEventArgs(CopyClickedEvent));
        }

        private void btFullScreen_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseEvent(new RoutedEventArgs(FullScreenClickedEvent));
        }

        private void btEdit_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseEvent(new RoutedEventArgs(EditClickedEvent));
        }

        /// <summary>
        /// The call is used only to collapse buttons, and the value is returned unchanged. Nothing
        /// here sets a button back to Visible, so collapses add up: setting Stopwatch and then
        /// Alarm leaves btStopSound, btStop, btReset and btCopy all collapsed.
        /// </summary>
        static object OnClockTypeChanged(DependencyObject o, object value)
        {
            FloatWinButtonControl fw = (FloatWinButtonControl)o;
            ClockType newValue = (ClockType)value;
            // Clock, CountdownTimer and Reminder collapse the same three buttons. Any ClockType
            // value not listed changes nothing.
            switch (newValue)
            {
                case ClockType.Alarm://闹钟模式
                    fw.btStop.Visibility = Visibility.Collapsed;
                    fw.btReset.Visibility = Visibility.Collapsed;
                    fw.btCopy.Visibility = Visibility.Collapsed;
                    break;
                case ClockType.Clock:
                    fw.btStopSound.Visibility = Visibility.Collapsed;
                    fw.btReset.Visibility = Visibility.Collapsed;
                    fw.btCopy.Visibility = Visibility.Collapsed;
                    break;
                case ClockType.CountdownTimer:
                    fw.btStopSound.Visibility = Visibility.Collapsed;
                    fw.btReset.Visibility = Visibility.Collapsed;
                    fw.btCopy.Visibility = Visibility.Collapsed;
                    break;
                case ClockType.Reminder:
                    fw.btStopSound.Visibility = Visibility.Collapsed;
                    fw.btReset.Visibility = Visibility.Collapsed;
                    fw.btCopy.Visibility = Visibility.Collapsed;
                    break;
                // Stopwatch is the only listed mode that keeps btReset and btCopy.
                case ClockType.Stopwatch:
                    fw.btStopSound.Visibility = Visibility.Collapsed;
                    break;
            }
            return newValue;
        }

        /// <summary>
        /// The default is an empty string, so the Start/Pause button keeps the Start caption from
        /// XAML until a caller sets this property.
        /// </summary>
        public static readonly DependencyProperty StartPauseStringProperty = DependencyProperty.Register("StartPauseString", typeof(String), typeof(FloatWinButtonControl), new PropertyMetadata(String.Empty, OnStartPauseStringChanged));

        public String StartPauseString
        {
            get { return (String)GetValue(StartPauseStringProperty); }
            set { SetValue(StartPauseStringProperty, value); }
 
        }
        /// <summary>
        /// This runs only when the value actually changes. Setting an empty string before any other
        /// value does nothing, while setting null, or going back to empty after another caption,
        /// blanks the button.
        /// </summary>
        private static void OnStartPauseStringChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            FloatWinButtonControl fw = (FloatWinButtonControl)o;
            fw.btStartPause.Content = (String)e.NewValue;
        }
    }
}
