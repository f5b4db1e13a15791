/*
 * Sign-up message pairing auth info with the new user's profile, in the same shape as the login
 * message.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.User
{
    public class SignUpResponseMessageData
    {
        [JsonProperty(PropertyName = "authInfo")]
        public AuthInfoData AuthInfo { get; set; }

        [JsonProperty(PropertyName = "userProfile")]
        public UserProfileData UserProfile { get; set; }
    }
}
