/*
 * Contact details for a professional: a country code, primary and other phone numbers, and a
 * website, all kept as strings.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Professional
{
	public class ContactData
	{
        [JsonProperty("countryCode")]
        public string CountryCode { get; set; }

        [JsonProperty("phonePrimary")]
        public string PhonePrimary { get; set; }

        [JsonProperty("phoneOther")]
        public string PhoneOther { get; set; }

        [JsonProperty("website")]
        public string Website { get; set; }
	}
}
