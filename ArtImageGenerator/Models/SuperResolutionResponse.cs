/*
 * Reply of the super-resolution service, deserialized by Newtonsoft through the JsonProperty
 * names; unlike ImageGeneratorResultModel, Output is a single string and meta has its own type.
 */
using Newtonsoft.Json;

namespace ArtImageGenerator.Models
{
    public class SuperResolutionResponse : BaseModel
    {
        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("generationTime")]
        public double GenerationTime { get; set; }

        /// <summary>
        /// A missing id deserializes to null, not 0.
        /// </summary>
        [JsonProperty("id")]
        public int? Id { get; set; }

        [JsonProperty("output")]
        public string Output { get; set; }

        [JsonProperty("tip")]
        public string Tip { get; set; }

        [JsonProperty("eta")]
        public double Eta { get; set; }

        [JsonProperty("messege")]
        public string Messege { get; set; }

        [JsonProperty("fetch_result")]
        public string FetchResult { get; set; }

        [JsonProperty("meta")]
        public SuperResolitionMeta Meta { get; set; }
    }

    /// <summary>
    /// Meta echoes the request, but face_enhance and scale arrive here as strings rather than the
    /// bool and int sent in SuperResolutionRequest.
    /// </summary>
    public class SuperResolitionMeta
    {
        [JsonProperty("ext")]
        public string Ext { get; set; }

        [JsonProperty("face_enhance")]
        public string FaceEnhance { get; set; }

        [JsonProperty("file_name")]
        public string FileName { get; set; }

        [JsonProperty("file_prefix")]
        public string FilePrefix { get; set; }

        [JsonProperty("scale")]
        public string Scale { get; set; }

        [JsonProperty("url")]
        public string Url { get; set; }
    }
}
