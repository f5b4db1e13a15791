/*
 * Request body to pay an invoice with either card info or a saved payment method token.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Payment
{
    public class CreatePaymentRequestData
    {
        [JsonProperty("invoiceId")]
        public string InvoiceId { get; set; }

        [JsonProperty(PropertyName = "cardInfo", NullValueHandling = NullValueHandling.Ignore)]
        public PaymentInfoData PaymentInfo { get; set; }

        /// <summary>
        /// Both payment keys ignore nulls, so only the one that is set gets written to JSON.
        /// </summary>
        [JsonProperty(PropertyName = "paymentMethodToken", NullValueHandling = NullValueHandling.Ignore)]
        public string PaymentMethodToken { get; set; }
    }
}
