/*
 * Holds the settings of one stopwatch as serializable auto-properties: a starting time, colors and
 * font, floating-window placement and a saved reading kept as a string. The class has no logic, so
 * a new instance holds the language defaults: zero, false, null or Color.Empty.
 */
namespace Cute_Timer.Code.Mode
{
    using System;


    [Serializable]
    public class StopwatchDataType
    {
        public string _name
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// The start time is three separate ints with no range check, and a new instance starts at
        /// 0, 0, 0.
        /// </summary>
        public int StartHours
        {
            get;
            set;
        }

        public int StartMinutes
        {
            get;
            set;
        }

        public int StartSeconds
        {
            get;
            set;
        }

        public System.Drawing.Color PanelColor
        {
            get;
            set;
        }

        public System.Drawing.Color FontColor
        {
            get;
            set;
        }

        public string Fontfamily
        {
            get;
            set;
        }

        public SelectStyleType SelectType
        {
            get;
            set;
        }

        public bool CloseFloatWin
        {
            get;
            set;
        }

        public double FloatWinLeft
        {
            get;
            set;
        }

        public double FloatWinTop
        {
            get;
            set;
        }

        public double FloatWinWidth
        {
            get;
            set;
        }

        public double FloatWinHeight
        {
            get;
            set;
        }


        public double FloatWinOpacity
        {
            get;
            set;
        }

        public bool StayOnTop
        {
            get;
            set;
        }

        /// <summary>
        /// Stored as text rather than as numbers, so its format is set by whatever code writes it
        /// and is not checked here.
        /// </summary>
        public string SavedStopwatch
        {
            get;
            set;
        }
    }
}
