/*
 * One stored media item: its external id, a share URL, and cookie-signed URLs for the file and its
 * thumbnail, both defaulting to empty objects.
 */
using Newtonsoft.Json;

namespace sollalix.Models.MediaStorage
{
    public class SignedResourceUrl
    {
        [JsonProperty(PropertyName = "id")]
        public string ExternalId { get; set; }

        [JsonProperty(PropertyName = "shareUrl")]
        public string ShareUrl { get; set; }

        [JsonProperty(PropertyName = "url")]
        public SignedCookieUrl Url { get; set; } = new SignedCookieUrl();

        [JsonProperty(PropertyName = "thumbnailUrl")]
        public SignedCookieUrl ThumbnailUrl { get; set; } = new SignedCookieUrl();
    }
}
