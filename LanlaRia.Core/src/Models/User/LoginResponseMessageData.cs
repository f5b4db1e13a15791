/*
 * Inner login message pairing auth info with the user's profile. Social sign-in replies reuse this
 * type.
 */
namespace LanlaRia.Core.Models.User
{
    using Newtonsoft.Json;

    public class LoginResponseMessageData
    {
        [JsonProperty(PropertyName = "authInfo")]
        public AuthInfoData AuthInfo { get; set; }

        [JsonProperty(PropertyName = "userProfile")]
        public UserProfileData UserProfile { get; set; }
    }
}
