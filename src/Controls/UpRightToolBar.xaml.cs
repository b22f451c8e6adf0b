namespace Cute_Timer.Controls
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;

    /// <summary>
    /// Title-bar buttons only raise routed events; the host window decides what minimise, maximise
    /// and close actually do.
    /// </summary>
    public class UpRightToolBar : UserControl, IComponentConnector
    {
        public static readonly RoutedEvent FormMinimizedEvent;
        public static readonly RoutedEvent FormMaximizedEvent;
        public static readonly RoutedEvent FormExitEvent;
        internal Button btMinimize;
        internal Button btMaximize;
        internal Button btExit;
        private bool _contentLoaded;

        public UpRightToolBar()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The CLR event is a wrapper over the routed event, so handlers added here and handlers
        /// attached in XAML share the same list.
        /// </summary>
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

        /// <summary>
        /// The event source is this control, so handlers see the toolbar rather than the button as
        /// the source.
        /// </summary>
        private void btExit_Click(object sender, RoutedEventArgs e)
        {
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

        [DebuggerNonUserCode, GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (!this._contentLoaded)
            {
                this._contentLoaded = true;
                Uri resourceLocator = new Uri(ProtectedStrings.Get(16034), UriKind.Relative);
                Application.LoadComponent(this, resourceLocator);
            }
        }

        [DebuggerNonUserCode, EditorBrowsable(EditorBrowsableState.Never), GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            // Ids 1 to 3 must match the order the buttons were connected in the compiled markup; a
            // mismatch casts the wrong element.
            switch (connectionId)
            {
                case 1:
                    this.btMinimize = (Button) target;
                    this.btMinimize.Click += new RoutedEventHandler(this.btMinimize_Click);
                    return;

                case 2:
                    this.btMaximize = (Button) target;
                    this.btMaximize.Click += new RoutedEventHandler(this.btMaximize_Click);
                    return;

                case 3:
                    this.btExit = (Button) target;
                    this.btExit.Click += new RoutedEventHandler(this.btExit_Click);
                    return;
            }
            // Any other id marks content as loaded so InitializeComponent will not load the markup
            // a second time.
            this._contentLoaded = true;
        }

        /// <summary>
        /// Routed events must be registered once per type before any instance exists, so
        /// registration lives in the static constructor.
        /// </summary>
        static UpRightToolBar()
        {
            // Bubble routing lets a handler on any ancestor, such as the window, catch these
            // events without a direct reference to the control.
            FormMinimizedEvent = EventManager.RegisterRoutedEvent(ProtectedStrings.Get(16138), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UpRightToolBar));
            FormMaximizedEvent = EventManager.RegisterRoutedEvent(ProtectedStrings.Get(16168), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UpRightToolBar));
            FormExitEvent = EventManager.RegisterRoutedEvent(ProtectedStrings.Get(16198), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UpRightToolBar));
        }
    }
}
