/*
 * The delete count sits two levels deep: in {result: {result: 2}} the inner 2 becomes
 * Result.AmountDeleted.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Property
{
	public class DeleteConsumerSpaceResponseData
	{
		[JsonProperty(PropertyName = "result")]
		public InnerResult Result { get; set; }

		public class InnerResult
		{
			[JsonProperty(PropertyName = "result")]
			public int AmountDeleted { get; set; }
		}
	}
}
