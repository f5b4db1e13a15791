/*
 * Paging values nested as pagingInfo in request bodies: a fetchSize count and a nextId string.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models
{
    public class PagingInfo
    {
        [JsonProperty(PropertyName = "fetchSize")]
        public int FetchSize { set; get; }

        [JsonProperty(PropertyName = "nextId")]
        public string NextId { set; get; }
    }
}
