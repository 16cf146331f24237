// Stand-in for the Xceed Toolkit's IntegerUpDown (not served here): a text box with up and down
// buttons that edits an integer. Typing or a button changes Value and Text and raises ValueChanged.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Xceed.Wpf.Toolkit
{
    public class IntegerUpDown : Control
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(IntegerUpDown),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnTextChanged));

        private static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(int?), typeof(IntegerUpDown),
            new FrameworkPropertyMetadata(null, OnValueChanged));

        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent("ValueChanged", RoutingStrategy.Bubble,
            typeof(RoutedPropertyChangedEventHandler<object>), typeof(IntegerUpDown));

        private readonly TextBox _textBox = new TextBox();

        public IntegerUpDown()
        {
            Grid grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition());
            grid.RowDefinitions.Add(new RowDefinition());
            Grid.SetRowSpan(_textBox, 2);
            _textBox.TextChanged += (sender, e) =>
            {
                int typed;
                if (int.TryParse(_textBox.Text, out typed))
                {
                    Value = typed;
                }
            };
            grid.Children.Add(_textBox);
            grid.Children.Add(CreateButton("▲", 0, 1));
            grid.Children.Add(CreateButton("▼", 1, -1));
            AddVisualChild(grid);
            _root = grid;
        }

        private readonly Grid _root;

        private RepeatButton CreateButton(string text, int row, int step)
        {
            RepeatButton button = new RepeatButton { Content = text, FontSize = 6, Padding = new Thickness(2, 0, 2, 0) };
            Grid.SetColumn(button, 1);
            Grid.SetRow(button, row);
            button.Click += (sender, e) => Value = (Value ?? 0) + step;
            return button;
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public int? Value
        {
            get { return (int?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public event RoutedPropertyChangedEventHandler<object> ValueChanged
        {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }

        protected override int VisualChildrenCount { get { return 1; } }

        protected override Visual GetVisualChild(int index) { return _root; }

        protected override Size MeasureOverride(Size constraint)
        {
            _root.Measure(constraint);
            return _root.DesiredSize;
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            _root.Arrange(new Rect(arrangeBounds));
            return arrangeBounds;
        }

        // Text set from outside (a binding) moves Value with it.
        private static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            IntegerUpDown upDown = (IntegerUpDown)d;
            int parsed;
            if (int.TryParse((string)e.NewValue, out parsed))
            {
                upDown.Value = parsed;
            }
            if (upDown._textBox.Text != (string)e.NewValue)
            {
                upDown._textBox.Text = (string)e.NewValue;
            }
        }

        // Text follows Value first, so a binding on Text holds the new number before ValueChanged.
        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            IntegerUpDown upDown = (IntegerUpDown)d;
            upDown.Text = e.NewValue == null ? string.Empty : e.NewValue.ToString();
            upDown.RaiseEvent(new RoutedPropertyChangedEventArgs<object>(e.OldValue, e.NewValue, ValueChangedEvent));
        }
    }
}
