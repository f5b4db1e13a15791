/*
 * Reply returning the updated consumer profile from "userProfile".
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.User
{
    public class UpdateConsumerProfileResponseData
    {
        [JsonProperty(PropertyName = "userProfile")]
        public ConsumerProfileData Profile { get; set; }
    }
}
