/*
 * Request to save spaces; the list is typed by the abstract base, but Newtonsoft writes each
 * element's runtime properties, so total or description is sent too.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Property
{
	public class SaveConsumerSpaceTypesRequestData
	{
		public SaveConsumerSpaceTypesRequestData(List<ConsumerSpaceTypeData> consumerSpaceTypes)
		{
			ConsumerSpaceTypes = consumerSpaceTypes;
		}

		[JsonProperty("spaces")]
		public List<ConsumerSpaceTypeData> ConsumerSpaceTypes { get; set; }
	}
}
