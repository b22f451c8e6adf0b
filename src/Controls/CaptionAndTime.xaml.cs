/*
 * A user control that shows a time value next to caption text, with its appearance driven by five
 * dependency properties registered in the static constructor. FontColor and Fontfamily use change
 * callbacks that copy the new value onto a fixed set of text elements. TimeDataType and
 * ShowTimeCaption use coerce callbacks instead, so their visibility updates run on every set, and
 * the value passes through unchanged. clockType has no callback and is only read when captions are
 * shown, so callers must set it before ShowTimeCaption.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;


namespace Cute_Timer.Controls {
    public partial class CaptionAndTime : System.Windows.Controls.UserControl {
        
        /// <summary>
        /// clockType Dependency Property
        /// </summary>
        public static readonly System.Windows.DependencyProperty clockTypeProperty;
        
        /// <summary>
        /// Defaults to ClockType.Alarm. Nothing reacts when it changes; ShowCaption reads it only
        /// at the moment ShowTimeCaption is set to true, so setting it afterwards has no visible
        /// effect until ShowTimeCaption is set again.
        /// </summary>
        public ClockType clockType {
            get {
                return ((ClockType)(this.GetValue(CaptionAndTime.clockTypeProperty)));
            }
            set {
                this.SetValue(CaptionAndTime.clockTypeProperty, value);
            }
        }
        
        /// <summary>
        /// FontColor Dependency Property
        /// </summary>
        public static readonly System.Windows.DependencyProperty FontColorProperty;
        
        /// <summary>
        /// Defaults to black. The change callback runs only when the value actually differs, so the
        /// default is never pushed to the text elements. They keep their markup colours until a
        /// different colour is set.
        /// </summary>
        public System.Windows.Media.Color FontColor {
            get {
                return ((System.Windows.Media.Color)(this.GetValue(CaptionAndTime.FontColorProperty)));
            }
            set {
                this.SetValue(CaptionAndTime.FontColorProperty, value);
            }
        }
        
        /// <summary>
        /// Fontfamily Dependency Property
        /// </summary>
        public static readonly System.Windows.DependencyProperty FontfamilyProperty;
        
        /// <summary>
        /// Defaults to the system message font. As with FontColor, the callback fires only on a
        /// real change, so the default itself is not copied onto the text elements.
        /// </summary>
        public System.Windows.Media.FontFamily Fontfamily {
            get {
                return ((System.Windows.Media.FontFamily)(this.GetValue(CaptionAndTime.FontfamilyProperty)));
            }
            set {
                this.SetValue(CaptionAndTime.FontfamilyProperty, value);
            }
        }
        
        /// <summary>
        /// TimeDataType Dependency Property
        /// </summary>
        public static readonly System.Windows.DependencyProperty TimeDataTypeProperty;
        
        /// <summary>
        /// Has no default handling, because the coerce callback only runs when a value is set. A
        /// non-null instance is required, because the callback reads its members directly.
        /// </summary>
        public Cute_Timer.Code.TimeCaptionDataType TimeDataType {
            get {
                return ((Cute_Timer.Code.TimeCaptionDataType)(this.GetValue(CaptionAndTime.TimeDataTypeProperty)));
            }
            set {
                this.SetValue(CaptionAndTime.TimeDataTypeProperty, value);
            }
        }
        
        /// <summary>
        /// ShowTimeCaption Dependency Property
        /// </summary>
        public static readonly System.Windows.DependencyProperty ShowTimeCaptionProperty;
        
        /// <summary>
        /// Defaults to false without running its coerce callback, so captions keep their initial
        /// visibility until the property is first set.
        /// </summary>
        public bool ShowTimeCaption {
            get {
                return ((bool)(this.GetValue(CaptionAndTime.ShowTimeCaptionProperty)));
            }
            set {
                this.SetValue(CaptionAndTime.ShowTimeCaptionProperty, value);
            }
        }
        
        public CaptionAndTime() {
            this.InitializeComponent();
            // Starts with the millisecond elements S11 and S12 hidden. They become visible only
            // through ShowCaption on a stopwatch, or through a TimeDataType whose S11Visible or
            // S12Visible says so.
            CaptionAndTime.HideMilliSecondPart(this);
        }
        
        /// <summary>
        /// Receives the new Color in e.NewValue and gives each element its own SolidColorBrush. It
        /// covers the captions txtC1–txtC7 and the time texts txtT1–txtT7. Of the S elements, only
        /// S2, S4, S7, S9 and S11 are updated, so any other S element keeps its original
        /// foreground.
        /// </summary>
        private static void OnFontColorChanged(System.Windows.DependencyObject o, System.Windows.DependencyPropertyChangedEventArgs e) {
            CaptionAndTime ca = ((CaptionAndTime)(o));
            ca.txtC1.Foreground = new System.Windows.Media.SolidColorBrush(((System.Windows.Media.Color)(e.NewValue)));
            ca.txtC2.Foreground = new System.Windows.Media.SolidColorBrush(((System.Windows.Media.Color)(e.NewValue)));
            ca.txtC3.Foreground = new System.Windows.Media.SolidColorBrush(((System.Windows.Media.Color)(e.NewValue)));
            ca.txtC4.Foreground = new System.Windows.Media.SolidColorBrush(((System.Windows.Media.Color)(e.NewValue)));
            ca.txtC5.Foreground = new System.Windows.Media.SolidColorBrush(((System.Windows.Media.Color)(e.NewValue)));
            ca.txtC6.Foreground = new System.Windows.Media.SolidColorBrush(((System.Windows.Media.Color)(e.NewValue)));
            ca.txtC7.Foreground = new System.Windows.Media.SolidColorBrush(((System.Windows.Media.Color)(e.NewValue)));
            ca.txtT1.Foreground = new System.Windows.Media.SolidColorBrush(((System.Windows.Media.Color)(e.NewValue)));
            ca.txtT2.Foreground = new System.Windows.Media.SolidColorBrush(((System.Windows.Media.Color)(e.NewValue)));
            ca.txtT3.Foreground = new System.Windows.Media.SolidColorBrush(((System.Windows.Media.Color)(e.NewValue)));
            ca.txtT4.Foreground = new System.Windows.Media.SolidColorBrush(((System.Windows.Media.Color)(e.NewValue)));
            ca.txtT5.Foreground = new System.Windows.Media.SolidColorBrush(((System.Windows.Media.Color)(e.NewValue)));
            ca.txtT6.Foreground = new System.Windows.Media.SolidColorBrush(((System.Windows.Media.Color)(e.NewValue)));
            ca.txtT7.Foreground = new System.Windows.Media.SolidColorBrush(((System.Windows.Media.Color)(e.NewValue)));
            ca.S2.Foreground = new System.Windows.Media.SolidColorBrush(((System.Windows.Media.Color)(e.NewValue)));
            ca.S4.Foreground = new System.Windows.Media.SolidColorBrush(((System.Windows.Media.Color)(e.NewValue)));
            ca.S7.Foreground = new System.Windows.Media.SolidColorBrush(((System.Windows.Media.Color)(e.NewValue)));
            ca.S9.Foreground = new System.Windows.Media.SolidColorBrush(((System.Windows.Media.Color)(e.NewValue)));
            ca.S11.Foreground = new System.Windows.Media.SolidColorBrush(((System.Windows.Media.Color)(e.NewValue)));
        }
        
        /// <summary>
        /// Assigns the same FontFamily instance to the same element set that OnFontColorChanged
        /// recolours, leaving the other S elements untouched.
        /// </summary>
        private static void OnFontFamilyChanged(System.Windows.DependencyObject o, System.Windows.DependencyPropertyChangedEventArgs e) {
            CaptionAndTime ca = ((CaptionAndTime)(o));
            ca.txtC1.FontFamily = ((System.Windows.Media.FontFamily)(e.NewValue));
            ca.txtC2.FontFamily = ((System.Windows.Media.FontFamily)(e.NewValue));
            ca.txtC3.FontFamily = ((System.Windows.Media.FontFamily)(e.NewValue));
            ca.txtC4.FontFamily = ((System.Windows.Media.FontFamily)(e.NewValue));
            ca.txtC5.FontFamily = ((System.Windows.Media.FontFamily)(e.NewValue));
            ca.txtC6.FontFamily = ((System.Windows.Media.FontFamily)(e.NewValue));
            ca.txtC7.FontFamily = ((System.Windows.Media.FontFamily)(e.NewValue));
            ca.txtT1.FontFamily = ((System.Windows.Media.FontFamily)(e.NewValue));
            ca.txtT2.FontFamily = ((System.Windows.Media.FontFamily)(e.NewValue));
            ca.txtT3.FontFamily = ((System.Windows.Media.FontFamily)(e.NewValue));
            ca.txtT4.FontFamily = ((System.Windows.Media.FontFamily)(e.NewValue));
            ca.txtT5.FontFamily = ((System.Windows.Media.FontFamily)(e.NewValue));
            ca.txtT6.FontFamily = ((System.Windows.Media.FontFamily)(e.NewValue));
            ca.txtT7.FontFamily = ((System.Windows.Media.FontFamily)(e.NewValue));
            ca.S2.FontFamily = ((System.Windows.Media.FontFamily)(e.NewValue));
            ca.S4.FontFamily = ((System.Windows.Media.FontFamily)(e.NewValue));
            ca.S7.FontFamily = ((System.Windows.Media.FontFamily)(e.NewValue));
            ca.S9.FontFamily = ((System.Windows.Media.FontFamily)(e.NewValue));
            ca.S11.FontFamily = ((System.Windows.Media.FontFamily)(e.NewValue));
        }
        
        /// <summary>
        /// Registered as a coerce callback, so it runs on every assignment, including re-assigning
        /// the same instance. It applies the data to the panel and element visibilities as a side
        /// effect.
        /// </summary>
        private static object OnTimeDataTypeChanged(System.Windows.DependencyObject o, object value) {
            CaptionAndTime ca = ((CaptionAndTime)(o));
            Cute_Timer.Code.TimeCaptionDataType t = ((Cute_Timer.Code.TimeCaptionDataType)(value));
            // Clearing DataContext first forces bindings under TimePanel to re-evaluate. Assigning
            // the same object again without this step would not count as a change, and the
            // bindings would not refresh.
            ca.TimePanel.DataContext = null;
            ca.TimePanel.DataContext = t;
            // Copies each visibility from the data object. This also overrides S11 and S12, so a
            // later ShowCaption or the constructor's hiding may be superseded here, and the
            // reverse also holds.
            ca.S1.Visibility = t.S1Visible;
            ca.S2.Visibility = t.S2Visible;
            ca.S3.Visibility = t.S3Visible;
            ca.S4.Visibility = t.S4Visible;
            ca.S5.Visibility = t.S5Visible;
            ca.S6.Visibility = t.S6Visible;
            ca.S7.Visibility = t.S7Visible;
            ca.S8.Visibility = t.S8Visible;
            ca.S9.Visibility = t.S9Visible;
            ca.S10.Visibility = t.S10Visible;
            ca.rec.Visibility = t.RecVisible;
            ca.S11.Visibility = t.S11Visible;
            ca.S12.Visibility = t.S12Visible;
            // Returning the input unchanged means coercion never alters the stored value; the
            // callback exists only for its side effects.
            return t;
        }
        
        /// <summary>
        /// Runs on every set, even when the value is unchanged. Setting true twice therefore
        /// re-applies ShowCaption with whatever clockType is current at that moment.
        /// </summary>
        private static object OnShowTimeCaptionChanged(System.Windows.DependencyObject o, object value) {
            CaptionAndTime ca = ((CaptionAndTime)(o));
            bool showCaption = ((bool)(value));
            if ((showCaption == false)) {
                CaptionAndTime.HideCaption(ca);
            }
            else {
                CaptionAndTime.ShowCaption(ca);
            }
            return showCaption;
        }
        
        /// <summary>
        /// Makes captions 1–6 visible. Caption 7 and the millisecond elements S11 and S12 appear
        /// only when clockType is Stopwatch; for any other clock type they keep their current
        /// visibility.
        /// </summary>
        private static void ShowCaption(CaptionAndTime ca) {
            ca.txtC1.Visibility = System.Windows.Visibility.Visible;
            ca.txtC2.Visibility = System.Windows.Visibility.Visible;
            ca.txtC3.Visibility = System.Windows.Visibility.Visible;
            ca.txtC4.Visibility = System.Windows.Visibility.Visible;
            ca.txtC5.Visibility = System.Windows.Visibility.Visible;
            ca.txtC6.Visibility = System.Windows.Visibility.Visible;
            if ((ca.clockType == ClockType.Stopwatch)) {
                CaptionAndTime.ShowMilliSecondPart(ca);
                ca.txtC7.Visibility = System.Windows.Visibility.Visible;
            }
        }
        
        /// <summary>
        /// Uses Hidden rather than Collapsed, so the hidden captions still reserve their layout
        /// space and the time text does not shift. S11 and S12 are not touched here, so
        /// milliseconds stay visible after hiding captions on a stopwatch.
        /// </summary>
        private static void HideCaption(CaptionAndTime ca) {
            ca.txtC1.Visibility = System.Windows.Visibility.Hidden;
            ca.txtC2.Visibility = System.Windows.Visibility.Hidden;
            ca.txtC3.Visibility = System.Windows.Visibility.Hidden;
            ca.txtC4.Visibility = System.Windows.Visibility.Hidden;
            ca.txtC5.Visibility = System.Windows.Visibility.Hidden;
            ca.txtC6.Visibility = System.Windows.Visibility.Hidden;
            ca.txtC7.Visibility = System.Windows.Visibility.Hidden;
        }
        
        /// <summary>
        /// Hidden keeps the millisecond elements' layout slots, so toggling them does not move the
        /// other elements.
        /// </summary>
        private static void HideMilliSecondPart(CaptionAndTime ca) {
            ca.S11.Visibility = System.Windows.Visibility.Hidden;
            ca.S12.Visibility = System.Windows.Visibility.Hidden;
        }
        
        private static void ShowMilliSecondPart(CaptionAndTime ca) {
            ca.S11.Visibility = System.Windows.Visibility.Visible;
            ca.S12.Visibility = System.Windows.Visibility.Visible;
        }
        
        /// <summary>
        /// Registers all five properties before any instance exists, which the instance wrappers
        /// and callbacks rely on.
        /// </summary>
        static CaptionAndTime() {
            CaptionAndTime.clockTypeProperty = System.Windows.DependencyProperty.Register("clockType", typeof(ClockType), typeof(CaptionAndTime), new System.Windows.PropertyMetadata(ClockType.Alarm));
            CaptionAndTime.FontColorProperty = System.Windows.DependencyProperty.Register("FontColor", typeof(System.Windows.Media.Color), typeof(CaptionAndTime), new System.Windows.PropertyMetadata(System.Windows.Media.Colors.Black, new System.Windows.PropertyChangedCallback(CaptionAndTime.OnFontColorChanged)));
            CaptionAndTime.FontfamilyProperty = System.Windows.DependencyProperty.Register("Fontfamily", typeof(System.Windows.Media.FontFamily), typeof(CaptionAndTime), new System.Windows.PropertyMetadata(System.Windows.SystemFonts.MessageFontFamily, new System.Windows.PropertyChangedCallback(CaptionAndTime.OnFontFamilyChanged)));
            // Passing null as the change callback and using only a coerce callback means
            // OnTimeDataTypeChanged runs on every SetValue, not just on real changes.
            CaptionAndTime.TimeDataTypeProperty = System.Windows.DependencyProperty.Register("TimeDataType", typeof(Cute_Timer.Code.TimeCaptionDataType), typeof(CaptionAndTime), new System.Windows.PropertyMetadata(null, null, new System.Windows.CoerceValueCallback(CaptionAndTime.OnTimeDataTypeChanged)));
            // Same pattern as TimeDataType: a coerce callback instead of a change callback, with a
            // default of false.
            CaptionAndTime.ShowTimeCaptionProperty = System.Windows.DependencyProperty.Register("ShowTimeCaption", typeof(bool), typeof(CaptionAndTime), new System.Windows.PropertyMetadata(false, null, new System.Windows.CoerceValueCallback(CaptionAndTime.OnShowTimeCaptionChanged)));
        }
    }
}
