/*
 * Converts colors between System.Drawing and WPF media types by copying only the red, green and
 * blue channels.
 */
using System;
using System.Linq;
using System.Windows.Media;

namespace Cute_Timer.Code
{
    public class ColorConverters
    {
        //Convert from System.Drawing.Color to System.Windows.Media.Color 
        public static Color S2M(System.Drawing.Color sc)
        {
            // Alpha is dropped: FromRgb and the three-argument FromArgb both give a fully opaque
            // color, so a translucent input comes back opaque.
            return Color.FromRgb(sc.R, sc.G, sc.B);
        }
        //Convert from System.Windows.Media.Color to System.Drawing.Color 
        public static System.Drawing.Color M2S(Color mc)
        {
            return System.Drawing.Color.FromArgb(mc.R, mc.G, mc.B);
        }
    }
}
