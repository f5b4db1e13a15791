/*
 * A suggested task with timing, category, optional image and video media, an external link, and
 * flags for enabled, promotional and all-spaces, plus an ordering number.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Property
{
	public class SuggestedTaskData
	{
        [JsonProperty("suggestedTaskId")]
        public string SuggestedTaskId { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("month")]
        public string Month { get; set; }

        [JsonProperty("frequency")]
        public string Frequency { get; set; }

        [JsonProperty("categoryId")]
        public string CategoryId { get; set; }

        [JsonProperty("forAllSpaces")]
        public bool ForAllSpaces { get; set; }

        [JsonProperty("imageId")]
        public string ImageId { get; set; }

        /// <summary>
        /// Both media objects start non-null, so IsImage and IsVideo turn on the id fields unless
        /// JSON sets the media to null.
        /// </summary>
        [JsonProperty("imageMedia")]
        public SignedResourceUrl ImageMedia { get; set; } = new SignedResourceUrl();

        [JsonProperty("videoId")]
        public string VideoId { get; set; }

        [JsonProperty("videoMedia")]
        public SignedResourceUrl VideoMedia { get; set; } = new SignedResourceUrl();

        [JsonProperty("externalLink")]
        public string ExternalLink { get; set; }

        [JsonProperty("enabled")]
        public bool Enabled { get; set; }

        [JsonProperty("isPromotional")]
        public bool IsPromotional { get; set; }

        [JsonProperty("ordering")]
        public int Ordering { get; set; }

        /// <summary>
        /// True only when VideoMedia is non-null and VideoId is neither null nor empty; e.g. a
        /// non-empty VideoId with null VideoMedia gives false. IsImage applies the same rule to
        /// images.
        /// </summary>
        public bool IsVideo => VideoMedia != null && !string.IsNullOrEmpty(VideoId);
        public bool IsImage => ImageMedia != null && !string.IsNullOrEmpty(ImageId);
	}
}
