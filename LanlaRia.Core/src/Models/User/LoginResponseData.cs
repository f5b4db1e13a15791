/*
 * Login reply: a "status" string and a "message" that holds auth info and the user profile.
 */
namespace LanlaRia.Core.Models.User
{
    using Newtonsoft.Json;

    public class LoginResponseData
    {
        [JsonProperty(PropertyName = "status")]
        public string Status { get; set; }

        [JsonProperty(PropertyName = "message")]
        public LoginResponseMessageData Message { get; set; }
    }
}
