/*
 * Asks a professional to quote on a task, sending task and pro ids.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Quotes
{
	public class RequestProToQuoteRequest
	{
		public RequestProToQuoteRequest() { }

		[JsonProperty("taskId")]
		public string TaskId { get; set; }

		[JsonProperty("proId")]
		public string ProId { get; set; }
	}
}
