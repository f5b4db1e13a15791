/*
 * Reply listing categories, read and written through ElsaRiaCategoriesConverter instead of plain
 * list handling.
 */
using System.Collections.Generic;
using LanlaRia.Core.Utils;
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Professional
{
    public class SearchCategoriesResponseData
    {
        [Newtonsoft.Json.JsonConverter(typeof(ElsaRiaCategoriesConverter))]
        [JsonProperty(PropertyName = "categories")]
        public List<CategoryData> Categories { get; set; }
    }
}
