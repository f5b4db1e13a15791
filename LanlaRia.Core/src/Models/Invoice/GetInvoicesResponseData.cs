/*
 * Reply holding a page of full invoice records plus a nextId string for paging.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Invoice
{
    public class GetInvoicesResponseData
    {

        [JsonProperty("invoices")]
        public List<ElsaRiaInvoice> Invoices { get; set; }

        [JsonProperty("nextId")]
        public string NextId { get; set; }
    }
}
