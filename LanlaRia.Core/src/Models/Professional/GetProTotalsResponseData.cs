/*
 * Response holding a professional's task totals under the tasks key.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Professional
{
	public class GetProTotalsResponseData
	{
        [JsonProperty("tasks")]
        public ProTotalsData TaskTotals { get; set; }
	}
}
