/*
 * User profile carried in both the login and sign-up messages: names, contact details, country
 * code, ids, type, role, avatar and a new-user flag. Unlike in InviteUserData and ProCustomerData,
 * CountryCode has no default and stays null if absent. AvatarMedia starts as an empty object.
 */
namespace LanlaRia.Core.Models.User
{
    using Newtonsoft.Json;

    public class UserProfileData
    {
        [JsonProperty(PropertyName = "firstName")]
        public string FirstName { get; set; }

        [JsonProperty(PropertyName = "lastName")]
        public string LastName { get; set; }

        [JsonProperty(PropertyName = "fullName")]
        public string FullName { get; set; }

        [JsonProperty(PropertyName = "phone")]
        public string Phone { get; set; }

        [JsonProperty(PropertyName = "email")]
        public string Email { get; set; }

        [JsonProperty(PropertyName = "countryCode")]
        public string CountryCode { get; set; }

        [JsonProperty(PropertyName = "userId")]
        public string UserId { get; set; }

        [JsonProperty(PropertyName = "userType")]
        public string UserType { get; set; }

        [JsonProperty(PropertyName = "proId")]
        public string ProId { get; set; }

        [JsonProperty(PropertyName = "consumerId")]
        public string ConsumerId { get; set; }

        [JsonProperty(PropertyName = "role")]
        public string Role { get; set; }

        [JsonProperty("avatarMedia")]
        public SignedCookieUrl AvatarMedia { get; set; } = new SignedCookieUrl();

        /// <summary>
        /// When reading, NullValueHandling.Ignore skips a JSON null, so the flag stays false
        /// instead of failing to convert. When writing, a bool is never null, so the key is always
        /// included.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, PropertyName = "isNewUser")]
        public bool IsNewUser {get; set;}
    }
}
