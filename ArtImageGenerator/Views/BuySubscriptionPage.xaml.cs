/*
 * Shows a modal page bound to a RemoveAdsViewModel; the next handler runs the view model's
 * subscription purchase command, and the page closes by popping itself off the modal stack.
 */
using System;
using ArtImageGenerator.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;

namespace ArtImageGenerator.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BuySubscriptionPage : ContentPage
    {
        RemoveAdsViewModel VM;
        public BuySubscriptionPage()
        {
            InitializeComponent();
            VM = new RemoveAdsViewModel();
            // Gives the view model a way to dismiss the page, using the same path as the close
            // handler.
            VM.ClosePage = () => OnClose(this, EventArgs.Empty);
            BindingContext = VM;
        }
        void OnNext(object sender, EventArgs e)
        {
            // The command is run with a null parameter.
            VM.BuySubscriptionCommand.Execute(null);
        }
        void OnClose(object sender, EventArgs e)
        {
            Navigation.PopModalAsync();
        }

    }
}
