/*
 * JSON body of a super-resolution request: the key, face-enhance flag, scale factor, webhook and
 * the url of the image to process.
 */
using Newtonsoft.Json;

namespace ArtImageGenerator.Models
{
    public class SuperResolutionRequest : BaseModel
	{
		[JsonProperty("key")]
		public string Key { get; set; }

		[JsonProperty("face_enhance")]
		public bool FaceEnhance { get; set; }

		[JsonProperty("scale")]
		public int Scale { get; set; }

		[JsonProperty("webhook")]
		public string webhook { get; set; }

		[JsonProperty("url")]
		public string url { get; set; }
	}
}
