/*
 * Social sign-in reply with a status and the same message type that login uses.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.User
{
    public class SocialAuthResponseData
    {
        [JsonProperty(PropertyName = "status")]
        public string Status { get; set; }

        [JsonProperty(PropertyName = "message")]
        public LoginResponseMessageData Message { get; set; }
    }
}
