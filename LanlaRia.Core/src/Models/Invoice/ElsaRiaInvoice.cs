/*
 * Maps an invoice record to and from JSON: its lines, pro and consumer ids, number and number
 * format, dates, discount, total, payment type and text fields. Every date here passes through
 * ElsaRiaDateTimeConverter and is nullable, so an absent date stays null rather than taking a
 * default value.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using LanlaRia.Core.Utils;

namespace LanlaRia.Core.Models.Invoice
{
    public class ElsaRiaInvoice
    {
        /// <summary>
        /// Starts as an empty list, so code can read or add lines even when the JSON has no
        /// invoiceLines key.
        /// </summary>
        [JsonProperty("invoiceLines")]
        public List<InvoiceLineData> InvoiceLine { get; set; } = new List<InvoiceLineData>();

        [JsonProperty(PropertyName = "invoiceId")]
        public string InvoiceId { get; set; }

        [JsonProperty(PropertyName = "proId")]
        public string ProId { get; set; }

        [JsonProperty(PropertyName = "consumerId")]
        public string ConsumerId { get; set; }

        [JsonProperty(PropertyName = "number")]
        public String Number { get; set; }

        [JsonProperty(PropertyName = "numberFormat")]
        public String NumberFormat { get; set; }

        [Newtonsoft.Json.JsonConverter(typeof(ElsaRiaDateTimeConverter))]
        [JsonProperty(PropertyName = "date")]
        public DateTime? Date { get; set; }

        /// <summary>
        /// Discount is a bare amount and DiscountType a separate string beside it; nothing in this
        /// class applies either one to Total.
        /// </summary>
        [JsonProperty(PropertyName = "discount")]
        public decimal Discount { get; set; }

        [JsonProperty(PropertyName = "discountType")]
        public string DiscountType { get; set; }

        [JsonProperty(PropertyName = "total")]
        public decimal Total { get; set; }

        [JsonProperty(PropertyName = "paymentType")]
        public String PaymentType { get; set; }

        [Newtonsoft.Json.JsonConverter(typeof(ElsaRiaDateTimeConverter))]
        [JsonProperty(PropertyName = "lastUpdated")]
        public DateTime? LastUpdated { get; set; }

        [Newtonsoft.Json.JsonConverter(typeof(ElsaRiaDateTimeConverter))]
        [JsonProperty(PropertyName = "sendDate")]
        public DateTime? SendDate { get; set; }

        [JsonProperty(PropertyName = "paidDate")]
        [Newtonsoft.Json.JsonConverter(typeof(ElsaRiaDateTimeConverter))]
        public DateTime? PaidDate { get; set; }

        [JsonProperty(PropertyName = "invoiceLineDescription")]
        public string InvoiceLineDescription { get; set; }

        [JsonProperty(PropertyName = "customerName")]
        public string CustomerName { get; set; }

        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }

        /// <summary>
        /// With no JsonProperty, Newtonsoft matches the key by the property name itself; typed as
        /// object, it holds whatever JSON value arrives, either a primitive or a JObject or JArray.
        /// </summary>
        public Object Status { get; set; }
    }
}
