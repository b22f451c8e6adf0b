/*
 * Builds the catalogue of preset looks for a floating window, where each entry pairs a display
 * name with a font family, a text brush and a panel background brush. One static method does all
 * the work: it creates a new list of these entries, stores it in a private static field and hands
 * the same list back to its caller. No state carries over between calls except that field, and
 * each call replaces it. Every entry is marked as picked from a template, which separates these
 * presets from looks of any other selection type.
 */
using System.Collections.Generic;
using System.Windows.Media;

namespace Cute_Timer.Code.Styles
{
    /// <summary>
    /// Used only through its static member, so no instance state is involved. Each call to the
    /// initializer rebuilds the preset list, so callers that run it twice get two separate lists
    /// with separate brush and font objects.
    /// </summary>
    public class FloatWinStyles
    {
        /// <summary>
        /// Holds the list most recently built by IniStyleWins, and starts as null until that method
        /// runs once. The method returns the same reference it stores here, so adding, removing or
        /// changing entries through the returned list also changes what this field points to. A
        /// later call replaces the reference rather than editing the old list, so a caller still
        /// holding an earlier list keeps its own entries.
        /// </summary>
        private static List<FloatWinStyleDataType> FloatWinStyleDataTypes;
        /// <summary>
        /// 用于初始化溢出组件样式
        /// </summary>
        /// <returns></returns>
        public static List<FloatWinStyleDataType> IniStyleWins()
        {
            // Each entry is built with an object initializer, so StyleName, Fontfamily, Fontcolor,
            // PanelColor and SelectType are set right after the parameterless constructor. Any
            // property left out keeps its type default. Colors come in two forms: named members of
            // Colors, and Color.FromRgb, which always sets alpha to 255, so every panel here is
            // fully opaque. For example, FromRgb(0,100,50) gives #FF006432 and FromRgb(30,65,115)
            // gives #FF1E4173. The brushes are new, unfrozen SolidColorBrush objects, so they
            // belong to the thread that calls this method.
            List<FloatWinStyleDataType> outWins = new List<FloatWinStyleDataType>()
            {
                new FloatWinStyleDataType
                {
                    // The first entry sits at index 0 of the returned list, and the rest keep the
                    // order written here, since List preserves insertion order. Several entries
                    // share a font family name, such as the two that use the same family near the
                    // middle of the list, so only StyleName tells entries apart. Creating a
                    // FontFamily from a name only records that name and does not check that the
                    // font is installed. An absent font shows up only when text is drawn, when WPF
                    // falls back to another font instead of this method failing.
                    StyleName = "AutoStyle",
                    Fontfamily=new FontFamily("微软雅黑 Light"),
                    Fontcolor=new SolidColorBrush(Colors.Black),
                    PanelColor=new SolidColorBrush(Colors.DarkGray),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                new FloatWinStyleDataType
                {
                    StyleName = "微风(绿)",
                    Fontfamily=new FontFamily("幼圆"),
                    Fontcolor=new SolidColorBrush(Colors.White),
                    PanelColor=new SolidColorBrush(Color.FromRgb(0,100,50)),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                new FloatWinStyleDataType
                {
                    StyleName = "微风(黄)",
                    Fontfamily=new FontFamily("华文琥珀"),
                    Fontcolor=new SolidColorBrush(Colors.Black),
                    PanelColor=new SolidColorBrush(Color.FromRgb(255,200,0)),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                new FloatWinStyleDataType
                {
                    StyleName = "微风(黑)",
                    Fontfamily=new FontFamily("宋体"),
                    Fontcolor=new SolidColorBrush(Colors.White),
                    PanelColor=new SolidColorBrush(Colors.Black),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                                new FloatWinStyleDataType
                {
                    StyleName = "微风(红)",
                    Fontfamily=new FontFamily("仿宋 ExtB"),
                    Fontcolor=new SolidColorBrush(Colors.Black),
                    PanelColor=new SolidColorBrush(Colors.Red),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                                                new FloatWinStyleDataType
                {
                    StyleName = "微风(藏青)",
                    Fontfamily=new FontFamily("华文宋体"),
                    Fontcolor=new SolidColorBrush(Colors.White),
                    PanelColor=new SolidColorBrush(Color.FromRgb(30,65,115)),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                new FloatWinStyleDataType
                {
                    StyleName = "矢车菊(蓝)",
                    Fontfamily=new FontFamily("黑体"),
                    Fontcolor=new SolidColorBrush(Colors.White),
                    PanelColor=new SolidColorBrush(Colors.CornflowerBlue),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                new FloatWinStyleDataType
                {
                    StyleName = "玉米丝(米白)",
                    Fontfamily=new FontFamily("叶根友钢笔行书简体"),
                    Fontcolor=new SolidColorBrush(Colors.Black),
                    PanelColor=new SolidColorBrush(Colors.Cornsilk),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                new FloatWinStyleDataType
                {
                    StyleName = "深金(金)",
                    Fontfamily=new FontFamily("草檀斋毛笔顺体"),
                    Fontcolor=new SolidColorBrush(Colors.White),
                    PanelColor=new SolidColorBrush(Colors.DarkGoldenrod),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                new FloatWinStyleDataType
                {
                    StyleName = "深绿(绿)",
                    Fontfamily=new FontFamily("方正隶变简体"),
                    Fontcolor=new SolidColorBrush(Colors.White),
                    PanelColor=new SolidColorBrush(Colors.DarkGreen),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                new FloatWinStyleDataType
                {
                    StyleName = "深卡其(米白)",
                    Fontfamily=new FontFamily("方正少儿_GBK"),
                    Fontcolor=new SolidColorBrush(Colors.White),
                    PanelColor=new SolidColorBrush(Colors.DarkKhaki),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                new FloatWinStyleDataType
                {
                    StyleName = "深梅紫(紫)",
                    Fontfamily=new FontFamily("方大正小标宋_GBK"),
                    Fontcolor=new SolidColorBrush(Colors.White),
                    PanelColor=new SolidColorBrush(Colors.DarkMagenta),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                new FloatWinStyleDataType
                {
                    StyleName = "深橄榄绿(绿)",
                    Fontfamily=new FontFamily("方大卓雅小标宋_GBK"),
                    Fontcolor=new SolidColorBrush(Colors.White),
                    PanelColor=new SolidColorBrush(Colors.DarkOliveGreen),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                                new FloatWinStyleDataType
                {
                    StyleName = "深橙褐(黑)",
                    Fontfamily=new FontFamily("方正启体简体"),
                    Fontcolor=new SolidColorBrush(Colors.Black),
                    PanelColor=new SolidColorBrush(Colors.DarkOrange),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                                                new FloatWinStyleDataType
                {
                    StyleName = "深兰花紫(紫)",
                    Fontfamily=new FontFamily("方正剪纸简体"),
                    Fontcolor=new SolidColorBrush(Colors.Black),
                    PanelColor=new SolidColorBrush(Colors.DarkOrchid),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                                                                new FloatWinStyleDataType
                {
                    StyleName = "深红(红)",
                    Fontfamily=new FontFamily("方正萝莉简体"),
                    Fontcolor=new SolidColorBrush(Colors.Black),
                    PanelColor=new SolidColorBrush(Colors.DarkRed),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                                                new FloatWinStyleDataType
                {
                    StyleName = "深鲑红(红)",
                    Fontfamily=new FontFamily("方正彩云简体"),
                    Fontcolor=new SolidColorBrush(Colors.White),
                    PanelColor=new SolidColorBrush(Colors.DarkSalmon),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                                new FloatWinStyleDataType
                {
                    StyleName = "深海绿(蓝)",
                    Fontfamily=new FontFamily("方正星云体简体"),
                    Fontcolor=new SolidColorBrush(Colors.Black),
                    PanelColor=new SolidColorBrush(Colors.DarkSeaGreen),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                                    new FloatWinStyleDataType
                {
                    StyleName = "深绿宝石(绿)",
                    Fontfamily=new FontFamily("方正琥珀简体"),
                    Fontcolor=new SolidColorBrush(Colors.White),
                    PanelColor=new SolidColorBrush(Colors.DarkTurquoise),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                                                    new FloatWinStyleDataType
                {
                    StyleName = "深紫(紫)",
                    Fontfamily=new FontFamily("方正水晶球简体"),
                    Fontcolor=new SolidColorBrush(Colors.White),
                    PanelColor=new SolidColorBrush(Colors.DarkViolet),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                                                                    new FloatWinStyleDataType
                {
                    StyleName = "深粉(粉)",
                    Fontfamily=new FontFamily("汉真广标简体"),
                    Fontcolor=new SolidColorBrush(Colors.White),
                    PanelColor=new SolidColorBrush(Colors.DeepPink),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                                                                    new FloatWinStyleDataType
                {
                    StyleName = "深天蓝(青)",
                    Fontfamily=new FontFamily("汉真广标简体"),
                    Fontcolor=new SolidColorBrush(Colors.White),
                    PanelColor=new SolidColorBrush(Colors.DeepSkyBlue),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                                                                    new FloatWinStyleDataType
                {
                    StyleName = "暗灰色(灰)",
                    Fontfamily=new FontFamily("黑体"),
                    Fontcolor=new SolidColorBrush(Colors.White),
                    PanelColor=new SolidColorBrush(Colors.DimGray),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                                    new FloatWinStyleDataType
                {
                    StyleName = "道奇蓝(蓝)",
                    Fontfamily=new FontFamily("宋体"),
                    Fontcolor=new SolidColorBrush(Colors.White),
                    PanelColor=new SolidColorBrush(Colors.DodgerBlue),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                                                                                    new FloatWinStyleDataType
                {
                    StyleName = "灰蓝(浅蓝)",
                    Fontfamily=new FontFamily("宋体"),
                    Fontcolor=new SolidColorBrush(Colors.DarkBlue),
                    PanelColor=new SolidColorBrush(Colors.LightBlue),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                                                                                    new FloatWinStyleDataType
                {
                    StyleName = "淡珊瑚色(红)",
                    Fontfamily=new FontFamily("楷体"),
                    Fontcolor=new SolidColorBrush(Colors.DarkCyan),
                    PanelColor=new SolidColorBrush(Colors.LightCoral),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                                    new FloatWinStyleDataType
                {
                    StyleName = "淡青色(蓝)",
                    Fontfamily=new FontFamily("华文楷体"),
                    Fontcolor=new SolidColorBrush(Colors.DarkCyan),
                    PanelColor=new SolidColorBrush(Colors.LightCyan),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                                                                                    new FloatWinStyleDataType
                {
                    StyleName = "淡土黄(黄)",
                    Fontfamily=new FontFamily("华文隶书"),
                    Fontcolor=new SolidColorBrush(Colors.Black),
                    PanelColor=new SolidColorBrush(Colors.LightGoldenrodYellow),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                                                                                    new FloatWinStyleDataType
                {
                    StyleName = "淡灰(灰)",
                    Fontfamily=new FontFamily("华文彩云"),
                    Fontcolor=new SolidColorBrush(Colors.Black),
                    PanelColor=new SolidColorBrush(Colors.LightGray),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                                                                                    new FloatWinStyleDataType
                {
                    StyleName = "淡绿(绿)",
                    Fontfamily=new FontFamily("幼圆"),
                    Fontcolor=new SolidColorBrush(Colors.DarkGreen),
                    PanelColor=new SolidColorBrush(Colors.LightGreen),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                                    new FloatWinStyleDataType
                {
                    StyleName = "淡粉(粉)",
                    Fontfamily=new FontFamily("微软雅黑"),
                    Fontcolor=new SolidColorBrush(Colors.Red),
                    PanelColor=new SolidColorBrush(Colors.LightPink),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                                                                                    new FloatWinStyleDataType
                {
                    StyleName = "淡鲑红(红)",
                    Fontfamily=new FontFamily("华文新魏"),
                    Fontcolor=new SolidColorBrush(Colors.Black),
                    PanelColor=new SolidColorBrush(Colors.LightSalmon),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                                                                                    new FloatWinStyleDataType
                {
                    StyleName = "亮海绿(绿)",
                    Fontfamily=new FontFamily("仿宋"),
                    Fontcolor=new SolidColorBrush(Colors.DarkGreen),
                    PanelColor=new SolidColorBrush(Colors.LightSeaGreen),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                                    new FloatWinStyleDataType
                {
                    StyleName = "亮天蓝(蓝)",
                    Fontfamily=new FontFamily("华文细黑"),
                    Fontcolor=new SolidColorBrush(Colors.DarkSalmon),
                    PanelColor=new SolidColorBrush(Colors.LightSkyBlue),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                                                                                    new FloatWinStyleDataType
                {
                    StyleName = "亮蓝灰(灰)",
                    Fontfamily=new FontFamily("文泉驿微米黑"),
                    Fontcolor=new SolidColorBrush(Colors.Black),
                    PanelColor=new SolidColorBrush(Colors.LightSlateGray),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                                                                                    new FloatWinStyleDataType
                {
                    StyleName = "亮钢蓝(灰)",
                    Fontfamily=new FontFamily("方正粗宋_GBK_X2005H"),
                    Fontcolor=new SolidColorBrush(Colors.Black),
                    PanelColor=new SolidColorBrush(Colors.LightSteelBlue),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                                    new FloatWinStyleDataType
                {
                    StyleName = "亮灯黄(灰)",
                    Fontfamily=new FontFamily("方正粗倩_GBK_L"),
                    Fontcolor=new SolidColorBrush(Colors.Black),
                    PanelColor=new SolidColorBrush(Colors.LightYellow),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                                                                                    new FloatWinStyleDataType
                {
                    StyleName = "红莲绿(绿)",
                    Fontfamily=new FontFamily("方正清刻本悦宋_GBK"),
                    Fontcolor=new SolidColorBrush(Colors.Black),
                    PanelColor=new SolidColorBrush(Colors.Lime),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                                                                                    new FloatWinStyleDataType
                {
                    StyleName = "酸橙色(绿)",
                    Fontfamily=new FontFamily("方正清刻本悦宋_GBK"),
                    Fontcolor=new SolidColorBrush(Colors.Black),
                    PanelColor=new SolidColorBrush(Colors.LimeGreen),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                                    new FloatWinStyleDataType
                {
                    StyleName = "钢蓝(蓝)",
                    Fontfamily=new FontFamily("迷你简启臣体"),
                    Fontcolor=new SolidColorBrush(Colors.Black),
                    PanelColor=new SolidColorBrush(Colors.SteelBlue),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                                                                                    new FloatWinStyleDataType
                {
                    StyleName = "棕玫瑰(棕)",
                    Fontfamily=new FontFamily("方正胖娃小高_GBK"),
                    Fontcolor=new SolidColorBrush(Colors.Black),
                    PanelColor=new SolidColorBrush(Colors.RosyBrown),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                                                                                    new FloatWinStyleDataType
                {
                    StyleName = "皇家蓝(蓝)",
                    Fontfamily=new FontFamily("仿宋_GB2312"),
                    Fontcolor=new SolidColorBrush(Colors.DarkBlue),
                    PanelColor=new SolidColorBrush(Colors.RoyalBlue),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                                    new FloatWinStyleDataType
                {
                    StyleName = "爱丽丝蓝(蓝)",
                    Fontfamily=new FontFamily("华光超刊黑体_CNKI"),
                    Fontcolor=new SolidColorBrush(Colors.DarkBlue),
                    PanelColor=new SolidColorBrush(Colors.AliceBlue),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                                                                                    new FloatWinStyleDataType
                {
                    StyleName = "古董白(白)",
                    Fontfamily=new FontFamily("宋体"),
                    Fontcolor=new SolidColorBrush(Colors.Black),
                    PanelColor=new SolidColorBrush(Colors.AntiqueWhite),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                                                                                    new FloatWinStyleDataType
                {
                    StyleName = "水绿(绿)",
                    Fontfamily=new FontFamily("宋体"),
                    Fontcolor=new SolidColorBrush(Colors.Black),
                    PanelColor=new SolidColorBrush(Colors.Aqua),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                                    new FloatWinStyleDataType
                {
                    StyleName = "碧绿(绿)",
                    Fontfamily=new FontFamily("宋体"),
                    Fontcolor=new SolidColorBrush(Colors.Black),
                    PanelColor=new SolidColorBrush(Colors.Aquamarine),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                                                                                    new FloatWinStyleDataType
                {
                    StyleName = "蔚蓝(天蓝)",
                    Fontfamily=new FontFamily("宋体"),
                    Fontcolor=new SolidColorBrush(Colors.Black),
                    PanelColor=new SolidColorBrush(Colors.Azure),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                                                                                    new FloatWinStyleDataType
                {
                    StyleName = "米色(米黄)",
                    Fontfamily=new FontFamily("宋体"),
                    Fontcolor=new SolidColorBrush(Colors.Black),
                    PanelColor=new SolidColorBrush(Colors.Beige),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                                    new FloatWinStyleDataType
                {
                    StyleName = "桔黄(橙)",
                    Fontfamily=new FontFamily("宋体"),
                    Fontcolor=new SolidColorBrush(Colors.Black),
                    PanelColor=new SolidColorBrush(Colors.Bisque),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                                                                                    new FloatWinStyleDataType
                {
                    StyleName = "杏仁白(白)",
                    Fontfamily=new FontFamily("宋体"),
                    Fontcolor=new SolidColorBrush(Colors.Black),
                    PanelColor=new SolidColorBrush(Colors.BlanchedAlmond),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                                                                                    new FloatWinStyleDataType
                {
                    StyleName = "蓝(蓝)",
                    Fontfamily=new FontFamily("宋体"),
                    Fontcolor=new SolidColorBrush(Colors.White),
                    PanelColor=new SolidColorBrush(Colors.Blue),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                                    new FloatWinStyleDataType
                {
                    StyleName = "蓝紫(紫)",
                    Fontfamily=new FontFamily("宋体"),
                    Fontcolor=new SolidColorBrush(Colors.Black),
                    PanelColor=new SolidColorBrush(Colors.BlueViolet),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                                                                                    new FloatWinStyleDataType
                {
                    StyleName = "褐(褐)",
                    Fontfamily=new FontFamily("宋体"),
                    Fontcolor=new SolidColorBrush(Colors.Black),
                    PanelColor=new SolidColorBrush(Colors.Brown),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                                                                                    new FloatWinStyleDataType
                {
                    StyleName = "实木色(棕)",
                    Fontfamily=new FontFamily("宋体"),
                    Fontcolor=new SolidColorBrush(Colors.Black),
                    PanelColor=new SolidColorBrush(Colors.BurlyWood),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                                    new FloatWinStyleDataType
                {
                    StyleName = "军兰(蓝)",
                    Fontfamily=new FontFamily("宋体"),
                    Fontcolor=new SolidColorBrush(Colors.Black),
                    PanelColor=new SolidColorBrush(Colors.CadetBlue),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                                                                                    new FloatWinStyleDataType
                {
                    StyleName = "查特酒绿(绿)",
                    Fontfamily=new FontFamily("宋体"),
                    Fontcolor=new SolidColorBrush(Colors.Black),
                    PanelColor=new SolidColorBrush(Colors.Chartreuse),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                                                                                    new FloatWinStyleDataType
                {
                    StyleName = "巧可力(棕)",
                    Fontfamily=new FontFamily("宋体"),
                    Fontcolor=new SolidColorBrush(Colors.Black),
                    PanelColor=new SolidColorBrush(Colors.Chocolate),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
                                    new FloatWinStyleDataType
                {
                    StyleName = "珊瑚(红)",
                    Fontfamily=new FontFamily("宋体"),
                    Fontcolor=new SolidColorBrush(Colors.Black),
                    PanelColor=new SolidColorBrush(Colors.Coral),
                    SelectType=SelectStyleType.SelectFromTemplate
                },
            };
            // Storing the new list before returning it keeps the static field and the return value
            // pointing to one object. Code that later reads the field sees exactly what the last
            // caller received. If a caller changes that list, for example by removing an entry,
            // the change shows through the field too.
            FloatWinStyleDataTypes = outWins;
            // Returns the field rather than the local variable, but both refer to the same list at
            // this point. The result is never null and never empty, because the initializer above
            // always adds its full set of entries before the assignment.
            return FloatWinStyleDataTypes;
        }
    }
}
