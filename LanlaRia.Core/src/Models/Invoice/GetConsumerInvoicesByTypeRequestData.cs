/*
 * Request body for fetching a consumer's invoices of one invoice type, a page at a time through
 * PagingInfo.
 */
using Newtonsoft.Json;
using Refit;

namespace LanlaRia.Core.Models.Invoice
{
    public class GetConsumerInvoicesByTypeRequestData
    {
        [JsonProperty("consumerId")]
        public string ConsumerId { get; set; }

        [JsonProperty("invoiceType")]
        public string InvoiceType { get; set; }

        [JsonProperty("pagingInfo")]
        public PagingInfo PagingInfo { get; set; }
    }
}
