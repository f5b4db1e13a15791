/*
 * Task media item whose inherited Id is read and written as "taskMediaId".
 */
namespace LanlaRia.Core.Models.Tasks
{
    using Newtonsoft.Json;

    public class TaskMediaData : MediaData
    {
        [JsonProperty(PropertyName = "taskMediaId")]
        public override string Id { get; set; }
    }
}
