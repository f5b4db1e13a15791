/*
 * Reply holding one pro customer record read from "customers".
 */
namespace LanlaRia.Core.Models.User
{
    using Newtonsoft.Json;

    public class SaveProCustomerResponseData
    {
        [JsonProperty("customers")]
        public ProCustomerData Customers { get; set; }
    }
}
