/*
 * Request for suggested tasks for a property, with the month as a string and a boolean filter
 * flag.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Property
{
	public class GetSuggestedTasksRequestData
	{
        [JsonProperty("propertyId")] 
        public string PropertyId { get; set; }

        [JsonProperty("month")]
        public string Month { get; set; }

        [JsonProperty("filter")]
        public bool Filter { get; set; }
	}
}
