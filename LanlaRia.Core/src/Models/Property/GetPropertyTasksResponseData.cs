/*
 * Page of property tasks; unlike consumer tasks, each task arrives wrapped in an object under
 * task.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Property
{
	public class GetPropertyTasksResponseData
	{
		[JsonProperty("tasks")]
		public List<ElsaRiaTaskWrapper> Tasks { get; set; }

		[JsonProperty("nextId")]
		public string NextId { get; set; }
	}
}
