/*
 * Nested reply shapes for conversation calls: a status-and-message envelope holds a wrapper whose
 * only field is the conversation itself.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace sollalix.Models
{
    public class ChatResponseMessageData
    {
        [JsonProperty(PropertyName = "status")]
        public string Status { get; set; }
        [JsonProperty(PropertyName = "message")]
        public ChatResponseData Message { get; set; }
    }

    public class ChatResponseData
    { 
        /// <summary>
        /// Named Message in C# but bound to the JSON "conversation" key, so resp.Message.Message in
        /// GetChat is the conversation.
        /// </summary>
        [JsonProperty(PropertyName = "conversation")]
        public ChatResponse Message { get; set; }
    }

    public class ChatResponse
    {
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        [JsonProperty(PropertyName = "senderId")]
        public string SenderId { get; set; }

        [JsonProperty(PropertyName = "chatChannel")]
        public string ChatChannel { get; set; }
    }
}
