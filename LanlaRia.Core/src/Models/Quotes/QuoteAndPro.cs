/*
 * Pairs a quote with a professional record, read from the quote and pro keys.
 */
using LanlaRia.Core.Models.Professional;
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Quotes
{
	public class QuoteAndPro
	{
		[JsonProperty(PropertyName = "quote")]
		public Quote Quote { get; set; }

		[JsonProperty(PropertyName = "pro")]
		public ProfessionalData Pro { get; set; }
	}
}
