/*
 * Request body naming a pro and a status, with paging info, for listing quotes.
 */
namespace LanlaRia.Core.Models.Quotes
{
    using Newtonsoft.Json;

    public class GetQuotesForStatusRequestData
    {
        [JsonProperty("proId")]
        public string ProId { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("pagingInfo")]
        public PagingInfo PagingInfo { get; set; }
    }
}
