/*
 * One saved property, read from a key named properties.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Property
{
	public class SavePropertyResponseData
	{
		[JsonProperty("properties")]
		public PropertyData Property { get; set; }
	}
}
