/*
 * Response with the list of suggested tasks under suggestedTasks.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Property
{
	public class GetSuggestedTasksResponseData
	{
        [JsonProperty("suggestedTasks")]
		public List<SuggestedTaskData> SuggestedTasks { get; set; }
	}
}
