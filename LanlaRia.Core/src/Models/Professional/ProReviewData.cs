/*
 * A review paired with the consumer who wrote it; the nested ReviewDetails holds the review itself
 * and two flags derived for display.
 */
using System;
using LanlaRia.Core.Models.User;
using LanlaRia.Core.Utils;
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Professional
{
    public class ProReviewData
    {
        /// <summary>
        /// A public field, not a property; Newtonsoft still reads and writes it under the consumer
        /// key.
        /// </summary>
        [JsonProperty("consumer")]
        public ConsumerProfileData Consumer;

        [JsonProperty("review")]
        public ReviewDetails Review { get; set; }

        public class ReviewDetails
        {
            [JsonProperty("reviewId")]
            public string ReviewId { get; set; }

            [JsonProperty("proId")]
            public string ProId { get; set; }

            [JsonProperty("consumerId")]
            public string ConsumerId { get; set; }

            [JsonProperty("review")]
            public string Review { get; set; }

            /// <summary>
            /// Rating is text, so it must be parsed before any arithmetic.
            /// </summary>
            [JsonProperty("rating")]
            public string Rating { get; set; }

            [JsonProperty("status")]
            public string Status { get; set; }

            [JsonProperty("reviewDate")]
            [JsonConverter(typeof(ElsaRiaDateTimeConverter))]
            public DateTime? ReviewDate { get; set; }

            [JsonProperty("heading")]
            public string Heading { get; set; }

            /// <summary>
            /// Both flags are computed and kept out of JSON; a heading of only spaces is not empty,
            /// so it still counts as shown.
            /// </summary>
            [JsonIgnore]
            public bool ShowReviewHeading { get => !string.IsNullOrEmpty(Heading); }

            [JsonIgnore]
            public bool ShowReview { get => !string.IsNullOrEmpty(Review); }
        }
    }
}
