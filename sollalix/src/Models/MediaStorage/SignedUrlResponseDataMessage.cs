/*
 * Reply from the image and video upload-URL endpoints: a status string and the signed media data.
 */
using Newtonsoft.Json;

namespace sollalix.Models.MediaStorage
{
    public class SignedUrlResponseDataMessage
    {
        [JsonProperty(PropertyName = "status")]
        public string Status { get; set; }

        [JsonProperty(PropertyName = "message")]
        public SignedURLDataForChat Message { get; set; }
    }
}
