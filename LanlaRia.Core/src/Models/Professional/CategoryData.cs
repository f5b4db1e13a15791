/*
 * Category with two extra JSON fields: a list of import names and a single search-verbs string.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace LanlaRia.Core.Models.Professional
{
	public class CategoryData : Category
    {
        [JsonProperty("importNames")]
        public List<string> ImportNames { get; set; }

        [JsonProperty("searchVerbs")]
        public string SearchVerbs { get; set; }
    }
}
