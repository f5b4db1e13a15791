/*
 * Serializes a list of service ids under the JSON key "proServiceIds".
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Invoice
{
    public class RemoveServiceRequestData
    {
        [JsonProperty("proServiceIds")]
        public List<string> ProServiceIds { get; set; }
    }
}
