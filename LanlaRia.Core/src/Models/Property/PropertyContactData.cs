/*
 * Request pairing a property id with professional ids sent under pros; the constructor keeps the
 * caller's list itself, so later changes to it show up here.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Property
{
	public class PropertyContactData
	{
		public PropertyContactData(string propertyId, List<string> proIds)
		{
            PropertyId = propertyId;
            ProIds = proIds;
        }

        [JsonProperty("propertyId")]
		public string PropertyId { get; set; }

        [JsonProperty("pros")]
		public List<string> ProIds { get; set; }
	}
}
