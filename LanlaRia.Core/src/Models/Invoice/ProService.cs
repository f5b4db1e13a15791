/*
 * A service as one pro offers it, tying the pro and a shared service id to the pro's own
 * description, details, quantity, price and status.
 */
using System;
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Invoice
{
    public class ProService
    {
        [JsonProperty(PropertyName = "proServiceId")]
        public string ProServiceId { get; set; }

        [JsonProperty(PropertyName = "proId")]
        public string ProId { get; set; }

        [JsonProperty(PropertyName = "serviceId")]
        public string ServiceId { get; set; }

        [JsonProperty(PropertyName = "description")]
        public string Description { get; set; }

        [JsonProperty(PropertyName = "details")]
        public string Details { get; set; }

        /// <summary>
        /// Quantity is a decimal here, while InvoiceLineData carries quantity as a string, so
        /// moving values between the two needs parsing or formatting.
        /// </summary>
        [JsonProperty(PropertyName = "quantity")]
        public decimal Quantity { get; set; }

        [JsonProperty(PropertyName = "price")]
        public decimal Price { get; set; }

        [JsonProperty(PropertyName = "status")]
        public String Status { get; set; }
    }
}
