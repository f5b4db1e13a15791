/*
 * Holds one media item attached to a project and can be filled from JSON or built directly from
 * its three identifying values.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Ideas
{
    public class IdeaMediaData
    {
        [JsonProperty("projectMediaId")]
        public string ProjectMediaId { get; set; }
        [JsonProperty("projectId")]
        public string ProjectId { get; set; }
        [JsonProperty("externalId")]
        public string ExternalId { get; set; }
        [JsonProperty("mediaType")]
        public string MediaType { get; set; }

        /// <summary>
        /// Newtonsoft uses this public parameterless constructor when deserializing, so properties
        /// absent from the JSON stay null.
        /// </summary>
        public IdeaMediaData()
        {

        }
        /// <summary>
        /// ProjectMediaId is not set here and stays null.
        /// </summary>
        public IdeaMediaData(string projectId, string externalId, string mediaType)
        {
            ProjectId = projectId;
            ExternalId = externalId;
            MediaType = mediaType;
        }
    }
}
