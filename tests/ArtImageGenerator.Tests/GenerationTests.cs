/*
 * Drives the app end to end through Phone, which launches it on a fresh device folder pointed at a
 * local image API, and checks both what the screen shows and the rows DataService stores. Images,
 * Picture and Generated are helpers. Images reads every stored row, Picture downloads and decodes
 * a served link, and Generated reaches the tabs and submits a text prompt. Assert.Single on Images
 * relies on each test beginning with a new device folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using ArtImageGenerator.Models;
using ArtImageGenerator.Services;
using Plugin.InAppBilling;
using SkiaSharp;
using Xunit;

namespace ArtImageGenerator.Tests
{
    public class GenerationTests
    {
        /// <summary>
        /// One client shared by every Picture call.
        /// </summary>
        static readonly HttpClient http = new HttpClient();

        static ImageGeneratorModel[] Images()
        {
            // Runs the async read on the thread pool and blocks for its result, so tests can
            // assert synchronously.
            return Task.Run(DataService.GetAllImages).Result.ToArray();
        }

        static SKBitmap Picture(string link)
        {
            return SKBitmap.Decode(http.GetByteArrayAsync(link).Result);
        }

        static Phone Generated(string prompt)
        {
            var phone = Phone.WithTabs();
            phone.Tap("Create");
            // The editor is found by its placeholder text, spelled exactly as the screen shows it.
            phone.Enter("Expample: woman person", prompt);
            phone.Tap("Generate image");
            // A generations link on screen means polling has turned the pending row into a
            // picture.
            phone.Until($"image: {Phone.ImageApiAddress}/generations/");
            return phone;
        }

        [Fact]
        public void TextGivesAPendingRowThatPollingTurnsIntoAPicture()
        {
            // First taps Generate with an empty prompt and expects an alert, which typing 1
            // closes.
            var phone = Phone.WithTabs();
            phone.Tap("Create");
            phone.Tap("Generate image");
            phone.Until("Alert: Empty description");
            phone.Type("1");

            phone.Enter("Expample: woman person", "red fox in blue snow");
            // The second editor, labelled "Expample: ugly face", also gets text, so both fields
            // reach the request.
            phone.Enter("Expample: ugly face", "green");
            phone.Tap("Generate image");
            phone.Until("| red fox in blue snow");
            Assert.Contains("[4] Create", phone.Screen);
            phone.Until($"image: {Phone.ImageApiAddress}/generations/");

            // The printed history proves the row first showed under the busy overlay and the wait
            // message before its picture arrived.
            Assert.Contains("(working...) | Wait a few seconds... | red fox in blue snow", phone.Printed);
            Assert.Contains("Ad: rewarded shown", phone.Printed);
            var image = Assert.Single(Images());
            Assert.Equal("success", image.Status);
            // Generated pictures come back 512 pixels wide.
            Assert.Equal(512, Picture(image.ResultUrl).Width);
        }

        [Fact]
        public void ImageIsCroppedResizedUploadedAndSentWithItsStrength()
        {
            var photo = Path.Combine(Path.GetTempPath(), $"photo_{Guid.NewGuid()}.png");
            // A 300x200 orange PNG, so the cropper must cut a 200x200 square, the shorter side.
            using (var bitmap = new SKBitmap(300, 200))
            using (var file = File.Create(photo))
            {
                bitmap.Erase(SKColors.Orange);
                bitmap.Encode(file, SKEncodedImageFormat.Png, 100);
            }
            var phone = Phone.WithTabs();
            void Pick()
            {
                phone.Tap("Create");
                phone.Tap("By Image");
                phone.Tap("Pick image");
                // Typing the path answers the image picker.
                phone.Type(photo);
                // The upload runs under the busy overlay, which a finger can't reach through.
                phone.Until("(working...)", shown: false);
            }
            Pick();
            Assert.Contains("Cropper: 200x200 cut from 300x200", phone.Printed);
            // Slider value 40 is expected back as strength 0.4, that is 40 / 100.
            phone.Enter("slider", "40");
            phone.Enter("Expample: woman person", "blue sky");
            phone.Tap("Generate image");
            phone.Until($"image: {Phone.ImageApiAddress}/generations/");

            var image = Assert.Single(Images());
            Assert.Equal(0.4, image.PromptStrength);
            Assert.StartsWith($"{Phone.ImageApiAddress}/ai-art-bucket/", image.InitImage);
            // The uploaded init image is resized from 200 to 512 pixels wide.
            Assert.Equal(512, Picture(image.InitImage).Width);
            // The centre pixel stays orange after the crop and resize, while the result's centre
            // differs, so the result is not the init image returned as it was.
            Assert.Equal(SKColors.Orange, Picture(image.InitImage).GetPixel(256, 256));
            Assert.NotEqual(SKColors.Orange, Picture(image.ResultUrl).GetPixel(256, 256));

            // Back on By Text, the picked photo isn't sent.
            Pick();
            // Picks a photo again, then switches tabs, so the photo is still held when the text
            // prompt is sent.
            phone.Tap("By Text");
            phone.Enter("Expample: woman person", "green sea");
            phone.Tap("Generate image");
            phone.Until("| green sea");
            phone.Until("(working...)", shown: false);
            // Rows list newest first, so index 0 is the green sea row.
            Assert.Null(Images()[0].InitImage);
        }

        [Fact]
        public void PreviewSharesSavesCopiesGeneratesAgainUpscalesAndDeletes()
        {
            var phone = Generated("yellow moon");
            phone.Tap("| yellow moon");
            phone.Until("== Preview ==");
            phone.Tap("Share");
            // Sharing writes a share_image.png file and hands it, with its size, to the share
            // sheet.
            Assert.Matches(@"Share sheet: file .*share_image\.png \(\d+ bytes\)", phone.Printed);
            phone.Tap("icon F0C5");
            Assert.Contains("Clipboard: yellow moon", phone.Printed);
            phone.Tap("icon F33D");
            phone.Until("Success saved");
            phone.Type("1");
            // Saving writes to the device's Pictures folder under the name ai_iamge.png, spelled
            // as it stands.
            Assert.True(File.Exists(Path.Combine(phone.Device, "Pictures", "ai_iamge.png")));

            // Without Pro, upscaling opens the purchase screen first. PayForTests(true) makes the
            // next purchase succeed, and typing 1 closes the congratulation alert.
            phone.Tap("Upscale 2x (Pro)");
            phone.Until("Восстановить");
            CrossInAppBilling.Current.PayForTests(true);
            phone.Tap("Уточнить черновик");
            phone.Until("Поздравляем!");
            phone.Type("1");
            phone.Until("== Preview ==");
            phone.Tap("Upscale 2x (Pro)");
            phone.Until("Upscaled 2x");
            // Upscaling by 2 doubles 512 to 1024, and 4x is then disabled.
            Assert.Equal(1024, Picture(Images().Single().UpscaleUrl).Width);
            Assert.Contains("(disabled) Upscale 4x (Pro)", phone.Screen);

            phone.Tap("Generate again");
            phone.Until("[5] Create");
            phone.Until("(working...)", shown: false);
            // Generate again adds a second row with the same prompt rather than replacing the
            // first.
            Assert.Equal(new[] { "yellow moon", "yellow moon" }, Images().Select(image => image.Prompt));
            phone.Tap("| yellow moon");
            phone.Tap("icon F1F8");
            phone.Until("== Preview ==", shown: false);
            // The preview doesn't await the delete, so the list that shows again may read the row.
            Assert.True(SpinWait.SpinUntil(() => Images().Length == 1, 5000));
        }

        [Fact]
        public void FailedAnswersPollsAndRequestsRemoveTheRowAndFailedUploadsGiveNoLink()
        {
            // The phone is created only for what starting it sets up: a fresh device, the
            // environment and the app state.
            new Phone();
            // A missing source image makes FromImage return false and leaves no row behind.
            Assert.False(Task.Run(() => GenerationImageService.FromImage("fox", Phone.ImageApiAddress + "/missing.png", 50)).Result);
            Assert.Empty(Images());

            // A processing row whose fetch URL the API answers with failure, so polling removes
            // the row.
            var queued = new ImageGeneratorModel { Prompt = "fox", Status = "processing", FetchUrl = Phone.ImageApiAddress + "/api/v3/dreambooth/fetch/0" };
            Task.Run(() => DataService.CreateImage(queued)).Wait();
            Task.Run(() => GenerationImageService.LoadingProcessignImages(queued)).Wait();
            Assert.Empty(Images());

            // With the API stopped, a text request returns false and an upload returns null rather
            // than a link.
            Phone.WithoutImageApi(() =>
            {
                Assert.False(Task.Run(() => GenerationImageService.FromText("fox")).Result);
                Assert.Null(Task.Run(() => UploadImageService.UploadImage(new MemoryStream(new byte[1]), "fox.png")).Result);
            });
            Assert.Empty(Images());
        }
    }
}
