/*
 * Reply carrying the user's stored payment method record.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Payment
{
    public class GetPaymentDetailsResponseData
    {
        [JsonProperty("paymentMethod")]
        public PaymentMethodData PaymentMethod { get; set; }
    }
}
