using Newtonsoft.Json;

namespace LanlaRia.Core.Models.User
{
    /// <summary>
    /// Asks for one customer of a pro.
    /// </summary>
    public class GetProCustomerRequestData
    {
        /// <summary>
        /// pro id
        /// </summary>
        [JsonProperty(PropertyName = "proId")]
        public string ProId { set; get; }

        /// <summary>
        /// consumer id
        /// </summary>
        [JsonProperty(PropertyName = "consumerId")]
        public string ConsumerId { set; get; }

        /// <summary>
        /// property id
        /// </summary>
        [JsonProperty(PropertyName = "propertyId", NullValueHandling = NullValueHandling.Ignore)]
        public string PropertyId { set; get; }
    }
}
