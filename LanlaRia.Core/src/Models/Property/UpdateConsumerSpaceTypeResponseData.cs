/*
 * Response to updating a space: the full space record under space.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Property
{
	public class UpdateConsumerSpaceTypeResponseData
	{
		[JsonProperty("space")]
		public FullConsumerSpaceTypeData ConsumerSpace { get; set; }
	}
}
