/*
 * Generic envelope pairing a status string with a message payload whose type T the caller picks at
 * deserialization.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models
{
    public class DefaultResponseData<T>
    {
        [JsonProperty(PropertyName = "status")]
        public string Status { set; get; }

        [JsonProperty(PropertyName = "message")]
        public T Message { set; get; }

    }
}
