/*
 * Response whose quote key is read as a bool into viewed.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Quotes
{
	public class UpdateQuoteViewedResponseData
	{
		[JsonProperty("quote")]
		public bool viewed { get; set; }
	}
}
