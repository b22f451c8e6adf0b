// Stand-in for the Xceed WPF toolkit, which is not served here. It holds small working
// controls built in code, with only the members Cute-Timer uses: up-down boxes for numbers,
// times and dates (text entry, buttons and arrow keys), a colour picker that opens the system
// colour dialog, and a RichTextBox. It has none of the toolkit's templates, drop-downs or themes.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using Xceed.Wpf.Toolkit.Primitives;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit.Primitives
{
    /// <summary>A text box with up and down buttons; a typed value is taken on Enter or when focus leaves.</summary>
    public abstract class UpDownBase<T> : UserControl where T : struct
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(T?), typeof(UpDownBase<T>),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged, (d, v) => ((UpDownBase<T>)d).CoerceValue((T?)v)));

        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent("ValueChanged", RoutingStrategy.Bubble,
            typeof(RoutedPropertyChangedEventHandler<object>), typeof(UpDownBase<T>));

        private readonly TextBox textBox = new TextBox { VerticalContentAlignment = VerticalAlignment.Center };

        protected UpDownBase()
        {
            RepeatButton up = new RepeatButton { Content = "\u25B2", FontSize = 6, Padding = new Thickness(3, 0, 3, 0) };
            RepeatButton down = new RepeatButton { Content = "\u25BC", FontSize = 6, Padding = new Thickness(3, 0, 3, 0) };
            up.Click += (s, e) => Value = Step(Value, 1);
            down.Click += (s, e) => Value = Step(Value, -1);
            textBox.LostFocus += (s, e) => Commit();
            textBox.PreviewKeyDown += (s, e) =>
            {
                if (e.Key == Key.Enter) Commit();
                else if (e.Key == Key.Up) Value = Step(Value, 1);
                else if (e.Key == Key.Down) Value = Step(Value, -1);
                else return;
                e.Handled = true;
            };
            UniformGrid buttons = new UniformGrid { Rows = 2, Columns = 1 };
            buttons.Children.Add(up);
            buttons.Children.Add(down);
            DockPanel.SetDock(buttons, Dock.Right);
            DockPanel panel = new DockPanel();
            panel.Children.Add(buttons);
            panel.Children.Add(textBox);
            Content = panel;
        }

        public T? Value
        {
            get { return (T?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public event RoutedPropertyChangedEventHandler<object> ValueChanged
        {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }

        /// <summary>Returns null when the text is no value.</summary>
        protected abstract T? Parse(string text);
        protected abstract string ToText(T value);
        protected abstract T? Step(T? value, int direction);
        protected virtual T? CoerceValue(T? value) { return value; }

        /// <summary>Shows the value again, for example after a display setting changed.</summary>
        protected void RefreshText()
        {
            textBox.Text = Value.HasValue ? ToText(Value.Value) : string.Empty;
        }

        private void Commit()
        {
            T? parsed = Parse(textBox.Text);
            if (parsed.HasValue || textBox.Text.Trim().Length == 0) Value = parsed;
            RefreshText();
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UpDownBase<T> box = (UpDownBase<T>)d;
            box.RefreshText();
            box.RaiseEvent(new RoutedPropertyChangedEventArgs<object>(e.OldValue, e.NewValue, ValueChangedEvent));
        }
    }
}

namespace Xceed.Wpf.Toolkit
{
    public class IntegerUpDown : UpDownBase<int>
    {
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register("Minimum", typeof(int), typeof(IntegerUpDown),
            new PropertyMetadata(int.MinValue, (d, e) => d.CoerceValue(ValueProperty)));
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register("Maximum", typeof(int), typeof(IntegerUpDown),
            new PropertyMetadata(int.MaxValue, (d, e) => d.CoerceValue(ValueProperty)));

        public int Minimum
        {
            get { return (int)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        public int Maximum
        {
            get { return (int)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        protected override int? Parse(string text)
        {
            int value;
            return int.TryParse(text, NumberStyles.Integer, CultureInfo.CurrentCulture, out value) ? value : (int?)null;
        }

        protected override string ToText(int value) { return value.ToString(CultureInfo.CurrentCulture); }

        /// <summary>
        /// Always steps by 1, because this stub has no Increment property. The toolkit's
        /// IntegerUpDown steps by its Increment, which defaults to 1.
        /// </summary>
        protected override int? Step(int? value, int direction)
        {
            return value.HasValue ? (int)Math.Max(Minimum, Math.Min(Maximum, (long)value.Value + direction)) : CoerceValue(0);
        }

        protected override int? CoerceValue(int? value)
        {
            return value.HasValue ? Math.Max(Minimum, Math.Min(Maximum, value.Value)) : value;
        }
    }

    /// <summary>
    /// Holds only three of the toolkit's DateTimeFormat values; the toolkit also has others, such
    /// as LongDate, LongTime and Custom.
    /// </summary>
    public enum DateTimeFormat
    {
        FullDateTime,
        ShortDate,
        ShortTime
    }

    /// <summary>Up and down step the day in ShortDate format, else the minute.</summary>
    public class DateTimeUpDown : UpDownBase<DateTime>
    {
        public static readonly DependencyProperty FormatProperty = DependencyProperty.Register("Format", typeof(DateTimeFormat), typeof(DateTimeUpDown),
            new PropertyMetadata(DateTimeFormat.FullDateTime, (d, e) => ((DateTimeUpDown)d).RefreshText()));

        public DateTimeFormat Format
        {
            get { return (DateTimeFormat)GetValue(FormatProperty); }
            set { SetValue(FormatProperty, value); }
        }

        protected override DateTime? Parse(string text)
        {
            DateTime parsed;
            if (!DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out parsed)) return null;
            DateTime old = Value ?? DateTime.Now;
            if (Format == DateTimeFormat.ShortTime) return old.Date + parsed.TimeOfDay;
            if (Format == DateTimeFormat.ShortDate) return parsed.Date + old.TimeOfDay;
            return parsed;
        }

        protected override string ToText(DateTime value)
        {
            string pattern = Format == DateTimeFormat.ShortTime ? "t" : Format == DateTimeFormat.ShortDate ? "d" : "G";
            return value.ToString(pattern, CultureInfo.CurrentCulture);
        }

        protected override DateTime? Step(DateTime? value, int direction)
        {
            DateTime current = value ?? DateTime.Now;
            return Format == DateTimeFormat.ShortDate ? current.AddDays(direction) : current.AddMinutes(direction);
        }
    }

    /// <summary>
    /// Adds nothing to DateTimeUpDown, so it has no calendar or time drop-down, unlike the
    /// toolkit's DateTimePicker.
    /// </summary>
    public class DateTimePicker : DateTimeUpDown
    {
    }

    /// <summary>A swatch button that opens the system colour dialog.</summary>
    public class ColorPicker : UserControl
    {
        public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register("SelectedColor", typeof(Color), typeof(ColorPicker),
            new FrameworkPropertyMetadata(Colors.Black, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedColorChanged));

        public static readonly RoutedEvent SelectedColorChangedEvent = EventManager.RegisterRoutedEvent("SelectedColorChanged", RoutingStrategy.Bubble,
            typeof(RoutedPropertyChangedEventHandler<Color>), typeof(ColorPicker));

        private readonly Button swatch = new Button { MinHeight = 20, Background = Brushes.Black };

        public ColorPicker()
        {
            swatch.Click += (s, e) =>
            {
                Color c = SelectedColor;
                using (System.Windows.Forms.ColorDialog dialog = new System.Windows.Forms.ColorDialog { FullOpen = true, Color = System.Drawing.Color.FromArgb(c.A, c.R, c.G, c.B) })
                {
                    if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        SelectedColor = Color.FromArgb(dialog.Color.A, dialog.Color.R, dialog.Color.G, dialog.Color.B);
                }
            };
            Content = swatch;
        }

        public Color SelectedColor
        {
            get { return (Color)GetValue(SelectedColorProperty); }
            set { SetValue(SelectedColorProperty, value); }
        }

        public event RoutedPropertyChangedEventHandler<Color> SelectedColorChanged
        {
            add { AddHandler(SelectedColorChangedEvent, value); }
            remove { RemoveHandler(SelectedColorChangedEvent, value); }
        }

        private static void OnSelectedColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ColorPicker picker = (ColorPicker)d;
            picker.swatch.Background = new SolidColorBrush((Color)e.NewValue);
            picker.RaiseEvent(new RoutedPropertyChangedEventArgs<Color>((Color)e.OldValue, (Color)e.NewValue, SelectedColorChangedEvent));
        }
    }

    /// <summary>
    /// Adds nothing to the WPF RichTextBox, so it lacks the toolkit's Text and TextFormatter
    /// members.
    /// </summary>
    public class RichTextBox : System.Windows.Controls.RichTextBox
    {
    }
}
