/*
 * Request body with the same three keys as GetConsumerInvoicesByTypeRequestData (invoice type,
 * consumer id and paging info), declared in a different order.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Invoice
{
    public class GetConsumerInvoicesForTypeRequestData
    {
        [JsonProperty("invoiceType")]
        public string InvoiceType { get; set; }

        [JsonProperty("consumerId")]
        public string ConsumerId { get; set; }

        [JsonProperty("pagingInfo")]
        public PagingInfo PagingInfo { get; set; }
    }
}
