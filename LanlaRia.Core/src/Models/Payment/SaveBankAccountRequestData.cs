/*
 * Request body saving a pro's payout bank account; the account is written with its runtime
 * subclass's fields, such as first and last name.
 */
using LanlaRia.Core.Models.Professional;
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Payment
{
    public class SaveBankAccountRequestData
    {
        [JsonProperty("proId")]
        public string ProId { get; set; }

        [JsonProperty("payoutAccount")]
        public PayoutAccountData PayoutAccountData { get; set; }
    }
}
