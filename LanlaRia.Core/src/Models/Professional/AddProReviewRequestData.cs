/*
 * Request body for posting a review of a professional: the pro's id, the review text and heading,
 * and an integer rating.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Professional
{
	public class AddProReviewRequestData
	{
		public AddProReviewRequestData() { }

        /// <summary>
        /// Sets all four fields; the parameterless constructor instead leaves the strings null and
        /// the rating zero.
        /// </summary>
        public AddProReviewRequestData(string proId, string review, int rating, string heading)
        {
            ProId       = proId;
            Review      = review;
            Rating      = rating;
            Heading     = heading;
        }

        [JsonProperty("proId")]
        public string ProId { get; set; }

        [JsonProperty("review")]
        public string Review { get; set; }

        [JsonProperty("rating")]
        public int Rating { get; set; }

        [JsonProperty("heading")]
        public string Heading { get; set; }
	}
}
