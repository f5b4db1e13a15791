/*
 * Holds the quote, pro and employee entries returned for one task under "quotesAndPros".
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Quotes
{
    public class GetQuotesForTaskResponseData
    {
        [JsonProperty("quotesAndPros")]
        public List<QuoteProAndEmployee> QuotesAndPro { get; set; }
    }
}
