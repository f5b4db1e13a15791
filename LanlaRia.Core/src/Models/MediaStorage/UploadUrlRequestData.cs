/*
 * Request body asking for an upload URL, giving the media content type and a request id.
 */
using Newtonsoft.Json;
using Refit;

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
