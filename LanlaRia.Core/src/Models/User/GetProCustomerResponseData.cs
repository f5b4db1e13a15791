/*
 * A single customer record returned under the "customer" key.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.User
{
    public class GetProCustomerResponseData
    {
        [JsonProperty("customer")]
        public ProCustomerData Customer { get; set; }
    }
}
