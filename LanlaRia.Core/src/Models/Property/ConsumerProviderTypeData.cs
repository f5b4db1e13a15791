/*
 * Ties a property id to a provider type id and a provider id.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Property
{
	public class ConsumerProviderTypeData
	{
		public ConsumerProviderTypeData()
		{
			
		}
		
		/// <summary>
		/// Sets the type and property ids only; ProviderId stays null until assigned.
		/// </summary>
		public ConsumerProviderTypeData(string providerTypeId, string propertyId)
		{
			ProviderTypeId = providerTypeId;
			PropertyId     = propertyId;
		}

		[JsonProperty("providerId")]
		public string ProviderId { get; set; }

		[JsonProperty("providerTypeId")]
		public string ProviderTypeId { get; set; }

		[JsonProperty("propertyId")]
		public string PropertyId { get; set; }
	}
}
