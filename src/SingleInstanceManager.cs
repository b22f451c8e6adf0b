using System;
using System.Windows;
using Microsoft.VisualBasic.ApplicationServices;
using Cute_Timer.Code;
using System.Windows.Controls;
using System.Security.Permissions;
using System.Security;

namespace Cute_Timer
{
    /// <summary>
    /// Handles setting up of Single Instance of our timer. </summary>
    class SingleInstanceManager : WindowsFormsApplicationBase
    {
        private App _app;
        /// <summary>Constructor to SingleInstanceManager.  Sets IsSingleInstance to true.</summary>
        public SingleInstanceManager()
        {
            IsSingleInstance = true;
        }

        /// <summary>Construct the App, initialize it and Run it.</summary>
        protected override bool OnStartup(Microsoft.VisualBasic.ApplicationServices.StartupEventArgs eventArgs)
        {
            // The WPF App runs inside this startup call and blocks until it exits.
            _app = new App();
            _app.InitializeComponent();
            _app.Run();
            // Returning false tells the base class not to start its own Windows Forms message
            // loop, since WPF already ran one.
            return false;
        }

        /// <summary>Called when another instance attempts to run; defers to the base handling.</summary>
        protected override void OnStartupNextInstance(StartupNextInstanceEventArgs eventArgs)
        {
            // A second launch reaches here instead of opening a new window; the base handling does
            // not bring the running instance forward.
            base.OnStartupNextInstance(eventArgs);
        }

        /// <summary>
        /// WPF windows need a single-threaded apartment on the startup thread.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            SingleInstanceManager manager = new SingleInstanceManager();
            manager.Run(args);            
        }  
    }
}
