/*
 * Describes one sticker look by name, background brush and font colour, and supplies the font
 * names offered for sticker text.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;

namespace Cute_Timer.Code.Styles
{
    public class StickerStyles
    {
        private string stylename;
        public string StyleName
        {
            get { return stylename; }
            set { stylename = value; }
        }

        /// <summary>
        /// A VisualBrush, so the background can be drawn from a visual rather than a single colour.
        /// </summary>
        private VisualBrush background;
        public VisualBrush BackgroundBrush
        {
            get { return background; }
            set { background = value; }
        }

        private SolidColorBrush fontcolor;
        public SolidColorBrush Fontcolor
        {
            get { return fontcolor; }
            set { fontcolor = value; }
        }

        /// <summary>
        /// 获取Windows系统有效字体集合
        /// </summary>
        /// <returns></returns>
        /// 
        public static List<string> GetFontList()
        {
            List<string> fontlist = new List<string>();
            fontlist.Add("方正熙体");
            fontlist.Add("方正兰亭中黑");
            fontlist.Add("方正兰亭细黑");
            fontlist.Add("方正兰亭黑");
            fontlist.Add("方正兰亭特黑");
            fontlist.Add("方正粗活意简体");
            fontlist.Add("方正综艺");
            fontlist.Add("叶根友毛笔行书2.0版");

            fontlist.Add("方正剪纸简体");
            fontlist.Add("方正细珊瑚简体");
            fontlist.Add("方正中楷简体");
            fontlist.Add("方正超粗黑简体");
            fontlist.Add("方正新舒体简体");
            fontlist.Add("方正新代书简体");
            fontlist.Add("BrushScriptStd");
            fontlist.Add("Castellar");
            fontlist.Add("Chiller");
            fontlist.Add("Freestyle Script");
            fontlist.Add("Haettenschweiler");
            fontlist.Add("Kristen ITC");
            fontlist.Add("Vivaldi");
            fontlist.Add("Viner Hand ITC");
            fontlist.Add("Vladimir Script");

            fontlist.Add("PleasantlyPlump");

            fontlist.Add("微软雅黑");
            fontlist.Add("宋体");
            return fontlist;
        }
    }
}
