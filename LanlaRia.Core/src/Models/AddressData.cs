/*
 * Carries a postal address to and from JSON under camel-case keys, as nested in
 * ConsumerProfileData under "address".
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models
{
    public class AddressData
    {
        [JsonProperty("street")]
        public string Street { set; get; }

        [JsonProperty("suburb")]
        public string Suburb { set; get; }

        [JsonProperty("city")]
        public string City { set; get; }

        [JsonProperty("state")]
        public string State { set; get; }

        [JsonProperty("zip")]
        public string Zip { set; get; }

        [JsonProperty("countryName")]
        public string CountryName { set; get; }

        /// <summary>
        /// Starts as "US" on construction; a payload with a countryCode value replaces it, and one
        /// without that key keeps "US".
        /// </summary>
        [JsonProperty("countryCode")]
        public string CountryCode { set; get; } = "US";
    }
}
