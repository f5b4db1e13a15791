/*
 * Base for paged requests that nests a PagingInfo under "pagingInfo"; derived requests pass
 * fetchSize and nextId through the second constructor.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models
{
    public class PagingInfoRequestData
    {
        /// <summary>
        /// Leaves PagingInfo null, so it serializes as null until it is set.
        /// </summary>
        public PagingInfoRequestData()
        {
        }

        public PagingInfoRequestData(int fetchSize, string nextId = "")
        {
            this.PagingInfo = new PagingInfo()
            {
                FetchSize = fetchSize,
                NextId = nextId
            };
        }

        [JsonProperty("pagingInfo")]
        public PagingInfo PagingInfo { get; set; }
    }
}
