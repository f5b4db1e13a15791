/*
 * Serializes a list of invoice ids under the JSON key "invoiceIds".
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Invoice
{
    public class RemoveInvoiceRequestData
    {
        [JsonProperty("invoiceIds")]
        public List<string> InvoiceIds { get; set; }
    }
}
