/*
 * Lists a fixed set of languages with their display names and switches the application's language.
 * It does this by loading a XAML resource dictionary from a Languages folder beside the executable
 * and merging it into the application resources. The static constructor prepares the shared list
 * and an empty placeholder dictionary. GetCultures refills that same list on each call, while
 * ChangeCulture swaps the merged dictionary and saves the chosen culture to user settings. Lookups
 * such as those in CheckForUpdate read whichever dictionary is currently merged.
 */
using System.Windows;
using System.Globalization;
using System.Collections.Generic;
using System.IO;
using System.Windows.Markup;

namespace Cute_Timer.Code
{
    /// <summary>
    /// Pairs a culture name such as zh-CN with that culture's display name, for showing in a
    /// language list.
    /// </summary>
    public class CustomCultureInfo
    {
        public string CultureName { get; set; }
        public string CultureDisplayName { get; set; }
    }

    public class CulturesHelper
    {
        private static string _resourcePrefix;

        /// <summary>
        /// One shared instance: GetCultures clears, refills and returns it, so a caller still
        /// holding an earlier result sees it change.
        /// </summary>
        private static List<CustomCultureInfo> _supportedCultures;

        public static List<CustomCultureInfo> GetCultures()
        {
            _supportedCultures.Clear();
            CultureInfo ci = new CultureInfo("");
            
            List<string> xCultures = new List<string>();
            xCultures.Add("en-US");
            xCultures.Add("zh-CN");
            xCultures.Add("zh-TW");
            xCultures.Add("fr-FR");
            xCultures.Add("de-DE");
            xCultures.Add("it-IT");
            xCultures.Add("ru-RU");
            xCultures.Add("ja-JP");
            xCultures.Add("ka-GE");
            xCultures.Add("es-MX");
            xCultures.Add("es-ES");
            xCultures.Add("nl-NL");
            xCultures.Add("pt-BR");
            xCultures.Add("cs-CZ");
            xCultures.Add("hu-HU");
            xCultures.Add("ar-AE");
            xCultures.Add("pl-PL");
            xCultures.Add("tr-TR");

            // Each name is looked up on its own. A name the system does not recognise throws and
            // is skipped, so the list can hold fewer than the eighteen names given.
            foreach (var item in xCultures)
            {
                try
                {
                    ci = CultureInfo.GetCultureInfo(item);
                    if (ci != null)
                    {
                        CustomCultureInfo cci = new CustomCultureInfo();
                        cci.CultureName = ci.Name;
                        cci.CultureDisplayName = ci.DisplayName;
                        _supportedCultures.Add(cci);
                    }
                }
                catch { }
            }
            return _supportedCultures;
        }

        static CulturesHelper()
        {
            _resourcePrefix = @"Languages/Language_";
            _supportedCultures = new List<CustomCultureInfo>();
            resourceDictionary = new ResourceDictionary();
        }

        /// <summary>
        /// Starts empty and is replaced by each language file that loads successfully. Its key
        /// count tells ChangeCulture whether a dictionary is already merged.
        /// </summary>
        static ResourceDictionary resourceDictionary;

        public static void ChangeCulture(string culture)
        {
            try
            {
                CultureInfo ci = CultureInfo.GetCultureInfo(culture);

                // For example, culture fr-FR gives Languages/Language_fr-FR.xaml, opened relative
                // to the executable's folder.
                string strResourcePath = string.Format("{0}{1}.xaml", _resourcePrefix, ci.Name);
                ResourceDictionary newDictionary;
                using (FileStream fsReader = new FileStream(System.Windows.Forms.Application.StartupPath + "/" + strResourcePath, FileMode.Open, FileAccess.Read))
                {
                    newDictionary = (ResourceDictionary)XamlReader.Load(fsReader);
                }

                // The old dictionary is removed only once the new file has loaded, so a missing or
                // broken file keeps the current texts. A dictionary with no keys has not been
                // merged yet, so there is nothing to remove on the first switch.
                if (resourceDictionary.Keys.Count != 0)
                {
                    Application.Current.Resources.MergedDictionaries.Remove(resourceDictionary);
                }
                resourceDictionary = newDictionary;
                
                Application.Current.Resources.MergedDictionaries.Add(resourceDictionary);

                // Stored only after the new texts are in place, so a failed load leaves the saved
                // choice unchanged.
                Properties.Settings.Default.DefaultCulture = ci;
                Properties.Settings.Default.Save();
            }
            catch (System.Exception ex)
            {
                // Any failure, such as an unknown culture name or a missing language file, is
                // shown as the full exception text and does not propagate to the caller.
                MessageBox.Show(ex.ToString());
            }
            
        }
    }
}
