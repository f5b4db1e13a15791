/*
 * Saved spaces as returned, each in the full shape with space id and description.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Property
{
	public class SaveConsumerSpaceTypesResponseData
	{
		[JsonProperty("spaces")]
		public List<FullConsumerSpaceTypeData> ConsumerSpaceTypes { get; set; }
	}
}
