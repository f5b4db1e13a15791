/*
 * A property type: an id and a code, both public fields.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Property
{
	public class PropertyType
	{
        [JsonProperty("propertyTypeId")]
		public string PropertyTypeId;

        [JsonProperty("code")]
		public string Code;
	}
}
