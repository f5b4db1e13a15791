/*
 * Request body carrying the text to search categories by.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Professional
{
    public class SearchCategoriesRequestData
    {
        [JsonProperty("searchString")]
        public string SearchString { get; set; }
    }
}
