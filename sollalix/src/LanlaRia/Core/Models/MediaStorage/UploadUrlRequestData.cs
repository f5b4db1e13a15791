/*
 * Request body for an upload URL: the media content type and a per-request identifier.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LanlaRia.Core.Models.MediaStorage
{
    public class UploadUrlRequestData
    {
        [JsonProperty(PropertyName = "contentType")]
        public string ContentType { get; set; }
        [JsonProperty(PropertyName = "requestId")]
        public string RequestId { get; set; }
    }
}
