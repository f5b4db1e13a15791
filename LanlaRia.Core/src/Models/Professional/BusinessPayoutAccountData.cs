/*
 * Payout account for a business: PayoutAccountData's fields plus a business name.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Professional
{
	public class BusinessPayoutAccountData : PayoutAccountData
	{
		[JsonProperty("businessName")]
		public string BusinessName { get; set; }
	}
}
