/*
 * Page of reviews for a professional, with the overall total and a nextId string read from the
 * same response.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Professional
{
    public class GetProReviewsResponseData
    {
        [JsonProperty(PropertyName = "reviews")]
        public List<ProReviewData> Reviews { get; set; }

        [JsonProperty("total")]
        public int Total { get; set; }

        [JsonProperty("nextId")]
        public string NextId { get; set; }
    }
}
