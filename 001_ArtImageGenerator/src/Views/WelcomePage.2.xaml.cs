namespace ArtImageGenerator.Views
{
    using Xamarin.Forms;
    using Xamarin.Forms.Internals;

    public partial class WelcomePage : ContentPage
    {
        /// <summary>
        /// Builds styles, then overlay children in order: later children draw above earlier ones.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ResourceDictionary();

            var defaultLabel = new Style(typeof(Label));
            defaultLabel.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.Black });
            resources.Add(defaultLabel);

            var defaultPancake = new Style(typeof(global::Xamarin.Forms.PancakeView.PancakeView));
            defaultPancake.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(6) });
            defaultPancake.Setters.Add(new Setter { Property = global::Xamarin.Forms.PancakeView.PancakeView.CornerRadiusProperty, Value = new CornerRadius(12) });
            defaultPancake.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.White });
            defaultPancake.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand });
            resources.Add(defaultPancake);

            var featureIcon = new Style(typeof(Label));
            featureIcon.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Application.Current.Resources["Primary"] });
            featureIcon.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = (double)new OnIdiom<double> { Phone = Device.GetNamedSize(NamedSize.Title, typeof(Label)), Tablet = 64 } });
            featureIcon.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = "IconsRegularFont" });
            featureIcon.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = (double)new OnIdiom<double> { Phone = 60, Tablet = 120 } });
            featureIcon.Setters.Add(new Setter { Property = VisualElement.MinimumWidthRequestProperty, Value = (double)new OnIdiom<double> { Phone = 60, Tablet = 120 } });
            featureIcon.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center });
            featureIcon.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.End });
            featureIcon.Setters.Add(new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Center });
            resources.Add("FeatureIcon", featureIcon);

            var featureLabel = new Style(typeof(Label));
            featureLabel.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = (double)new OnIdiom<double> { Phone = Device.GetNamedSize(NamedSize.Medium, typeof(Label)), Tablet = 30 } });
            featureLabel.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.Black });
            featureLabel.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand });
            featureLabel.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center });
            resources.Add("FeatureLabel", featureLabel);

            var freeDayLabel = new Style(typeof(Label));
            freeDayLabel.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center });
            freeDayLabel.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = Device.GetNamedSize(NamedSize.Small, typeof(Label)) });
            freeDayLabel.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.CenterAndExpand });
            freeDayLabel.Setters.Add(new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Center });
            freeDayLabel.Setters.Add(new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Center });
            freeDayLabel.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.Black });
            resources.Add("FreeDayLabel", freeDayLabel);

            var priceLabel = new Style(typeof(Label));
            priceLabel.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center });
            priceLabel.Setters.Add(new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Center });
            priceLabel.Setters.Add(new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Center });
            priceLabel.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.Black });
            priceLabel.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.CenterAndExpand });
            priceLabel.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = Device.GetNamedSize(NamedSize.Body, typeof(Label)) });
            resources.Add("PriceLabel", priceLabel);

            var nextButton = new Style(typeof(Button));
            nextButton.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = (double)new OnIdiom<double> { Phone = 48, Tablet = 72 } });
            nextButton.Setters.Add(new Setter { Property = Button.CornerRadiusProperty, Value = (int)new OnIdiom<int> { Phone = 24, Tablet = 36 } });
            nextButton.Setters.Add(new Setter { Property = Button.FontSizeProperty, Value = (double)new OnIdiom<double> { Phone = Device.GetNamedSize(NamedSize.Medium, typeof(Button)), Tablet = Device.GetNamedSize(NamedSize.Title, typeof(Button)) } });
            resources.Add("NextButton", nextButton);

            var periodLabel = new Style(typeof(Label));
            periodLabel.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.StartAndExpand });
            periodLabel.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.Black });
            periodLabel.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center });
            periodLabel.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 18.0 });
            periodLabel.Setters.Add(new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold });
            resources.Add("PeriodLabel", periodLabel);

            Resources = resources;
            SetValue(global::Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);

            var layout = new AbsoluteLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            var content = new StackLayout
            {
                Padding = new Thickness(0, 16),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            AbsoluteLayout.SetLayoutFlags(content, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(content, new Rectangle(0, 0, 1, 1));

            indicatorView = new IndicatorView
            {
                StyleId = "indicatorView",
                IndicatorColor = Color.LightGray,
                SelectedIndicatorColor = (Color)Application.Current.Resources["NavigationPrimary"],
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            WelcomeCarousel = new CarouselView
            {
                StyleId = "WelcomeCarousel",
                IndicatorView = indicatorView,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Never,
                Margin = new Thickness(0, 0, 0, 16),
                IsBounceEnabled = false,
                Loop = false,
                VerticalOptions = LayoutOptions.FillAndExpand,
                ItemsLayout = new LinearItemsLayout(ItemsLayoutOrientation.Horizontal)
                {
                    SnapPointsType = SnapPointsType.MandatorySingle
                }
            };
            WelcomeCarousel.SetBinding(ItemsView.ItemsSourceProperty, "Items");
            WelcomeCarousel.SetBinding(CarouselView.PositionProperty, "Position", BindingMode.TwoWay);

            var itemTemplate = new DataTemplate();
            var itemTemplateLoader = new WelcomeItemTemplate
            {
                parentValues = new object[] { itemTemplate, WelcomeCarousel, content, layout, this },
                root = this
            };
            ((IDataTemplate)itemTemplate).LoadTemplate = itemTemplateLoader.LoadDataTemplate;
            WelcomeCarousel.ItemTemplate = itemTemplate;

            content.Children.Add(WelcomeCarousel);
            content.Children.Add(indicatorView);
            layout.Children.Add(content);

            var busyOverlay = new StackLayout
            {
                BackgroundColor = Color.Black,
                Opacity = 0.7
            };
            busyOverlay.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");
            AbsoluteLayout.SetLayoutFlags(busyOverlay, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(busyOverlay, new Rectangle(0, 0, 1, 1));

            var busyIndicator = new ActivityIndicator
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Color = Color.White
            };
            busyIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");
            busyOverlay.Children.Add(busyIndicator);
            layout.Children.Add(busyOverlay);

            var closeButton = new ImageButton
            {
                Source = "close",
                VerticalOptions = LayoutOptions.Start,
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.Start,
                WidthRequest = 40,
                HeightRequest = 40,
                Margin = new Thickness(8, 8, 0, 0)
            };
            closeButton.Clicked += OnClose;
            closeButton.SetBinding(VisualElement.OpacityProperty, "Opacity");
            layout.Children.Add(closeButton);

            Content = layout;
        }
    }
}
