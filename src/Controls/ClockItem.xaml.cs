/*
 * Runs one clock panel: a one-second DispatcherTimer takes the time from the system zone, a chosen
 * zone or an hour offset, formats it with a pattern picked from TimeFormat, hourFormat and
 * ShortYear, and cuts fixed character ranges of the text into the caption data object. That data
 * goes to the embedded TimeAndCaption view, to the floating window built in the constructor and,
 * while one is open, to a full-screen window. Property callbacks copy settings to the floating
 * window, whose button actions are replayed as clicks on the panel's own buttons. Add, copy and
 * delete requests bubble up as routed events.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

using Microsoft.Win32;
using Cute_Timer.Code;


namespace Cute_Timer.Controls
{
    /// <summary>
    /// Interaction logic for ClockItem.xaml
    /// </summary>
    /// 
    public partial class ClockItem : UserControl
    {

        /// <summary>
        /// Ticks once a second on the UI thread. The tick handler refreshes the display only while
        /// _timeStartPause is Start; pausing and stopping also halt the timer itself.
        /// </summary>
        DispatcherTimer timer;
        /// <summary>
        /// Three-state run flag, read by the tick handler and advanced by btStartPause_Click: Idle
        /// goes to Start, Start to Pause and Pause back to Start. btStop_Click returns it to Idle.
        /// </summary>
        TimeStartPause _timeStartPause;

        /// <summary>
        /// The most recent full-screen window. Each full-screen click replaces it with a new one,
        /// and only the window held here receives fresh data on each tick.
        /// </summary>
        CaptionFullScreenWin fsw;
        /// <summary>
        /// True from showing fsw until that same window closes. The tick handler checks it before
        /// writing to fsw.
        /// </summary>
        bool FullScreenWinIsOpen;
        
        /// <summary>
        /// Floating window, created once in IniFloatWin and reused for the life of the panel.
        /// Property callbacks write through to it, so it has to exist before any of them runs.
        /// </summary>
        TimeCaptionFloatWin fw;

        /// <summary>
        /// Pattern passed to DateTime.ToString. OnTimeFormatChanged sets it, but DisplayCaptionTime
        /// picks it again on every call, so a value written by the callback lasts only until the
        /// next display.
        /// </summary>
        string _UTCTimeFormat = string.Empty;

        /// <summary>
        /// Caption data shared by the views. OnTimeFormatChanged fills its slot visibility flags
        /// and caption texts, DisplayCaptionTime fills its time fields T1 to T6, and the panel,
        /// floating and full-screen views are given it.
        /// </summary>
        Cute_Timer.Code.TimeCaptionDataType _timecaptiondatatype;

        #region "dependency properties" 

        #region "_name dependency property"

        /// <summary>
        /// Identifier sent in DeleteClocksEventArgs when this clock is deleted. It is kept apart
        /// from ClockName, which is the text shown in IDValue and on the floating window.
        /// </summary>
        public string _name
        {
            get { return (string)GetValue(_nameProperty); }
            set { SetValue(_nameProperty, value); }
        }

        /// <summary>
        /// No change callback, so setting it changes nothing on screen.
        /// </summary>
        public static readonly DependencyProperty _nameProperty =
            DependencyProperty.Register("_name", typeof(string), typeof(ClockItem), new PropertyMetadata(string.Empty));

        #endregion


        #region "ClockName dependency property"

        public string ClockName
        {
            get { return (string)GetValue(ClockNameProperty); }
            set { SetValue(ClockNameProperty, value); }
        }

        public static readonly DependencyProperty ClockNameProperty =
            DependencyProperty.Register("ClockName", typeof(string), typeof(ClockItem), new PropertyMetadata(string.Empty, OnClockNameChanged));

        /// <summary>
        /// Shows the new name in IDValue and on the floating window. Like every callback here that
        /// touches fw, it relies on the value changing only after the constructor has run
        /// IniFloatWin, which is where fw is created.
        /// </summary>
        static void OnClockNameChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {

            ClockItem myclock = (ClockItem)o;

            myclock.IDValue.Text = (string)e.NewValue;

            myclock.fw.TimerName = (string)e.NewValue;

        }
        #endregion

        #region "timeZoneType dependency property"

        /// <summary>
        /// Selects which of the three time sources the tick handler uses; the default follows the
        /// system zone.
        /// </summary>
        public TimeZoneType timeZoneType
        {
            get { return (TimeZoneType)GetValue(timeZoneTypeProperty); }
            set { SetValue(timeZoneTypeProperty, value); }
        }

        public static readonly DependencyProperty timeZoneTypeProperty =
            DependencyProperty.Register("timeZoneType", typeof(TimeZoneType), typeof(ClockItem), new PropertyMetadata(TimeZoneType.UseSystemTimeZone));

        #endregion

        #region "DefinedTimeZone dependency property"

        /// <summary>
        /// Read only when timeZoneType is UseDefinedTimeZone. The tick handler looks the zone up
        /// again by its Id each second, so a new zone shows from the next tick.
        /// </summary>
        public TimeZoneInfo DefinedTimeZone
        {
            get { return (TimeZoneInfo)GetValue(DefinedTimeZoneProperty); }
            set { SetValue(DefinedTimeZoneProperty, value); }
        }

        public static readonly DependencyProperty DefinedTimeZoneProperty =
            DependencyProperty.Register("DefinedTimeZone", typeof(TimeZoneInfo), typeof(ClockItem), new PropertyMetadata(TimeZoneInfo.Local));

        #endregion

        #region "DefinedTimeOffSet dependency property"

        /// <summary>
        /// Whole hours added to local time when timeZoneType is UseDefinedTimeOffset; 0 shows local
        /// time unchanged.
        /// </summary>
        public int DefinedTimeOffSet
        {
            get { return (int)GetValue(DefinedTimeOffSetProperty); }
            set { SetValue(DefinedTimeOffSetProperty, value); }
        }

        public static readonly DependencyProperty DefinedTimeOffSetProperty =
            DependencyProperty.Register("DefinedTimeOffSet", typeof(int), typeof(ClockItem), new PropertyMetadata(0));

        #endregion

        #region "TimeFormat dependency property"

        /// <summary>
        /// Compared as a whole string with the TimeFormat resource text plus a suffix from (1) to
        /// (10), so the stored value follows that resource text. Full-string comparison keeps (1)
        /// and (10) apart. A value that matches none of them leaves the layout and the time fields
        /// untouched.
        /// </summary>
        public string TimeFormat
        {
            get { return (string)GetValue(TimeFormatProperty); }
            set { SetValue(TimeFormatProperty, value); }
        }

        public static readonly DependencyProperty TimeFormatProperty =
            DependencyProperty.Register("TimeFormat", typeof(string), typeof(ClockItem), new PropertyMetadata(string.Empty, OnTimeFormatChanged));

        /// <summary>
        /// Sets which caption slots are visible and which caption texts they carry for the chosen
        /// layout. The time values are filled only by DisplayCaptionTime, and the changed data
        /// reaches the views only when that method next hands it over, on the next tick if the
        /// clock is running.
        /// </summary>
        static void OnTimeFormatChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ClockItem myclock = (ClockItem)o;

            string T = (string)e.NewValue;

            // Empty text, the default, changes nothing, so every slot flag stays as it was.
            if (!string.IsNullOrEmpty(T))
            {
                // Each branch writes its own set of slot flags and captions. Slots S6 to S8 are
                // visible in every layout, S3 to S5 and Rec from (3) on, S1 and S2 from (7) on,
                // and S9 and S10 only in (2), (5), (6), (9) and (10). Captions a branch does not
                // assign keep their earlier text: moving from (7) to (3) leaves C1 holding the (5)
                // caption text.
                if ((T == Application.Current.Resources["TimeFormat"].ToString() + "(1)"))
                {
                    // If hourFormat is neither Hours12 nor Hours24, the previous pattern stays.
                    if (myclock.hourFormat == HourFormat.Hours12)
                    {
                        myclock._UTCTimeFormat = "hh:mm:ss tt";
                    }
                    else if (myclock.hourFormat == HourFormat.Hours24)
                    {
                        myclock._UTCTimeFormat = "HH:mm:ss";
                    }

                    // Layout (1) shows only S6 to S8, with captions C4 and C5.
                    myclock._timecaptiondatatype.S1Visible = Visibility.Collapsed;
                    myclock._timecaptiondatatype.S2Visible = Visibility.Collapsed;
                    myclock._timecaptiondatatype.S3Visible = Visibility.Collapsed;
                    myclock._timecaptiondatatype.S4Visible = Visibility.Collapsed;
                    myclock._timecaptiondatatype.S5Visible = Visibility.Collapsed;
                    myclock._timecaptiondatatype.RecVisible = Visibility.Collapsed;
                    myclock._timecaptiondatatype.S9Visible = Visibility.Collapsed;
                    myclock._timecaptiondatatype.S10Visible = Visibility.Collapsed;

                    myclock._timecaptiondatatype.S6Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S7Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S8Visible = Visibility.Visible;


                    myclock._timecaptiondatatype.C4 = Application.Current.Resources["TimeCaption"].ToString() + "(2)";
                    myclock._timecaptiondatatype.C5 = Application.Current.Resources["TimeCaption"].ToString() + "(3)";


                }
                else if (T == Application.Current.Resources["TimeFormat"].ToString() + "(2)")
                {
                    if (myclock.hourFormat == HourFormat.Hours12)
                    {
                        myclock._UTCTimeFormat = "hh:mm:ss tt zz";
                    }
                    else if (myclock.hourFormat == HourFormat.Hours24)
                    {
                        myclock._UTCTimeFormat = "HH:mm:ss zz";
                    }

                    // Layout (2) also shows S9 and S10 and adds the third caption, C6.
                    myclock._timecaptiondatatype.S1Visible = Visibility.Collapsed;
                    myclock._timecaptiondatatype.S2Visible = Visibility.Collapsed;
                    myclock._timecaptiondatatype.S3Visible = Visibility.Collapsed;
                    myclock._timecaptiondatatype.S4Visible = Visibility.Collapsed;
                    myclock._timecaptiondatatype.S5Visible = Visibility.Collapsed;
                    myclock._timecaptiondatatype.RecVisible = Visibility.Collapsed;
                    myclock._timecaptiondatatype.S6Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S7Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S8Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S9Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S10Visible = Visibility.Visible;

                    myclock._timecaptiondatatype.C4 = Application.Current.Resources["TimeCaption"].ToString() + "(2)";
                    myclock._timecaptiondatatype.C5 = Application.Current.Resources["TimeCaption"].ToString() + "(3)";
                    myclock._timecaptiondatatype.C6 = Application.Current.Resources["TimeCaption"].ToString() + "(4)";

                }
                else if (T == Application.Current.Resources["TimeFormat"].ToString() + "(3)")
                {
                    if (myclock.hourFormat == HourFormat.Hours12)
                    {
                        myclock._UTCTimeFormat = "hh:mm:ss tt Date: dd/MM/yy";
                    }
                    else if (myclock.hourFormat == HourFormat.Hours24)
                    {
                        myclock._UTCTimeFormat = "HH:mm:ss Date: dd/MM/yy";
                    }

                    // From (3) on, S3 to S5 and Rec are visible too, with captions C2 to C5; (3)
                    // and (4) share the same flags.
                    myclock._timecaptiondatatype.S1Visible = Visibility.Collapsed;
                    myclock._timecaptiondatatype.S2Visible = Visibility.Collapsed;

                    myclock._timecaptiondatatype.S3Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S4Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S5Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.RecVisible = Visibility.Visible;
                    myclock._timecaptiondatatype.S6Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S7Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S8Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S9Visible = Visibility.Collapsed;
                    myclock._timecaptiondatatype.S10Visible = Visibility.Collapsed;

                    myclock._timecaptiondatatype.C2 = Application.Current.Resources["TimeCaption"].ToString() + "(1)";
                    myclock._timecaptiondatatype.C3 = Application.Current.Resources["TimeCaption"].ToString() + "(6)";
                    myclock._timecaptiondatatype.C4 = Application.Current.Resources["TimeCaption"].ToString() + "(2)";
                    myclock._timecaptiondatatype.C5 = Application.Current.Resources["TimeCaption"].ToString() + "(3)";


                }
                else if (T == Application.Current.Resources["TimeFormat"].ToString() + "(4)")
                {
                    if (myclock.hourFormat == HourFormat.Hours12)
                    {
                        myclock._UTCTimeFormat = "hh:mm:ss tt  zz  ddd dd/MM/yy";
                    }
                    else if (myclock.hourFormat == HourFormat.Hours24)
                    {
                        myclock._UTCTimeFormat = "HH:mm:ss zz  ddd dd/MM/yy";
                    }

                    myclock._timecaptiondatatype.S1Visible = Visibility.Collapsed;
                    myclock._timecaptiondatatype.S2Visible = Visibility.Collapsed;

                    myclock._timecaptiondatatype.S3Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S4Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S5Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.RecVisible = Visibility.Visible;
                    myclock._timecaptiondatatype.S6Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S7Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S8Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S9Visible = Visibility.Collapsed;
                    myclock._timecaptiondatatype.S10Visible = Visibility.Collapsed;

                    myclock._timecaptiondatatype.C2 = Application.Current.Resources["TimeCaption"].ToString() + "(1)";
                    myclock._timecaptiondatatype.C3 = Application.Current.Resources["TimeCaption"].ToString() + "(6)";
                    myclock._timecaptiondatatype.C4 = Application.Current.Resources["TimeCaption"].ToString() + "(2)";
                    myclock._timecaptiondatatype.C5 = Application.Current.Resources["TimeCaption"].ToString() + "(3)";

                }
                else if (T == Application.Current.Resources["TimeFormat"].ToString() + "(5)")
                {
                    if (myclock.hourFormat == HourFormat.Hours12)
                    {
                        myclock._UTCTimeFormat = "hh:mm:ss tt zz  ddd dd MMMM yyyy";
                    }
                    else if (myclock.hourFormat == HourFormat.Hours24)
                    {
                        myclock._UTCTimeFormat = "HH:mm:ss zz  ddd dd MMMM yyyy";
                    }

                    // Layouts (5) and (6) show every slot except S1 and S2 and set captions C2 to
                    // C6.
                    myclock._timecaptiondatatype.S1Visible = Visibility.Collapsed;
                    myclock._timecaptiondatatype.S2Visible = Visibility.Collapsed;
                    
                    myclock._timecaptiondatatype.S3Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S4Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S5Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.RecVisible = Visibility.Visible;
                    myclock._timecaptiondatatype.S6Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S7Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S8Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S9Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S10Visible = Visibility.Visible;

                    myclock._timecaptiondatatype.C2 = Application.Current.Resources["TimeCaption"].ToString() + "(1)";
                    myclock._timecaptiondatatype.C3 = Application.Current.Resources["TimeCaption"].ToString() + "(6)";
                    myclock._timecaptiondatatype.C4 = Application.Current.Resources["TimeCaption"].ToString() + "(2)";
                    myclock._timecaptiondatatype.C5 = Application.Current.Resources["TimeCaption"].ToString() + "(3)";
                    myclock._timecaptiondatatype.C6 = Application.Current.Resources["TimeCaption"].ToString() + "(4)";

                }
                else if (T == Application.Current.Resources["TimeFormat"].ToString() + "(6)")
                {
                    if (myclock.hourFormat == HourFormat.Hours12)
                    {
                        myclock._UTCTimeFormat = "hh:mm:ss tt  zz   zzz   dddd dd/MM/yyyy";
                    }
                    else if (myclock.hourFormat == HourFormat.Hours24)
                    {
                        myclock._UTCTimeFormat = "HH:mm:ss zz   zzz   dddd dd/MM/yyyy";
                    }

                    myclock._timecaptiondatatype.S1Visible = Visibility.Collapsed;
                    myclock._timecaptiondatatype.S2Visible = Visibility.Collapsed;

                    myclock._timecaptiondatatype.S3Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S4Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S5Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.RecVisible = Visibility.Visible;
                    myclock._timecaptiondatatype.S6Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S7Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S8Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S9Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S10Visible = Visibility.Visible;

                    myclock._timecaptiondatatype.C2 = Application.Current.Resources["TimeCaption"].ToString() + "(1)";
                    myclock._timecaptiondatatype.C3 = Application.Current.Resources["TimeCaption"].ToString() + "(6)";
                    myclock._timecaptiondatatype.C4 = Application.Current.Resources["TimeCaption"].ToString() + "(2)";
                    myclock._timecaptiondatatype.C5 = Application.Current.Resources["TimeCaption"].ToString() + "(3)";
                    myclock._timecaptiondatatype.C6 = Application.Current.Resources["TimeCaption"].ToString() + "(4)";

                }
                else if (T == Application.Current.Resources["TimeFormat"].ToString() + "(7)")
                {
                    // From (7) on, ShortYear also picks between two patterns, S1 and S2 become
                    // visible, and C1 gets a caption. Layouts (7) and (8) keep S9 and S10
                    // collapsed, while (9) and (10) show them and add C6.
                    if (myclock.hourFormat == HourFormat.Hours12)
                    {
                        if (myclock.ShortYear)
                        {
                            myclock._UTCTimeFormat = "hh:mm:ss tt zz zzz    ddd dd/MM/yy";
                        }
                        else
                        {
                            myclock._UTCTimeFormat = "hh:mm:ss tt  zz   zzz   dddd dd/MM/yyyy";
                        }
                    }
                    else if (myclock.hourFormat == HourFormat.Hours24)
                    {
                        if (myclock.ShortYear)
                        {
                            myclock._UTCTimeFormat = "HH:mm:ss zz   zzz    ddd dd/MM/yy";
                        }
                        else
                        {
                            myclock._UTCTimeFormat = "HH:mm:ss zz   zzz   dddd dd/MM/yyyy";
                        }
                    }

                    myclock._timecaptiondatatype.S1Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S2Visible = Visibility.Visible;

                    myclock._timecaptiondatatype.S3Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S4Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S5Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.RecVisible = Visibility.Visible;
                    myclock._timecaptiondatatype.S6Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S7Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S8Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S9Visible = Visibility.Collapsed;
                    myclock._timecaptiondatatype.S10Visible = Visibility.Collapsed;

                    myclock._timecaptiondatatype.C1 = Application.Current.Resources["TimeCaption"].ToString() + "(5)";
                    myclock._timecaptiondatatype.C2 = Application.Current.Resources["TimeCaption"].ToString() + "(1)";
                    myclock._timecaptiondatatype.C3 = Application.Current.Resources["TimeCaption"].ToString() + "(6)";
                    myclock._timecaptiondatatype.C4 = Application.Current.Resources["TimeCaption"].ToString() + "(2)";
                    myclock._timecaptiondatatype.C5 = Application.Current.Resources["TimeCaption"].ToString() + "(3)";

                }
                else if (T == Application.Current.Resources["TimeFormat"].ToString() + "(8)")
                {

                    if (myclock.hourFormat == HourFormat.Hours12)
                    {
                        if (myclock.ShortYear)
                        {
                            myclock._UTCTimeFormat = "hh:mm:ss tt zz zzz    ddd dd MM yy";
                        }
                        else
                        {
                            myclock._UTCTimeFormat = "hh:mm:ss tt  zz   zzz   dddd dd MM yyyy";
                        }
                    }
                    else if (myclock.hourFormat == HourFormat.Hours24)
                    {
                        if (myclock.ShortYear)
                        {
                            myclock._UTCTimeFormat = "HH:mm:ss zz   zzz    ddd dd MM yy";
                        }
                        else
                        {
                            myclock._UTCTimeFormat = "HH:mm:ss zz   zzz   dddd dd MM yyyy";
                        }
                    }

                    myclock._timecaptiondatatype.S1Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S2Visible = Visibility.Visible;

                    myclock._timecaptiondatatype.S3Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S4Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S5Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.RecVisible = Visibility.Visible;
                    myclock._timecaptiondatatype.S6Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S7Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S8Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S9Visible = Visibility.Collapsed;
                    myclock._timecaptiondatatype.S10Visible = Visibility.Collapsed;

                    myclock._timecaptiondatatype.C1 = Application.Current.Resources["TimeCaption"].ToString() + "(5)";
                    myclock._timecaptiondatatype.C2 = Application.Current.Resources["TimeCaption"].ToString() + "(1)";
                    myclock._timecaptiondatatype.C3 = Application.Current.Resources["TimeCaption"].ToString() + "(6)";
                    myclock._timecaptiondatatype.C4 = Application.Current.Resources["TimeCaption"].ToString() + "(2)";
                    myclock._timecaptiondatatype.C5 = Application.Current.Resources["TimeCaption"].ToString() + "(3)";

                }
                else if (T == Application.Current.Resources["TimeFormat"].ToString() + "(9)")
                {

                    if (myclock.hourFormat == HourFormat.Hours12)
                    {
                        if (myclock.ShortYear)
                        {
                            myclock._UTCTimeFormat = "hh:mm:ss tt zz zzz   ddd dd MMMM yy";
                        }
                        else
                        {
                            myclock._UTCTimeFormat = "hh:mm:ss tt zz zzz   dddd dd MMMM yyyy";
                        }
                    }
                    else if (myclock.hourFormat == HourFormat.Hours24)
                    {
                        if (myclock.ShortYear)
                        {
                            myclock._UTCTimeFormat = "HH:mm:ss zz zzz   ddd dd MMMM yy";
                        }
                        else
                        {
                            myclock._UTCTimeFormat = "HH:mm:ss zz zzz   dddd dd MMMM yyyy";
                        }
                    }
                    myclock._timecaptiondatatype.S1Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S2Visible = Visibility.Visible;

                    myclock._timecaptiondatatype.S3Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S4Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S5Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.RecVisible = Visibility.Visible;
                    myclock._timecaptiondatatype.S6Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S7Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S8Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S9Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S10Visible = Visibility.Visible;

                    myclock._timecaptiondatatype.C1 = Application.Current.Resources["TimeCaption"].ToString() + "(5)";
                    myclock._timecaptiondatatype.C2 = Application.Current.Resources["TimeCaption"].ToString() + "(1)";
                    myclock._timecaptiondatatype.C3 = Application.Current.Resources["TimeCaption"].ToString() + "(6)";
                    myclock._timecaptiondatatype.C4 = Application.Current.Resources["TimeCaption"].ToString() + "(2)";
                    myclock._timecaptiondatatype.C5 = Application.Current.Resources["TimeCaption"].ToString() + "(3)";
                    myclock._timecaptiondatatype.C6 = Application.Current.Resources["TimeCaption"].ToString() + "(4)";

                }
                else if (T == Application.Current.Resources["TimeFormat"].ToString() + "(10)")
                {

                    if (myclock.hourFormat == HourFormat.Hours12)
                    {
                        if (myclock.ShortYear)
                        {
                            myclock._UTCTimeFormat = "hh:mm:ss tt zz zzz   ddd MMMM dd yy";
                        }
                        else
                        {
                            myclock._UTCTimeFormat = "hh:mm:ss tt zz zzz   dddd MMMM dd yyyy";
                        }
                    }
                    else if (myclock.hourFormat == HourFormat.Hours24)
                    {
                        if (myclock.ShortYear)
                        {
                            myclock._UTCTimeFormat = "HH:mm:ss zz zzz  ddd MMMM dd yy";
                        }
                        else
                        {
                            myclock._UTCTimeFormat = "HH:mm:ss zz zzz  dddd MMMM dd yyyy";
                        }
                    }

                    myclock._timecaptiondatatype.S1Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S2Visible = Visibility.Visible;

                    myclock._timecaptiondatatype.S3Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S4Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S5Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.RecVisible = Visibility.Visible;
                    myclock._timecaptiondatatype.S6Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S7Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S8Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S9Visible = Visibility.Visible;
                    myclock._timecaptiondatatype.S10Visible = Visibility.Visible;

                    myclock._timecaptiondatatype.C1 = Application.Current.Resources["TimeCaption"].ToString() + "(5)";
                    myclock._timecaptiondatatype.C2 = Application.Current.Resources["TimeCaption"].ToString() + "(1)";
                    myclock._timecaptiondatatype.C3 = Application.Current.Resources["TimeCaption"].ToString() + "(6)";
                    myclock._timecaptiondatatype.C4 = Application.Current.Resources["TimeCaption"].ToString() + "(2)";
                    myclock._timecaptiondatatype.C5 = Application.Current.Resources["TimeCaption"].ToString() + "(3)";
                    myclock._timecaptiondatatype.C6 = Application.Current.Resources["TimeCaption"].ToString() + "(4)";

                }
            }
        }

        #endregion

        #region "ShowID dependency property"

        /// <summary>
        /// Default true. Its callback reaches only the floating window; a full-screen window reads
        /// the value once, when it is created.
        /// </summary>
        public bool ShowID
        {
            get { return (bool)GetValue(ShowIDProperty); }
            set { SetValue(ShowIDProperty, value); }
        }

        public static readonly DependencyProperty ShowIDProperty =
            DependencyProperty.Register("ShowID", typeof(bool), typeof(ClockItem), new PropertyMetadata(true, OnShowIDChanged));

        /// <summary>
        /// Only the floating window is told here. This callback does not touch the panel's own name
        /// elements.
        /// </summary>
        static void OnShowIDChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            
            ClockItem myclock = (ClockItem)o;

            myclock.fw.ShowIDName = (bool)e.NewValue;
  
        }


        #endregion


        #region "ShowTimeCaption dependency property"

        public bool ShowTimeCaption
        {
            get { return (bool)GetValue(ShowTimeCaptionProperty); }
            set { SetValue(ShowTimeCaptionProperty, value); }
        }

        public static readonly DependencyProperty ShowTimeCaptionProperty =
            DependencyProperty.Register("ShowTimeCaption", typeof(bool), typeof(ClockItem), new PropertyMetadata(false, OnShowTimeCaptionChanged));

        /// <summary>
        /// Forwards to both the embedded view and the floating window. A full-screen window reads
        /// the value only when it is created, so one already open keeps the setting it started
        /// with.
        /// </summary>
        static void OnShowTimeCaptionChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ClockItem myclock = (ClockItem)o;

            bool showCaption = (bool)e.NewValue;

            myclock.TimeAndCaption.ShowTimeCaption = showCaption;

            myclock.fw.ShowTimeCaption = showCaption;

        
        }


        #endregion

        #region "ShortYear dependency property"

        /// <summary>
        /// Read only by layouts (7) to (10), where it swaps a two-digit year for a four-digit one.
        /// It has no callback, so a change shows at the next DisplayCaptionTime.
        /// </summary>
        public bool ShortYear
        {
            get { return (bool)GetValue(ShortYearProperty); }
            set { SetValue(ShortYearProperty, value); }
        }

        public static readonly DependencyProperty ShortYearProperty =
            DependencyProperty.Register("ShortYear", typeof(bool), typeof(ClockItem), new PropertyMetadata(false));

        #endregion

        #region "hourFormat dependency property"

        /// <summary>
        /// Chooses hh, the 12-hour clock, or HH, the 24-hour clock, in the patterns. It has no
        /// callback, so a change shows at the next DisplayCaptionTime.
        /// </summary>
        public HourFormat hourFormat
        {
            get { return (HourFormat)GetValue(hourFormatProperty); }
            set { SetValue(hourFormatProperty, value); }
        }

        public static readonly DependencyProperty hourFormatProperty =
            DependencyProperty.Register("hourFormat", typeof(HourFormat), typeof(ClockItem), new PropertyMetadata(HourFormat.Hours12));

        #endregion


        #region "PanelColor dependency property"

        public Color PanelColor
        {
            get { return (Color)GetValue(PanelColorProperty); }
            set { SetValue(PanelColorProperty, value); }
        }

        public static readonly DependencyProperty PanelColorProperty =
            DependencyProperty.Register("PanelColor", typeof(Color), typeof(ClockItem), new PropertyMetadata(Colors.Transparent, OnPanelColorChanged));

        /// <summary>
        /// Builds a new brush for the panel border and passes the Color itself to the floating
        /// window. A full-screen window copies the color only when it opens.
        /// </summary>
        static void OnPanelColorChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {

            ClockItem myclock = (ClockItem)o;

            Color C = (Color)e.NewValue;

            myclock.PanelBorder.Background   = new SolidColorBrush(C);

            myclock.fw.PanelColor = C;

        }

        #endregion


        #region "FontColor dependency property"

        public Color FontColor
        {
            get { return (Color)GetValue(FontColorProperty); }
            set { SetValue(FontColorProperty, value); }
        }

        public static readonly DependencyProperty FontColorProperty =
             DependencyProperty.Register("FontColor", typeof(Color), typeof(ClockItem), new PropertyMetadata(Colors.Black, OnFontColorChanged));

        /// <summary>
        /// The two name elements each get their own new SolidColorBrush; the embedded view and the
        /// floating window receive the Color.
        /// </summary>
        static void OnFontColorChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {

            ClockItem myclock = (ClockItem)o;

            Color C = (Color)e.NewValue;

            myclock.IDName.Foreground = new SolidColorBrush(C);
            myclock.IDValue.Foreground = new SolidColorBrush(C);

            myclock.TimeAndCaption.FontColor = C;

            myclock.fw.FontColor = C;

        }

        #endregion

        #region "Fontfamily dependency property"

        public FontFamily Fontfamily
        {
            get { return (FontFamily)GetValue(FontfamilyProperty); }
            set { SetValue(FontfamilyProperty, value); }
        }

        /// <summary>
        /// The default is Arial. WPF does not run a change callback for a default value, so the
        /// elements keep the font their markup gives them until a value is actually set.
        /// </summary>
        public static readonly DependencyProperty FontfamilyProperty =
            DependencyProperty.Register("Fontfamily", typeof(FontFamily), typeof(ClockItem), new PropertyMetadata(new FontFamily("Arial"), OnFontFamilyChanged));

        static void OnFontFamilyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {

            ClockItem myclock = (ClockItem)o;

            FontFamily F = (FontFamily)e.NewValue;

            myclock.IDName.FontFamily = F;
            myclock.IDValue.FontFamily = F;

            myclock.TimeAndCaption.Fontfamily = F;

            myclock.fw.Fontfamily = F;

        }

        #endregion

        #region "SelectStyle dependency property"

        public SelectStyleType SelectStyle
        {
            get { return (SelectStyleType)GetValue( SelectStyleProperty); }
            set { SetValue(SelectStyleProperty, value); }
        }

        public static readonly DependencyProperty SelectStyleProperty =
            DependencyProperty.Register("SelectStyle", typeof(SelectStyleType), typeof(ClockItem), new PropertyMetadata(SelectStyleType.SelectFromTemplate));

        #endregion

        #region "FloatWinLeft dependency property"

        /// <summary>
        /// Gets or sets the FloatWinLeft. This is a dependency property.
        /// </summary>
        public double FloatWinLeft
        {
            get { return (double)GetValue(FloatWinLeftProperty); }
            set { SetValue(FloatWinLeftProperty, value); }
        }

        public static readonly DependencyProperty FloatWinLeftProperty =
            DependencyProperty.Register("FloatWinLeft", typeof(double), typeof(ClockItem), new PropertyMetadata((double)0, OnFloatWinLeftChanged));

        /// <summary>
        /// Moves the floating window. fw_UpdatePosition stores the window's own position here, so
        /// in that case the callback writes back the value the window already has.
        /// </summary>
        static void OnFloatWinLeftChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ClockItem myclock = (ClockItem)o;

            myclock.fw.Left = (double)e.NewValue;

        
        }

        #endregion

        #region "FloatWinTop dependency property"

        /// <summary>
        /// Gets or sets the FloatWinTop. This is a dependency property.
        /// </summary>
        public double FloatWinTop
        {
            get { return (double)GetValue(FloatWinTopProperty); }
            set { SetValue(FloatWinTopProperty, value); }
        }

        public static readonly DependencyProperty FloatWinTopProperty =
            DependencyProperty.Register("FloatWinTop", typeof(double), typeof(ClockItem), new PropertyMetadata((double)0, OnFloatWinTopChanged));

        /// <summary>
        /// Same round trip as FloatWinLeft, for the vertical position.
        /// </summary>
        static void OnFloatWinTopChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ClockItem myclock = (ClockItem)o;

            myclock.fw.Top = (double)e.NewValue;
        }

        #endregion
        #region "FloatWinWidth dependency property"

        /// <summary>
        /// Gets or sets the FloatWinWidth. This is a dependency property.
        /// </summary>
        public double FloatWinWidth
        {
            get { return (double)GetValue(FloatWinWidthProperty); }
            set { SetValue(FloatWinWidthProperty, value); }
        }

        /// <summary>
        /// The default of 285, and the 91 for height, match the size IniFloatWin gives the window
        /// directly, since a default value never reaches the callback.
        /// </summary>
        public static readonly DependencyProperty FloatWinWidthProperty =
            DependencyProperty.Register("FloatWinWidth", typeof(double), typeof(ClockItem), new PropertyMetadata((double)285, OnFloatWinWidthChanged));

        static void OnFloatWinWidthChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ClockItem myclock = (ClockItem)o;

            myclock.fw.Width = (double)e.NewValue;
        }

        #endregion
        #region "FloatWinHeight dependency property"

        /// <summary>
        /// Gets or sets the FloatWinHeight. This is a dependency property.
        /// </summary>
        public double FloatWinHeight
        {
            get { return (double)GetValue(FloatWinHeightProperty); }
            set { SetValue(FloatWinHeightProperty, value); }
        }

        public static readonly DependencyProperty FloatWinHeightProperty =
            DependencyProperty.Register("FloatWinHeight", typeof(double), typeof(ClockItem), new PropertyMetadata((double)91, OnFloatWinHeightChanged));

        static void OnFloatWinHeightChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ClockItem myclock = (ClockItem)o;

            myclock.fw.Height = (double)e.NewValue;
        }

        #endregion


        #region "FloatWinOpacity dependency property"

        /// <summary>
        /// Gets or sets the FloatWinOpacity. This is a dependency property.
        /// </summary>
        public double FloatWinOpacity
        {
            get { return (double)GetValue(FloatWinOpacityProperty); }
            set { SetValue(FloatWinOpacityProperty, value); }
        }

        public static readonly DependencyProperty FloatWinOpacityProperty =
            DependencyProperty.Register("FloatWinOpacity", typeof(double), typeof(ClockItem), new PropertyMetadata(10.0, OnFloatWinOpacityUpdated));

        /// <summary>
        /// Stored on a 0 to 10 scale, while Window.Opacity runs from 0 to 1: the default 10 means
        /// fully opaque, and 7 sets fw.Opacity to 0.7. fw_OpacityChanged multiplies by 10 to
        /// convert back. The window also receives the unscaled value through UpdateOpacity.
        /// </summary>
        static void OnFloatWinOpacityUpdated(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ClockItem myclock = (ClockItem)o;

            double NewValue = (double)e.NewValue;

            myclock.fw.Opacity = NewValue / 10;
            myclock.fw.UpdateOpacity(NewValue);
        }

        #endregion

        #region "FloatWinStayOnTop dependency property"

        public bool FloatWinStayOnTop
        {
            get { return (bool)GetValue(FloatWinStayOnTopProperty); }
            set { SetValue(FloatWinStayOnTopProperty, value); }
        }

        public static readonly DependencyProperty FloatWinStayOnTopProperty =
            DependencyProperty.Register("FloatWinStayOnTop", typeof(bool), typeof(ClockItem), new PropertyMetadata(true, null, OnFloatWinStayOnTopChanged));

        /// <summary>
        /// Registered as a coerce callback, not a change callback. It runs when a value is set,
        /// copies it onto the floating window's Topmost and FloatWinTopmost, and returns it
        /// unchanged. The default true is matched by IniFloatWin setting fw.Topmost itself.
        /// </summary>
        static object OnFloatWinStayOnTopChanged(DependencyObject o, object value)
        {

            ClockItem myclock = (ClockItem)o;

            bool NewValue = (bool)value;

            myclock.fw.Topmost = NewValue;

            myclock.fw.FloatWinTopmost = NewValue;

            return NewValue;

        }

        #endregion

        #region "EditClick dependency property"

        public bool EditClick
        {
            get { return (bool)GetValue(EditClickProperty); }
            set { SetValue(EditClickProperty, value); }
        }

        public static readonly DependencyProperty EditClickProperty =
            DependencyProperty.Register("EditClick", typeof(bool), typeof(ClockItem), new PropertyMetadata(false, null, OnEditClickChanged));

        /// <summary>
        /// Also a coerce callback, used for its side effect. Setting true replays a click on
        /// btEdit, which opens a new setup window. The value is returned unchanged, so it stays
        /// true until something sets it false.
        /// </summary>
        static object OnEditClickChanged(DependencyObject o, object value)
        {

            ClockItem myclock = (ClockItem)o;

            bool NewValue = (bool)value;

            if (NewValue)
            {
                myclock.btEdit.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
            }

            return NewValue;

        }

        #endregion


        #endregion

        #region "Allow accessing to float timer Win properties"

        #region "CloseFloatWin property"

        /// <summary>
        /// Backing field for CloseFloatWin; it starts true, before the floating window is first
        /// shown. btLanuch_Click writes this field directly, not the property, because the
        /// property's false branch clicks the launch button again.
        /// </summary>
        bool _closefloatwin = true;

        /// <summary>
        /// Setting true flags the floating window closed and restores the launch label. Setting
        /// false replays a launch click, and that handler acts on the current label: with the
        /// FloatWin label it shows the window, and with the CloseFloatWin label it flags it closed
        /// instead.
        /// </summary>
        public bool CloseFloatWin
        {
            get { return _closefloatwin; }
            set
            {
                _closefloatwin = value;

                if (_closefloatwin)
                {
                    // Written only when the flag is not already set, so the floating window's
                    // setter does not run again with the same value.
                    if (!fw.CloseFloatWin)
                    {
                        fw.CloseFloatWin = true;
                    }
                    // Label goes back to FloatWin, so the next launch click opens the window
                    // again.
                    btLanuch.Content = Application.Current.Resources["FloatWin"].ToString();
                }
                else
                {
                    fw.CloseFloatWin = false;
                    btLanuch.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));

                }
            }
        }

        #endregion


        #endregion


        #region "events setting"

        #region "TimerDeleted event"

        /// <summary>
        /// Bubbling routed event that carries this clock and its _name in DeleteClocksEventArgs.
        /// Both the panel's delete button and the floating window raise it.
        /// </summary>
        public event EventHandler<DeleteClocksEventArgs> TimerDeleted
        {
            add { AddHandler(TimerDeletedEvent, value); }
            remove { RemoveHandler(TimerDeletedEvent, value); }
        }

        public static readonly RoutedEvent TimerDeletedEvent = EventManager.RegisterRoutedEvent("TimerDeleted", RoutingStrategy.Bubble, typeof(EventHandler<DeleteClocksEventArgs>), typeof(ClockItem));


        #endregion

        #region "TimerCopy event"

        /// <summary>
        /// Raised by btCopy_Click with no data beyond the event source, which RaiseEvent sets to
        /// this clock; a handler finds the clock to copy through that source.
        /// </summary>
        public event RoutedEventHandler TimerCopy
        {
            add { AddHandler(TimerCopyEvent, value); }
            remove { RemoveHandler(TimerCopyEvent, value); }
        }

        public static readonly RoutedEvent TimerCopyEvent = EventManager.RegisterRoutedEvent("TimerCopy", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ClockItem));


        #endregion

        #region "AddAlarmClock event"

        /// <summary>
        /// This event and the other Add, PowerPoint, shutdown, options and help events carry no
        /// data. The floating window's actions raise them through this panel, so an ancestor
        /// element can handle them in one place.
        /// </summary>
        public event RoutedEventHandler AddAlarmClock
        {
            add { AddHandler(AddAlarmClockEvent, value); }
            remove { RemoveHandler(AddAlarmClockEvent, value); }
        }

        public static readonly RoutedEvent AddAlarmClockEvent = EventManager.RegisterRoutedEvent("AddAlarmClock", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ClockItem));


        #endregion

        #region "AddClock event"

        public event RoutedEventHandler AddClock
        {
            add { AddHandler(AddClockEvent, value); }
            remove { RemoveHandler(AddClockEvent, value); }
        }

        public static readonly RoutedEvent AddClockEvent = EventManager.RegisterRoutedEvent("AddClock", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ClockItem));


        #endregion

        #region "AddCountdownTimer event"

        public event RoutedEventHandler AddCountdownTimer
        {
            add { AddHandler(AddCountdownTimerEvent, value); }
            remove { RemoveHandler(AddCountdownTimerEvent, value); }
        }

        public static readonly RoutedEvent AddCountdownTimerEvent = EventManager.RegisterRoutedEvent("AddCountdownTimer", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ClockItem));


        #endregion

        #region "AddStopwatch event"

        public event RoutedEventHandler AddStopwatch
        {
            add { AddHandler(AddStopwatchEvent, value); }
            remove { RemoveHandler(AddStopwatchEvent, value); }
        }

        public static readonly RoutedEvent AddStopwatchEvent = EventManager.RegisterRoutedEvent("AddStopwatch", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ClockItem));


        #endregion

        #region "AddReminder event"

        public event RoutedEventHandler AddReminder
        {
            add { AddHandler(AddReminderEvent, value); }
            remove { RemoveHandler(AddReminderEvent, value); }
        }

        public static readonly RoutedEvent AddReminderEvent = EventManager.RegisterRoutedEvent("AddReminder", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ClockItem));


        #endregion

        #region "AddSticker event"

        public event RoutedEventHandler AddSticker
        {
            add { AddHandler(AddStickerEvent, value); }
            remove { RemoveHandler(AddStickerEvent, value); }
        }

        public static readonly RoutedEvent AddStickerEvent = EventManager.RegisterRoutedEvent("AddSticker", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ClockItem));


        #endregion

        #region "PowerpointCountdown event"

        public event RoutedEventHandler PowerpointCountdown
        {
            add { AddHandler(PowerpointCountdownEvent, value); }
            remove { RemoveHandler(PowerpointCountdownEvent, value); }
        }

        public static readonly RoutedEvent PowerpointCountdownEvent = EventManager.RegisterRoutedEvent("PowerpointCountdown", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ClockItem));


        #endregion


        #region "ShutdownPC event"

        public event RoutedEventHandler ShutdownPC
        {
            add { AddHandler(ShutdownPCEvent, value); }
            remove { RemoveHandler(ShutdownPCEvent, value); }
        }

        public static readonly RoutedEvent ShutdownPCEvent = EventManager.RegisterRoutedEvent("ShutdownPC", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ClockItem));


        #endregion
  
        #region "OptionsClick event"

        public event RoutedEventHandler OptionsClick
        {
            add { AddHandler(OptionsClickEvent, value); }
            remove { RemoveHandler(OptionsClickEvent, value); }
        }

        public static readonly RoutedEvent OptionsClickEvent = EventManager.RegisterRoutedEvent("OptionsClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ClockItem));


        #endregion

        #region "HelpClick event"

        public event RoutedEventHandler HelpClick
        {
            add { AddHandler(HelpClickEvent, value); }
            remove { RemoveHandler(HelpClickEvent, value); }
        }

        public static readonly RoutedEvent HelpClickEvent = EventManager.RegisterRoutedEvent("HelpClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ClockItem));


        #endregion


        #endregion

        /// <summary>
        /// Order matters. InitializeComponent creates the named elements; IniFloatWin creates the
        /// caption data and fw, which DisplayCaptionTime writes to; and the final replayed click
        /// moves the Idle state to Start, so the clock runs from construction. The first display
        /// uses DateTime.Now whatever the zone setting, and TimeFormat is still empty then, so that
        /// call only hands the data over. The first tick, a second later, applies the zone.
        /// </summary>
        public ClockItem()
        {
    
            InitializeComponent();

            IniFloatWin();

            DisplayCaptionTime(System.DateTime.Now);

            // Set after the first display and before the replayed click, because that click starts
            // the timer only from Idle.
            _timeStartPause = TimeStartPause.Idle;

            //=== Instantiate the timer ===
            timer = new System.Windows.Threading.DispatcherTimer();

            //=== Set an interval for 1 second ===
            timer.Interval = TimeSpan.FromMilliseconds(1000);

            // Runs on the UI thread, so it can write to the views directly. While the state is
            // Pause or Idle it does nothing.
            timer.Tick += (s, e) =>
            {

                if (_timeStartPause == TimeStartPause.Start)
                {

                    // Each case below replaces this value. If timeZoneType held none of the three
                    // values, DateTime's minimum value would be displayed.
                    DateTime currentTime = new System.DateTime();

                    switch (this.timeZoneType)
                    {
                        case TimeZoneType.UseSystemTimeZone:
                            currentTime = DateTime.Now;
                            break;
                        case TimeZoneType.UseDefinedTimeZone:
                            // The zone is resolved by its Id on every tick, so a change of
                            // DefinedTimeZone takes effect on the next second.
                            currentTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, System.TimeZoneInfo.FindSystemTimeZoneById(this.DefinedTimeZone.Id));
                            break;
                        case TimeZoneType.UseDefinedTimeOffset:
                            // The offset is in hours relative to local time, not UTC. For
                            // example, 2 shows the local time plus 2 h, and -5 shows it 5 h
                            // earlier.
                            currentTime = DateTime.Now.AddHours(this.DefinedTimeOffSet);
                            break;
                    }

                    DisplayCaptionTime(currentTime);

                    // Only the newest full-screen window is refreshed, and only while it is open.
                    if (FullScreenWinIsOpen)
                    {
                        fsw.TimeDataType = _timecaptiondatatype;
                    }
                }
            };

            // Left disabled here; the replayed click below starts it.
            timer.IsEnabled = false;

            btStartPause.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));

        }

        /// <summary>
        /// Creates the caption data and the floating window, gives the window the same size the
        /// FloatWin size properties default to, copies the current colors and name, and subscribes
        /// its actions. Each handler either replays a click on a panel button or raises a routed
        /// event from this panel.
        /// </summary>
        void IniFloatWin()
        {


            _timecaptiondatatype = new Cute_Timer.Code.TimeCaptionDataType();

            // No layout in this control makes S11 or S12 visible again.
            _timecaptiondatatype.S11Visible = Visibility.Collapsed;
            _timecaptiondatatype.S12Visible = Visibility.Collapsed;

            fw = new TimeCaptionFloatWin();

            fw.FloatWinClockType = ClockType.Clock;

            fw.Width = 285;
            fw.Height = 91;
            fw.PanelColor = this.PanelColor;
            fw.FontColor = this.FontColor;

            fw.TimerName = this.ClockName;

            fw.CloseFloatWin = false;
            // Matches FloatWinStayOnTop's default, which its coerce callback never applies by
            // itself. The window is created but not shown; btLanuch_Click shows it.
            fw.Topmost = true;

            fw.StartPauseClick += new Action(fw_StartPauseClick);

            fw.StopClick += new Action(fw_StopClick);
            fw.FullScreenClick += new Action(fw_FullScreenClick);
            fw.EditClick += new Action(fw_EditClick);
            fw.HideClick += new Action(fw_HideClick);

            fw.UpdatePosition += new Action(fw_UpdatePosition);
            fw.OpacityChanged += new Action(fw_OpacityChanged);
            fw.TopMostChanged += new Action(fw_TopMostChanged);
            fw.DeleteClick += new Action(fw_DeleteClick);
            fw.UpdateSize += new Action(fw_UpdateSize);
            fw.AdAlarmClick += new Action(fw_AdAlarmClick);
            fw.AdClockClick += new Action(fw_AdClockClick);
            fw.AdCountdownTimerClick += new Action(fw_AdCountdownTimerClick);
            fw.AdStopwatchClick += new Action(fw_AdStopwatchClick);
            fw.AdReminderClick += new Action(fw_AdReminderClick);
            fw.AdStickerClick += new Action(fw_AdStickerClick);
            fw.AdPowerPointClick += new Action(fw_AdPowerPointClick);
            fw.AdShutdownPCClick += new Action(fw_AdShutdownPCClick);
            fw.AdOptionsClick += new Action(fw_AdOptionsClick);
            fw.AdHelpClick += new Action(fw_AdHelpClick);


        }


        /// <summary>
        /// Opens a new, non-modal setup window on each click and passes it this clock to edit, so
        /// several can be open at once. When a setup is saved, ClockSetupWin_ClockSetupSaved
        /// restarts a paused or idle clock.
        /// </summary>
        private void btEdit_Click(object sender, RoutedEventArgs e)
        {
            ClockSetupWin ClockSetupWin = new ClockSetupWin(this);

            ClockSetupWin.ClockSetupSaved += new Action(ClockSetupWin_ClockSetupSaved);

            ClockSetupWin.Topmost = true;

            ClockSetupWin.Show();
        }

        /// <summary>
        /// Three-way toggle on _timeStartPause. The floating window is given the action its button
        /// should offer next: when the clock starts, fw.StartPause becomes Pause, and when it
        /// pauses, Start. Public; the constructor, the floating window and the setup window also
        /// reach it through replayed clicks.
        /// </summary>
        public void btStartPause_Click(object sender, RoutedEventArgs e)
        {

            if (_timeStartPause == TimeStartPause.Idle)
            {
                _timeStartPause = TimeStartPause.Start;

                btStartPause.Content = Application.Current.Resources["Pause"].ToString();
                fw.StartPause = TimeStartPause.Pause;

                // Idle is the only state in which the timer was disabled, so it is re-enabled
                // here; resuming from Pause needs only Start.
                timer.IsEnabled = true;
                timer.Start();
            }
            else if (_timeStartPause == TimeStartPause.Start)
            {
                _timeStartPause = TimeStartPause.Pause;

                // The label comes from the Start resource here, while btStop_Click uses Start1 and
                // resuming uses Pause1, so the text can differ with how the state was reached.
                btStartPause.Content = Application.Current.Resources["Start"].ToString();
                fw.StartPause = TimeStartPause.Start;
                timer.Stop();
           
            
            }
            else if (_timeStartPause == TimeStartPause.Pause)
            {
                _timeStartPause = TimeStartPause.Start;

                btStartPause.Content = Application.Current.Resources["Pause1"].ToString();
                fw.StartPause = TimeStartPause.Pause;
                timer.Start();
            }
        }


        /// <summary>
        /// Returns to Idle rather than Pause, so the next start click takes the Idle branch, which
        /// enables the timer again. The views keep the last time shown.
        /// </summary>
        private void btStop_Click(object sender, RoutedEventArgs e)
        {
            fw.StartPause = TimeStartPause.Start;

            _timeStartPause = TimeStartPause.Idle;

            btStartPause.Content = Application.Current.Resources["Start1"].ToString();

            timer.IsEnabled = false;

            timer.Stop();            

        }

        /// <summary>
        /// Each click builds a new window, and fsw then points at it. Name, font, colors and
        /// visibility settings are copied only here, so later changes to them do not reach a window
        /// that is already open.
        /// </summary>
        private void btFullScreen_Click(object sender, RoutedEventArgs e)
        {



            // The full-screen window starts with the data the panel shows. The timer refreshes it
            // on each tick while the clock is running.
            fsw = new CaptionFullScreenWin();

            fsw.FullScreenClockType = ClockType.Clock;

            fsw.FullScreenClockName = this.ClockName;

            fsw.ClockNameFontFamily = this.Fontfamily;

            fsw.ShowName = this.ShowID;
            fsw.ShowTimeCaption = this.ShowTimeCaption;

            fsw.Closed += new EventHandler(fsw_Closed);

            // A plain clock shows no alarm: the alarm display is off and its text empty.
            fsw.DisplayAlarm = false;

            fsw.BgColor = this.PanelColor;
            fsw.FontColor = this.FontColor;

            fsw.AlarmClockText = "";

            fsw.TimeDataType = _timecaptiondatatype;

            fsw.Topmost = true;

            fsw.Show();

            // Set after Show; the tick handler writes to fsw only once this is true.
            FullScreenWinIsOpen = true;

        }

        /// <summary>
        /// Toggles on the button's current label by comparing it with the FloatWin and
        /// CloseFloatWin resource texts; a label that matches neither does nothing. Opening shows
        /// fw, while closing only sets fw.CloseFloatWin.
        /// </summary>
        private void btLanuch_Click(object sender, RoutedEventArgs e)
        {

            if ((string)btLanuch.Content == Application.Current.Resources["FloatWin"].ToString())
            {

                btLanuch.Content = Application.Current.Resources["CloseFloatWin"].ToString();

                // The field, not the CloseFloatWin property. The property's false branch replays
                // this click, which would now see the CloseFloatWin label and flag the window
                // closed again.
                _closefloatwin = false;

                fw.CloseFloatWin = false;

                fw.Show();

            }
            else if ((string)btLanuch.Content == Application.Current.Resources["CloseFloatWin"].ToString())
            {
                btLanuch.Content = Application.Current.Resources["FloatWin"].ToString();

                _closefloatwin = true;

                fw.CloseFloatWin = true;
            }

        }


        /// <summary>
        /// Picks the pattern from TimeFormat, hourFormat and ShortYear, formats dt with it, copies
        /// fixed character ranges of the result into T1 to T6, and then gives the caption data to
        /// the embedded view and the floating window. For example, HH:mm:ss at 14:05:09 gives
        /// 14:05:09, where Substring(0, 2) is 14 and Substring(3, 2) is 05.
        /// </summary>
        void DisplayCaptionTime(DateTime dt)
        {
            string S = string.Empty;

            if (!string.IsNullOrEmpty(this.TimeFormat))
            {
                // Every call picks the pattern again, replacing the one OnTimeFormatChanged chose,
                // so the patterns here decide what the views show.
                if ((this.TimeFormat == Application.Current.Resources["TimeFormat"].ToString() + "(1)"))
                {

                    // Layout (1) uses hh here without an AM/PM marker, so at 14:05:09 the text is
                    // 02:05:09, T4 is 02 and T5 is 05.
                    if (this.hourFormat == HourFormat.Hours12)
                    {
                        _UTCTimeFormat = "hh:mm:ss";
                    }
                    else if (this.hourFormat == HourFormat.Hours24)
                    {
                        _UTCTimeFormat = "HH:mm:ss";
                    }

                    // The slices rely on hh, HH, mm and ss always producing exactly two digits,
                    // which keeps the offsets 0, 3 and 6 fixed.
                    S = dt.ToString(_UTCTimeFormat);

                    _timecaptiondatatype.T4 = S.Substring(0, 2);
                    _timecaptiondatatype.T5 = S.Substring(3, 2);

                }
                else if (this.TimeFormat == Application.Current.Resources["TimeFormat"].ToString() + "(2)")
                {

                    // zz adds the UTC offset after a space, but the slices stay inside the time:
                    // at 14:05:09, T4 is 14, T5 is 05 and T6 is 09.
                    if (this.hourFormat == HourFormat.Hours12)
                    {
                        _UTCTimeFormat = "hh:mm:ss zz";
                    }
                    else if (this.hourFormat == HourFormat.Hours24)
                    {
                        _UTCTimeFormat = "HH:mm:ss zz";
                    }

                    S = dt.ToString(_UTCTimeFormat);

                    _timecaptiondatatype.T4 = S.Substring(0, 2);
                    _timecaptiondatatype.T5 = S.Substring(3, 2);
                    _timecaptiondatatype.T6 = S.Substring(6, 2);

                }
                else if (this.TimeFormat == Application.Current.Resources["TimeFormat"].ToString() + "(3)")
                {

                    // In the 12-hour form, 14:05:09 formats as 02:05:09 PM in an English culture,
                    // so T2 to T5 hold 02, 05, 09 and PM.
                    if (this.hourFormat == HourFormat.Hours12)
                    {
                        _UTCTimeFormat = "hh:mm:ss tt Date: dd/MM/yy";
                    }
                    else if (this.hourFormat == HourFormat.Hours24)
                    {
                        _UTCTimeFormat = "HH:mm:ss Date: dd/MM/yy";
                    }

                    S = dt.ToString(_UTCTimeFormat);

                    _timecaptiondatatype.T2 = S.Substring(0, 2);
                    _timecaptiondatatype.T3 = S.Substring(3, 2);
                    _timecaptiondatatype.T4 = S.Substring(6, 2);
                    _timecaptiondatatype.T5 = S.Substring(9, 2);
                }
                else if (this.TimeFormat == Application.Current.Resources["TimeFormat"].ToString() + "(4)")
                {

                    // Same four slices as layout (3).
                    if (this.hourFormat == HourFormat.Hours12)
                    {
                        _UTCTimeFormat = "hh:mm:ss tt  zz  ddd dd/MM/yy";
                    }
                    else if (this.hourFormat == HourFormat.Hours24)
                    {
                        _UTCTimeFormat = "HH:mm:ss zz  ddd dd/MM/yy";
                    }
                    S = dt.ToString(_UTCTimeFormat);

                    _timecaptiondatatype.T2 = S.Substring(0, 2);
                    _timecaptiondatatype.T3 = S.Substring(3, 2);
                    _timecaptiondatatype.T4 = S.Substring(6, 2);
                    _timecaptiondatatype.T5 = S.Substring(9, 2);

                }
                else if (this.TimeFormat == Application.Current.Resources["TimeFormat"].ToString() + "(5)")
                {

                    // Adds a fifth two-character slice, at offset 12, into T6.
                    if (this.hourFormat == HourFormat.Hours12)
                    {
                        _UTCTimeFormat = "hh:mm:ss tt zz  ddd dd MMMM yyyy";
                    }
                    else if (this.hourFormat == HourFormat.Hours24)
                    {
                        _UTCTimeFormat = "HH:mm:ss zz  ddd dd MMMM yyyy";
                    }
                    S = dt.ToString(_UTCTimeFormat);

                    _timecaptiondatatype.T2 = S.Substring(0, 2);
                    _timecaptiondatatype.T3 = S.Substring(3, 2);
                    _timecaptiondatatype.T4 = S.Substring(6, 2);
                    _timecaptiondatatype.T5 = S.Substring(9, 2);
                    _timecaptiondatatype.T6 = S.Substring(12, 2);

                }
                else if (this.TimeFormat == Application.Current.Resources["TimeFormat"].ToString() + "(6)")
                {

                    if (this.hourFormat == HourFormat.Hours12)
                    {
                        _UTCTimeFormat = "hh:mm:ss tt  zz   zzz   dddd dd/MM/yyyy";
                    }
                    else if (this.hourFormat == HourFormat.Hours24)
                    {
                        _UTCTimeFormat = "HH:mm:ss zz   zzz   dddd dd/MM/yyyy";
                    }
                    S = dt.ToString(_UTCTimeFormat);

                    _timecaptiondatatype.T2 = S.Substring(0, 2);
                    _timecaptiondatatype.T3 = S.Substring(3, 2);
                    _timecaptiondatatype.T4 = S.Substring(6, 2);
                    _timecaptiondatatype.T5 = S.Substring(9, 2);
                    _timecaptiondatatype.T6 = S.Substring(12, 2);

                }
                else if (this.TimeFormat == Application.Current.Resources["TimeFormat"].ToString() + "(7)")
                {

                    // From (7) on the slices depend on ShortYear as well. The short-year forms
                    // take two characters at 0, 3, 6, 9 and 12 into T1 to T5, while the long-year
                    // forms take four characters at 6 into T3 and move the later slices to 11 and
                    // 14.
                    if (this.hourFormat == HourFormat.Hours12)
                    {
                        if (this.ShortYear)
                        {
                            _UTCTimeFormat = "hh:mm:ss tt zz zzz    ddd dd/MM/yy";
                            S = dt.ToString(_UTCTimeFormat);

                            _timecaptiondatatype.T1 = S.Substring(0, 2);
                            _timecaptiondatatype.T2 = S.Substring(3, 2);
                            _timecaptiondatatype.T3 = S.Substring(6, 2);
                            _timecaptiondatatype.T4 = S.Substring(9, 2);
                            _timecaptiondatatype.T5 = S.Substring(12, 2);
                        }
                        else
                        {
                            _UTCTimeFormat = "hh:mm:ss tt  zz   zzz   dddd dd/MM/yyyy";
                            S = dt.ToString(_UTCTimeFormat);

                            _timecaptiondatatype.T1 = S.Substring(0, 2);
                            _timecaptiondatatype.T2 = S.Substring(3, 2);
                            _timecaptiondatatype.T3 = S.Substring(6, 4);
                            _timecaptiondatatype.T4 = S.Substring(11, 2);
                            _timecaptiondatatype.T5 = S.Substring(14, 2);
                        }
                    }
                    else if (this.hourFormat == HourFormat.Hours24)
                    {
                        if (this.ShortYear)
                        {
                            _UTCTimeFormat = "HH:mm:ss zz   zzz    ddd dd/MM/yy";
                            S = dt.ToString(_UTCTimeFormat);

                            _timecaptiondatatype.T1 = S.Substring(0, 2);
                            _timecaptiondatatype.T2 = S.Substring(3, 2);
                            _timecaptiondatatype.T3 = S.Substring(6, 2);
                            _timecaptiondatatype.T4 = S.Substring(9, 2);
                            _timecaptiondatatype.T5 = S.Substring(12, 2);
                        }
                        else
                        {
                            _UTCTimeFormat = "HH:mm:ss zz   zzz   dddd dd/MM/yyyy";
                            S = dt.ToString(_UTCTimeFormat);

                            _timecaptiondatatype.T1 = S.Substring(0, 2);
                            _timecaptiondatatype.T2 = S.Substring(3, 2);
                            _timecaptiondatatype.T3 = S.Substring(6, 4);
                            _timecaptiondatatype.T4 = S.Substring(11, 2);
                            _timecaptiondatatype.T5 = S.Substring(14, 2);
                        }
                    }

                }
                else if (this.TimeFormat == Application.Current.Resources["TimeFormat"].ToString() + "(8)")
                {

                    // Uses the same slice positions as layout (7); only the patterns differ.
                    if (this.hourFormat == HourFormat.Hours12)
                    {
                        if (this.ShortYear)
                        {
                            _UTCTimeFormat = "hh:mm:ss tt  zz   zzz   dddd dd/MM/yy";
                            S = dt.ToString(_UTCTimeFormat);

                            _timecaptiondatatype.T1 = S.Substring(0, 2);
                            _timecaptiondatatype.T2 = S.Substring(3, 2);
                            _timecaptiondatatype.T3 = S.Substring(6, 2);
                            _timecaptiondatatype.T4 = S.Substring(9, 2);
                            _timecaptiondatatype.T5 = S.Substring(12, 2);
                        }
                        else
                        {
                            _UTCTimeFormat = "hh:mm:ss tt  zz   zzz   dddd dd/MM/yyyy";
                            S = dt.ToString(_UTCTimeFormat);

                            _timecaptiondatatype.T1 = S.Substring(0, 2);
                            _timecaptiondatatype.T2 = S.Substring(3, 2);
                            _timecaptiondatatype.T3 = S.Substring(6, 4);
                            _timecaptiondatatype.T4 = S.Substring(11, 2);
                            _timecaptiondatatype.T5 = S.Substring(14, 2);
                        }
                    }
                    else if (this.hourFormat == HourFormat.Hours24)
                    {
                        if (this.ShortYear)
                        {
                            _UTCTimeFormat = "HH:mm:ss zz   zzz   dddd dd/MM/yy";
                            S = dt.ToString(_UTCTimeFormat);

                            _timecaptiondatatype.T1 = S.Substring(0, 2);
                            _timecaptiondatatype.T2 = S.Substring(3, 2);
                            _timecaptiondatatype.T3 = S.Substring(6, 2);
                            _timecaptiondatatype.T4 = S.Substring(9, 2);
                            _timecaptiondatatype.T5 = S.Substring(12, 2);
                        }
                        else
                        {
                            _UTCTimeFormat = "HH:mm:ss zz   zzz   dddd dd/MM/yyyy";
                            S = dt.ToString(_UTCTimeFormat);

                            _timecaptiondatatype.T1 = S.Substring(0, 2);
                            _timecaptiondatatype.T2 = S.Substring(3, 2);
                            _timecaptiondatatype.T3 = S.Substring(6, 4);
                            _timecaptiondatatype.T4 = S.Substring(11, 2);
                            _timecaptiondatatype.T5 = S.Substring(14, 2);
                        }
                    }

                }
                else if (this.TimeFormat == Application.Current.Resources["TimeFormat"].ToString() + "(9)")
                {

                    // Adds T6, read at offset 15 in the short-year forms and at 17 in the
                    // long-year ones.
                    if (this.hourFormat == HourFormat.Hours12)
                    {
                        if (this.ShortYear)
                        {
                            _UTCTimeFormat = "hh:mm:ss tt zz zzz   ddd dd MMMM yy";
                            S = dt.ToString(_UTCTimeFormat);

                            _timecaptiondatatype.T1 = S.Substring(0, 2);
                            _timecaptiondatatype.T2 = S.Substring(3, 2);
                            _timecaptiondatatype.T3 = S.Substring(6, 2);
                            _timecaptiondatatype.T4 = S.Substring(9, 2);
                            _timecaptiondatatype.T5 = S.Substring(12, 2);
                            _timecaptiondatatype.T6 = S.Substring(15, 2);
                        }
                        else
                        {
                            _UTCTimeFormat = "hh:mm:ss tt zz zzz   dddd dd MMMM yyyy";
                            S = dt.ToString(_UTCTimeFormat);

                            _timecaptiondatatype.T1 = S.Substring(0, 2);
                            _timecaptiondatatype.T2 = S.Substring(3, 2);
                            _timecaptiondatatype.T3 = S.Substring(6, 4);
                            _timecaptiondatatype.T4 = S.Substring(11, 2);
                            _timecaptiondatatype.T5 = S.Substring(14, 2);
                            _timecaptiondatatype.T6 = S.Substring(17, 2);
                        }
                    }
                    else if (this.hourFormat == HourFormat.Hours24)
                    {
                        if (this.ShortYear)
                        {
                            _UTCTimeFormat = "HH:mm:ss zz zzz   ddd dd MMMM yy";
                            S = dt.ToString(_UTCTimeFormat);

                            _timecaptiondatatype.T1 = S.Substring(0, 2);
                            _timecaptiondatatype.T2 = S.Substring(3, 2);
                            _timecaptiondatatype.T3 = S.Substring(6, 2);
                            _timecaptiondatatype.T4 = S.Substring(9, 2);
                            _timecaptiondatatype.T5 = S.Substring(12, 2);
                            _timecaptiondatatype.T6 = S.Substring(15, 2);
                        }
                        else
                        {
                            _UTCTimeFormat = "HH:mm:ss zz zzz   dddd dd MMMM yyyy";
                            S = dt.ToString(_UTCTimeFormat);

                            _timecaptiondatatype.T1 = S.Substring(0, 2);
                            _timecaptiondatatype.T2 = S.Substring(3, 2);
                            _timecaptiondatatype.T3 = S.Substring(6, 4);
                            _timecaptiondatatype.T4 = S.Substring(11, 2);
                            _timecaptiondatatype.T5 = S.Substring(14, 2);
                            _timecaptiondatatype.T6 = S.Substring(17, 2);
                        }
                    }
                }
                else if (this.TimeFormat == Application.Current.Resources["TimeFormat"].ToString() + "(10)")
                {

                    // Same slice positions as layout (9); these patterns put the month name before
                    // the day.
                    if (this.hourFormat == HourFormat.Hours12)
                    {
                        if (this.ShortYear)
                        {
                            _UTCTimeFormat = "hh:mm:ss tt  zz   zzz   dddd MMMM dd yy";
                            S = dt.ToString(_UTCTimeFormat);

                            _timecaptiondatatype.T1 = S.Substring(0, 2);
                            _timecaptiondatatype.T2 = S.Substring(3, 2);
                            _timecaptiondatatype.T3 = S.Substring(6, 2);
                            _timecaptiondatatype.T4 = S.Substring(9, 2);
                            _timecaptiondatatype.T5 = S.Substring(12, 2);
                            _timecaptiondatatype.T6 = S.Substring(15, 2);
                        }
                        else
                        {
                            _UTCTimeFormat = "hh:mm:ss tt  zz   zzz   dddd MMMM dd yyyy";
                            S = dt.ToString(_UTCTimeFormat);

                            _timecaptiondatatype.T1 = S.Substring(0, 2);
                            _timecaptiondatatype.T2 = S.Substring(3, 2);
                            _timecaptiondatatype.T3 = S.Substring(6, 4);
                            _timecaptiondatatype.T4 = S.Substring(11, 2);
                            _timecaptiondatatype.T5 = S.Substring(14, 2);
                            _timecaptiondatatype.T6 = S.Substring(17, 2);
                        }
                    }
                    else if (this.hourFormat == HourFormat.Hours24)
                    {
                        if (this.ShortYear)
                        {
                            _UTCTimeFormat = "HH:mm:ss zz   zzz   dddd MMMM dd yy";
                            S = dt.ToString(_UTCTimeFormat);

                            _timecaptiondatatype.T1 = S.Substring(0, 2);
                            _timecaptiondatatype.T2 = S.Substring(3, 2);
                            _timecaptiondatatype.T3 = S.Substring(6, 2);
                            _timecaptiondatatype.T4 = S.Substring(9, 2);
                            _timecaptiondatatype.T5 = S.Substring(12, 2);
                            _timecaptiondatatype.T6 = S.Substring(15, 2);
                        }
                        else
                        {
                            _UTCTimeFormat = "HH:mm:ss zz   zzz   dddd MMMM dd yyyy";
                            S = dt.ToString(_UTCTimeFormat);

                            _timecaptiondatatype.T1 = S.Substring(0, 2);
                            _timecaptiondatatype.T2 = S.Substring(3, 2);
                            _timecaptiondatatype.T3 = S.Substring(6, 4);
                            _timecaptiondatatype.T4 = S.Substring(11, 2);
                            _timecaptiondatatype.T5 = S.Substring(14, 2);
                            _timecaptiondatatype.T6 = S.Substring(17, 2);
                        }
                    }
                }

            }

            // Runs on every call, even when no branch matched and T1 to T6 kept their earlier
            // values.
            this.TimeAndCaption.TimeDataType = _timecaptiondatatype;

            fw.TimeDataType = _timecaptiondatatype;

        }

        /// <summary>
        /// Only announces the request. An ancestor handler does the copying, with the event source
        /// identifying this clock.
        /// </summary>
        private void btCopy_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseEvent(new RoutedEventArgs(TimerCopyEvent));
        }

        /// <summary>
        /// Marks the floating window closed before announcing the deletion, so it is not left open
        /// after the panel goes. fw_DeleteClick raises the same event without this step. Both stop
        /// the timer, so a deleted clock no longer ticks.
        /// </summary>
        private void btDelete_Click(object sender, RoutedEventArgs e)
        {
            this.CloseFloatWin = true;
            timer.Stop();
            DeleteClocksEventArgs args = new DeleteClocksEventArgs(TimerDeletedEvent, this);

            // The handler receives _name, not ClockName, to identify the clock.
            args.ClockName = this._name;
            this.RaiseEvent(args);
        }

        /// <summary>
        /// The floating window's buttons replay clicks on the panel's matching buttons, so each
        /// action has one handler and both views stay in step.
        /// </summary>
        void fw_StartPauseClick()
        {
            this.btStartPause.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
        }

        void fw_StopClick()
        {
            this.btStop.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
        }

        void fw_FullScreenClick()
        {
            this.btFullScreen.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
        }

        /// <summary>
        /// Hide is a launch-button click. With the CloseFloatWin label showing, that click flags
        /// the floating window closed and resets the label.
        /// </summary>
        void fw_HideClick()
        {
            this.btLanuch.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));

        }

        void fw_EditClick()
        {
            this.btEdit.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
        }

        /// <summary>
        /// Copies the position the floating window reports into the properties, so it can be read
        /// back from this control. Their callbacks set the same values on fw again.
        /// </summary>
        void fw_UpdatePosition()
        {
            FloatWinLeft = fw.Left;
            FloatWinTop = fw.Top;
        }

        /// <summary>
        /// Converts the window's 0 to 1 opacity back to the 0 to 10 scale: 0.4 becomes 4.
        /// </summary>
        void fw_OpacityChanged()
        {
            FloatWinOpacity = fw.Opacity * 10;

        }

        /// <summary>
        /// Setting the property runs its coerce callback, which writes the same Topmost value back
        /// to fw and also updates FloatWinTopmost.
        /// </summary>
        void fw_TopMostChanged()
        {

            FloatWinStayOnTop = fw.Topmost;
        }

        /// <summary>
        /// Leaves _timeStartPause as it was; only the timer is halted.
        /// </summary>
        void fw_DeleteClick()
        {
            timer.Stop();
            DeleteClocksEventArgs args = new DeleteClocksEventArgs(TimerDeletedEvent, this);

            args.ClockName = this._name;
            this.RaiseEvent(args);
        }

        /// <summary>
        /// Stores the size the floating window reports, with the same write-back to fw as for
        /// position.
        /// </summary>
        void fw_UpdateSize()
        {
            FloatWinWidth = fw.Width;
            FloatWinHeight = fw.Height;
        }

        /// <summary>
        /// Each of these handlers raises its routed event from this panel, so handlers see this
        /// clock as the source even though the request came from the floating window.
        /// </summary>
        void fw_AdAlarmClick()
        {
            this.RaiseEvent(new RoutedEventArgs(AddAlarmClockEvent));
        }

        void fw_AdClockClick()
        {
            this.RaiseEvent(new RoutedEventArgs(AddClockEvent));
        }

        void fw_AdCountdownTimerClick()
        {
            this.RaiseEvent(new RoutedEventArgs(AddCountdownTimerEvent));
        }

        void fw_AdStopwatchClick()
        {
            this.RaiseEvent(new RoutedEventArgs(AddStopwatchEvent));
        }

        void fw_AdReminderClick()
        {
            this.RaiseEvent(new RoutedEventArgs(AddReminderEvent));
        }
        void fw_AdStickerClick()
        {
            this.RaiseEvent(new RoutedEventArgs(AddStickerEvent));
        }
        void fw_AdPowerPointClick()
        {
            this.RaiseEvent(new RoutedEventArgs(PowerpointCountdownEvent));
        }
        void fw_AdShutdownPCClick()
        {
            this.RaiseEvent(new RoutedEventArgs(ShutdownPCEvent));
        }
        void fw_AdOptionsClick()
        {
            this.RaiseEvent(new RoutedEventArgs(OptionsClickEvent));
        }
        void fw_AdHelpClick()
        {

            this.RaiseEvent(new RoutedEventArgs(HelpClickEvent));

        }

        /// <summary>
        /// Replays a start click only when the clock is idle or paused, so saving a setup leaves
        /// the clock running and the next tick shows the new settings. A running clock is left
        /// alone, because another click would pause it.
        /// </summary>
        void ClockSetupWin_ClockSetupSaved()
        {
            if(_timeStartPause == TimeStartPause.Pause || _timeStartPause == TimeStartPause.Idle)
            {
                this.btStartPause.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
            }
        }

        /// <summary>
        /// Only clears the flag, and only when the window closed is the one fsw still holds, so an
        /// older window closing does not stop updates to a newer one.
        /// </summary>
        void fsw_Closed(object sender, EventArgs ee)
        {
            if (sender == fsw) FullScreenWinIsOpen = false;
        }



    }
}
