/*
 * Holds the settings of one countdown clock as plain get/set properties with no logic, marked
 * serializable so a whole instance can be stored and read back. Nothing here checks ranges or ties
 * properties to each other; any such rule lives in the code that fills or reads it.
 */
namespace Cute_Timer.Code.Mode
{
    using System;
    using System.Drawing;


    [Serializable]
    public class CountdownClockDataType
    {
        /// <summary>
        /// _name and Name are separate properties, so setting one leaves the other unchanged, and
        /// both start as null.
        /// </summary>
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
        /// Any int is accepted, so values above 59 or below zero are not rejected here.
        /// </summary>
        public int Hours
        {
            get;
            set;
        }

        public int Minutes
        {
            get;
            set;
        }

        public int Seconds
        {
            get;
            set;
        }

        public bool AlarmSoundFromHardDrive
        {
            get;
            set;
        }

        public string AlarmSoundFile
        {
            get;
            set;
        }

        /// <summary>
        /// An unset Color is Color.Empty rather than black, so a new instance carries Color.Empty
        /// until one is assigned.
        /// </summary>
        public Color PanelColor
        {
            get;
            set;
        }

        public Color FontColor
        {
            get;
            set;
        }

        public string Fontfamily
        {
            get;
            set;
        }

        public OnZeroAction OnZero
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
        /// These three are independent of Hours, Minutes and Seconds, and nothing here copies
        /// values between the two sets.
        /// </summary>
        public int SavedHours
        {
            get;
            set;
        }

        public int SavedMinutes
        {
            get;
            set;
        }

        public int SavedSeconds
        {
            get;
            set;
        }
    }
}
