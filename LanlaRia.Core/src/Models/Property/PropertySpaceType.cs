/*
 * A space within a property with its ids, description and a list of signed media URLs.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Property
{
	public class PropertySpaceType
	{
		/// <summary>
		/// Never read from or written to JSON; only code sets it.
		/// </summary>
		[JsonIgnore]
		public string SpaceTypeCode { get; set; }

		[JsonProperty("spaceId")]
		public string SpaceId { get; set; }

		[JsonProperty("spaceTypeId")]
		public string SpaceTypeId { get; set; }

		[JsonProperty("propertyId")]
		public string PropertyId { get; set; }

		[JsonProperty("description")]
		public string Description { get; set; }

		[JsonProperty("media")]
		public List<SignedResourceUrl> Media { get; set; }
	}
}
