/*
 * Shows a welcome carousel that moves forward one slide per Next tap, turns Next at position 3
 * into a purchase call, and on closing records that the welcome flow ended and replaces the app's
 * main page. The view model can trigger closing through its ClosePage event, wired in the
 * constructor.
 */
using ArtImageGenerator.Common;
using ArtImageGenerator.Services;
using ArtImageGenerator.ViewModels;
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ArtImageGenerator.Views
{
    public partial class WelcomePage : ContentPage
    {
        public WelcomeViewModel vm { get; set; }

        public WelcomePage()
        {
            InitializeComponent();

            vm = new WelcomeViewModel();
            vm.ClosePage += OnClosePage;
            BindingContext = vm;
        }

        private void OnClosePage()
        {
            Consts.TrackEvent("close_welcome_page");
            PreferencesHelper.IsWelcomeEnd = true;
            // Replacing MainPage removes this page from view.
            Application.Current.MainPage = new MainPage();
        }

        private async void OnNext(object sender, EventArgs e)
        {
            // At position 3 Next awaits the purchase and returns without scrolling, so the
            // carousel stays put.
            if (WelcomeCarousel.Position == 3)
            {
                await vm.Purchase();
                return;
            }

            WelcomeCarousel.ScrollTo(WelcomeCarousel.Position + 1);
        }

        private void OnClose(object sender, EventArgs e)
        {
            OnClosePage();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (Device.RuntimePlatform == Device.iOS)
            {
                // On iOS the tracking request is made each time the page appears.
                DependencyService.Get<ITrackingService>().RequestAppTracking();
                PreferencesHelper.IsAppTrackingRequest = true;
            }
        }
    }
}
