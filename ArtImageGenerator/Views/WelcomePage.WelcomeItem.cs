using ArtImageGenerator.ViewModels;
using PropertyChanged;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ArtImageGenerator.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WelcomePage : ContentPage
    {
    }
}

namespace ArtImageGenerator.ViewModels
{
    /// <summary>
    /// Bindable settings for one welcome screen; the attribute raises PropertyChanged for every
    /// auto-property, so setting any of them at runtime updates the bound view. A page with IsPay
    /// set carries the shared offer view model in DataContext.
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class WelcomeItem
    {
        public double SpacingOutside { get; set; }
        public double SpacingInside { get; set; }
        public bool IsShowImage => !string.IsNullOrEmpty(Image);
        public string Image { get; set; }
        public string Title { get; set; }
        public string Subtitle { get; set; }
        public string ButtonName { get; set; }
        public bool IsPay { get; set; } = false;
        /// <summary>
        /// Set this only for a page with IsPay true, so its button can bind to purchase commands.
        /// </summary>
        public RemoveAdsViewModel DataContext { get; set; }

        public int MinHigh { get; set; }
        public int MinWidth { get; set; }
    }
}
