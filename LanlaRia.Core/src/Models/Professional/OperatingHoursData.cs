/*
 * One day's opening and closing times, all kept as strings, so nothing here parses or checks them.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Professional
{
    public class OperatingHoursData
    {

        [JsonProperty("day")]
        public string Day { get; set; }

        [JsonProperty("openTime")]
        public string OpenTime { get; set; }

        [JsonProperty("closeTime")]
        public string CloseTime { get; set; }
    }
}
