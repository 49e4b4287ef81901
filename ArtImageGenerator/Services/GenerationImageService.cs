/*
 * Sends image-generation and upscaling requests to a remote JSON API and keeps the local database
 * in step with each job. FromText and FromImage first save a new record and broadcast
 * "UpdateImages" so the list shows it at once. They then post the record itself as the request
 * body, retry once when no result came back, and keep, update or delete the row depending on the
 * returned status. A job answered with "processing" keeps its fetch URL, and
 * LoadingProcessignImages later polls that URL until a result arrives. SuperResolution posts a
 * finished image's URL for upscaling and saves the upscaled link on success.
 */
using System;
using System.Linq;
using System.Net.Http;
 using System.Text;
 using System.Threading.Tasks;
 using ArtImageGenerator.Models;
 using Newtonsoft.Json;
 using Xamarin.Forms;

namespace ArtImageGenerator.Services
{
    public static class GenerationImageService
    {
        // ART_IMAGE_API points the app at another host of the API.
        private static readonly string apiHost = Environment.GetEnvironmentVariable("ART_IMAGE_API") ?? "https://stablediffusionapi.com";
        /// <summary>
        /// All three endpoints derive from apiHost, so the environment variable redirects
        /// text-to-image, image-to-image and upscaling together.
        /// </summary>
        private static readonly string apiUrl = apiHost + "/api/v3/dreambooth";
        private static readonly string apiUrlImg2Img = apiHost + "/api/v3/dreambooth/img2img";
        private static readonly string apiUrlSuperResolution = apiHost + "/api/v3/super_resolution";

        /// <summary>
        /// Copied into every request body as Key, so it travels inside the JSON rather than in a
        /// header.
        /// </summary>
        private const string apiKey = "YOUR_API_KEY";
        private const string modelId = "midjourney";

        private static readonly HttpClient httpClient = new HttpClient();
        
        static GenerationImageService()
        {
        }

        /// <summary>
        /// Returns true when the job either finished or was accepted for later polling. Returns
        /// false when both attempts gave no result or the API answered with any other status. Width
        /// and height default to 512.
        /// </summary>
        public static async Task<bool> FromText(string description, string negativeDescription = null,  int width = 512, int height = 512)
        {
            Consts.TrackEvent("generate_from_text");
            var model = new ImageGeneratorModel
            {
                Key = apiKey,
                Width = width,
                Height = height,
                Prompt = description, 
                NegativePrompt = negativeDescription,
                GuidanceScale = 7.5,
                NumInferenceSteps = 30,
                Samples = 1,
                ModelId = modelId,
                DateCreate = DateTime.Now
            };

            // The row exists before the network call, so the UI can show a pending entry while the
            // request runs; every failure path below deletes it again.
            await DataService.CreateImage(model);
            MessagingCenter.Send(model, "UpdateImages");
            
            // The stored model itself is the request body, so its serialized property names are
            // the fields the API receives.
            string json = JsonConvert.SerializeObject(model);
            var result = await MakePostRequest(apiUrl, json);
            // MakePostRequest gives null when the call threw or the body deserialized to null, so
            // this retries exactly once in those cases. An error reply whose body parses is not
            // retried.
            if (result == null)
            {
                result = await MakePostRequest(apiUrl, json);
            }

            if (result == null)
            {
                await DataService.DeleteImage(model);
                return false;
            }
            
            // A failed generation removes its row, as does a status not handled below.
            if (result.status == "failed")
            {
                Consts.TrackEvent("ai_error");
                await DataService.DeleteImage(model);
                return false;
            }
            
            if (result.status == "success")
            {
                Consts.TrackEvent("ai_success");
                // Samples is 1, so only the first output URL is kept; an empty Output list leaves
                // ResultUrl null.
                model.ResultUrl = result.Output.FirstOrDefault();
                model.Status = result.status;
                await DataService.UpdateImage(model);
                MessagingCenter.Send(model, "UpdateImages");
                return true;
            }
            
            if (result.status == "processing")
            {
                Consts.TrackEvent("ai_processing");
                // fetch_result is the URL that LoadingProcessignImages later posts to for this
                // job.
                model.FetchUrl = result.fetch_result;
                model.Status = result.status;
                await DataService.UpdateImage(model);
                MessagingCenter.Send(model, "UpdateImages");
                return true;
            }

            await DataService.DeleteImage(model);
            return false;
        }

        /// <summary>
        /// Catches every exception, including a body that is not valid JSON, records
        /// "request_error" and returns null. The HTTP status code is not checked, so an error
        /// response whose body parses is returned like a normal result.
        /// </summary>
        private static async Task<ImageGeneratorResultModel> MakePostRequest(string url, string content)
        {
            try
            {
                var response = await httpClient.PostAsync(url, new StringContent(content, Encoding.UTF8, "application/json"));
                var stringResult = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<ImageGeneratorResultModel>(stringResult);
            }
            catch(Exception ex)
            {
                Consts.TrackEvent("request_error");
                return null;
            }
        }
        
