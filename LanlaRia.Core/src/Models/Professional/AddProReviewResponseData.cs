/*
 * Response to adding a review: the saved review's details under the review key.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Professional
{
    public class AddProReviewResponseData
    {
        [JsonProperty("review")]
        public ProReviewData.ReviewDetails Review { get; set; }
    }
}
