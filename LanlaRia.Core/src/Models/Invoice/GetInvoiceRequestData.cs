/*
 * Request body for a pro's invoices, fetched a page at a time through PagingInfo.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Invoice
{
    public class GetInvoiceRequestData
    {
        [JsonProperty("proId")]
        public string ProId { get; set; }

        [JsonProperty("pagingInfo")]
        public LanlaRia.Core.Models.PagingInfo PagingInfo { get; set; }
    }
}
