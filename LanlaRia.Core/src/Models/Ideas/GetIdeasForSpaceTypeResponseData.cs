/*
 * Deserializes a JSON reply whose "ideas" array becomes a list of IdeaData entries.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Ideas
{
    public class GetIdeasForSpaceTypeResponseData 
    {
        [JsonProperty(PropertyName = "ideas")]
        public List<IdeaData> Ideas { get; set; }


    }
}
