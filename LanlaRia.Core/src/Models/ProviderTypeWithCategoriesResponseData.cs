/*
 * Uses the same "providerTypes" key as ProviderTypeResponseData, but each entry also carries its
 * category list.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LanlaRia.Core.Models
{
    public class ProviderTypeWithCategoriesResponseData
    {
        [JsonProperty(PropertyName = "providerTypes")]
        public List<ProviderTypeWithCategories> ProviderTypes { set; get; }
    }
}
