/*
 * Wraps the media item read from "media", defaulting to an empty item.
 */
using Newtonsoft.Json;

namespace sollalix.Models.MediaStorage
{
    public class SignedURLDataForChat
    {
        [JsonProperty(PropertyName = "media")]
        public SignedResourceUrl Media { get; set; } = new SignedResourceUrl();
    }
}
