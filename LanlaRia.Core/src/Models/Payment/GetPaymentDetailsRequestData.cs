/*
 * Request body naming the user whose payment details are wanted.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Payment
{
    public class GetPaymentDetailsRequestData
    {
        [JsonProperty("userId")]
        public string UserId { get; set; }
    }
}
