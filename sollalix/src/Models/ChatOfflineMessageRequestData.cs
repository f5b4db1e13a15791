/*
 * Request body for an offline send: sender, recipient, the conversation id and the message text,
 * each under its camel-case JSON name.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace sollalix.Models
{
    public class ChatOfflineMessageRequestData
    {
        [JsonProperty(PropertyName = "fromUserId")]
        public string FromUserId { get; set; }
        [JsonProperty(PropertyName = "toUserId")]
        public string ToUserId { get; set; }
        [JsonProperty(PropertyName = "chatConversationId")]
        public string ChatConversationId { get; set; }
        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }
    }
}
