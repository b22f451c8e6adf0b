/*
 * Defines routed event argument classes, each carrying one value alongside the routed event and
 * source it passes to RoutedEventArgs. None of them takes its value in the constructor. The raiser
 * creates the args, sets the property and then raises the event, and a handler reads the property.
 * A property left unset keeps its type default, such as null, 0, false or DateTime.MinValue.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace Cute_Timer.Code
{
    public class DeleteClocksEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Backing field for ClockName; it stays null unless the raiser assigns it.
        /// </summary>
        private string TempClock;
        public DeleteClocksEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source)
        { }
        /// <summary>
        /// The setter does no validation, so any string, including null or empty, is passed on as
        /// given.
        /// </summary>
        public string ClockName
        {
            get { return TempClock; }
            set { TempClock = value; }
        }
    }
    public class OpacityValueChangedEventArgs : RoutedEventArgs
    {
        private double opacity_value;
        public OpacityValueChangedEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source)
        { }
        public double OpacityValue
        {
            get { return opacity_value; }
            set { opacity_value = value; }
        }
    }
    public class DateTimePickerValueChangedEventArgs : RoutedEventArgs
    {
        private DateTime tempdatetime;
        public DateTimePickerValueChangedEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source)
        { }
        /// <summary>
        /// DateTime is a struct, so the handler receives a copy of the value that was set.
        /// </summary>
        public DateTime DateTimeValue
        {
            get { return tempdatetime; }
            set { tempdatetime = value; }
        }
    }
    public class DigitUpDownValueChangedEventArgs : RoutedEventArgs
    {
        private int tempint;
        public DigitUpDownValueChangedEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source)
        { }
        /// <summary>
        /// The setter accepts any int, negative values included; no range is enforced here.
        /// </summary>
        public int IntValue
        {
            get { return tempint; }
            set { tempint = value; }
        }
    }
    public class ComboBoxValueChangedEventArgs : RoutedEventArgs
    {
        private string tempstring;
        public ComboBoxValueChangedEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source)
        { }
        public string ComboBoxText
        {
            get { return tempstring; }
            set { tempstring = value; }
        }
    }
    public class CheckBoxValueChangedEventArgs : RoutedEventArgs
    {
        private bool TempBool;
        public CheckBoxValueChangedEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source)
        { }
        public bool CheckBoxIsCheck
        {
            get { return TempBool; }
            set { TempBool = value; }
        }
    }
    public class ToggleButtonsChangedEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// The list is stored by reference, so later changes the raiser makes to it are seen by any
        /// handler that keeps it.
        /// </summary>
        private List<string> TempList;
        public ToggleButtonsChangedEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source)
        { }
        public List<string> ListStrings
        {
            get { return TempList; }
            set { TempList = value; }
        }
    }
}
