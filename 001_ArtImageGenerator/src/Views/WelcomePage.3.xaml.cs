using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ArtImageGenerator.Views
{
   [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class WelcomePage : ContentPage
    {
    public WelcomePage ()
    {
      // Builds the page's controls from its XAML; fields are null until this runs.
      InitializeComponent ();
    }
  }
}
