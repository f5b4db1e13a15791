/*
 * Request to find similar professionals for a property and provider type within a distance; paging
 * fields come from PagingInfoRequestData.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Professional
{
    public class FindSimilarProsRequestData : PagingInfoRequestData
    {
        [JsonProperty("propertyInfo")]
        public SimilarProsPropertyInfo PropertyInfo { get; set; } = new SimilarProsPropertyInfo();

        [JsonProperty("withinDistance")]
        public SimilarProsDistanceInfo DistanceInfo { get; set; } = new SimilarProsDistanceInfo();

        /// <summary>
        /// Property initializers run before this body, so PropertyInfo already exists when its two
        /// ids are set; the base constructor receives 3 and an empty string.
        /// </summary>
        public FindSimilarProsRequestData(string propertyId, string providerTypeId) : base(3, "") 
        {
            PropertyInfo.PropertyId = propertyId;
            PropertyInfo.ProviderTypeId = providerTypeId;
        }

        public class SimilarProsPropertyInfo
        {
            [JsonProperty("propertyId")]
            public string PropertyId { get; set; }

            [JsonProperty("providerTypeId")]
            public string ProviderTypeId { get; set; }
        }

        public class SimilarProsDistanceInfo
        {
            /// <summary>
            /// With the defaults, the withinDistance object serializes as distance 50 and
            /// lengthUnit MILES.
            /// </summary>
            [JsonProperty("distance")]
            public int Distance { get; set; } = 50;

            [JsonProperty("lengthUnit")]
            public string LengthUnit { get; set; } = "MILES";
        }
    }
}
