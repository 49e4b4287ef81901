/*
 * Runs the settings screen's button handlers, each independent of the others with no shared state.
 * They open the store review page, share the app link, start an email to the developer addresses,
 * or let the user open the privacy policy or terms of use in the browser. Rating and contact
 * clicks are logged through Consts.TrackEvent before the action runs.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ArtImageGenerator.Resources.Localization;
using ArtImageGenerator.Common;
using Plugin.StoreReview;

namespace ArtImageGenerator.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsPage : ContentPage
    {
        public SettingsPage()
        {
            InitializeComponent();
        }

        private void OnRateApp(object sender, EventArgs e)
        {
            Consts.TrackEvent("click_rate_app");

            CrossStoreReview.Current.OpenStoreReviewPage("YOUR_APP_STORE_ID");
        }

        private async void OnShareApp(object sender, EventArgs e)
        {
            await CommonHelper.ShareAppLink();
        }

        private async void OnContactDeveloper(object sender, EventArgs e)
        {
            Consts.TrackEvent("contact_developer");

            try
            {
                var message = new EmailMessage
                {
                    Subject = "AI Art",
                    To = Consts.DeveloperMails,
                };
                // Opens the platform mail composer; a FeatureNotSupportedException or any other
                // exception is caught and dropped, so the handler returns without feedback.
                await Email.ComposeAsync(message);
            }
            catch (FeatureNotSupportedException fbsEx)
            {
            }
            catch (Exception ex)
            {
            }
        }

        private async void OnSelectPrivacyOrTermsOfUse(object sender, EventArgs e)
        {
            // The result is compared against the same localized titles passed as buttons, so only
            // those two choices open a link; Cancel or any other result does nothing.
            var result = await DisplayActionSheet(null, "Cancel", null, LocalizeResource.PrivacyPolicy, LocalizeResource.TermsOfuse);

            if (result == LocalizeResource.PrivacyPolicy)
            {
                // Open url in browser
                await Browser.OpenAsync(LocalizeResource.PrivacyPolicyLink, BrowserLaunchMode.SystemPreferred);
            }
            else if (result == LocalizeResource.TermsOfuse)
            {
                // Open url in browser
                await Browser.OpenAsync(LocalizeResource.TermsOfUseLink, BrowserLaunchMode.SystemPreferred);
            }
        }
    }
}
