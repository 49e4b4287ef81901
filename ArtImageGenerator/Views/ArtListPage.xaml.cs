/*
 * Code-behind that creates the list view model, gives it this page's navigation and binds it,
 * refreshes it and calls the coin subscription conversion on every appearance, and routes button
 * events to navigation or sharing.
 */
using Xamarin.Forms;
using ArtImageGenerator.ViewModels;
using System;
using ArtImageGenerator.Common;
using ArtImageGenerator.Models;

namespace ArtImageGenerator.Views
{
    public partial class ArtListPage : ContentPage
    {
        ArtListVM VM;
        
        public ArtListPage()
        {
            InitializeComponent();
            VM = new ArtListVM();
            VM.Navigation = Navigation;
            BindingContext = VM;

       }

         protected override void OnAppearing()
        {
            base.OnAppearing();
            VM.OnAppearing();
            // Runs on every appearance, including returns from the pages pushed below.
            CoinManager.ConvertToSubscription();
        }

         void OnCreate(object sender, EventArgs e)
        {
            Navigation.PushAsync(new ArtGenerationPage());
        }

        void OnBuyCoins(object sender, EventArgs e)
        {
            // Shown modally, so it is not pushed onto the list's navigation stack.
            Navigation.PushModalAsync(new BuySubscriptionPage());
        }

        async void OnShare(object sender, EventArgs e)
        {
            await CommonHelper.ShareAppLink();
        }
    }
}
