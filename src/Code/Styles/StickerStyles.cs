using System.Windows.Controls;
using System.Windows.Media;
using DC = System.Windows.Media;

namespace Cute_Timer.Code.Styles
{
    /// <summary>
    /// One named sticker look: a visual brush for the background and a solid colour for the text.
    /// </summary>
    public class StickerStyles
    {
        private string stylename;
        public string StyleName
        {
            get { return stylename; }
            set { stylename = value; }
        }

        private VisualBrush background;
        public VisualBrush BackgroundBrush
        {
            get { return background; }
            set { background = value; }
        }

        /// <summary>
        /// Solid brush, so the text colour is a single colour.
        /// </summary>
        private DC.SolidColorBrush fontcolor;
        public DC.SolidColorBrush Fontcolor
        {
            get { return fontcolor; }
            set { fontcolor = value; }
        }
    }
}
