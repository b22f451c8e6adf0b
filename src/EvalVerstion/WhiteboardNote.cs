/*
 * Holds three day values as strings in a serializable class, plus a static day counter starting at
 * zero.
 */
using System;


namespace Cute_Timer.EvalVerstion
{
    [Serializable()]
    public class WhiteboardNote
    {
        #region Properties
        public string StartDay { get; set; }
        public string CurrentDay { get; set; }
        public string ExpiredDay { get; set; }
        #endregion //Properties
    }

    public class CountingDays
    {
       public static int Days = 0;
    }
}
