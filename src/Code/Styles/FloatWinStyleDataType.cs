/*
 * Plain data holder for a floating-window style: a style name, a font family, a font color, a
 * panel color and a selection type. Each property reads and writes its backing field directly,
 * with no validation, defaults or change notification, so unset fields stay null or the enum's
 * default value.
 */
using System.Windows.Media;

namespace Cute_Timer.Code.Styles
{
    public class FloatWinStyleDataType
    {
        private string styleName;
        private FontFamily fontFamily;
        private SolidColorBrush fontColor;
        private SolidColorBrush panelColor;
        private SelectStyleType selectType;

        public string StyleName
        {
            get { return styleName; }
            set { styleName = value; }
        }
        public FontFamily Fontfamily
        {
            get { return fontFamily; }
            set { fontFamily = value; }
        }
        public SolidColorBrush Fontcolor
        {
            get { return fontColor; }
            set { fontColor = value; }
        }
        public SolidColorBrush PanelColor
        {
            get { return panelColor; }
            set { panelColor = value; }
        }
        public SelectStyleType SelectType
        {
            get { return selectType; }
            set { selectType = value; }
        }
    }
}
