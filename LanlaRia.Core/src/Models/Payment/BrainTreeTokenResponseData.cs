/*
 * Reply holding a single payment token string.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Payment
{
    public class BrainTreeTokenResponseData
    {
        [JsonProperty(PropertyName = "token")]
        public string Token { get; set; }
    }
}
