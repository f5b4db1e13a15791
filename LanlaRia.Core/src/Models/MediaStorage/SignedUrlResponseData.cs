/*
 * Reply carrying one signed media URL, which starts non-null.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.MediaStorage
{
    public class SignedUrlResponseData
    {
        [JsonProperty(PropertyName = "media")]
        public SignedResourceUrl Media { get; set; } = new SignedResourceUrl();
    }
}
