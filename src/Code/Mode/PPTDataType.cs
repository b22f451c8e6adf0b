/*
 * Holds a set of timer settings as serializable auto-properties with no logic of its own: a speech
 * length, colors and font, sound, a position and a show-up time.
 */
namespace Cute_Timer.Code.Mode
{
    using System;


    [Serializable]
    public class PPTDataType
    {
        /// <summary>
        /// Speech length is split into three ints, and none is range-checked, so 90 minutes stays
        /// 90 rather than becoming 1 hour 30.
        /// </summary>
        public int SpeechHours
        {
            get;
            set;
        }

        public int SpeechMinutes
        {
            get;
            set;
        }

        public int SpeechSeconds
        {
            get;
            set;
        }

        public SelectStyleType SelectType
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

        public bool EnableSound
        {
            get;
            set;
        }

        /// <summary>
        /// Position and ShowUpTimeType are free strings rather than enums, so any text is stored
        /// and its meaning is left to the code that reads it.
        /// </summary>
        public string Position
        {
            get;
            set;
        }

        public int ShowUpTime
        {
            get;
            set;
        }

        public string ShowUpTimeType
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
    }
}