        /// <summary>
        /// Follows the same flow as FromText but posts to the img2img endpoint with a source image
        /// URL. promptStrength is taken as a percentage, so 75 is sent as 0.75.
        /// </summary>
        public static async Task<bool> FromImage(string description, string imageUrl, double promptStrength, string negativeDescription = null, int width = 512, int height = 512)
        {
            Consts.TrackEvent("generate_from_image");
            
            var model = new ImageGeneratorModel
            {
                Key = apiKey,
                Width = width,
                Height = height,
                Prompt = description,
                NegativePrompt = negativeDescription,
                PromptStrength = promptStrength / 100,
                InitImage = imageUrl,
                GuidanceScale = 7.5,
                NumInferenceSteps = 30,
                Samples = 1,
                ModelId = modelId,
                DateCreate = DateTime.Now
            };
            
            await DataService.CreateImage(model);
            MessagingCenter.Send(model, "UpdateImages");
            
            string json = JsonConvert.SerializeObject(model);
            var result = await MakePostRequest(apiUrlImg2Img, json);
            if (result == null)
            {
                result = await MakePostRequest(apiUrlImg2Img, json);
            }

            if (result == null)
            {
                await DataService.DeleteImage(model);
                return false;
            }
            
            if (result.status == "failed")
            {
                Consts.TrackEvent("ai_error");
                await DataService.DeleteImage(model);
                return false;
            }

            if (result.status == "success")
            {
                Consts.TrackEvent("ai_success");
                model.ResultUrl = result.Output.FirstOrDefault();
                model.Status = result.status;
                await DataService.UpdateImage(model);
                MessagingCenter.Send(model, "UpdateImages");
                return true;
            }
            
            if (result.status == "processing")
            {
                Consts.TrackEvent("ai_processing");
                model.FetchUrl = result.fetch_result;
                model.Status = result.status;
                await DataService.UpdateImage(model);
                MessagingCenter.Send(model, "UpdateImages");
                return true;
            }
            
            await DataService.DeleteImage(model);
            return false;
        }

        /// <summary>
        /// Polls one pending job. A model that already has a ResultUrl is skipped without a
        /// request. Exceptions from the HTTP call or from parsing are not caught here and reach the
        /// caller.
        /// </summary>
        public static async Task LoadingProcessignImages(ImageGeneratorModel model)
        {
            if (!string.IsNullOrEmpty(model.ResultUrl))
                return;
            
            // Sets the key again before the whole model is posted as the body of the fetch
            // request.
            model.Key = apiKey;
            string json = JsonConvert.SerializeObject(model);
            var response = await httpClient.PostAsync(model.FetchUrl, new StringContent(json, Encoding.UTF8, "application/json"));
            var stringResult = await response.Content.ReadAsStringAsync();
            var result = JsonConvert.DeserializeObject<ImageGeneratorResultModel>(stringResult);
            
            model.Status = result.status;
            // Status and ResultUrl are updated in memory on every poll, but they are saved only on
            // success; any answer other than processing ends the job and removes its row.
            model.ResultUrl = result.Output.FirstOrDefault();
            
            if (result.status == "success")
            {
                model.FetchUrl = string.Empty;
                await DataService.UpdateImage(model);
                MessagingCenter.Send(model, "UpdateImages");
            }
            else if (result.status != "processing")
            {
                await DataService.DeleteImage(model);
            }
        }
        
        /// <summary>
        /// Returns false without any request when the image has no result yet. Every exception also
        /// gives false, and PreviewVM.Upscale retries on false up to three times in all.
        /// </summary>
        public static async Task<bool> SuperResolution(ImageGeneratorModel model, int scale, bool faceEnchance = false)
        {
            if (string.IsNullOrEmpty(model.ResultUrl))
            {
                return false;
            }

            var request = new SuperResolutionRequest()
            {
                Key = apiKey,
                url = model.ResultUrl,
                Scale = scale,
                FaceEnhance = faceEnchance
                
            };
            try
            {
                string json = JsonConvert.SerializeObject(request);
                var response = await httpClient.PostAsync(apiUrlSuperResolution, new StringContent(json, Encoding.UTF8, "application/json"));
                var stringResult = await response.Content.ReadAsStringAsync();
                var result = JsonConvert.DeserializeObject<SuperResolutionResponse>(stringResult);
                // Any status other than "success" returns false with nothing saved.
                if (result.Status == "success")
                {
                    // Only UpscaleUrl changes and ResultUrl keeps the original, so the preview can
                    // prefer the upscaled link when present.
                    model.UpscaleUrl = result.Output;
                    await DataService.UpdateImage(model);
                    MessagingCenter.Send(model, "UpdateImages");
                    return true;
                }

                return false;
            }
            catch (Exception e)
            {
                Consts.TrackEvent("super_resolution_error");
                return false;
            }
        }
    }
}
