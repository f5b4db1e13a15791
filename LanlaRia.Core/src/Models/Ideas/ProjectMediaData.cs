/*
 * Project media entry whose Id is read from "projectMediaId"; IsVideo requires an exact
 * "video/mp4" MediaType.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Ideas
{
    public class ProjectMediaData : MediaData
    {      
        [JsonProperty("projectMediaId")]
        public override string Id { get; set; }

        [JsonIgnore]
        public bool IsVideo => MediaType == "video/mp4";
    }
}
