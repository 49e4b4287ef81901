// Stand-in for DevExpress' collection view for Xamarin.Forms: it hands its work on to Xamarin.Forms'
// own CollectionView.
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/xamarin/2014/forms/collectionview", "DevExpress.XamarinForms.CollectionView")]

namespace DevExpress.XamarinForms.CollectionView
{
    public static class Initializer
    {
        public static void Init()
        {
        }
    }

    public class DXCollectionView : Xamarin.Forms.CollectionView
    {
        public bool IsLoadMoreEnabled { get; set; }
    }
}
