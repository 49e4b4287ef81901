/*
 * Lets the user turn a description into a generated picture, either from text alone or guided by a
 * photo they pick, crop to a square and upload. OnPickPhoto opens the picker and cropper,
 * OnCropSuccess resizes and uploads the crop and keeps its result in pickFile, and OnGenerate then
 * picks the image or text request. The view model is shared with the XAML bindings and also
 * carries the busy flag.
 */
using ArtImageGenerator.Resources.Localization;
using ArtImageGenerator.ViewModels;
using Xamarin.Forms;

namespace ArtImageGenerator.Views
{
    public partial class ArtGenerationPage : ContentPage
    {
        /// <summary>
        /// Created in the constructor and set as BindingContext, so the values the page reads are
        /// the ones the XAML fields edit.
        /// </summary>
        public ArtGenerationVM VM;
        /// <summary>
        /// Stays null until a cropped image finishes uploading; once set, OnGenerate sends an image
        /// request instead of a text one while By Image is selected.
        /// </summary>
        string pickFile;
        public ArtGenerationPage()
        {
            InitializeComponent();
            VM = new ArtGenerationVM();
            BindingContext = VM;
        }
        async void OnGenerate(object sender, System.EventArgs e)
        {
            if (string.IsNullOrEmpty(VM.Description))
            {
                await DisplayAlert("Empty description", "Fill in description field to generate a picture",
                    LocalizeResource.Ok);
                return;
            }

            var isSuccess = false;
            VM.IsBusy = true;

            // An image request needs the By Image segment and an uploaded picture; otherwise the
            // description goes as a text request.
            if (VM.IsByImage && pickFile != null)
            {
                // Both requests ask for 512 by 512, the same size the cropped picture is resized
                // to before upload.
                isSuccess = await Services.GenerationImageService.FromImage(VM.Description, pickFile, VM.PromtStrength, VM.NegativeDescription, 512, 512);
            }
            else
            {
                isSuccess = await Services.GenerationImageService.FromText(VM.Description, VM.NegativeDescription, 512, 512);
            }

            VM.IsBusy = false;
            if (!isSuccess)
            {
                await DisplayAlert(LocalizeResource.GenerateErrorRequestTitle,
                    LocalizeResource.GenerateErrorRequestMessage,
                    LocalizeResource.Ok);
                return;
            }

            // Ads are shown only to users with no purchase recorded, and only after a successful
            // request.
            if (!Common.PreferencesHelper.UserBuyAny)
            {
                Common.AdsManager.ShowAds();
            }

            Navigation.PopAsync();
        }

        async void OnPickPhoto(object sender, System.EventArgs e)
        {
            var pickResult = await Xamarin.Essentials.MediaPicker.PickPhotoAsync(new Xamarin.Essentials.MediaPickerOptions()
            {

            });

            // A cancelled picker gives null, leaving any earlier upload in place.
            if (pickResult == null)
                return;

            // The 1:1 aspect ratio keeps the later 512 by 512 resize from stretching the picture.
            var cropperEngine = new Stormlion.ImageCropper.ImageCropper()
            {
                PageTitle = "Crop image to square",
                AspectRatioX = 1,
                AspectRatioY = 1,
                CropShape = Stormlion.ImageCropper.ImageCropper.CropShapeType.Rectangle,
                SelectSourceTitle = "Select source",
                PhotoLibraryTitle = "Photo Library",
                CancelButtonTitle = LocalizeResource.Cancel,
                Success = (imageFile) =>
                {
                    OnCropSuccess(imageFile);
                }
            };

            cropperEngine.Show(this, pickResult.FullPath);
        }

        async void OnCropSuccess(string imageFile)
        {
            VM.IsBusy = true;

            // The upload result replaces pickFile, so a null result switches generation back to a
            // text request.
            pickFile = await Services.UploadImageService.UploadImage(
                DependencyService.Get<Services.IImageService>().ResizeImage(imageFile, 512, 512),
                $"{System.Guid.NewGuid()}.png");

            VM.IsBusy = false;
        }
    }
}
