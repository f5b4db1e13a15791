/*
 * Latitude and longitude as decimals, read from JSON "coordinates" in ConsumerProfileData.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models
{
    public class LocationData
    {
        [JsonProperty("latitude")]
        public decimal Latitude { set; get; }

        [JsonProperty("longitude")]
        public decimal Longitude { set; get; }
    }
}
