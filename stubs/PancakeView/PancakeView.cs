// Stand-in for Xamarin.Forms.PancakeView: a framed content view whose border shows only while its
// thickness is above zero. The border takes the view's binding context, so its thickness can be
// bound.
namespace Xamarin.Forms.PancakeView
{
    public class PancakeView : Frame
    {
        public static new readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(nameof(CornerRadius), typeof(CornerRadius), typeof(PancakeView), default(CornerRadius));

        Border border;

        public PancakeView()
        {
            HasShadow = false;
            Padding = 0;
        }

        public new CornerRadius CornerRadius
        {
            get => (CornerRadius)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }

        /// <summary>
        /// The shadow is only kept here and never drawn, while the real view draws it.
        /// </summary>
        public DropShadow Shadow { get; set; }

        public Border Border
        {
            get => border;
            set
            {
                if (border != null)
                    border.PropertyChanged -= OnBorderChanged;
                border = value;
                border.PropertyChanged += OnBorderChanged;
                SetInheritedBindingContext(border, BindingContext);
                OnBorderChanged(border, null);
            }
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (border != null)
                SetInheritedBindingContext(border, BindingContext);
        }

        void OnBorderChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only the colour shows: any thickness above zero turns on the frame's own thin
            // border, where the real view draws the border at its thickness.
            BorderColor = border.Thickness > 0 ? border.Color : Color.Default;
        }
    }

    public class Border : BindableObject
    {
        public static readonly BindableProperty ThicknessProperty = BindableProperty.Create(nameof(Thickness), typeof(int), typeof(Border), 0);

        public Color Color { get; set; }

        public int Thickness
        {
            get => (int)GetValue(ThicknessProperty);
            set => SetValue(ThicknessProperty, value);
        }
    }

    public class DropShadow
    {
        public Color Color { get; set; }

        public float BlurRadius { get; set; }
    }
}
