/*
 * Spaces read from the spaces key into a list named SpaceTypes.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Property
{
	public class GetSpacesForPropertyResponseData
	{
		[JsonProperty("spaces")]
		public List<PropertySpaceType> SpaceTypes { get; set; }
	}
}
