/*
 * Request body selecting tasks by consumer and pro ids, with paging info.
 */
namespace LanlaRia.Core.Models.Tasks
{
    using Newtonsoft.Json;

    public class GetTasksForCustomerRequestData
    {
        [JsonProperty("consumerId")]
        public string ConsumerId { get; set; }

        [JsonProperty("proId")]
        public string ProId { get; set; }

        [JsonProperty("pagingInfo")]
        public PagingInfo PagingInfo { get; set; }
    }
}
