/*
 * Page of tasks for a consumer, each an ElsaRiaTask directly, plus a nextId string.
 */
using System.Collections.Generic;
using LanlaRia.Core.Models.Tasks;
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Property
{
	public class GetConsumerTasksResponseData
	{
		[JsonProperty("tasks")]
		public List<ElsaRiaTask> Tasks { get; set; }

		[JsonProperty("nextId")]
		public string NextId { get; set; }
	}
}
