/*
 * Builds a WPF bitmap from a named file in the Theme folder beside the executable, returning null
 * instead of throwing when the file cannot be loaded.
 */
using System;
using System.Windows.Media.Imaging;

namespace Cute_Timer.Code
{
    /// <summary>
    /// 加载图片信息
    /// </summary>
    public class LoadImage
    {
        /// <summary>
        /// 加载图片信息
        /// </summary>
        /// <param name="_imagename">图片名称(不需文件路径)</param>
        public static BitmapImage _load(string _imagename)
        {
            try
            {
                BitmapImage bi3 = new BitmapImage();
                bi3.BeginInit();
                bi3.UriSource = new Uri(System.Windows.Forms.Application.StartupPath + "/Theme/" + _imagename, UriKind.Absolute);
                // OnLoad decodes the whole file during EndInit, so a missing or bad image fails
                // inside the try.
                bi3.CacheOption = BitmapCacheOption.OnLoad;
                bi3.EndInit();
                return bi3;
            }
            catch
            {
                return null;
            }
        }
    }
}
