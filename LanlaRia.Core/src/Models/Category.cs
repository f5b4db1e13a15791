/*
 * Pairs a category id with its display name from JSON; ToString yields the name, so a list of
 * categories shows their names.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models
{
    public class Category
    {
        [JsonProperty(PropertyName = "categoryId")]
        public string CategoryId { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        public override string ToString()
        {
            return this.Name;
        }
    }
}
