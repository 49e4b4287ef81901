/*
 * Sharing and review actions: ShareImage downloads an image by its link into a cache file and
 * opens the system share sheet on it, ShareAppLink shares the store link as text, and
 * RequestAppReview asks whether the user likes the app before a store review. Each records an
 * analytics event through Consts.TrackEvent.
 */
using ArtImageGenerator.Resources.Localization;
using ArtImageGenerator.Services;
using Plugin.StoreReview;
using System;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ArtImageGenerator.Common
{
    public class CommonHelper
    {
        public static async Task ShareImage(string link)
        {
            Consts.TrackEvent("share_image");
            // An empty link means the image isn't ready yet, so the user gets the in-progress
            // message and nothing is shared.
            if (string.IsNullOrEmpty(link))
            {
                await Application.Current.MainPage.DisplayAlert(LocalizeResource.AppName, LocalizeResource.ImageInProcessMessage, LocalizeResource.ButtonOk);
                return;
            }

            var fileSaver = DependencyService.Get<IFileStorage>();
            string path = fileSaver.GetCachePath();
            var file = await FileSaveService.GetFileByLink(link);
            // WriteAllBytes replaces any file already at that path before it is shared.
            File.WriteAllBytes(path, file);
            await Share.RequestAsync(new ShareFileRequest
            {
                Title = Consts.AppLink,
                File = new ShareFile(path)
            });
        }

        public static async Task ShareAppLink()
        {
            Consts.TrackEvent("share_app_link");
            var shareMyAppRequest = new ShareTextRequest();
            shareMyAppRequest.Uri = Consts.AppLink;
            shareMyAppRequest.Title = "AI Art generator";
            shareMyAppRequest.Text = shareMyAppRequest.Title;
            shareMyAppRequest.Subject = shareMyAppRequest.Title;
            await Share.RequestAsync(shareMyAppRequest);
        }

        public static async void RequestAppReview()
        {
            if (await Application.Current.MainPage.DisplayAlert(LocalizeResource.RateAppTitleDialog, string.Empty, LocalizeResource.AnswerYes, LocalizeResource.AnswerNo))
            {
                Consts.TrackEvent("user_like_yes");
                // A yes leads to the store's review prompt, started on the main thread; a no only
                // records the event.
                Device.BeginInvokeOnMainThread(() => { CrossStoreReview.Current.RequestReview(false); });
            }
            else
            {
                Consts.TrackEvent("user_like_no");
            }
        }
    }
}
