using ArtImageGenerator.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ArtImageGenerator.Views
{
    public partial class BuySubscriptionPage : ContentPage
    {
    }
}
