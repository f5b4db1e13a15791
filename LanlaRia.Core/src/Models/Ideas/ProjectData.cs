/*
 * Deserializes a project record with its identifiers, name, budget and currency, notes, and
 * creation and update audit fields. Both date fields are parsed by ElsaRiaDateTimeConverter, and
 * ToString shows the name.
 */
using System;
using LanlaRia.Core.Utils;
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Ideas
{
    public class ProjectData
    {

        [JsonProperty(PropertyName = "projectId")]
        public string ProjectId { get; set; }
        [JsonProperty(PropertyName = "propertyId")]
        public string PropertyId { get; set; }
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }
        /// <summary>
        /// Not serialized, so it is null after deserialization until other code assigns it, and it
        /// is never written back out.
        /// </summary>
        [JsonIgnore]
        public string SpaceTypeCode { get; set; }
        [JsonProperty(PropertyName = "spaceTypeId")]
        public string SpaceTypeId { get; set; }
        [JsonProperty(PropertyName = "currency")]
        public string Currency { get; set; }
        /// <summary>
        /// Nullable, so a missing or null budget stays distinct from a budget of zero.
        /// </summary>
        [JsonProperty(PropertyName = "budget")]
        public decimal? Budget { get; set; }
        [JsonProperty(PropertyName = "notes")]
        public string Notes { get; set; }
        /// <summary>
        /// Dates go through ElsaRiaDateTimeConverter instead of the default date handling.
        /// </summary>
        [JsonConverter(typeof(ElsaRiaDateTimeConverter))]
        [JsonProperty("created")]
        public DateTime? CreatedAt { get; set; }
        /// <summary>
        /// Holds whatever string the JSON gives for the creator.
        /// </summary>
        [JsonProperty(PropertyName = "createdBy")]
        public string CreatedBy { get; set; }
        /// <summary>
        /// Uses the same converter as CreatedAt, so both dates parse the same way, and it is null
        /// when the key is absent.
        /// </summary>
        [JsonConverter(typeof(ElsaRiaDateTimeConverter))]
        [JsonProperty("lastUpdated")]
        public DateTime? LastUpdated { get; set; }
        [JsonProperty(PropertyName = "lastUpdatedBy")]
        public string LastUpdatedBy { get; set; }

        /// <summary>
        /// Returns Name, which is null when the JSON had no name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
