/*
 * Response telling whether a quote's selected time was updated.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Quotes
{
    public class SaveQuoteSelectedTimeResponse
    {
        [JsonProperty("updated")]
        public bool Updated { get; set; }
    }
}
