using Newtonsoft.Json;

namespace LanlaRia.Core.Models.User
{
    /// <summary>
    /// Consumer sign-up response.
    /// </summary>
    public class ConsumerSignUpResponseData
    {
        /// <summary>
        /// Server status string for the sign-up reply.
        /// </summary>
        [JsonProperty(PropertyName = "status")]
        public string Status { set; get; }

        [JsonProperty(PropertyName = "message")]
        public ConsumerSignUpResponseMessageData Message { set; get; }
    }

    /// <summary>
    /// The session and profile returned after sign-up.
    /// </summary>
    public class ConsumerSignUpResponseMessageData
    {
        ///<summary>
        /// User's authentication session information.
        /// </summary>
        [JsonProperty(PropertyName = "authInfo")]
        public AuthInfoData AuthInfo { set; get; }

        ///<summary>
        /// User's profile information.
        /// </summary>
        [JsonProperty(PropertyName = "userProfile")]
        public ConsumerProfileData UserProfile { set; get; }
    }
}
