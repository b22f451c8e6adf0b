using System;
using System.Windows;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Markup;

using Cute_Timer;
using Cute_Timer.Code;
using Cute_Timer.Controls;
using Cute_Timer.Code.Styles;
using System.Windows.Threading;

namespace Cute_Timer
{
    public partial class App : Application
    {
        /// <summary>
        /// Shared list of all alarms. The setup dialog appends new alarms and replaces edited ones
        /// at the same index.
        /// </summary>
        public static ObservableCollection<AlarmClockItem> AlarmClocks = new ObservableCollection<AlarmClockItem>();
        public static IniStyle iniStyle = new IniStyle();
        /// <summary>
        /// Bound as the data context of the sound combo box in the setup dialog, which lists these
        /// built-in sound names.
        /// </summary>
        public static List<string> soundList = new List<string>();
        public static Dispatcher dispatcher;
        public static string EmailLink
        {
            get
            {
                return "mailto:support@mail.example";
            }
        }
        public static string HelpLink
        {
            get
            {
                return "https://cute-timer.en.softonic.com";
            }
        }
         #region ResourceDictionary
        /// <summary>
        /// Loads the US string dictionary from the assembly. The "as" cast yields null if the
        /// resource is not a ResourceDictionary.
        /// </summary>
        private ResourceDictionary initResourceDictionaryByLanguage()
        {
            Uri uri = new Uri(@"Language/Resource.US.xaml", UriKind.Relative);
            ResourceDictionary resourceDictionary = Application.LoadComponent(uri) as ResourceDictionary;
            return resourceDictionary;
        }
        #endregion
    }
}
