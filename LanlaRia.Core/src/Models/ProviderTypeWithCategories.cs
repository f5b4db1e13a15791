/*
 * Extends ProviderType with its categories; the list starts empty, not null, when JSON omits
 * "categories".
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LanlaRia.Core.Models
{
    public class ProviderTypeWithCategories : ProviderType
    {
        [JsonProperty(PropertyName = "categories")]
        public List<Category> Categories { get; set; } = new List<Category>();
    }
}
