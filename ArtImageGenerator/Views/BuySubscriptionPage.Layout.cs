/*
 * Builds the subscription page in code: three tappable plan cards, which pass "1", "2" or "3" to
 * one bound command, then continue, restore and close buttons and a busy overlay.
 */
namespace ArtImageGenerator.Views
{
    using Xamarin.Forms;
    using Xamarin.Forms.PancakeView;
    using ArtImageGenerator.Resources.Localization;

    public partial class BuySubscriptionPage : ContentPage
    {
        private void InitializeComponent()
        {
            var isTablet = Device.Idiom == TargetIdiom.Tablet;
            var resources = new ResourceDictionary();

            var labelStyle = new Style(typeof(Label));
            labelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.Black });
            resources.Add(labelStyle);

            var pancakeStyle = new Style(typeof(PancakeView));
            pancakeStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(6) });
            pancakeStyle.Setters.Add(new Setter { Property = PancakeView.CornerRadiusProperty, Value = new CornerRadius(12) });
            pancakeStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.White });
            pancakeStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand });
            resources.Add(pancakeStyle);

            var featureIcon = new Style(typeof(Label));
            featureIcon.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Application.Current.Resources["Primary"] });
            featureIcon.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = isTablet ? 64d : Device.GetNamedSize(NamedSize.Title, typeof(Label)) });
            featureIcon.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = "IconsRegularFont" });
            featureIcon.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = isTablet ? 120d : 60d });
            featureIcon.Setters.Add(new Setter { Property = VisualElement.MinimumWidthRequestProperty, Value = isTablet ? 120d : 60d });
            featureIcon.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center });
            featureIcon.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.End });
            featureIcon.Setters.Add(new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Center });
            resources.Add("FeatureIcon", featureIcon);

            var featureLabel = new Style(typeof(Label));
            featureLabel.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = isTablet ? 30d : Device.GetNamedSize(NamedSize.Medium, typeof(Label)) });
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
            nextButton.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = isTablet ? 72d : 48d });
            nextButton.Setters.Add(new Setter { Property = Button.CornerRadiusProperty, Value = isTablet ? 36 : 24 });
            nextButton.Setters.Add(new Setter { Property = Button.FontSizeProperty, Value = isTablet ? Device.GetNamedSize(NamedSize.Title, typeof(Button)) : Device.GetNamedSize(NamedSize.Medium, typeof(Button)) });
            resources.Add("NextButton", nextButton);

            var periodLabel = new Style(typeof(Label));
            periodLabel.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.StartAndExpand });
            periodLabel.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.Black });
            periodLabel.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center });
            periodLabel.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 18d });
            periodLabel.Setters.Add(new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold });
            resources.Add("PeriodLabel", periodLabel);

            global::Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(this, true);
            global::Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SetModalPresentationStyle(On<global::Xamarin.Forms.PlatformConfiguration.iOS>(), global::Xamarin.Forms.PlatformConfiguration.iOSSpecific.UIModalPresentationStyle.Automatic);
            this.Resources = resources;

            var rootGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowDefinitions =
                {
                    new RowDefinition(),
                    new RowDefinition { Height = new GridLength(45) },
                    new RowDefinition { Height = new GridLength(240) },
                    new RowDefinition { Height = new GridLength(65) },
                    new RowDefinition { Height = new GridLength(30) },
                }
            };

            var features = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Spacing = 16,
                Children =
                {
                    new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Spacing = 16,
                        Children =
                        {
                            new Label { Text = "\uF302", Style = featureIcon },
                            new Label { Text = LocalizeResource.SubscritionFeatures1, Style = featureLabel, FontAttributes = FontAttributes.Bold },
                        }
                    },
                    new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Spacing = 16,
                        Children =
                        {
                            new Label { Text = "\uF047", Style = featureIcon },
                            new Label { Text = LocalizeResource.SubscritionFeatures2, Style = featureLabel, FontAttributes = FontAttributes.Bold },
                        }
                    },
                    new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Spacing = 16,
                        Children =
                        {
                            new Label { Text = "\uF641", Style = featureIcon },
                            new Label { Text = LocalizeResource.SubscritionFeatures3, Style = featureLabel, FontAttributes = FontAttributes.Bold },
                        }
                    },
                }
            };
            rootGrid.Children.Add(features);

            var plansGrid = new Grid
            {
                Margin = new Thickness(8, 0),
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
                }
            };
            Grid.SetRow(plansGrid, 2);

            var weekBorder = new Border { Color = Color.Gold };
            weekBorder.SetBinding(Border.ThicknessProperty, new Binding("SelectType1"));
            var weekTap = new TapGestureRecognizer { CommandParameter = "1" };
            weekTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("SelectSubscriptionTypeCommand"));
            var weekPriceSpan = new Span { FontAttributes = FontAttributes.Bold };
            weekPriceSpan.SetBinding(Span.TextProperty, new Binding("PriceWeek"));
            var weekPrice = new Label
            {
                Style = priceLabel,
                HorizontalTextAlignment = TextAlignment.Center,
                FormattedText = new FormattedString
                {
                    Spans = { weekPriceSpan, new Span { Text = " " }, new Span { Text = LocalizeResource.Week } }
                }
            };
            var weekCard = new PancakeView
            {
                Border = weekBorder,
                Shadow = new DropShadow { BlurRadius = 8f, Color = Color.Gray },
                Content = new StackLayout
                {
                    Padding = new Thickness(2, 16),
                    Orientation = StackOrientation.Horizontal,
                    Margin = new Thickness(16, 0),
                    Children =
                    {
                        new Label { Text = LocalizeResource.SubscribePageWeek, Style = periodLabel },
                        weekPrice,
                    }
                }
            };
            weekCard.GestureRecognizers.Add(weekTap);
            Grid.SetColumn(weekCard, 0);
            Grid.SetRow(weekCard, 0);
            plansGrid.Children.Add(weekCard);

            var monthBorder = new Border { Color = Color.Gold };
            monthBorder.SetBinding(Border.ThicknessProperty, new Binding("SelectType2"));
            var monthTap = new TapGestureRecognizer { CommandParameter = "2" };
            monthTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("SelectSubscriptionTypeCommand"));
            var monthPriceSpan = new Span { FontAttributes = FontAttributes.Bold };
            monthPriceSpan.SetBinding(Span.TextProperty, new Binding("PriceMonth"));
            var monthCard = new PancakeView
            {
                Shadow = new DropShadow { BlurRadius = 8f, Color = Color.Gray },
                Border = monthBorder,
                Content = new StackLayout
                {
                    Padding = new Thickness(2, 16),
                    Orientation = StackOrientation.Horizontal,
                    Margin = new Thickness(16, 0),
                    Children =
                    {
                        new Label { Text = LocalizeResource.SubscribePageMonth, Style = periodLabel },
                        new Label
                        {
                            Style = priceLabel,
                            HorizontalOptions = LayoutOptions.Center,
                            HorizontalTextAlignment = TextAlignment.Center,
                            FormattedText = new FormattedString
                            {
                                Spans = { monthPriceSpan, new Span { Text = " " }, new Span { Text = LocalizeResource.Month } }
                            }
                        },
                    }
                }
            };
            monthCard.GestureRecognizers.Add(monthTap);
            Grid.SetRow(monthCard, 1);
            plansGrid.Children.Add(monthCard);

            var yearBorder = new Border { Color = Color.Gold };
            yearBorder.SetBinding(Border.ThicknessProperty, new Binding("SelectType3"));
            var yearTap = new TapGestureRecognizer { CommandParameter = "3" };
            yearTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("SelectSubscriptionTypeCommand"));
            var yearPriceSpan = new Span { FontAttributes = FontAttributes.Bold };
            yearPriceSpan.SetBinding(Span.TextProperty, new Binding("PriceYear"));
            var yearCard = new PancakeView
            {
                Shadow = new DropShadow { BlurRadius = 8f, Color = Color.Gray },
                Border = yearBorder,
                Content = new StackLayout
                {
                    Padding = new Thickness(2, 16),
                    Orientation = StackOrientation.Horizontal,
                    Margin = new Thickness(16, 0),
                    Children =
                    {
                        new Label { Text = LocalizeResource.SubscribePageYear, Style = periodLabel },
                        new Label
                        {
                            Style = priceLabel,
                            HorizontalOptions = LayoutOptions.Center,
                            HorizontalTextAlignment = TextAlignment.Center,
                            FormattedText = new FormattedString
                            {
                                Spans = { yearPriceSpan, new Span { Text = " " }, new Span { Text = LocalizeResource.Year } }
                            }
                        },
                    }
                }
            };
            yearCard.GestureRecognizers.Add(yearTap);
            Grid.SetRow(yearCard, 2);
            plansGrid.Children.Add(yearCard);

            rootGrid.Children.Add(plansGrid);

            var continueButton = new Button
            {
                Text = LocalizeResource.WelcomePageButton4,
                BackgroundColor = (Color)Application.Current.Resources["NavigationPrimary"],
                TextColor = Color.White,
                Margin = new Thickness(12, 4),
                HeightRequest = 55,
                FontAttributes = FontAttributes.Bold,
            };
            continueButton.Clicked += OnNext;
            continueButton.SetDynamicResource(VisualElement.StyleProperty, "NextButton");
            Grid.SetRow(continueButton, 3);
            rootGrid.Children.Add(continueButton);

            var cancelLabel = new Label
            {
                FontSize = isTablet
                    ? Device.GetNamedSize(NamedSize.Large, typeof(Label))
                    : (Device.RuntimePlatform == Device.iOS
                        ? Device.GetNamedSize(NamedSize.Header, typeof(Label))
                        : Device.GetNamedSize(NamedSize.Medium, typeof(Label))),
                HorizontalOptions = LayoutOptions.Center,
                TextColor = Color.Gray,
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(16, 0, 16, 4),
            };
            cancelLabel.SetBinding(Label.TextProperty, new Binding("CancelSubtitle"));
            Grid.SetRow(cancelLabel, 4);
            rootGrid.Children.Add(cancelLabel);

            var busyIndicator = new ActivityIndicator
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Color = Color.White,
            };
            busyIndicator.SetBinding(ActivityIndicator.IsRunningProperty, new Binding("IsBusy"));
            var busyOverlay = new StackLayout
            {
                BackgroundColor = Color.Black,
                Opacity = 0.7,
                Children = { busyIndicator }
            };
            busyOverlay.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsBusy"));
            Grid.SetRowSpan(busyOverlay, 5);
            AbsoluteLayout.SetLayoutFlags(busyOverlay, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(busyOverlay, new Rectangle(0, 0, 1, 1));
            rootGrid.Children.Add(busyOverlay);

            var closeButton = new ImageButton
            {
                Source = "close",
                VerticalOptions = LayoutOptions.Start,
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.Start,
                WidthRequest = 40,
                HeightRequest = 40,
                Margin = new Thickness(8, 8, 0, 0),
            };
            closeButton.Clicked += OnClose;
            closeButton.SetBinding(VisualElement.OpacityProperty, new Binding("Opacity"));
            rootGrid.Children.Add(closeButton);

            var restoreButton = new Button
            {
                Text = LocalizeResource.SubscribePageRestore,
                TextColor = Color.Gray,
                VerticalOptions = LayoutOptions.Start,
                FontSize = Device.RuntimePlatform == Device.iOS
                    ? Device.GetNamedSize(NamedSize.Small, typeof(Button))
                    : Device.GetNamedSize(NamedSize.Caption, typeof(Button)),
                HorizontalOptions = LayoutOptions.End,
                WidthRequest = 100,
                Margin = new Thickness(0, 8, 8, 0),
                BackgroundColor = Color.Transparent,
                Padding = new Thickness(0),
            };
            restoreButton.SetBinding(Button.CommandProperty, new Binding("RestorePurchase"));
            Grid.SetRow(restoreButton, 0);
            rootGrid.Children.Add(restoreButton);

            Content = rootGrid;
        }
    }
}
