/*
 * A user control with no logic of its own: its constructor only calls InitializeComponent to build
 * the content declared in its markup.
 */
using System.Windows;
using System.Windows.Controls;


namespace Cute_Timer.Controls {
    /// <summary>
    /// AlarmCircleAni
    /// </summary>
    public partial class AlarmCircleAni : System.Windows.Controls.UserControl {
        
        /// <summary>
        /// AlarmCircleAni
        /// </summary>
        public AlarmCircleAni() {
            this.InitializeComponent();
        }
    }
}
