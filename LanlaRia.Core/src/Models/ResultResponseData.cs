/*
 * A single boolean "result" from JSON, false when the key is absent.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models
{
    public class ResultResponseData
    {
        [JsonProperty(PropertyName = "result")]
        public bool Result { set; get; }
    }
}
