/*
 * Request body naming a pro and a consumer whose invoices are listed, paged through PagingInfo.
 */
using Newtonsoft.Json;
using Refit;

namespace LanlaRia.Core.Models.Invoice
{
    public class GetConsumerInvoicesRequestData
    {
        [JsonProperty("proId")]
        public string ProId { get; set; }

        [JsonProperty("consumerId")]
        public string ConsumerId { get; set; }

        [JsonProperty("pagingInfo")]
        public PagingInfo PagingInfo { get; set; }
    }
}
