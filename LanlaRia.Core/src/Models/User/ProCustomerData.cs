/*
 * Describes a pro's customer: the owning pro, consumer ids, name, contact details, address,
 * coordinates, avatar, notes, a registered-user flag and the record's own id. Address and
 * AvatarMedia start as empty objects. LocationData has no initializer and stays null unless
 * "coordinates" is sent.
 */
namespace LanlaRia.Core.Models.User
{
    using Newtonsoft.Json;

    public class ProCustomerData
    {
        [JsonProperty(PropertyName = "proId")]
        public string ProId { get; set; }

        [JsonProperty(PropertyName = "consumerId")]
        public string ConsumerId { get; set; }

        [JsonProperty(PropertyName = "consumerUserId")]
        public string ConsumerUserId { get; set; }

        [JsonProperty(PropertyName = "firstName")]
        public string FirstName { get; set; }

        [JsonProperty(PropertyName = "lastName")]
        public string LastName { get; set; }

        [JsonProperty(PropertyName = "email")]
        public string Email { get; set; }

        [JsonProperty(PropertyName = "phone")]
        public string Phone { get; set; }

        [JsonProperty("address")]
        public AddressData Address { get; set; } = new AddressData();

        [JsonProperty("coordinates")]
        public LocationData LocationData { get; set; }

        [JsonProperty("avatarMedia")]
        public SignedCookieUrl AvatarMedia { get; set; } = new SignedCookieUrl();

        [JsonProperty(PropertyName = "notes")]
        public string Notes { get; set; }

        [JsonProperty(PropertyName = "isRegisteredUser")]
        public bool IsRegisteredUser { get; set; }

        [JsonProperty(PropertyName = "proCustomerId")]
        public string ProCustomerId { get; set; }
        /// <summary>
        /// Defaults to "US" until it is set or overwritten from JSON, as in InviteUserData.
        /// </summary>
        [JsonProperty("countryCode")]
        public string CountryCode { get; set; } = "US";
    }
}
