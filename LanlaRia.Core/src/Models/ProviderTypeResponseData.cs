/*
 * Wraps the "providerTypes" JSON array; the list is null when that key is absent.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LanlaRia.Core.Models
{
    public class ProviderTypeResponseData
    {
        [JsonProperty(PropertyName = "providerTypes")]
        public List<ProviderType> ProviderTypes { set; get; }
    }
}
