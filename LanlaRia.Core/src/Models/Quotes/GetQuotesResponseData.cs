/*
 * Holds one page of quotes with their tasks, plus the "nextId" string sent alongside. Both are
 * null if absent.
 */
namespace LanlaRia.Core.Models.Quotes
{
    using System.Collections.Generic;
    using Newtonsoft.Json;

    public class GetQuotesResponseData
    {
        [JsonProperty("quotes")]
        public List<ElsaRiaQuote> Quotes { get; set; }

        [JsonProperty("nextId")]
        public string NextId { get; set; }
    }
}
