/*
 * Abstract base for payout bank accounts holding account id, purpose and branch; subclasses add
 * the owner's details.
 */
using Newtonsoft.Json;
using Refit;

namespace LanlaRia.Core.Models.Professional
{
    public abstract class PayoutAccountData
    {
        [JsonProperty("bankAccountId")]
        public string BankAccountId { get; set; }

        [JsonProperty("bankAccountPurpose")]
        public string BankAccountPurpose { get; set; }

        [JsonProperty("branchId")]
        public string BranchId { get; set; }

        /// <summary>
        /// Compares the exact runtime type, so only an instance of BusinessPayoutAccountData itself
        /// gives true; any other subclass gives false.
        /// </summary>
        public bool IsBusiness()
        {
            return this.GetType() == typeof(BusinessPayoutAccountData);
        }
    }
}
