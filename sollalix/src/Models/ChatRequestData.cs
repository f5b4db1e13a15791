/*
 * Request body for fetching the conversation between two users, with the createIfNotExist flag
 * that GetChat sets to true by default.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace sollalix.Models
{
    public class ChatRequestData
    {
        [JsonProperty(PropertyName = "fromUserId")]
        public string FromUserId { get; set; }

        [JsonProperty(PropertyName = "toUserId")]
        public string ToUserId { get; set; }

        [JsonProperty(PropertyName = "createIfNotExist")]
        public bool CreateIfNotExist { get; set; }

    }
}
