/*
 * Request body carrying a user id and new payment info.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Payment
{
    public class UpdatePaymentDetailsRequestData
    {
        [JsonProperty("userId")]
        public string UserId { get; set; }

        [JsonProperty("paymentInfo")]
        public PaymentInfoData PaymentInfo { get; set; }
    }

}
