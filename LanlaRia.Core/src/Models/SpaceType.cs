/*
 * Space type from JSON with id, code, default total and whether multiple are allowed; ToString
 * shows the code.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models
{
    public class SpaceType
    {
        [JsonProperty("spaceTypeId")]
        public string SpaceTypeId { get; set; }

        [JsonProperty("code")]
        public string Code { get; set; }

        /// <summary>
        /// Zero when JSON omits defaultTotal.
        /// </summary>
        [JsonProperty("defaultTotal")]
        public int DefaultTotal { get; set; }

        [JsonProperty("multipleAllowed")]
        public bool MultipleAllowed { get; set; }

        public override string ToString()
        {
            return Code;
        }
    }
}
