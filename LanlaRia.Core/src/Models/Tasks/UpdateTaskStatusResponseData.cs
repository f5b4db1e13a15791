/*
 * Reply carrying the task status string read from "status".
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Tasks
{
    public class UpdateTaskStatusResponseData
    {
        [JsonProperty("status")]
        public string Status { get; set; }
    }
}
