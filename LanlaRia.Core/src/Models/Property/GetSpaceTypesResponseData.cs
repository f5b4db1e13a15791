/*
 * List of space types read from the spaceTypes key.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Property
{
	public class GetSpaceTypesResponseData
	{
		[JsonProperty("spaceTypes")]
		public List<SpaceType> SpaceTypes { get; set; }
	}
}
