/*
 * Shows one generated image from an ImageGeneratorModel and passes each button or toolbar event to
 * a PreviewVM, which also serves as the page's binding context. Upscaling runs only when
 * PurchaseManager.PurchaseExist is true; otherwise a subscription page opens modally instead.
 */
using ArtImageGenerator.Common;
using ArtImageGenerator.Models;
using ArtImageGenerator.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ArtImageGenerator.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PreviewImgPage : ContentPage
    {
        /// <summary>
        /// Set only in the constructor; it is the same object as BindingContext, so handlers and
        /// bindings share one state.
        /// </summary>
        PreviewVM VM;
        public PreviewImgPage(ImageGeneratorModel model)
        {
            InitializeComponent();

            VM = new PreviewVM(model);
            BindingContext = VM;
        }

        void ToolbarItem_Clicked(object sender, EventArgs e)
        {
            VM.Share();
        }

        void OnGenerateAgain(object sender, EventArgs e)
        {
            VM.GenerateAgain();
            AdsManager.ShowAds();
            // PopAsync is not awaited, so the handler returns before the page closes.
            Navigation.PopAsync();
        }

        void OnSaveGallery(object sender, EventArgs e)
        {
            Consts.TrackEvent("save_to_gallery");
            VM.SaveToGallery();
        }

        void OnDeleteClick(object sender, EventArgs e)
        {
            VM.DeleteImage();
        }

        void OnUpscale2(object sender, EventArgs e)
        {
            Consts.TrackEvent("try_upscale_2");
            // The "try_" event is logged before this check, so attempts without a subscription are
            // still counted.
            if (!PurchaseManager.PurchaseExist)
            {
                Navigation.PushModalAsync(new BuySubscriptionPage());
                return;
            }
            Consts.TrackEvent("upscale_2");
            VM.Upscale(2);
        }

        void OnUpscale4(object sender, EventArgs e)
        {
            Consts.TrackEvent("try_upscale_4");
            if (!PurchaseManager.PurchaseExist)
            {
                Navigation.PushModalAsync(new BuySubscriptionPage());
                return;
            }
            Consts.TrackEvent("upscale_4");
            // Same gate as the 2x handler, passing factor 4.
            VM.Upscale(4);
        }

        void OnCopy(object sender, EventArgs e)
        {
            VM.Copy();
        }
    }
}
