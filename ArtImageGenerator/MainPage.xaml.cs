/*
 * Builds the tabbed main screen with icons from the solid icon font. Each time it appears it asks
 * iOS users about tracking, and once per page instance it may present the subscription page
 * modally.
 */
using ArtImageGenerator.Services;
using ArtImageGenerator.Views;
using Xamarin.Forms;

namespace ArtImageGenerator
{
    public partial class MainPage : TabbedPage
    {
        const int TabSize = 26;

        bool isFirstTime = true;

        public MainPage()
        {
            InitializeComponent();

            ImagesPage.IconImageSource = new FontImageSource
            {
                FontFamily = GlobalStatic.SolidIconsFontFamily,
                Glyph = GlobalStatic.ImageIcon,
                Size = TabSize
            };

            SettingsPage.IconImageSource = new FontImageSource
            {
                FontFamily = GlobalStatic.SolidIconsFontFamily,
                Glyph = GlobalStatic.SettingsIcon,
                Size = TabSize
            };
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            if (Device.RuntimePlatform == Device.iOS)
            {
                DependencyService.Get<ITrackingService>().RequestAppTracking();
            }

            // Shown only on the first appearance, after the welcome flow, from the second launch
            // on. With LaunchCount 1 it is skipped; with 2 it is shown.
            if (isFirstTime && Common.PreferencesHelper.IsWelcomeEnd && Common.PreferencesHelper.LaunchCount > 1)
            {
                await Navigation.PushModalAsync(new BuySubscriptionPage());
            }
            
            // Cleared after the check, so later appearances, such as returning from the modal
            // page, skip it.
            isFirstTime = false;
        }
    }
}
