/*
 * A stored payment method as it appears in replies: its token, masked card number, expiry date
 * kept as text, and the card info behind it.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Payment
{
    public class PaymentMethodData
    {
        [JsonProperty("token")]
        public string Token { get; set; }

        [JsonProperty("maskedNumber")]
        public string MaskedNumber { get; set; }

        [JsonProperty("expiryDate")]
        public string ExpiryDate { get; set; }

        [JsonProperty("paymentInfo")]
        public PaymentInfoData PaymentInfo { get; set; }


    }
}
