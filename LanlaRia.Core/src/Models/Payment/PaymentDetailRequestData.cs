/*
 * Request body about a pro's payment profile, with pro id, profile type and card info.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Payment
{
    public class PaymentDetailRequestData
    {
        /// <summary>
        /// Builds PaymentInfo and an empty BillingAddress up front so callers can set nested fields
        /// without null checks; Newtonsoft also picks this constructor when reading JSON.
        /// </summary>
        public PaymentDetailRequestData()
        {
            PaymentInfo = new PaymentInfoData();
            PaymentInfo.BillingAddress = new AddressData();
        }

        /// <summary>
        /// Sets only the two ids; PaymentInfo stays null on this path.
        /// </summary>
        public PaymentDetailRequestData(string proId, string profileType)
        {
            this.ProId = proId;
            this.ProfileType = profileType;
        }

        [JsonProperty("proId")]
        public string ProId { get; set; }

        [JsonProperty("profileType")]
        public string ProfileType { get; set; }

        [JsonProperty("paymentInfo")]
        public PaymentInfoData PaymentInfo { get; set; }
    }
}
