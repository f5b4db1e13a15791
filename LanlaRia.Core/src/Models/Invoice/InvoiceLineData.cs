/*
 * Describes one invoice line, linking it to its invoice, pro service, task and order, with a
 * description, quantity and price; DeepCopy returns an independent instance.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Invoice
{
    public class InvoiceLineData
    {
        [JsonProperty(PropertyName = "invoiceLineId")]
        public string InvoiceLineId { get; set; }

        [JsonProperty(PropertyName = "invoiceId")]
        public string InvoiceId { get; set; }

        [JsonProperty(PropertyName = "proServiceId")]
        public string ProServiceId { get; set; }

        [JsonProperty(PropertyName = "taskId")]
        public string TaskId { get; set; }

        [JsonProperty(PropertyName = "description")]
        public string Description { get; set; }

        [JsonProperty(PropertyName = "quantity")]
        public string Quantity { get; set; }

        [JsonProperty(PropertyName = "price")]
        public decimal Price { get; set; }

        [JsonProperty(PropertyName = "orderId")]
        public string OrderId { get; set; }

        /// <summary>
        /// Serializes this line to JSON and reads it back as a new object; every property is
        /// JSON-mapped and is a string or a decimal, so all values carry over and later edits to
        /// the copy leave the original unchanged.
        /// </summary>
        public InvoiceLineData DeepCopy()
        {
			string json = JsonConvert.SerializeObject(this);
			return JsonConvert.DeserializeObject<InvoiceLineData>(json);

        }
    }
}
