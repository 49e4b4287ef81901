/*
 * Backs the screen for one generated image, exposing its best URL and busy state and handling
 * share, save, regenerate, delete, copy and upscale actions. Wherever both exist, the upscaled URL
 * wins over the original. Upscale drives GenerationImageService.SuperResolution, then reloads the
 * record from DataService. It then raises change notices for the derived properties, because they
 * read the model directly and SetProperty on Model does not raise them.
 */
using System.Net.Http;
using ArtImageGenerator.Common;
using ArtImageGenerator.Models;
using ArtImageGenerator.Services;
using Xamarin.Forms;
using Xamarin.Essentials;
using ArtImageGenerator.Resources.Localization;



namespace ArtImageGenerator.ViewModels
{
    public class PreviewVM : BaseViewModel
    {
        IMediaService _service;
        ImageGeneratorModel _model;
        
        public string Image
        {
            // Falls back to ResultUrl, which may still be empty while the job is running.
            get => string.IsNullOrEmpty(_model.UpscaleUrl) ? _model.ResultUrl : _model.UpscaleUrl;
        }

        public bool IsBusyOrProcess
        {
            // Stays true while the model itself reports processing, even after IsBusy is cleared.
            // The setter writes only IsBusy.
            get => IsBusy || (_model?.IsImageProcessing ?? false);
            set
            {
                IsBusy = value;
                OnPropertyChanged(nameof(IsBusyOrProcess));
            }
        }

        public bool IsUpscaled => !string.IsNullOrEmpty(_model?.UpscaleUrl);
        
        public bool IsUpscaleEnabled => string.IsNullOrEmpty(_model?.UpscaleUrl);

        public ImageGeneratorModel Model
        {
            get => _model;
            set => SetProperty(ref _model, value);
        }
        

        public PreviewVM(ImageGeneratorModel model)
        {
            _model = model;
            _service = DependencyService.Get<IMediaService>();
        }

        internal async void Share()
        {
            if (string.IsNullOrEmpty(_model.UpscaleUrl))
            {
                await CommonHelper.ShareImage(_model.ResultUrl);
            }
            else
            {
                await CommonHelper.ShareImage(_model.UpscaleUrl);
            }
        }

        internal async void GenerateAgain()
        {
            // Starts a fresh text-to-image job with the same prompts at a fixed 512×512. The new
            // record reaches the list through the "UpdateImages" message, not through this view
            // model.
            await GenerationImageService.FromText(_model.Prompt, _model.NegativePrompt, 512, 512);
        }
        
        internal async void SaveToGallery()
        {
            Consts.TrackEvent("save_to_gallery");

            var link = string.IsNullOrEmpty(_model.UpscaleUrl) ? _model.ResultUrl : _model.UpscaleUrl;
            // An empty link means no result exists yet, so the user is told the image is still
            // processing.
            if (string.IsNullOrEmpty(link))
            {
                await Application.Current.MainPage.DisplayAlert(LocalizeResource.AppName, LocalizeResource.ImageInProcessMessage, LocalizeResource.ButtonOk);
                return;
            }
            
            byte[] data = await FileSaveService.GetFileByLink(link);

            // iOS uses the synchronous save and Android the async one. On any other platform the
            // image is downloaded but not saved, and the success alert still shows.
            if (Device.RuntimePlatform == Device.iOS)
            {
                 _service.SaveImageFromByte(data, "ai_iamge.png");
            }

            if (Device.RuntimePlatform == Device.Android)
            {
                await _service.SaveImageFromByteAsync(data, "ai_iamge.png");
            }
            
            await Application.Current.MainPage.DisplayAlert("AI Image", "Success saved", "ОК");
        }

        internal void DeleteImage()
        {
            DataService.DeleteImage(_model);
            // "DeleteImages" is a separate message from "UpdateImages", for listeners that remove
            // the entry.
            MessagingCenter.Send(_model, "DeleteImages");
        }

        internal async void Upscale(int upscale)
        {
            IsBusyOrProcess = true;
            AdsManager.ShowAds();
            
            // SuperResolution returns false both on errors and on non-success replies, so up to
            // three attempts are made. For example, false, false, true stops after the third
            // attempt.
            int tryCount = 3;
            Model.UpscaleRatio = upscale;
            var result = false;
            while (result == false && tryCount > 0)
            {
                result = await GenerationImageService.SuperResolution(this._model, upscale);
                tryCount--;
            }

            // Reloading by id picks up the saved row, including the UpscaleUrl written by
            // SuperResolution.
            Model = await DataService.GetImagesById(_model.Id);
            OnPropertyChanged(nameof(Image));
            OnPropertyChanged(nameof(IsUpscaled));
            OnPropertyChanged(nameof(IsUpscaleEnabled));
            IsBusyOrProcess = false;
        }


        public async void Copy()
        {
            await Clipboard.SetTextAsync(Model.Prompt);
        }
    }
}
