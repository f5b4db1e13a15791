/*
 * List of properties read from the properties key.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Property
{
	public class GetPropertiesResponseData
	{
		[JsonProperty("properties")]
		public List<PropertyData> Properties { get; set; }
	}
}
