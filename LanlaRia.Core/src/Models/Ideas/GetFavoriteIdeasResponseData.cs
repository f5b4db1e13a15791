/*
 * Deserializes a JSON reply whose "favoriteideas" array becomes a list of IdeaData.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Ideas
{
	public class GetFavoriteIdeasResponseData
	{
        [JsonProperty(PropertyName = "favoriteideas")]
        public List<IdeaData> Ideas { get; set; }
    }
}
