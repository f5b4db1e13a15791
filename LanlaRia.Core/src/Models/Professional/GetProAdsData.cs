/*
 * Request for professional ads on a property: the property id, a nested provider type, a maxPros
 * count defaulting to 10 and a length unit defaulting to MILES.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Professional
{
    public class GetProAdsData
    {
        [JsonProperty("propertyId")]
        public string PropertyId { get; set; }

        [JsonProperty("providerTypeInfo")]
        public ProviderTypeInfo ProviderType { get; set; }

        [JsonProperty("maxPros")]
        public int MaxPros { get; set; } = 10;

        [JsonProperty("lengthUnit")]
        public string LengthUnit { get; set; } = "MILES";

        public class ProviderTypeInfo
        {
            /// <summary>
            /// The only constructor takes an id, so every ProviderTypeInfo is built with its type
            /// id set.
            /// </summary>
            public ProviderTypeInfo(string providerTypeId)
            {
                ProviderTypeId = providerTypeId;
            }

            [JsonProperty("providerTypeId")]
            public string ProviderTypeId { get; set; }
        }
    }
}
