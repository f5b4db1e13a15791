/*
 * Wraps the "categories" JSON array; the list stays null when the payload omits that key.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LanlaRia.Core.Models
{
    public class CategoryResponseData
    {
        [JsonProperty(PropertyName = "categories")]
        public List<Category> Categories { set; get; }
    }
}
