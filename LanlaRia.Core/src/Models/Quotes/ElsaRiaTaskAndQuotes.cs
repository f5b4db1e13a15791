/*
 * Lists task entries, each holding its task and that task's quotes with pro and employee data.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Quotes
{
    public class ElsaRiaTaskAndQuotes
    {
        [JsonProperty("task")]
        public Tasks.ElsaRiaTask Task { get; set; }

        [JsonProperty("quotes")]
        public List<QuoteProAndEmployee> Quotes { get; set; }

        /// <summary>
        /// With no attribute, Json.NET uses the name "Quote" and matches a "quote" key without
        /// regard to case when reading; typed as object, it holds whatever JSON token arrives.
        /// </summary>
        public object Quote { get; set; }
    }
}
