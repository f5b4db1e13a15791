/*
 * Holds a service's id, short description and longer details text as exchanged in JSON.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Invoice
{
    public class PrecannedService
    {
        [JsonProperty(PropertyName = "serviceId")]
        public string ServiceId { get; set; }

        [JsonProperty(PropertyName = "description")]
        public string Description { get; set; }

        [JsonProperty(PropertyName = "details")]
        public string Details { get; set; }
    }
}
