/*
 * Deserializes one project's details together with its list of media entries from a JSON reply.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Ideas
{
    public class GetProjectResponseData
    {
        [JsonProperty(PropertyName = "project")]
        public ProjectData ProjectData { get; set; }

        [JsonProperty(PropertyName = "media")]
        public List<ProjectMediaData> Media { get; set; }
    }
}
