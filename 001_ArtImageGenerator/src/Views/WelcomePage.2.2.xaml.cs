using ArtImageGenerator.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ArtImageGenerator.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WelcomePage : ContentPage
    {
        /// <summary>
        /// Same constructor as the Android page; layout lives in XAML.
        /// </summary>
        public WelcomePage()
        {
            // Wires up the OnNext click handler from XAML.
            InitializeComponent();
        }
    }
}
