/*
 * Holds a pro's customers, with nextId at the top level rather than inside a PagingInfo object.
 */
using Newtonsoft.Json;

using System.Collections.Generic;

namespace LanlaRia.Core.Models.User
{
    public class GetProCustomersResponseData
    {
        [JsonProperty("customers")]
        public List<ProCustomerData> Customers { set; get; }

        [JsonProperty("nextId")]
        public string NextId { set; get; }
    }
}
