/*
 * Refresh invokes an empty delegate on the element's dispatcher at Render priority, waiting until
 * pending rendering work has run.
 */
using System;
using System.Windows;
using System.Windows.Controls; 
using System.Windows.Threading; 

namespace Cute_Timer.Code
{
     public static class ExtensionMethods
    {
        private static Action EmptyDelegate = delegate() { };
        public static void Refresh(this UIElement uiElement)
        {
            uiElement.Dispatcher.Invoke(DispatcherPriority.Render, EmptyDelegate);
        }
    }
}
