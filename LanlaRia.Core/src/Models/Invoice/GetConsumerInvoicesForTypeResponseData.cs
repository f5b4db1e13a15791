/*
 * Reply to a typed consumer invoice query: a page of consumer invoices, a nextId string for
 * paging, and a payment method record.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Invoice
{
    public class GetConsumerInvoicesForTypeResponseData
    {
        [JsonProperty("invoices")]
        public List<ElsaRiaConsumerInvoice> ConsumerInvoices { get; set; }

        [JsonProperty("nextId")]
        public string NextId { get; set; }

        [JsonProperty("paymentMethod")]
        public LanlaRia.Core.Models.Payment.PaymentMethodData PaymentMethodData { get; set; }
    }
}
