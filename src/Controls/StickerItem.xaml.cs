/*
 * Backs one list entry for a desktop sticker and owns the separate StickerWin window that shows
 * that sticker on the desktop. Most dependency properties push each new value straight into that
 * window: size, position, opacity, stay-on-top, file name and look. Handlers wired in IniFloatWin
 * do the reverse, copying changes the user makes in the window back into the same properties and
 * turning the window's menu clicks into bubbling routed events raised from this item. Whether the
 * window is shown is tracked by the launch button's text, compared with the localized show and
 * hide strings, so CloseFloatWin, the window's hide click and btLanuch_Click all meet in one
 * toggle. _Name is the key used to tell items apart when one is deleted or its setup is saved.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Cute_Timer.Code;

namespace Cute_Timer.Controls
{
    /// <summary>
    /// Interaction logic for StickerItem.xaml
    /// </summary>
    public partial class StickerItem : UserControl
    {
        /// <summary>
        /// The order matters: every property callback below writes to fw, and fw exists only once
        /// IniFloatWin has run after InitializeComponent.
        /// </summary>
        public StickerItem()
        {
            InitializeComponent();
            IniFloatWin();
        }

        #region Properties

        /// <summary>
        /// Identity key for the item. Delete events carry it as ClockName, and a saved setup uses
        /// it to find this item's entry in App.Stickers.
        /// </summary>
        public static readonly DependencyProperty _NameProperty =
            DependencyProperty.Register("_Name", typeof(string),
            typeof(StickerItem),
            new PropertyMetadata(string.Empty));

        public string _Name
        {
            get { return (string)GetValue(_NameProperty); }
            set { SetValue(_NameProperty, value); }
        }

        public static readonly DependencyProperty DisplayTextProperty =
            DependencyProperty.Register("DisplayText", typeof(string),
            typeof(StickerItem),
            new PropertyMetadata(string.Empty, null, OnDisplayTextChanged));

        public string DisplayText
        {
            get { return (string)GetValue(DisplayTextProperty); }
            set { SetValue(DisplayTextProperty, value); }
        }

        /// <summary>
        /// This is registered as the coerce callback, not the change callback, so it runs when a
        /// value is set and must return the value to store. It returns the value unchanged and only
        /// mirrors it into the txtDisplayText label.
        /// </summary>
        private static object OnDisplayTextChanged(DependencyObject o, object value)
        {
            StickerItem stickeritem = (StickerItem)o;
            string newValue = (string)value;
            stickeritem.txtDisplayText.Text = newValue;

            return newValue;
        }

        public static readonly DependencyProperty FileNameProperty =
            DependencyProperty.Register("FileName", typeof(string),
            typeof(StickerItem),
            new PropertyMetadata(string.Empty, OnFileNameChanged));

        public string FileName
        {
            get { return (string)GetValue(FileNameProperty); }
            set { SetValue(FileNameProperty, value); }
        }

        /// <summary>
        /// Only the window's FileName is updated here. The sticker text is not reloaded until
        /// LoadRichTextBox runs, which happens when the window is shown or a setup is saved.
        /// </summary>
        private static void OnFileNameChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var stickeritem = (StickerItem)o;
            var newValue = (string)e.NewValue;
            stickeritem.fw.FileName = newValue;
        }

        public static readonly DependencyProperty SelectTypeProperty =
            DependencyProperty.Register("SelectType", typeof(SelectStickerStyleType),
            typeof(StickerItem),
            new PropertyMetadata(SelectStickerStyleType.SelectBackground, null, OnSelectTypeChanged));

        public SelectStickerStyleType SelectType
        {
            get { return (SelectStickerStyleType)GetValue(SelectTypeProperty); }
            set { SetValue(SelectTypeProperty, value); }
        }

        /// <summary>
        /// Coerce callback that applies the chosen look to both this item and the window. StyleName
        /// and BackgroundColor have no callbacks of their own, so they take effect only when
        /// SelectType is set, and they must be set before it. With SelectTemplate and an empty
        /// StyleName neither branch runs, and the current background is copied to the window
        /// unchanged.
        /// </summary>
        private static object OnSelectTypeChanged(DependencyObject o, object value)
        {
            StickerItem stickeritem = (StickerItem)o;
            SelectStickerStyleType newValue = (SelectStickerStyleType)value;

            if (newValue == SelectStickerStyleType.SelectBackground)
            {
                stickeritem.PanelBorder.Background = new SolidColorBrush(stickeritem.BackgroundColor);
                stickeritem.fw.BackgroundColor = stickeritem.BackgroundColor;
            }
            else if (newValue == SelectStickerStyleType.SelectTemplate && !string.IsNullOrEmpty(stickeritem.StyleName))
            {
                // FindResource throws if no resource has this key, and the cast throws if the
                // resource is not a VisualBrush.
                stickeritem.PanelBorder.Background = (VisualBrush)stickeritem.FindResource(stickeritem.StyleName);
                stickeritem.fw.StyleName = stickeritem.StyleName;
            }
            // The desktop window repaints only when its own values change, so it is given the
            // item's look here.
            stickeritem.fw.PanelBorder.Background = stickeritem.PanelBorder.Background;

            return newValue;
        }

        public static readonly DependencyProperty StyleNameProperty =
            DependencyProperty.Register("StyleName", typeof(string),
            typeof(StickerItem),
            new PropertyMetadata(string.Empty));

        public string StyleName
        {
            get { return (string)GetValue(StyleNameProperty); }
            set { SetValue(StyleNameProperty, value); }
        }

        public static readonly DependencyProperty BackgroundColorProperty =
            DependencyProperty.Register("BackgroundColor", typeof(Color),
            typeof(StickerItem),
            new PropertyMetadata(Colors.LightYellow));

        public Color BackgroundColor
        {
            get { return (Color)GetValue(BackgroundColorProperty); }
            set { SetValue(BackgroundColorProperty, value); }
        }

        /// <summary>
        /// Left and Top default to 0, and IniFloatWin does not copy them into the window. The
        /// window keeps its own starting position until one of these is set to a value that differs
        /// from the current one.
        /// </summary>
        public static readonly DependencyProperty FloatWinLeftProperty = DependencyProperty.Register("FloatWinLeft", typeof(double), typeof(StickerItem), new PropertyMetadata(0.0, OnFloatWinLeftChanged));

        public double FloatWinLeft
        {
            get { return (double)GetValue(FloatWinLeftProperty); }
            set { SetValue(FloatWinLeftProperty, value); }
        }

        private static void OnFloatWinLeftChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            StickerItem c = (StickerItem)o;
            c.fw.Left = (double)e.NewValue;
        }

        public static readonly DependencyProperty FloatWinTopProperty = DependencyProperty.Register("FloatWinTop", typeof(double), typeof(StickerItem), new PropertyMetadata(0.0, OnFloatWinTopChanged));

        public double FloatWinTop
        {
            get { return (double)GetValue(FloatWinTopProperty); }
            set { SetValue(FloatWinTopProperty, value); }
        }

        private static void OnFloatWinTopChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            StickerItem c = (StickerItem)o;
            c.fw.Top = (double)e.NewValue;
        }

        /// <summary>
        /// A change callback does not fire for a default value, so IniFloatWin copies this 457 and
        /// the 119 height into the window itself.
        /// </summary>
        public static readonly DependencyProperty FloatWinWidthProperty =
            DependencyProperty.Register("FloatWinWidth", typeof(double),
            typeof(StickerItem),
            new PropertyMetadata(457.0, OnFloatWinWidthChanged));

        public double FloatWinWidth
        {
            get { return (double)GetValue(FloatWinWidthProperty); }
            set { SetValue(FloatWinWidthProperty, value); }
        }

        private static void OnFloatWinWidthChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            StickerItem c = (StickerItem)o;
            c.fw.Width = (double)e.NewValue;
        }

        public static readonly DependencyProperty FloatWinHeightProperty =
            DependencyProperty.Register("FloatWinHeight", typeof(double),
            typeof(StickerItem),
            new PropertyMetadata(119.0, OnFloatWinHeightChanged));

        public double FloatWinHeight
        {
            get { return (double)GetValue(FloatWinHeightProperty); }
            set { SetValue(FloatWinHeightProperty, value); }
        }

        private static void OnFloatWinHeightChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            StickerItem c = (StickerItem)o;
            c.fw.Height = (double)e.NewValue;
        }

        /// <summary>
        /// Stored at ten times the window's opacity. The default 10 gives an Opacity of 1.0, and 7
        /// gives 0.7. The callback also passes the raw value to the window's sOpacity control.
        /// </summary>
        public static readonly DependencyProperty FloatWinOpacityProperty =
            DependencyProperty.Register("FloatWinOpacity", typeof(double),
            typeof(StickerItem),
            new PropertyMetadata(10.0, OnFloatWinOpacityUpdated));

        public double FloatWinOpacity
        {
            get { return (double)GetValue(FloatWinOpacityProperty); }
            set { SetValue(FloatWinOpacityProperty, value); }
        }

        private static void OnFloatWinOpacityUpdated(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            StickerItem c = (StickerItem)o;
            double newValue = (double)e.NewValue;
            c.fw.Opacity = newValue / 10;
            c.fw.sOpacity.Value = newValue;
        }

        public static readonly DependencyProperty FloatWinStayOnTopProperty =
            DependencyProperty.Register("FloatWinStayOnTop", typeof(bool),
            typeof(StickerItem),
            new PropertyMetadata(true, null, OnFloatWinStayOnTopChanged));

        public bool FloatWinStayOnTop
        {
            get { return (bool)GetValue(FloatWinStayOnTopProperty); }
            set { SetValue(FloatWinStayOnTopProperty, value); }
        }

        /// <summary>
        /// Coerce callback that sets both the window's real Topmost and its FloatWinTopmost value
        /// from one bool, then returns the bool unchanged.
        /// </summary>
        private static object OnFloatWinStayOnTopChanged(DependencyObject o, object value)
        {
            StickerItem c = (StickerItem)o;
            bool newValue = (bool)value;
            c.fw.Topmost = newValue;
            c.fw.FloatWinTopmost = newValue;
            return newValue;
        }

        public static readonly DependencyProperty EditClickProperty =
            DependencyProperty.Register("EditClick", typeof(bool),
            typeof(StickerItem),
            new PropertyMetadata(false, null, OnEditClickChanged));

        public bool EditClick
        {
            get { return (bool)GetValue(EditClickProperty); }
            set { SetValue(EditClickProperty, value); }
        }

        /// <summary>
        /// Coerce callback used as a trigger. Setting true opens the setup window by raising the
        /// edit button's click, and setting false does nothing. The value is stored as given, so
        /// the property stays true afterwards.
        /// </summary>
        private static object OnEditClickChanged(DependencyObject o, object value)
        {
            StickerItem c = (StickerItem)o;
            bool newValue = (bool)value;
            if (newValue)
            {
                c.btEdit.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
            }
            return newValue;
        }

        /// <summary>
        /// Backing field for CloseFloatWin. btLanuch_Click writes it directly instead of going
        /// through the property.
        /// </summary>
        bool _closefloatwin = true;
        public bool CloseFloatWin
        {
            get { return _closefloatwin; }
            set
            {
                _closefloatwin = value;
                if (_closefloatwin)
                {
                    // Setting true closes the window and puts the button back to its show text.
                    if (!fw.CloseFloatWin)
                    {
                        fw.CloseFloatWin = true;
                    }
                    btLanuch.Content = App.Current.Resources[StringResources.ShowDesktopSticker.ToString()].ToString();
                }
                else
                {
                    // Opening goes through the launch button's click, so Show, LoadRichTextBox and
                    // the button text change all stay in btLanuch_Click. That handler acts on the
                    // button's current text.
                    fw.CloseFloatWin = false;
                    btLanuch.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent));
                }
            }
        }

        /// <summary>
        /// Bubbling events let an ancestor element handle these requests for any item. TimerDeleted
        /// carries this item's _Name as ClockName.
        /// </summary>
        public static readonly RoutedEvent TimerDeletedEvent = EventManager.RegisterRoutedEvent("TimerDeleted", RoutingStrategy.Bubble, typeof(EventHandler<DeleteClocksEventArgs>), typeof(StickerItem));

        public event EventHandler<DeleteClocksEventArgs> TimerDeleted
        {
            add { this.AddHandler(TimerDeletedEvent, value); }
            remove { this.RemoveHandler(TimerDeletedEvent, value); }
        }

        /// <summary>
        /// Raised by the copy button with no extra data. Because the event is raised on this item,
        /// handlers receive the item as the source.
        /// </summary>
        public static readonly RoutedEvent TimerCopyEvent = EventManager.RegisterRoutedEvent("TimerCopy", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StickerItem));

        public event RoutedEventHandler TimerCopy
        {
            add { this.AddHandler(TimerCopyEvent, value); }
            remove { this.RemoveHandler(TimerCopyEvent, value); }
        }

        /// <summary>
        /// This and the events after it carry no data. Each one only relays the matching menu click
        /// from the desktop window, as wired in IniFloatWin.
        /// </summary>
        public static readonly RoutedEvent AddAlarmClockEvent = EventManager.RegisterRoutedEvent("AddAlarmClock", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StickerItem));

        public event RoutedEventHandler AddAlarmClock
        {
            add { this.AddHandler(AddAlarmClockEvent, value); }
            remove { this.RemoveHandler(AddAlarmClockEvent, value); }
        }

        public static readonly RoutedEvent AddClockEvent = EventManager.RegisterRoutedEvent("AddClock", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StickerItem));

        public event RoutedEventHandler AddClock
        {
            add { this.AddHandler(AddClockEvent, value); }
            remove { this.RemoveHandler(AddClockEvent, value); }
        }

        public static readonly RoutedEvent AddCountdownTimerEvent = EventManager.RegisterRoutedEvent("AddCountdownTimer", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StickerItem));

        public event RoutedEventHandler AddCountdownTimer
        {
            add { this.AddHandler(AddCountdownTimerEvent, value); }
            remove { this.RemoveHandler(AddCountdownTimerEvent, value); }
        }

        public static readonly RoutedEvent AddStopwatchEvent = EventManager.RegisterRoutedEvent("AddStopwatch", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StickerItem));

        public event RoutedEventHandler AddStopwatch
        {
            add { this.AddHandler(AddStopwatchEvent, value); }
            remove { this.RemoveHandler(AddStopwatchEvent, value); }
        }

        public static readonly RoutedEvent AddReminderEvent = EventManager.RegisterRoutedEvent("AddReminder", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StickerItem));

        public event RoutedEventHandler AddReminder
        {
            add { this.AddHandler(AddReminderEvent, value); }
            remove { this.RemoveHandler(AddReminderEvent, value); }
        }

        public static readonly RoutedEvent AddStickerEvent = EventManager.RegisterRoutedEvent("AddSticker", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StickerItem));

        public event RoutedEventHandler AddSticker
        {
            add { this.AddHandler(AddStickerEvent, value); }
            remove { this.RemoveHandler(AddStickerEvent, value); }
        }

        public static readonly RoutedEvent PowerpointCountdownEvent = EventManager.RegisterRoutedEvent("PowerpointCountdown", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StickerItem));

        public event RoutedEventHandler PowerpointCountdown
        {
            add { this.AddHandler(PowerpointCountdownEvent, value); }
            remove { this.RemoveHandler(PowerpointCountdownEvent, value); }
        }

        public static readonly RoutedEvent ShutdownPCEvent = EventManager.RegisterRoutedEvent("ShutdownPC", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StickerItem));

        public event RoutedEventHandler ShutdownPC
        {
            add { this.AddHandler(ShutdownPCEvent, value); }
            remove { this.RemoveHandler(ShutdownPCEvent, value); }
        }

        public static readonly RoutedEvent OptionsClickEvent = EventManager.RegisterRoutedEvent("OptionsClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StickerItem));

        public event RoutedEventHandler OptionsClick
        {
            add { this.AddHandler(OptionsClickEvent, value); }
            remove { this.RemoveHandler(OptionsClickEvent, value); }
        }

        public static readonly RoutedEvent HelpClickEvent = EventManager.RegisterRoutedEvent("HelpClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StickerItem));

        public event RoutedEventHandler HelpClick
        {
            add { this.AddHandler(HelpClickEvent, value); }
            remove { this.RemoveHandler(HelpClickEvent, value); }
        }
        #endregion

        /// <summary>
        /// The desktop window for this sticker. It is assigned only in IniFloatWin, so showing and
        /// hiding reuse the same instance.
        /// </summary>
        StickerWin fw;
        
        /// <summary>
        /// Creates the window and wires it in both directions: window changes flow into this item's
        /// properties and events, and property callbacks flow back into the window.
        /// </summary>
        void IniFloatWin()
        {
            fw = new StickerWin();
            // The size is copied by hand because change callbacks do not fire for defaults.
            // Topmost true matches FloatWinStayOnTop's default of true.
            fw.Width = FloatWinWidth;
            fw.Height = FloatWinHeight;
            fw.CloseFloatWin = false;
            fw.Topmost = true;

            // Edit and hide clicks from the window are routed through this item's buttons. They
            // therefore run the same handlers as those buttons, and the launch button text stays
            // in step with the window.
            fw.EditClick += () =>
            {
                btEdit.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
            };

            fw.HideClick += () =>
            {
                btLanuch.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
            };

            // Moves, resizes, opacity changes and stay-on-top changes made in the window are
            // written back into the dependency properties. Those properties' callbacks then write
            // the same values to the window again.
            fw.UpdatePosition += () =>
            {
                FloatWinLeft = fw.Left;
                FloatWinTop = fw.Top;
            };

            fw.UpdateSize += () =>
            {
                FloatWinWidth = fw.Width;
                FloatWinHeight = fw.Height;
            };

            fw.OpacityChanged += () =>
            {
                // Converts to the FloatWinOpacity scale. For example, a window opacity of 0.5 is
                // stored as 5.
                FloatWinOpacity = fw.Opacity * 10;
            };

            fw.TopMostChanged += () =>
            {
                FloatWinStayOnTop = fw.Topmost;
            };

            // Deleting from the window raises the same TimerDeleted event as the delete button,
            // but without first setting CloseFloatWin.
            fw.DeleteClick += () =>
            {
                DeleteClocksEventArgs ee = new DeleteClocksEventArgs(TimerDeletedEvent, this);
                ee.ClockName = _Name;
                this.RaiseEvent(ee);
            };

            fw.AdAlarmClick += () =>
            {
                this.RaiseEvent(new RoutedEventArgs(AddAlarmClockEvent));
            };

            fw.AdClockClick += () =>
            {
                this.RaiseEvent(new RoutedEventArgs(AddClockEvent));
            };

            fw.AdCountdownTimerClick += () =>
            {
                this.RaiseEvent(new RoutedEventArgs(AddCountdownTimerEvent));
            };

            fw.AdStopwatchClick += () =>
            {
                this.RaiseEvent(new RoutedEventArgs(AddStopwatchEvent));
            };

            fw.AdReminderClick += () =>
            {
                this.RaiseEvent(new RoutedEventArgs(AddReminderEvent));
            };

            fw.AdStickerClick += () =>
            {
                this.RaiseEvent(new RoutedEventArgs(AddStickerEvent));
            };

            fw.AdPowerPointClick += () =>
            {
                this.RaiseEvent(new RoutedEventArgs(PowerpointCountdownEvent));
            };

            fw.AdShutdownPCClick += () =>
            {
                this.RaiseEvent(new RoutedEventArgs(ShutdownPCEvent));
            };

            fw.AdOptionsClick += () =>
            {
                this.RaiseEvent(new RoutedEventArgs(OptionsClickEvent));
            };

            fw.AdHelpClick += () =>
            {
                this.RaiseEvent(new RoutedEventArgs(HelpClickEvent));
            };

        }

        /// <summary>
        /// Opens a non-modal setup window for this item. On save it looks for the first entry in
        /// App.Stickers with the same _Name, copies that entry's FileName into the desktop window
        /// and reloads the window's text. If no entry matches, the window keeps its old content.
        /// </summary>
        private void btEdit_Click(object sender, RoutedEventArgs e)
        {
            var w = new StickerSetupWin(this);
            w.Topmost = true;
            w.StickerSetupSaved += () =>
            {
                foreach (StickerItem item in App.Stickers)
                {
                    if (item._Name == _Name)
                    {
                        fw.FileName = item.FileName;
                        fw.LoadRichTextBox();
                        break;
                    }
                }
            };
            w.Show();
        }

        /// <summary>
        /// The button's text holds the shown or hidden state, and the show text means the window is
        /// hidden. Content is compared with the current localized strings, so text that matches
        /// neither string makes the click do nothing.
        /// </summary>
        private void btLanuch_Click(object sender, RoutedEventArgs e)
        {
            if ((string)btLanuch.Content == App.Current.Resources[StringResources.ShowDesktopSticker.ToString()].ToString())
            {
                btLanuch.Content = App.Current.Resources[StringResources.HideDesktopSticker.ToString()].ToString();
                // The field is set here rather than CloseFloatWin, because the property's false
                // branch would raise this click again.
                _closefloatwin = false;
                fw.CloseFloatWin = false;
                fw.Show();
                fw.LoadRichTextBox();
            }
            else if ((string)btLanuch.Content == App.Current.Resources[StringResources.HideDesktopSticker.ToString()].ToString())
            {
                // Switches back to the show text and marks the window closed. fw.CloseFloatWin
                // true is what removes the window from the desktop.
                btLanuch.Content = App.Current.Resources[StringResources.ShowDesktopSticker.ToString()].ToString();
                _closefloatwin = true;
                fw.CloseFloatWin = true;
            }
        }

        /// <summary>
        /// Only announces the request. Creating the copy is left to whatever handles TimerCopy.
        /// </summary>
        private void btCopy_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseEvent(new RoutedEventArgs(TimerCopyEvent));
        }


        /// <summary>
        /// Closes the desktop window through CloseFloatWin before announcing the deletion, so the
        /// window does not stay open after its item is removed.
        /// </summary>
        private void btDelete_Click(object sender, RoutedEventArgs e)
        {
            CloseFloatWin = true;
            DeleteClocksEventArgs ee = new DeleteClocksEventArgs(TimerDeletedEvent, this);
            ee.ClockName = _Name;
            this.RaiseEvent(ee);
        }
    }
}
