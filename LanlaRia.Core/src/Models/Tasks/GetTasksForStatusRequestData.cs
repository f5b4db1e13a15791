/*
 * Request body selecting a pro's tasks by status, with paging info. It has the same shape as the
 * quote status request.
 */
namespace LanlaRia.Core.Models.Tasks
{
    using Newtonsoft.Json;
    public class GetTasksForStatusRequestData
    {
        [JsonProperty("proId")]
        public string ProId { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("pagingInfo")]
        public PagingInfo PagingInfo { get; set; }
    }
}
