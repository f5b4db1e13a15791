/*
 * Filters for listing tasks: by property, status, category, pro and consumer, each as a string,
 * plus a nested paging object.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Property
{
	public class GetConsumerTasksRequestData
	{
		[JsonProperty("propertyId")]
		public string PropertyId { get; set; }

		[JsonProperty("status")]
		public string Status { get; set; }

		[JsonProperty("categoryId")]
		public string CategoryId { get; set; }

		[JsonProperty("proId")]
		public string ProId { get; set; }

		[JsonProperty("consumerId")]
		public string ConsumerId { get; set; }

		[JsonProperty("pagingInfo")]
		public PagingInfo PagingInfo { get; set; }
	}
}
