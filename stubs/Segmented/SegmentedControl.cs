// Stand-in for Plugin.Segmented: one button a segment; choosing one sets SelectedSegment and runs
// SegmentSelectedCommand with the segment's index. The chosen segment is marked with "●".
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

namespace Plugin.Segmented.Control
{
    public class SegmentedControl : ContentView
    {
        public static readonly BindableProperty SelectedSegmentProperty = BindableProperty.Create(nameof(SelectedSegment), typeof(int), typeof(SegmentedControl), 0, BindingMode.TwoWay, propertyChanged: (control, oldValue, newValue) => ((SegmentedControl)control).ShowSegments());
        public static readonly BindableProperty SegmentSelectedCommandProperty = BindableProperty.Create(nameof(SegmentSelectedCommand), typeof(ICommand), typeof(SegmentedControl));

        readonly StackLayout segments = new StackLayout { Orientation = StackOrientation.Horizontal };

        public SegmentedControl()
        {
            Content = segments;
        }

        public new IList<SegmentedControlOption> Children { get; } = new List<SegmentedControlOption>();

        public int SelectedSegment
        {
            get => (int)GetValue(SelectedSegmentProperty);
            set => SetValue(SelectedSegmentProperty, value);
        }

        public ICommand SegmentSelectedCommand
        {
            get => (ICommand)GetValue(SegmentSelectedCommandProperty);
            set => SetValue(SegmentSelectedCommandProperty, value);
        }

        /// <summary>
        /// These colours, the border width and the font size are kept but never applied to the
        /// buttons, unlike the real control, which styles its segments with them.
        /// </summary>
        public Color TintColor { get; set; }
        public Color SelectedTextColor { get; set; }
        public Color TextColor { get; set; }
        public int BorderWidth { get; set; }
        [TypeConverter(typeof(FontSizeConverter))]
        public double FontSize { get; set; }

        protected override void OnParentSet()
        {
            base.OnParentSet();
            ShowSegments();
        }

        void ShowSegments()
        {
            segments.Children.Clear();
            foreach (var option in Children)
            {
                var index = Children.IndexOf(option);
                var button = new Button { Text = index == SelectedSegment ? "● " + option.Text : option.Text };
                button.Clicked += (sender, e) =>
                {
                    SelectedSegment = index;
                    SegmentSelectedCommand?.Execute(index);
                };
                segments.Children.Add(button);
            }
        }
    }

    public class SegmentedControlOption : Element
    {
        public string Text { get; set; }
    }
}
