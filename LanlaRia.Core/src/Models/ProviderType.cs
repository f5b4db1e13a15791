/*
 * Provider type from JSON with id, code and description; ToString returns the description rather
 * than the code, so lists of types display their descriptions.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models
{
    public class ProviderType
    {
        [JsonProperty(PropertyName = "providerTypeId")]
        public string ProviderTypeId { get; set; }

        [JsonProperty(PropertyName = "code")]
        public string Code { get; set; }

        [JsonProperty(PropertyName = "description")]
        public string Description { get; set; }

        public override string ToString()
        {
            return this.Description;
        }
    }
}
