using Xamarin.Forms;
using Xamarin.Forms.Xaml; 

namespace ArtImageGenerator.Views
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class ArtListPage : ContentPage
    {
    }
}
