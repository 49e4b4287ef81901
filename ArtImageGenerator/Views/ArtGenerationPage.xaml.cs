namespace ArtImageGenerator.Views
{
    public partial class ArtGenerationPage : global::Xamarin.Forms.ContentPage
    {
        /// <summary>
        /// Bound as BindingContext in the constructor, so the XAML bindings (IsBusy, Description,
        /// PromtStrength) read and write this instance.
        /// </summary>
        public global::ArtImageGenerator.ViewModels.ArtGenerationVM VM;
        /// <summary>
        /// Stays null until a cropped image finishes uploading; once set, OnGenerate sends an image
        /// request instead of a text one while By Image is selected.
        /// </summary>
        string pickFile;
        public ArtGenerationPage()
        {
            InitializeComponent();
            VM = new ViewModels.ArtGenerationVM();
            BindingContext = VM;
        }
        async void OnGenerate(object sender, System.EventArgs e)
        {
            if (string.IsNullOrEmpty(VM.Description))
            {
                await DisplayAlert("Empty description", "Fill in description field to generate a picture",
                    global::ArtImageGenerator.Resources.Localization.LocalizeResource.Ok);
                return;
            }

            var isGenImgOrErr = false;
            VM.IsBusy = true;

            // An image request needs the By Image segment and an uploaded picture; otherwise the
            // description goes as a text request.
            if (VM.IsByImage && pickFile != null)
            {
                isGenImgOrErr = await Services.GenerationImageService.FromImage(VM.Description, pickFile, VM.PromtStrength, VM.NegativeDescription, 512, 512);
            }
            else
            {
                isGenImgOrErr = await Services.GenerationImageService.FromText(VM.Description, VM.NegativeDescription, 512, 512);
            }

            // Cleared before the result check, so the busy overlay is hidden on both the failure
            // and the success path.
            VM.IsBusy = false;
            if (!isGenImgOrErr)
            {
                await DisplayAlert(global::ArtImageGenerator.Resources.Localization.LocalizeResource.GenerateErrorRequestTitle,
                    global::ArtImageGenerator.Resources.Localization.LocalizeResource.GenerateErrorRequestMessage,
                    global::ArtImageGenerator.Resources.Localization.LocalizeResource.Ok);
                return;
            }

            // The ad is shown only after a successful request and only to users with no purchase.
            if (!Common.PreferencesHelper.UserBuyAny)
            {
                Common.AdsManager.ShowAds();
            }

            // The page is closed without awaiting the pop.
            Navigation.PopAsync();
        }

        async void OnPickPhoto(object sender, System.EventArgs e)
        {
            var pickResult = await Xamarin.Essentials.MediaPicker.PickPhotoAsync(new Xamarin.Essentials.MediaPickerOptions()
            {

            });

            if (pickResult == null)
                return;

            var cropperEngine = new Stormlion.ImageCropper.ImageCropper()
            {
                PageTitle = "Crop image to square",
                AspectRatioX = 1,
                AspectRatioY = 1,
                CropShape = Stormlion.ImageCropper.ImageCropper.CropShapeType.Rectangle,
                SelectSourceTitle = "Select source",
                PhotoLibraryTitle = "Photo Library",
                CancelButtonTitle = global::ArtImageGenerator.Resources.Localization.LocalizeResource.Cancel,
                Success = (imageFile) =>
                {
                    OnCropSuccess(imageFile);
                }
            };

            cropperEngine.Show(this, pickResult.FullPath);
        }

        async void OnCropSuccess(string imageFile)
        {
            // IsBusy shows the full-screen overlay, which covers the Generate button while the
            // upload runs.
            VM.IsBusy = true;

            // The image is resized to 512 by 512, matching the size requested in OnGenerate, and
            // gets a random GUID file name.
            pickFile = await Services.UploadImageService.UploadImage(
                global::Xamarin.Forms.DependencyService.Get<Services.IImageService>().ResizeImage(imageFile, 512, 512),
                $"{System.Guid.NewGuid()}.png");

            VM.IsBusy = false;
        }
    }
}
