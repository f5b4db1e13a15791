/*
 * Request body setting a task's status, given the task id and the new status.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Tasks
{
    public class UpdateTaskStatusRequestData
    {
        [JsonProperty("taskId")]
        public string TaskId { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }
    }
}
