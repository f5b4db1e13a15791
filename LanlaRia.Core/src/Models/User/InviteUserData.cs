/*
 * Describes an invited user: names, contact details, role, type, status, source and who sent the
 * invite.
 */
namespace LanlaRia.Core.Models.User
{
    using Newtonsoft.Json;

    public class InviteUserData
    {
        /// <summary>
        /// Written under the key "avatarURL", with that exact casing.
        /// </summary>
        [JsonProperty(PropertyName = "avatarURL")]
        public string AvatarUrl { get; set; }

        [JsonProperty(PropertyName = "userId")]
        public string UserId { get; set; }

        [JsonProperty(PropertyName = "invitedBy")]
        public string InvitedBy { get; set; }

        [JsonProperty(PropertyName = "userType")]
        public string UserType { get; set; }

        [JsonProperty(PropertyName = "status")]
        public string Status { get; set; }

        [JsonProperty(PropertyName = "source")]
        public string Source { get; set; }

        [JsonProperty(PropertyName = "firstName")]
        public string FirstName { get; set; }

        [JsonProperty(PropertyName = "lastName")]
        public string LastName { get; set; }

        [JsonProperty(PropertyName = "fullName")]
        public string FullName { get; set; }

        [JsonProperty(PropertyName = "role")]
        public string Role { get; set; }

        [JsonProperty(PropertyName = "email")]
        public string Email { get; set; }

        [JsonProperty(PropertyName = "phone")]
        public string Phone { get; set; }

        /// <summary>
        /// JsonIgnore keeps this out of both requests and parsed replies. It only holds a value the
        /// app sets, and it starts as an empty object.
        /// </summary>
        [JsonIgnore]
        public SignedCookieUrl AvatarMedia { get; set; } = new SignedCookieUrl();

        /// <summary>
        /// Defaults to "US" when unset or when a reply lacks the key. An explicit JSON null still
        /// overwrites it with null.
        /// </summary>
        [JsonProperty(PropertyName = "countryCode")]
        public string CountryCode { get; set; } = "US";
    }
}
