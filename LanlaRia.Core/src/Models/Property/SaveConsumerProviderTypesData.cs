/*
 * Request saving a batch of provider type links under providers; the constructor keeps the
 * caller's list.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Property
{
	public class SaveConsumerProviderTypesData
	{
		public SaveConsumerProviderTypesData(List<ConsumerProviderTypeData> providers)
		{
			Providers = providers;
		}

		[JsonProperty("providers")]
		public List<ConsumerProviderTypeData> Providers { get; set; }
	}
}
