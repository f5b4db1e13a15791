/*
 * Wraps the "tasks" array, where each item is a task with its quotes.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Quotes
{
    public class GetTasksAndQuotesResponseData
    {
        [JsonProperty("tasks")]
        public List<ElsaRiaTaskAndQuotes> Tasks { get; set; }
    }
}
