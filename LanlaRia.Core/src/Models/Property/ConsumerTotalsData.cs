/*
 * Counts for a consumer: tasks that are open, quoted, to do and done, plus the number of suggested
 * tasks, each read as an integer.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Property
{
	public class ConsumerTotalsData
	{
		[JsonProperty("taskOpenCount")]
		public int TaskOpenCount { get; set; }

		[JsonProperty("taskQuotedCount")]
		public int TaskQuotedCount { get; set; }

		[JsonProperty("taskToDoCount")]
		public int TaskToDoCount { get; set; }

		[JsonProperty("taskDoneCount")]
		public int TaskDoneCount { get; set; }

		[JsonProperty("suggestedTasks")]
		public int SuggestedTasks { get; set; }
	}
}
