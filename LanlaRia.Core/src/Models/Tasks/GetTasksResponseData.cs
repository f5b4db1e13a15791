/*
 * Holds one page of tasks from "tasks", plus the "nextId" string returned with it.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace LanlaRia.Core.Models.Tasks
{
    public class GetTasksResponseData
    {
        [JsonProperty("tasks")]
        public List<ElsaRiaTask> Tasks { get; set; }

        [JsonProperty("nextId")]
        public string NextId { get; set; }
    }
}
