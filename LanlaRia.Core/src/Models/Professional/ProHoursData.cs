/*
 * A pro's opening hours: free-text notes, a list of per-day times and a holiday closing flag.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace LanlaRia.Core.Models.Professional
{
    public class ProHoursData
    {

        [JsonProperty("notes")]
        public string notes { get; set; }

        /// <summary>
        /// This key is written as OperatingHours with a capital O, unlike the camel-case keys
        /// elsewhere.
        /// </summary>
        [JsonProperty("OperatingHours")]
        public List<OperatingHoursData> OperatingHours { get; set; }

        [JsonProperty("closedOnHolidays")]
        public bool ClosedOnHolidays { get; set; }
    }
}
