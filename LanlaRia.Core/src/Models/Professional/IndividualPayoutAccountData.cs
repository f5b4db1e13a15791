/*
 * A payout account held by an individual, adding first and last name to the shared bank fields.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Professional
{
    public class IndividualPayoutAccountData : PayoutAccountData
    {
        [JsonProperty("firstName")]
        public string FirstName { get; set; }

        [JsonProperty("lastName")]
        public string LastName { get; set; }        
    }
}
