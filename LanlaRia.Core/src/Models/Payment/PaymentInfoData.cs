/*
 * Card details for a payment: the payment method nonce, the holder's name and a billing address.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Payment
{
    public class PaymentInfoData
    {
        [JsonProperty("paymentMethodNonce")]
        public string PaymentMethodNonce { get; set; }

        [JsonProperty("cardHolderName")]
        public string CardHolderName { get; set; }

        /// <summary>
        /// Left out of the JSON when null, so card data can be sent without an address.
        /// </summary>
        [JsonProperty(PropertyName = "billingAddress", NullValueHandling = NullValueHandling.Ignore)]
        public AddressData BillingAddress { get; set; }
    }
}
