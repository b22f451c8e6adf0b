/*
 * Holds the settings of an alarm and of a clock as two plain classes of public get/set properties,
 * marked [Serializable] so they can be converted to a stored form. Both carry the same display
 * settings: colors, font, style, floating-window position, size and opacity, and the on-top flag.
 * The alarm adds a ring time and a sound choice, and the clock adds time-zone, offset and format
 * options. Neither class checks or links its values, so each setter stores whatever it is given.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Cute_Timer.Code.Mode
{
    //下面全是工具类，用来存储方便转换xml的内容
    
    //闹钟类型
    [Serializable]
    public class AlarmClockDataType
    {
        //名字，当名字名相同时，是一个宇宙
        public string _name { get; set; }

        //名字
        public string Name { get; set; }

        //闹钟时间
        public DateTime dAlarm { get; set; }

        //第三方铃声
        public bool AlarmSoundFromHardDrive { get; set; }

        //铃声文件
        public string AlarmSoundFile { get; set; }

        //时钟主色
        public Color PanelColor { get; set; }

        //文字颜色
        public Color FontColor { get; set; }

        //文字所用字体
        public string Fontfamily { get; set; }

        //选择风格
        public SelectStyleType SelectType { get; set; }

        //是否关闭浮动窗
        public bool CloseFloatWin { get; set; }

        //浮动窗相对左边的偏移量
        public double FloatWinLeft { get; set; }

        //浮动窗相对上端的偏移量
        public double FloatWinTop { get; set; }

        //浮动窗的宽
        public double FloatWinWidth { get; set; }

        //浮动窗的长
        public double FloatWinHeight { get; set; }

        //浮动窗的透明度
        public double FloatWinOpacity { get; set; }

        //是否置顶
        public bool StayOnTop { get; set; }

        /// <summary>
        /// Leaves every property at its default (null strings, false, 0, DateTime.MinValue,
        /// Color.Empty), so the caller or deserializer has to fill in the name, time and window
        /// geometry. A zero FloatWinWidth or FloatWinHeight is kept as it is.
        /// </summary>
        public AlarmClockDataType()
        {
        }
    }

    //时钟
    [Serializable]
    public class ClockDataType
    {
        //名字，当名字名相同时，是一个宇宙
        public string _name { get; set; }

        //名字
        public string Name { get; set; }

        //时区类型
        public TimeZoneType timeZoneType { get; set; }

        //自定义的时区
        public TimeZoneInfo DefinedTimeZone { get; set; }

        //自定义的偏移量
        public Int32 DefinedTimeOffSet { get; set; }

        //时间格式
        public string TimeFormat { get; set; }

        //是否显示多个时钟ID
        public bool ShowID { get; set; }

        //是否显示时间标题
        public bool ShowTimeCaption { get; set; }

        //是否使用短年份
        public bool ShortYear { get; set; }

        //时间格式化
        public HourFormat hourFormat { get; set; }

        //时钟主色
        public Color PanelColor { get; set; }

        //文字颜色
        public Color FontColor { get; set; }

        //文字所用字体
        public string Fontfamily { get; set; }

        //选择风格
        public SelectStyleType SelectType { get; set; }

        //是否关闭浮动窗
        public bool CloseFloatWin { get; set; }

        //浮动窗相对左边的偏移量
        public double FloatWinLeft { get; set; }

        //浮动窗相对上端的偏移量
        public double FloatWinTop { get; set; }

        //浮动窗的宽
        public double FloatWinWidth { get; set; }

        //浮动窗的长
        public double FloatWinHeight { get; set; }

        //浮动窗的透明度
        public double FloatWinOpacity { get; set; }

        //是否置顶
        public bool StayOnTop { get; set; }

        /// <summary>
        /// This constructor also sets nothing, so DefinedTimeZone and TimeFormat stay null and
        /// DefinedTimeOffSet stays 0 until they are assigned.
        /// </summary>
        public ClockDataType()
        {
        }
    }
}
