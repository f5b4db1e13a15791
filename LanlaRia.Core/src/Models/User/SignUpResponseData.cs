/*
 * Sign-up reply: a "status" string and a "message" with auth info and the profile.
 */
namespace LanlaRia.Core.Models.User
{
    using Newtonsoft.Json;

    public class SignUpResponseData
    {
        [JsonProperty(PropertyName = "status")]
        public string Status { get; set; }

        [JsonProperty(PropertyName = "message")]
        public SignUpResponseMessageData Message { get; set; }
    }
}
