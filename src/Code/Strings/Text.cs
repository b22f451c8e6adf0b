using System.Windows;

namespace Cute_Timer.Strings
{
    /// <summary>
    /// Texts read in code that follow the chosen language.
    /// </summary>
    public class Text
    {
        public static Text _current = new Text();

        /// <summary>
        /// The text of a new sticker.
        /// </summary>
        public string Display_Default
        {
            get { return Application.Current.Resources["Display_Default"].ToString(); }
        }
    }
}
