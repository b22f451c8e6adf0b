/*
 * Provides a WPF user control for adjusting opacity, plus a stopwatch that adds a fixed offset to
 * its measured time. Setting OpacityValue moves the sOpacity control through
 * OnOpacityValueChanged, and each change of that control is re-raised as the bubbling
 * OpacityValueChanged routed event. The close button raises OpacityClosed so that an ancestor can
 * hide the panel. The Fontcolor property recolours txtOpacity with a new brush on each change.
 */
namespace Cute_Timer.Floatwins
{
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using Cute_Timer.Code;

    public partial class FloatWinOpacityPanel : UserControl
    {
        public static readonly RoutedEvent OpacityValueChangedEvent = EventManager.RegisterRoutedEvent(
            "OpacityValueChanged", RoutingStrategy.Bubble,
            typeof(EventHandler<OpacityValueChangedEventArgs>), typeof(FloatWinOpacityPanel));

        public static readonly RoutedEvent OpacityClosedEvent = EventManager.RegisterRoutedEvent(
            "OpacityClosed", RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(FloatWinOpacityPanel));

        /// <summary>
        /// Defaults to 10, which the change callback does not see because it is the initial value
        /// rather than a change.
        /// </summary>
        public static readonly DependencyProperty OpacityValueProperty =
            DependencyProperty.Register("OpacityValue", typeof(double), typeof(FloatWinOpacityPanel),
            new PropertyMetadata((double) 10, OnOpacityValueChanged));

        public static readonly DependencyProperty FontcolorProperty =
            DependencyProperty.Register("Fontcolor", typeof(Color), typeof(FloatWinOpacityPanel),
                new PropertyMetadata(Colors.Black, OnFontcolorChanged));

        public FloatWinOpacityPanel()
        {
            InitializeComponent();
        }

        public event EventHandler<OpacityValueChangedEventArgs> OpacityValueChanged
        {
            add => AddHandler(OpacityValueChangedEvent, value);
            remove => RemoveHandler(OpacityValueChangedEvent, value);
        }

        public event RoutedEventHandler OpacityClosed
        {
            add => AddHandler(OpacityClosedEvent, value);
            remove => RemoveHandler(OpacityClosedEvent, value);
        }

        public double OpacityValue
        {
            get => (double) GetValue(OpacityValueProperty);
            set => SetValue(OpacityValueProperty, value);
        }

        public Color Fontcolor
        {
            get => (Color) GetValue(FontcolorProperty);
            set => SetValue(FontcolorProperty, value);
        }

        /// <summary>
        /// Fires for user drags and for programmatic sets from OnOpacityValueChanged alike, so
        /// listeners also hear values they assigned themselves.
        /// </summary>
        private void sOpacity_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            var newEventArgs = new OpacityValueChangedEventArgs(OpacityValueChangedEvent, this);
            newEventArgs.OpacityValue = sOpacity.Value;
            RaiseEvent(newEventArgs);
        }

        private void btHideOpacityPanel_Click(object sender, RoutedEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(OpacityClosedEvent));
        }

        /// <summary>
        /// Writing the control only triggers sOpacity_ValueChanged when the value actually differs,
        /// which keeps this round trip from looping.
        /// </summary>
        private static void OnOpacityValueChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var owner = (FloatWinOpacityPanel) o;
            owner.sOpacity.Value = (double) e.NewValue;
        }

        private static void OnFontcolorChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var owner = (FloatWinOpacityPanel) o;
            owner.txtOpacity.Foreground = new SolidColorBrush((Color) e.NewValue);
        }
    }
}


namespace Cute_Timer.Code
{
    using System;
    using System.Diagnostics;

    /// <summary>
    /// Elapsed time is the running Stopwatch total plus an offset that carries in time from before
    /// this instance started.
    /// </summary>
    public class StopWatchWrapper
    {
        private TimeSpan _offsetTimeSpan;
        private Stopwatch _stopwatch;

        public StopWatchWrapper(TimeSpan offsetElapsedTimeSpan)
        {
            this._offsetTimeSpan = offsetElapsedTimeSpan;
            this._stopwatch = new Stopwatch();
        }

        public void Start()
        {
            this._stopwatch.Start();
        }

        public void Stop()
        {
            if (this._stopwatch.IsRunning)
            {
                this._stopwatch.Stop();
            }
        }

        public void Reset()
        {
            // Clears only the measured part, so ElapsedTimeSpan falls back to the offset rather
            // than zero.
            this._stopwatch.Reset();
        }

        public TimeSpan ElapsedTimeSpan
        {
            // With an offset of 5 minutes and 2 minutes run, this returns 7 minutes; the setter
            // replaces the offset while the measured part keeps counting.
            get => this._stopwatch.Elapsed + this._offsetTimeSpan;
            set => this._offsetTimeSpan = value;
        }
    }
}
