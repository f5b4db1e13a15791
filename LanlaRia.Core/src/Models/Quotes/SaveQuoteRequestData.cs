/*
 * Sends a quote under the quote key, starting as an empty Quote.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Quotes
{
	public class SaveQuoteRequestData
	{
		[JsonProperty("quote")]
		public Quote QuoteData { get; set; } = new Quote();
	}
}
