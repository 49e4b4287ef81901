/*
 * Models for image generation: ImageGeneratorModel is at once a row of the SQLite table Images and
 * the JSON body of a generation request, so each property's attributes decide where it goes, while
 * Meta and ImageGeneratorResultModel receive the service's JSON reply. ResultUrl and UpscaleUrl
 * raise change events so bound views follow the processing state, which is derived from the stored
 * URLs rather than kept separately.
 */
using Newtonsoft.Json;
using SQLite;
using System;
using System.Collections.Generic;

namespace ArtImageGenerator.Models
{
    [Table("Images")]
    public class ImageGeneratorModel : BaseModel
    {
        /// <summary>
        /// SQLite assigns Id on insert; it has no JsonProperty, so Newtonsoft writes it under the
        /// name Id when serializing.
        /// </summary>
        [PrimaryKey, AutoIncrement, Column("Id")]
        public long Id { get; set; }

        /// <summary>
        /// [Ignore] keeps Key, Seed, Webhook and TrackId out of the table, so they travel only in
        /// the JSON request and come back null from a database read.
        /// </summary>
        [JsonProperty("key")]
        [Ignore]
        public string Key { get; set; }

        [JsonProperty("model_id")]
        public string ModelId { get; set; }

        [JsonProperty("init_image")]
        public string InitImage { get; set; }

        [JsonProperty("prompt")]
        public string Prompt { get; set; }

        [JsonProperty("negative_prompt")]
        public string NegativePrompt { get; set; }

        [JsonProperty("prompt_strength")]
        public double PromptStrength { get; set; }

        [JsonProperty("width")]
        public int Width { get; set; }

        [JsonProperty("height")]
        public int Height { get; set; }

        [JsonProperty("samples")]
        public int Samples { get; set; }

        /// <summary>
        /// [JsonIgnore] members such as UpscaleRatio, Status, FetchUrl and DateCreate are stored
        /// locally but never sent to or read from the service.
        /// </summary>
        [JsonIgnore]
        public int UpscaleRatio { get; set; }

        [JsonProperty("num_inference_steps")]
        public int NumInferenceSteps { get; set; }

        [JsonProperty("seed")]
        [Ignore]
        public string Seed { get; set; }

        [JsonProperty("guidance_scale")]
        public double GuidanceScale { get; set; }

        [JsonProperty("webhook")]
        [Ignore]
        public string Webhook { get; set; }

        [JsonProperty("track_id")]
        [Ignore]
        public string TrackId { get; set; }

        [JsonIgnore]
        private string _resultUrl;

        /// <summary>
        /// IsImageProcessing is derived from ResultUrl, so its change is raised here as well.
        /// </summary>
        public string ResultUrl
        {
            get => _resultUrl;
            set
            {
                // The IsImageProcessing event is raised on every assignment, even when SetProperty
                // finds the value unchanged.
                SetProperty(ref _resultUrl, value, nameof(ResultUrl));
                OnPropertyChanged(nameof(IsImageProcessing));
            }
        }
        
        [JsonIgnore]
        private string _upscaleUrl;

        public string UpscaleUrl
        {
            get => _upscaleUrl;
            set
            {
                SetProperty(ref _upscaleUrl, value, nameof(UpscaleUrl));
                OnPropertyChanged(nameof(IsImageProcessing));
            }
        }

        [JsonIgnore]
        public string Status { get; set; }

        [JsonIgnore]
        public string UpscaleStatus { get; set; }

        /// <summary>
        /// True while ResultUrl is null or empty: a row saved before its result arrives reads as
        /// processing, and setting ResultUrl to a link turns it false.
        /// </summary>
        [JsonIgnore]
        [Ignore]
        public bool IsImageProcessing => string.IsNullOrEmpty(ResultUrl);

        /// <summary>
        /// Depends on FetchUpscaleUrl, not UpscaleUrl, and its change is raised with that one.
        /// </summary>
        [JsonIgnore]
        [Ignore]
        public bool IsUpscaleProcessing => string.IsNullOrEmpty(FetchUpscaleUrl);

        [JsonIgnore]
        public string FetchUrl { get; set; }

        [JsonIgnore]
        public string FetchUpscaleUrl { get; set; }

        [JsonIgnore]
        public DateTime DateCreate { get; set; }
    }

    /// <summary>
    /// Echo of the generation settings inside a reply; seed is a long here, while the request sends
    /// Seed as a string.
    /// </summary>
    public class Meta
    {
        [JsonProperty("H")]
        public int H { get; set; }

        [JsonProperty("W")]
        public int W { get; set; }

        [JsonProperty("file_prefix")]
        public string file_prefix { get; set; }

        [JsonProperty("guidance_scale")]
        public double guidance_scale { get; set; }

        [JsonProperty("model_id")]
        public string model_id { get; set; }

        [JsonProperty("n_samples")]
        public int n_samples { get; set; }

        [JsonProperty("negative_prompt")]
        public string negative_prompt { get; set; }

        [JsonProperty("outdir")]
        public string outdir { get; set; }

        [JsonProperty("prompt")]
        public string prompt { get; set; }

        [JsonProperty("scheduler")]
        public string scheduler { get; set; }

        [JsonProperty("seed")]
        public long seed { get; set; }

        [JsonProperty("steps")]
        public int steps { get; set; }
    }

    public class ImageGeneratorResultModel
    {
        [JsonProperty("status")]
        public string status { get; set; }

        [JsonProperty("generationTime")]
        public double generationTime { get; set; }

        /// <summary>
        /// Nullable so a reply without an id deserializes to null rather than 0.
        /// </summary>
        [JsonProperty("id")]
        public int? id { get; set; }

        /// <summary>
        /// Stays null if the reply has no output key.
        /// </summary>
        [JsonProperty("output")]
        public List<string> Output { get; set; }

        [JsonProperty("meta")]
        public Meta meta { get; set; }

        [JsonProperty("tip")]
        public string tip { get; set; }

        [JsonProperty("eta")]
        public double eta { get; set; }

        [JsonProperty("messege")]
        public string messege { get; set; }

        [JsonProperty("fetch_result")]
        public string fetch_result { get; set; }
    }
}
