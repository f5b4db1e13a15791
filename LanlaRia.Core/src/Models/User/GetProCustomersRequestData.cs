/*
 * Requests a pro's customers page by page, with pagingInfo set directly rather than inherited from
 * PagingInfoRequestData.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.User
{
    public class GetProCustomersRequestData
    {
        /// <summary>
        /// pro id
        /// </summary>
        [JsonProperty(PropertyName = "proId")]
        public string ProId { set; get; }

        [JsonProperty("pagingInfo")]
        public PagingInfo PagingInfo { set; get; }
    }
}
