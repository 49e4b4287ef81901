using ArtImageGenerator.Resources.Models;
using ArtImageGenerator.Resources.Services;
using ArtImageGenerator.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ArtImageGenerator.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WelcomePage : ContentPage
    {
        /// <summary>
        /// Code-behind only loads the XAML; slide content, subscription selection and prices come
        /// from bindings, not from this class.
        /// </summary>
        public WelcomePage()
        {
            // Compiled XAML builds the layout here.
            InitializeComponent();
        }
    }
}
