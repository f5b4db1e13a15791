/*
 * Deserializes a list of IdeaData together with a nextId string.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Ideas
{
	public class GetIdeasListResponseData
	{
		/// <summary>
		/// Ideas are read from the "spaceTypes" key, not from "ideas".
		/// </summary>
		[JsonProperty(PropertyName = "spaceTypes")]
		public List<IdeaData> Ideas { get; set; }

        [JsonProperty("nextId")]
        public string NextId { get; set; }
	}
}
