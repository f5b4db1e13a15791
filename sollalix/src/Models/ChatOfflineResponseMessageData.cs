/*
 * Reply to an offline send: a status string, which the service requires to be "ok", plus
 * conversation data.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace sollalix.Models
{
    public class ChatOfflineResponseMessageData
    {
        [JsonProperty(PropertyName = "status")]
        public string Status { get; set; }
        [JsonProperty(PropertyName = "message")]
        public ChatResponseData Message { get; set; }
    }
}
