/*
 * Asks for a professional's clients; limit defaults to 3 when not set.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Professional
{
	public class GetProClientsRequestData
	{
		[JsonProperty("proId")]
		public string ProId { get; set; }

		[JsonProperty("limit")]
		public int Limit { get; set; } = 3;
	}
}
