/*
 * Extra profile details for a professional: opening hours as a nested object, free-text info,
 * services, brands and language, and a list of neighbourhood names.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Professional
{
    public class AdditionalData
    {
        [JsonProperty("hours")]
        public ProHoursData Hours { get; set; }

        [JsonProperty("info")]
        public string Info { get; set; }

        [JsonProperty("services")]
        public string Services { get; set; }

        [JsonProperty("brands")]
        public string Brands { get; set; }

        [JsonProperty("language")]
        public string Language { get; set; }

        [JsonProperty("neighbourhood")]
        public List<string> Neighbourhood { get; set; }
    }
}
