/*
 * Extends UserProfileData with account status, postal address and coordinates; this is the profile
 * form returned in consumer sign-up responses.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.User
{
    public class ConsumerProfileData : UserProfileData
    {
        [JsonProperty(PropertyName = "status")]
        public string Status { set; get; }

        [JsonProperty("address")]
        public AddressData Address { set; get; }

        [JsonProperty("coordinates")]
        public LocationData LocationData { set; get; }
    }
}
