/*
 * Builds a read-only list of the installed system font families. It calls ToString on each family
 * and skips any family for which that call throws ArgumentException, so callers get only families
 * whose names could be read.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;


namespace Cute_Timer
{
    /// <summary>
    /// 获取字体集合
    /// </summary>
    public class FontUtility
    {
        /// <summary>
        /// 获取Windows系统字体集合
        /// </summary>
        /// <returns></returns>
        public static ReadOnlyCollection<FontFamily> GetSystemFontFamilies()
        {
            List<FontFamily> families = new List<FontFamily>();

            foreach (FontFamily family in Fonts.SystemFontFamilies)
            {
                try
                {
                    // The result is discarded; the call only probes whether the family can be
                    // read.
                    family.ToString();
                    families.Add(family);
                }
                catch (ArgumentException)
                {
                    continue;
                }
            }

            return families.AsReadOnly();
        }
    }
}
