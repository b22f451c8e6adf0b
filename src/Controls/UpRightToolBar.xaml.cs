/*
 * Toolbar control whose minimize, maximize and exit buttons raise three bubbling routed events
 * that a hosting window can handle. The static constructor registers the events before any
 * instance exists. The CLR event wrappers map += and -= onto AddHandler and RemoveHandler, and
 * each click handler raises its matching event from this control.
 */
namespace Cute_Timer.Controls
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class UpRightToolBar : UserControl
    {
        /// <summary>
        /// These fields are assigned once in the static constructor and shared by every instance,
        /// so any handler attached anywhere refers to the same events.
        /// </summary>
        public static readonly RoutedEvent FormMinimizedEvent;
        public static readonly RoutedEvent FormMaximizedEvent;
        public static readonly RoutedEvent FormExitEvent;

        public UpRightToolBar()
        {
            this.InitializeComponent();
        }

        public event RoutedEventHandler FormExit
        {
            add
            {
                base.AddHandler(FormExitEvent, value);
            }
            remove
            {
                base.RemoveHandler(FormExitEvent, value);
            }
        }

        public event RoutedEventHandler FormMaximized
        {
            add
            {
                base.AddHandler(FormMaximizedEvent, value);
            }
            remove
            {
                base.RemoveHandler(FormMaximizedEvent, value);
            }
        }

        public event RoutedEventHandler FormMinimized
        {
            add
            {
                base.AddHandler(FormMinimizedEvent, value);
            }
            remove
            {
                base.RemoveHandler(FormMinimizedEvent, value);
            }
        }

        private void btExit_Click(object sender, RoutedEventArgs e)
        {
            // Bubble routing carries the event upward through the control's ancestors, so the
            // window can handle it without holding a reference to the toolbar.
            base.RaiseEvent(new RoutedEventArgs(FormExitEvent));
        }

        private void btMaximize_Click(object sender, RoutedEventArgs e)
        {
            base.RaiseEvent(new RoutedEventArgs(FormMaximizedEvent));
        }

        private void btMinimize_Click(object sender, RoutedEventArgs e)
        {
            base.RaiseEvent(new RoutedEventArgs(FormMinimizedEvent));
        }

        static UpRightToolBar()
        {
            // The names come from ProtectedStrings.Get. Registering the same name twice for one
            // owner type throws, so registration belongs in this constructor, which runs only
            // once.
            FormMinimizedEvent = EventManager.RegisterRoutedEvent(ProtectedStrings.Get(16138), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UpRightToolBar));
            FormMaximizedEvent = EventManager.RegisterRoutedEvent(ProtectedStrings.Get(16168), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UpRightToolBar));
            FormExitEvent = EventManager.RegisterRoutedEvent(ProtectedStrings.Get(16198), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UpRightToolBar));
        }
    }
}
