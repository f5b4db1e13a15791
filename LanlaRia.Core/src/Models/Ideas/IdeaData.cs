/*
 * Deserializes one idea with its identifiers, signed media link, caption and favorite flag, and
 * prints itself as its caption.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Ideas
{
    public class IdeaData
    {
        [JsonProperty(PropertyName = "ideaId")]
        public string IdeaId { get; set; }
        /// <summary>
        /// Excluded from JSON, so it stays null after deserialization unless other code sets it.
        /// </summary>
        [JsonIgnore]
        public string SpaceTypeCode { get; set; }
        [JsonProperty(PropertyName = "spaceTypeId")]
        public string SpaceTypeId { get; set; }
        /// <summary>
        /// Starts as an empty SignedResourceUrl, so Media is not null when the key is missing.
        /// </summary>
        [JsonProperty("media")]
        public SignedResourceUrl Media { get; set; } = new SignedResourceUrl();
        [JsonProperty(PropertyName = "count")]
        public int Count { get; set; }
        [JsonProperty(PropertyName = "caption")]
        public string Caption { get; set; }
        [JsonProperty(PropertyName = "keywords")]
        public string Keywords { get; set; }
        [JsonProperty(PropertyName = "favorited")]
        public bool IsFavorite { get; set; }

        /// <summary>
        /// Returns Caption, which is null if the JSON had no caption.
        /// </summary>
        public override string ToString()
        {
            return Caption;
        }
    }
}
