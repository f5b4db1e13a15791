/*
 * Deserializes a JSON reply whose "media" object becomes an IdeaMediaData.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Ideas
{
    public class AddMediaToProjectResponseData
    {
        [JsonProperty(PropertyName = "media")]
        public IdeaMediaData Media { get; set; }
    }
}
