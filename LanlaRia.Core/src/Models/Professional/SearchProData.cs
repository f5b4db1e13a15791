/*
 * Search input holding only a business name.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Professional
{
    public class SearchProData
    {
        [JsonProperty(PropertyName = "businessName")]
        public string BusinessName { get; set; }
    }
}
