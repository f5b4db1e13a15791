/*
 * Holds the filter choices returned for tasks: pros, consumers and categories. Each list starts
 * empty, so a reply lacking a key still yields an empty list rather than null. When the key is
 * present, Json.NET by default fills the existing list.
 */
namespace LanlaRia.Core.Models.Tasks
{
    using System.Collections.Generic;
    using LanlaRia.Core.Models.Professional;
    using LanlaRia.Core.Models.User;
    using Newtonsoft.Json;

    public class GetTaskFilterResponseData
    {
        [JsonProperty("pros")]
        public List<ProfessionalData> Pros { get; set; } = new List<ProfessionalData>();
        [JsonProperty("consumers")]
        public List<ConsumerProfileData> Consumers { get; set; } = new List<ConsumerProfileData>();
        [JsonProperty("categories")]
        public List<CategoryData> Categories { get; set; } = new List<CategoryData>();
    }
}
