/*
 * JSON shape for a professional's accolades: three text fields and a decimal consumer rating,
 * mapped by Newtonsoft.Json onto camel-case keys.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Professional
{
	public class AccoladesData
	{
        [JsonProperty("rating")]
        public string Rating { get; set; }

        [JsonProperty("accreditation")]
        public string Accreditation { get; set; }

        [JsonProperty("association")]
        public string Association { get; set; }

        [JsonProperty("consumerRating")]
        public decimal ConsumerRating { get; set; }
	}
}
