/*
 * Request body naming the two users whose conversation the remove endpoint targets.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace sollalix.Models
{
    public class ChatDeleteRequestData
    {
        [JsonProperty(PropertyName = "fromUserId")]
        public string FromUserId { get; set; }
        [JsonProperty(PropertyName = "toUserId")]
        public string ToUserId { get; set; }
    }
}
