/*
 * Loads WPF resource dictionaries from Base.xaml files in theme folders under the executable's
 * Code//Themes directory and merges them into the application resources. LoadTheme merges the
 * theme named in saved settings. ChangeTheme removes the dictionary merged last, merges the chosen
 * theme and saves its name. Removal depends on the shared static field, so LoadTheme must run
 * before ChangeTheme if the old theme is to be removed. Failures are shown in a message box
 * instead of being thrown.
 */
using System;
using System.Windows;

namespace Cute_Timer.Code
{
    public class ThemesHelper
    {
        private static ResourceDictionary resourceDictionary = new ResourceDictionary();

        public static void LoadTheme(string _theme)
        {
            try
            {
                resourceDictionary = new ResourceDictionary();

                // The folder comes from saved settings: a setting of Dark would open
                // StartupPath//Code//Themes//Dark/Base.xaml.
                resourceDictionary = GetThemeFromFile(Properties.Settings.Default.Themes + "/Base.xaml");
                Application.Current.Resources.MergedDictionaries.Add(resourceDictionary);
            }
            catch (Exception e)
            {
                System.Windows.MessageBox.Show(e.ToString());
            }
        }
        public static void ChangeTheme(string _theme)
        {
            try
            {
                // The merged theme is the instance kept from the last load; a newly parsed copy of
                // the same file is a different object and would not be found by Remove.
                Application.Current.Resources.MergedDictionaries.Remove(resourceDictionary);



                string themePath = _theme + "/Base.xaml";
                resourceDictionary = new ResourceDictionary();

                resourceDictionary = GetThemeFromFile(themePath);
                Application.Current.Resources.MergedDictionaries.Add(resourceDictionary);

                // Saving happens only after the merge succeeds, so any exception above leaves the
                // previous theme name stored.
                Properties.Settings.Default.Themes = _theme;
                Properties.Settings.Default.Save();
            }
            catch (Exception e)
            {
                System.Windows.MessageBox.Show(e.ToString());
            }

        }

        /// <summary>
        /// Returns null if the file cannot be opened or parsed (after showing a message box), or if
        /// its root element is not a ResourceDictionary (through the as cast).
        /// </summary>
        private static ResourceDictionary GetThemeFromFile(string themename)
        {
            try
            {
                // The stream is opened read-only and is disposed by using once XamlReader has
                // parsed it.
                using (System.IO.FileStream fs = new System.IO.FileStream(System.Windows.Forms.Application.StartupPath + "//Code//Themes//" + themename, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    return System.Windows.Markup.XamlReader.Load(fs) as ResourceDictionary;
                }
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.ToString());
            }
            return null;
        }
    }
}
