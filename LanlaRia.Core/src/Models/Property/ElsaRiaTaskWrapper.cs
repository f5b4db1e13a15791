/*
 * Holds one ElsaRiaTask under the task key, the shape property task lists return.
 */
using LanlaRia.Core.Models.Tasks;
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Property
{
	public class ElsaRiaTaskWrapper
	{
		[JsonProperty("task")]
		public ElsaRiaTask Task { get; set; }
	}
}
